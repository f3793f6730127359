/*
 * Holds shared Font instances created once per process. Every one uses Liberation Sans except
 * CourierNew1020Font, which uses Liberation Mono, and the point sizes are the ones passed to each
 * constructor, not the ones the field names suggest.
 */
using System.Drawing;

namespace obveza.Common.Ui
{
    public static class Fonts
    {
        private const string LIBERATION_SANS = "Liberation Sans";

        /// <summary>
        /// These instances are shared by every caller, so a form or control that disposes one
        /// leaves it unusable for all other users.
        /// </summary>
        public static readonly Font Tahoma750Font = new Font(LIBERATION_SANS, 7.7f);
        public static readonly Font MicrosoftSansSerif675Font = new Font(LIBERATION_SANS, 6.75f);
        public static readonly Font MicrosoftSansSerif780Font = new Font(LIBERATION_SANS, 8.2f);
        public static readonly Font MicrosoftSansSerif825Font = new Font(LIBERATION_SANS, 8.25f);
        public static readonly Font MicrosoftSansSerif900Font = new Font(LIBERATION_SANS, 9.0f);
        public static readonly Font MicrosoftSansSerif1000Font = new Font(LIBERATION_SANS, 10.15f);
        public static readonly Font MicrosoftSansSerif1080Font = new Font(LIBERATION_SANS, 11.35f);
        
        public static readonly Font CourierNew1020Font = new Font("Liberation Mono", 10.2f);
        
        /// <summary>
        /// Same family and 11.35 size as MicrosoftSansSerif1080Font.
        /// </summary>
        public static readonly Font SegoeUi1100Font = new Font(LIBERATION_SANS, 11.35f);
        public static readonly Font SegoeUi1400Font = new Font(LIBERATION_SANS, 14.5f);
        public static readonly Font SegoeUiSemibold1400Font = new Font(LIBERATION_SANS, 14f, FontStyle.Bold);
        public static readonly Font SegoeUiSemibold1500Font = new Font(LIBERATION_SANS, 15f, FontStyle.Bold);
        public static readonly Font SegoeUiSemibold1800Font = new Font(LIBERATION_SANS, 18f, FontStyle.Bold);
    }
}

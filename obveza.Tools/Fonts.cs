/*
 * Builds a fixed set of Font objects once, when the class is first used, and shares them with
 * every caller.
 */
using System.Drawing;

namespace obveza.Tools
{
    public static class Fonts
    {
        private const string LIBERATION_SANS = "Liberation Sans";

        /// <summary>
        /// The family and size come from the constructor arguments, not the field name:
        /// Tahoma750Font is Liberation Sans at 7.7 points.
        /// </summary>
        public static readonly Font Tahoma750Font = new Font("Liberation Sans", 7.7F);
        public static readonly Font MicrosoftSansSerif675Font = new Font("Liberation Sans", 6.75F);
        public static readonly Font MicrosoftSansSerif780Font = new Font("Liberation Sans", 8.2F);
        public static readonly Font MicrosoftSansSerif825Font = new Font("Liberation Sans", 8.25F);
        public static readonly Font MicrosoftSansSerif900Font = new Font("Liberation Sans", 9F);
        public static readonly Font MicrosoftSansSerif1000Font = new Font("Liberation Sans", 10.15F);
        public static readonly Font MicrosoftSansSerif1080Font = new Font("Liberation Sans", 11.35F);
        /// <summary>
        /// This is the only field that uses Liberation Mono.
        /// </summary>
        public static readonly Font CourierNew1020Font = new Font("Liberation Mono", 10.2F);
        public static readonly Font SegoeUi1100Font = new Font("Liberation Sans", 11.35F);
        /// <summary>
        /// This is the only field given a style, so it is bold. The others use the regular style.
        /// </summary>
        public static readonly Font SegoeUiSemibold1500Font = new Font("Liberation Sans", 15F, FontStyle.Bold);
    }
}

/*
 * Exposes the product caption, title and title icon from the project resources through static
 * properties. The constructor is private, so the class is used only through these properties.
 */
namespace beltatra.Common.UI
{
    using System.Drawing;

    public class beltatraRes
    {
        private beltatraRes() { }

        public static string Product
        {
            get { return Properties.Resources.beltatraCommFullProjectCaption; }
        }

        public static string Title
        {
            get 
            {
                // When IsExportVersion is true the title is empty; otherwise it is the brief
                // project caption.
                return obveza.Sign.SignatureInfo.IsExportVersion ? string.Empty : Properties.Resources.beltatraCommBriefProjectCaption;
            }
        }

        public static System.Drawing.Icon TitleIcon
        {
            get { return Properties.Resources.beltatraStar; }
        }
    }
}

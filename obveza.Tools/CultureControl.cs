using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using obveza.Tools.Properties;

namespace obveza.Tools
{
    /// <summary>
    /// Класс управления культурой и языком приложения
    /// </summary>
    public static class CultureControl
    {
        /// <summary>
        /// Установить ресурсный файл
        /// </summary>
        public static void setResourceCulture(string culture)
        {
            // Any value other than the exact string "ru" selects English.
            Resource.Culture = culture == "ru" ? new CultureInfo("ru-RU") : new CultureInfo("en");
            // Only the calling thread changes; other threads keep their cultures.
            Thread.CurrentThread.CurrentCulture = Resource.Culture;
            Thread.CurrentThread.CurrentUICulture = Resource.Culture;
        }
    }
}

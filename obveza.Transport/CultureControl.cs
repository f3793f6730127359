/*
 * Sets the resource culture and the calling thread's cultures: exactly "ru" selects ru-RU, and any
 * other value, null included, selects en.
 */
using System.Globalization;
using System.Threading;
using obveza.Transport.Properties;

namespace obveza.Transport
{
    /// <summary>
    /// Переключение локали
    /// </summary>
    public static class CultureControl
    {        
        public static void setResourceCulture(string culture)
        {
            Resources.Culture = culture == "ru" ? new CultureInfo("ru-RU") : new CultureInfo("en");
            Thread.CurrentThread.CurrentCulture       = Resources.Culture;
            Thread.CurrentThread.CurrentUICulture     = Resources.Culture;
        }
    }
}

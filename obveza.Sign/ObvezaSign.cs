/*
 * Holds the process-wide signing proxy, a SignProxy by default, and passes initialization and
 * shutdown calls on to it. Init with an explicit proxy replaces the shared instance for all later
 * callers. setResourceCulture picks the language of the resource strings.
 */
using obveza.Vcpia2;
using System.Globalization;

namespace obveza.Sign
{
    public static class ObvezaSign
    {
        private static ASignProxy sgnOBVEZA = new SignProxy();

        public static void setResourceCulture(string culture)
        {
            // Only "ru" selects Russian. Any other value, including null, selects English.
            Properties.Resource.Culture = culture == "ru" ? new CultureInfo("ru-RU") : new CultureInfo("en");
        }

        public static ASignProxy Sign
        {
            get { return sgnOBVEZA; }
        }

        public static void Init(bool pkcs7)
        {
            sgnOBVEZA.Init(pkcs7);
        }

        public static void Init(bool pkcs7, bool askpin)
        {
            if (askpin)
            {
                sgnOBVEZA.InitWithPin(pkcs7);
            }
            else
            {
                sgnOBVEZA.Init(pkcs7);
            }
        }

        public static void Init(bool pkcs7, ASignProxy sign_proxy)
        {
            // The replacement is global. Every later call through this class, and the Sign
            // property, uses it.
            sgnOBVEZA = sign_proxy;
            Init(pkcs7);
        }

        public static void InitForConsole()
        {
            sgnOBVEZA.InitForConsole();
        }

        public static void Done()
        {
            // Done is forwarded only when the proxy reports it was initialized.
            if (sgnOBVEZA.Inited)
                sgnOBVEZA.Done();
        }
    }
}

/*
 * Turns a bool into "1"/"0" text or into the localized Yes/No resource strings.
 */
using obveza.Tools.Properties;

namespace obveza.Tools.Extensions {
    public static class BooleanExtensions {

        public static string ToDigitString(this bool value) {
            return (value) ? "1" : "0";
        }

        public static string ToHumanString(this bool value) {
            return (value) ? Resource.Yes : Resource.No;
        }
    }
}

/*
 * DocTypeName pairs a message kind with its name, description and three integer flags that cannot
 * change after construction. Formats keeps the date and time pattern strings used elsewhere.
 */
using obveza.Ufebs.Enums;

namespace obveza.Ufebs
{
    public struct DocTypeName
    {
        public readonly DocTypes docType;
        public readonly string name;

        /// <summary>
        /// Description is the only member that can be replaced after construction, and only from
        /// inside this assembly.
        /// </summary>
        public string Description { get; internal set; }

        public readonly int inOut;
        public readonly int system;
        public readonly int pck;

        /// <summary>
        /// Chaining to this() zero-fills the struct first; pck and system are 0 when the caller
        /// omits them.
        /// </summary>
        public DocTypeName(DocTypes docType, string docName, int inOut, string description, int pck = 0, int system = 0) : this()
        {
            this.docType = docType;
            this.name = docName;
            this.Description = description;
            this.inOut = inOut;
            this.system = system;
            this.pck = pck;
        }
    }

    public static class Formats
    {
        public static string[] dateFormats { get; } = {"yyyy-MM-dd", "dd.MM.yyyy"};
        public static string timeFormat { get; } = "HH:mm:ss";
        public static string timeFormatSOAP { get; } = "yyyy-MM-ddTHH:mm:ssZ";
    }
}

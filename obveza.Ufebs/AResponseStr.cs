/*
 * Abstract base for a response record: the stage, the message key, number, date, author, insert
 * time, state and file name. It also holds an overridable Response text and a message type that
 * starts as Unknown. Subclasses must implement SetDefault.
 */
using obveza.Ufebs.Enums;

namespace obveza.Ufebs
{
    public abstract class AResponseStr
    {
        protected AResponseStr()
        {
        }

        public RespStgName stgName { get; set; }
        public string key { get; set; }
        public string edNo { get; set; }
        public string edDate { get; set; }
        public string edAuthor { get; set; }
        public string insTime { get; set; }
        public string state { get; set; }
        public string fileName { get; set; }
        public virtual string Response { get; set; }
        public DocTypes edType { get; set; } = DocTypes.Unknown;

        protected abstract void SetDefault();
    }
}

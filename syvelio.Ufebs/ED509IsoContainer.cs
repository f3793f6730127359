/*
 * Declares the ISOContainer child used by ED509: an attachment container carrying an ISODocument
 * string, bound to ED509IsoContainerSerializer through both the Component attribute and
 * createUfebsComponentSerializer.
 */
using obveza.Ufebs;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    /// <summary>
    /// Сервис-контейнер приложений
    /// </summary>
    [Component(TAG_NAME, typeof(ED509IsoContainerSerializer))]
    public class ED509IsoContainer : AttachmentContainer
    {
        private const string TAG_NAME = "ISOContainer";

        /// <summary>
        /// Вложение
        /// </summary>
        public string ISODocument { get; set; }

        /// <summary>
        /// The parameterless constructor is the one ED509.readElement uses before loading a
        /// container from XML.
        /// </summary>
        public ED509IsoContainer() : base(TAG_NAME)
        {

        }

        /// <summary>
        /// Passes the session number and format type to the base container and keeps the document
        /// text in ISODocument.
        /// </summary>
        public ED509IsoContainer(string terminalSessionNumber, string formatType, string isoDocument) : 
            base(TAG_NAME, terminalSessionNumber, formatType)
        {
            ISODocument = isoDocument;
        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new ED509IsoContainerSerializer(this);
        }
    }
}

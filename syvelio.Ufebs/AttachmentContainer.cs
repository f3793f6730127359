using obveza.Ufebs;

namespace syvelio.Ufebs
{
    /* Базовый класс для контейнеров вложений
     */
    public abstract class AttachmentContainer : AUfebsComponent
    {
        /// <summary>
        /// Shared by the attachment containers. Both values are plain strings and are not checked
        /// here.
        /// </summary>
        public string FormatType { get; set; }

        /// <summary>
        /// Номер сессии с терминалом, по которой данный ЭС передавался от отправителя к получателю
        /// </summary>
        public string TerminalSessionNum { get; set; }

        protected AttachmentContainer(string tagName) : base(tagName) { }
        /// <summary>
        /// This sets the session number and the format on creation, so subclasses can fill both
        /// fields in one call.
        /// </summary>
        protected AttachmentContainer(string tagName, string terminalSessionNumber, string formatType)
            : base(tagName)
        {
            TerminalSessionNum = terminalSessionNumber;
            FormatType = formatType;
        }

    }
}

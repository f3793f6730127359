namespace beltatra.Gate
{
    using System;
    using System.IO;
    using System.Text;
    using syvelio.Ufebs;
    using obveza.Logs;
    using obveza.Ufebs;
    using beltatra.Cfg.Helpers;
    using beltatra.Gate.ProcessingData;
    using beltatra.Gate.SAX;
    using beltatra.Gate.SAX.Agent;
    using beltatra.Gate.SAX.Properties;
    using beltatra.Stg;
    using obveza.Ufebs.Enums;
    using obveza.Ufebs.Envelope;

    /// <summary>
    /// Сообщение для отправки.
    /// </summary>
    /// <seealso cref="beltatra.Gate.UfebsGateMessage" />
    public class SendGateMessage : UfebsGateMessage
    {
        /// <summary>
        /// Gets the income ed reference identifier.
        /// </summary>
        public EDRefID IncomeEdRefId => ProcessingData?.EdRefId;

        /// <summary>
        /// Информация о чем-либо
        /// </summary>
        public DocInfo DocInfo => ProcessingData?.DocInfo;

        /// <summary>
        /// Кодировка.
        /// </summary>
        public Encoding Encoding => ProcessingData?.FinalEncoding;

        /// <summary>
        /// Конверт криптопаравала (ШУЗ)
        /// </summary>
        public SigEnvelope SigEnvelope => ProcessingData?.SigEnvelope;

        /// <summary>
        /// Отправитель.
        /// </summary>
        public string From => ProcessingData?.From.ToString();

        /// <summary>
        /// Gets the agent envelope helper.
        /// </summary>
        public IsolatedUserSoapEnvelopeHelper AgentEnvelopeHelper => (ProcessingData as AgentMessageProcessingData)?.EnvelopeHelper;

        /// <summary>
        /// Type of the envelope.
        /// </summary>
        public DocTypes EnvelopeType => ProcessingData?.EnvelopeType ?? default;

        /// <summary>
        /// Проверка: файл в хранилище или нет
        /// </summary>
        public bool FileInStorage { get; }

        ///<summary>Обработанный пакет сообщения</summary>
        private MessageProcessingData ProcessingData { get; }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="fullFilename">The full filename.</param>
        /// <param name="processingData"></param>
        public SendGateMessage(string fullFilename, MessageProcessingData processingData)
            : base(Resource.gateSndName, fullFilename, false)
        {
            // ProcessingData is dereferenced here, so a null processingData throws even though the
            // getters above tolerate null.
            ProcessingData = processingData;
            Filename = ProcessingData.SourceFilename;
            // Only messages picked up from the send directory are outside storage; every other
            // source counts as already stored.
            FileInStorage = ProcessingData.DocSource != DocSource.FromSenddir;
        }

        /// <summary>
        /// Создание сообщения обработки почты для отправки
        /// </summary>
        /// <param name="key">Идентификатор данных в хранилище</param>
        /// <param name="storage">Хранилище</param>
        /// <returns>Сообщение обработки почты</returns>
        public static SendGateMessage create(string key, IInputStorageAdapterForGates storage)
        {
            // A key with no stored attributes yields a null message rather than an exception, so
            // callers must check for null.
            storage.SelectAttributes(key, out var attrs);
            if (attrs == null)
            {
                return null;
            }

            var docInfo = new DocInfo { docType = attrs.DocType, strNumber = attrs.EDNo, strDate = attrs.EDDate, strAuthor = attrs.EDAuthor };

            // FinalEncoding stays null here, so Encoding is null for messages rebuilt from storage
            // until something sets it.
            var processingData = new MessageProcessingData(attrs.FileName, docInfo, attrs.Source, attrs.WorkplaceNumber) { IdInStorage = key, FinalEncoding = null };

            return create(processingData, storage);
        }
        
        /// <summary>
        /// Создание сообщения обработки почты для отправки
        /// </summary>
        /// <param name="processingData"></param>
        /// <param name="storage">Хранилище</param>
        /// <returns>Сообщение обработки почты</returns>
        public static SendGateMessage create(MessageProcessingData processingData, IInputStorageAdapterForGates storage)
        {
            // Send-directory files are addressed by their name under the exchange send directory;
            // stored ones by the storage data file for IdInStorage.
            if (processingData.DocSource == DocSource.FromSenddir)
            {
                return new SendGateMessage(Path.Combine(Directories.Exchange.Snd, processingData.SourceFilename), processingData);
            }

            return new SendGateMessage(storage.GetDataFilename(processingData.IdInStorage), processingData);
        }

        /// <summary>
        /// Gets the ed reference identifier.
        /// </summary>
        /// <returns></returns>
        public string GetEdRefID()
        {
            // Builds the reference from author, date and number, e.g. author 4525000000, date
            // 2020-01-15, number 12 gives "edrefid:4525000000.2020-01-15.12". Throws if DocInfo is
            // null.
            return $"edrefid:{DocInfo.strAuthor}.{DocInfo.strDate}.{DocInfo.strNumber}";
        }

        /// <summary>
        /// Отчет о входном сообщении.
        /// </summary>
        public override void ReportEnter()
        {
            ObvezaLog.PrintFileName(LogMsgTypes.LogDebug, GateName, FullFilename, global::beltatra.Gate.Properties.Resource.ralneVanLogFileProcessingStarted, Filename + " (" + FullFilename + ")");
        }
    }
}

namespace beltatra.Gate.SAX.Properties {
    /// <summary>
    ///   Represents a strongly typed resource object for looking up strings and the like.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("beltatra.Gate.SAX.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}.
        /// </summary>
        internal static string Absent {
            get {
                return ResourceManager.GetString("Absent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Формирование сигнального конверта к ЭС от {0}.
        /// </summary>
        internal static string CreateSigEnvelopeForED598 {
            get {
                return ResourceManager.GetString("CreateSigEnvelopeForED598", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Формирование {0} конверта. .
        /// </summary>
        internal static string CreateSoapEnvelope {
            get {
                return ResourceManager.GetString("CreateSoapEnvelope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Реальный получатель не найден.
        /// </summary>
        internal static string gateActualReceiverNotFoundException {
            get {
                return ResourceManager.GetString("gateActualReceiverNotFoundException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to isolated_user не настроен.
        /// </summary>
        internal static string gateAgentIsolatedUserNotFound {
            get {
                return ResourceManager.GetString("gateAgentIsolatedUserNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Агент.
        /// </summary>
        internal static string gateAgentName {
            get {
                return ResourceManager.GetString("gateAgentName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Папка для выходных сообщений не задана.
        /// </summary>
        internal static string gateAgentOutFolderAbsent {
            get {
                return ResourceManager.GetString("gateAgentOutFolderAbsent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Реквизит: Адрес получателя.
        /// </summary>
        internal static string gateAgentReceiverAddressChanged {
            get {
                return ResourceManager.GetString("gateAgentReceiverAddressChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Реквизит: Адрес отправителя.
        /// </summary>
        internal static string gateAgentSenderAddressChanged {
            get {
                return ResourceManager.GetString("gateAgentSenderAddressChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Проверка исходящих сообщений на наличие специального пользователя.
        /// </summary>
        internal static string gateAgentValidation {
            get {
                return ResourceManager.GetString("gateAgentValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Проверка кодового слова.
        /// </summary>
        internal static string gateAuthCodeCheckingCaption {
            get {
                return ResourceManager.GetString("gateAuthCodeCheckingCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Необходимо указать кодовое слово в транспортном конверте.
        /// </summary>
        internal static string gateAuthCodeValueNotFoundException {
            get {
                return ResourceManager.GetString("gateAuthCodeValueNotFoundException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Чек.
        /// </summary>
        internal static string gateChkName {
            get {
                return ResourceManager.GetString("gateChkName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Недопустимое использование пользователя специальной маршрутизации - {0}.
        /// </summary>
        internal static string gateChkSpecialUserNotValid {
            get {
                return ResourceManager.GetString("gateChkSpecialUserNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to в каталоге {0} разрешено сохранение квитанции.
        /// </summary>
        internal static string gateDirectoryDisabled {
            get {
                return ResourceManager.GetString("gateDirectoryDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to в каталоге {0} все еще разрешено сохранение квитанции.
        /// </summary>
        internal static string gateDirectoryEnabled {
            get {
                return ResourceManager.GetString("gateDirectoryEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Каталог {0} недоступен для сохранения квитанции.
        /// </summary>
        internal static string gateDirectoryUnaviable {
            get {
                return ResourceManager.GetString("gateDirectoryUnaviable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Будет осуществлена проверка {0}.
        /// </summary>
        internal static string gateDoCheck {
            get {
                return ResourceManager.GetString("gateDoCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Будет выполнено {0}.
        /// </summary>
        internal static string gateDoControl {
            get {
                return ResourceManager.GetString("gateDoControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Проверка {0} производиться не будет.
        /// </summary>
        internal static string gateDoNotCheck {
            get {
                return ResourceManager.GetString("gateDoNotCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Проверка {0} выполняться не будет.
        /// </summary>
        internal static string gateDoNotControl {
            get {
                return ResourceManager.GetString("gateDoNotControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Невозможно осуществить проверку на дублирование.
        /// </summary>
        internal static string gateDuplicateCheckFailedException {
            get {
                return ResourceManager.GetString("gateDuplicateCheckFailedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не удается определить идентификатор составителя в ЭС {0}.
        /// </summary>
        internal static string gateEDAuthorNotFoundException {
            get {
                return ResourceManager.GetString("gateEDAuthorNotFoundException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Реквизит: Получатель ЭС.
        /// </summary>
        internal static string gateEDRcvName {
            get {
                return ResourceManager.GetString("gateEDRcvName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В ходе операции возникли ошибки.
        /// </summary>
        internal static string gateErrDetectedException {
            get {
                return ResourceManager.GetString("gateErrDetectedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Длина имени файла с сообщением {3} для {4} должна быть равна {0}, а не {1}. Еще возможно, что для такого формата имени файла привязка у исходящих файлов, которые еще не доставлены партнёру, не настроена..
        /// </summary>
        internal static string gateFilenameLengthMismatched {
            get {
                return ResourceManager.GetString("gateFilenameLengthMismatched", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Файл с запрещенной кодировкой - {0}.
        /// </summary>
        internal static string gateForbiddenEncodingException {
            get {
                return ResourceManager.GetString("gateForbiddenEncodingException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Указанный реквизит Номера ЭС {0}, в то время как по ТП определяется реквизит Номер ЭС, равный {1}.
        /// </summary>
        internal static string gateIncorrectEDNo {
            get {
                return ResourceManager.GetString("gateIncorrectEDNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Размер файла {0} байт(а).
        /// </summary>
        internal static string gateIncorrectFileSize {
            get {
                return ResourceManager.GetString("gateIncorrectFileSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сохранен файл отчета {0}.
        /// </summary>
        internal static string gateInfoLogFileStoredReport {
            get {
                return ResourceManager.GetString("gateInfoLogFileStoredReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Обработка и передача информации.
        /// </summary>
        internal static string gateInfoLogProcessingCaption {
            get {
                return ResourceManager.GetString("gateInfoLogProcessingCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Реквизит: Направление.
        /// </summary>
        internal static string gateInfoName {
            get {
                return ResourceManager.GetString("gateInfoName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Каталог для входных файлов.
        /// </summary>
        internal static string gateInputDir {
            get {
                return ResourceManager.GetString("gateInputDir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to yyyyMMdd.
        /// </summary>
        internal static string gateIsoDateFormat {
            get {
                return ResourceManager.GetString("gateIsoDateFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Могут возникать ошибки при обработке файла:.
        /// </summary>
        internal static string gateIsoFileError {
            get {
                return ResourceManager.GetString("gateIsoFileError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .zip.
        /// </summary>
        internal static string gateIsoFileExtension {
            get {
                return ResourceManager.GetString("gateIsoFileExtension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _.
        /// </summary>
        internal static string gateIsoFileNameSeparators {
            get {
                return ResourceManager.GetString("gateIsoFileNameSeparators", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ожидаемое число {0}.
        /// </summary>
        internal static string gateIsoMessageNumber {
            get {
                return ResourceManager.GetString("gateIsoMessageNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Проверка записи об операции документа по клиентам UFEBS.
        /// </summary>
        internal static string gateISOName {
            get {
                return ResourceManager.GetString("gateISOName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ожидаемый вид {0}.
        /// </summary>
        internal static string gateIsoType {
            get {
                return ResourceManager.GetString("gateIsoType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Получатель документов не найден: уникальный код абонента не задан.
        /// </summary>
        internal static string gateIsoUcRecipientFind {
            get {
                return ResourceManager.GetString("gateIsoUcRecipientFind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Уникальный код абонента-получателя должен состоять из {0} символов (а в полученном сообщении - {1}).
        /// </summary>
        internal static string gateIsoUcRecipientlength {
            get {
                return ResourceManager.GetString("gateIsoUcRecipientlength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отправитель документа не найден: уникальный код абонента не задан.
        /// </summary>
        internal static string gateIsoUcSenderFind {
            get {
                return ResourceManager.GetString("gateIsoUcSenderFind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Уникальный код абонента-отправителя должен состоять из {0} символов (а в полученном сообщении - {1}).
        /// </summary>
        internal static string gateIsoUcSenderlength {
            get {
                return ResourceManager.GetString("gateIsoUcSenderlength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Получатель документов {0} не найден: его уникальный код абонента не задан.
        /// </summary>
        internal static string gateIsoUimaReceiverFind {
            get {
                return ResourceManager.GetString("gateIsoUimaReceiverFind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Кодовое слово успешно проверено.
        /// </summary>
        internal static string gateLogAuthCodeChecked {
            get {
                return ResourceManager.GetString("gateLogAuthCodeChecked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Владелец сертификата - {0}.
        /// </summary>
        internal static string gateLogCertificateOwner {
            get {
                return ResourceManager.GetString("gateLogCertificateOwner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Данные не загружены в БД.
        /// </summary>
        internal static string gateLogDataIsNullWarning {
            get {
                return ResourceManager.GetString("gateLogDataIsNullWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Получены данные {0}.
        /// </summary>
        internal static string gateLogDataReceived {
            get {
                return ResourceManager.GetString("gateLogDataReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Добавлен в словарь документ GUID : {0}. Документ EDNo : &apos;{1}&apos;.
        /// </summary>
        internal static string gateLogDocAddedToDictionary {
            get {
                return ResourceManager.GetString("gateLogDocAddedToDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Документ GUID : {0} Документ EDNo : &apos;{1}&apos; уже существует.
        /// </summary>
        internal static string gateLogDocumentAlreadyExists {
            get {
                return ResourceManager.GetString("gateLogDocumentAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сгенерировано имя выходного файла {0} (новая версия {1}) на основе {2}.
        /// </summary>
        internal static string gateLogFilenameGenerated {
            get {
                return ResourceManager.GetString("gateLogFilenameGenerated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ошибка обработки файла {0},{1}.
        /// </summary>
        internal static string gateLogFileProcessingError {
            get {
                return ResourceManager.GetString("gateLogFileProcessingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Получен файл {0} с сообщением {1} типа {2}.
        /// </summary>
        internal static string gateLogFileReceived {
            get {
                return ResourceManager.GetString("gateLogFileReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ошибка идентификации (не найден ID {0}).
        /// </summary>
        internal static string gateLogIDNotFoundError {
            get {
                return ResourceManager.GetString("gateLogIDNotFoundError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Файл {0} занят и только читается. Он игнорируется.
        /// </summary>
        internal static string gateLogIncomingFileOpeningFailedWarning {
            get {
                return ResourceManager.GetString("gateLogIncomingFileOpeningFailedWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сгенерированное входящее сообщение {0} сохранено в исходящем каталоге с именем {1}.
        /// </summary>
        internal static string gateLogIncomingMessageFileStored {
            get {
                return ResourceManager.GetString("gateLogIncomingMessageFileStored", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Запись обновлена файлом {0} сообщения {1}.
        /// </summary>
        internal static string gateLogIncomingMessageRecordFileUpdated {
            get {
                return ResourceManager.GetString("gateLogIncomingMessageRecordFileUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Запись обновлена сообщением {0}.
        /// </summary>
        internal static string gateLogIncomingMessageRecordUpdated {
            get {
                return ResourceManager.GetString("gateLogIncomingMessageRecordUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщение {0} не предназначается для обработки.
        /// </summary>
        internal static string gateLogInfoMessIsNotToHandle {
            get {
                return ResourceManager.GetString("gateLogInfoMessIsNotToHandle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не могут быть сохранены исходные реквизиты состояния {0} для сообщения {1}.
        /// </summary>
        internal static string gateLogInitialMessageStatusUpdateError {
            get {
                return ResourceManager.GetString("gateLogInitialMessageStatusUpdateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщение {0}, содержащее ошибки, сохранено в каталоге {1} с именем {2}.
        /// </summary>
        internal static string gateLogInsertIntoDamagedStorage {
            get {
                return ResourceManager.GetString("gateLogInsertIntoDamagedStorage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Направление операции определено как {0}.
        /// </summary>
        internal static string gateLogIODIsSuitable {
            get {
                return ResourceManager.GetString("gateLogIODIsSuitable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщение {0} декодировано.
        /// </summary>
        internal static string gateLogMessageDecoded {
            get {
                return ResourceManager.GetString("gateLogMessageDecoded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщение {0} запаковано.
        /// </summary>
        internal static string gateLogMessagePacked {
            get {
                return ResourceManager.GetString("gateLogMessagePacked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Определен получатель сообщения {0}: {1}.
        /// </summary>
        internal static string gateLogMessageReceiverDefined {
            get {
                return ResourceManager.GetString("gateLogMessageReceiverDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщение {0} распаковано.
        /// </summary>
        internal static string gateLogMessageUnpacked {
            get {
                return ResourceManager.GetString("gateLogMessageUnpacked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Обработка файла.
        /// </summary>
        internal static string gateLogMessCaption {
            get {
                return ResourceManager.GetString("gateLogMessCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщение {0} закодировано.
        /// </summary>
        internal static string gateLogMessEncoded {
            get {
                return ResourceManager.GetString("gateLogMessEncoded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ошибка обработки сообщения {0}: {1}.
        /// </summary>
        internal static string gateLogMessHandlingError {
            get {
                return ResourceManager.GetString("gateLogMessHandlingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Обработка сообщения {0} прекращена.
        /// </summary>
        internal static string gateLogMessHandlingTerminated {
            get {
                return ResourceManager.GetString("gateLogMessHandlingTerminated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неудача при сохранении во внутреннюю очередь входных данных для сообщения {0}.
        /// </summary>
        internal static string gateLogMessInputDataNotWrittenTo {
            get {
                return ResourceManager.GetString("gateLogMessInputDataNotWrittenTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Входные данные по сообщению {0} будут сохранены повторно.
        /// </summary>
        internal static string gateLogMessInputDataWillSavedAgain {
            get {
                return ResourceManager.GetString("gateLogMessInputDataWillSavedAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неудача при удалении файла {0} во внутреннюю очередь.
        /// </summary>
        internal static string gateLogMessInputFileNotRemovedTo {
            get {
                return ResourceManager.GetString("gateLogMessInputFileNotRemovedTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ошибка мониторинга: USR1 {0}, USR2 {1}.
        /// </summary>
        internal static string gateLogMessMonitoringError {
            get {
                return ResourceManager.GetString("gateLogMessMonitoringError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выходной файл сообщения {0} не найден.
        /// </summary>
        internal static string gateLogMessNotFoundError {
            get {
                return ResourceManager.GetString("gateLogMessNotFoundError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Исходящее сообщение {0} отправлено.
        /// </summary>
        internal static string gateLogMessSentInfo {
            get {
                return ResourceManager.GetString("gateLogMessSentInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Файл: {0}, сообщение: {1}, вид: &apos;{2}&apos;.
        /// </summary>
        internal static string gateLogMessTemplate {
            get {
                return ResourceManager.GetString("gateLogMessTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Остановка агента (базы {0}).
        /// </summary>
        internal static string gateLogMonFinishing {
            get {
                return ResourceManager.GetString("gateLogMonFinishing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Запуск агента в базе {0}.
        /// </summary>
        internal static string gateLogMonStarting {
            get {
                return ResourceManager.GetString("gateLogMonStarting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отправка не выполнена: нечего отправлять.
        /// </summary>
        internal static string gateLogNothingToSend {
            get {
                return ResourceManager.GetString("gateLogNothingToSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Идентификатор сообщения проверен успешно.
        /// </summary>
        internal static string gateLogOIDChecked {
            get {
                return ResourceManager.GetString("gateLogOIDChecked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Дата сеанса связи не задана.
        /// </summary>
        internal static string gateLogOperDateWasNotSetError {
            get {
                return ResourceManager.GetString("gateLogOperDateWasNotSetError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Существующий файл {0} будет модифицирован файлом {1}.
        /// </summary>
        internal static string gateLogOverwriteFileWarning {
            get {
                return ResourceManager.GetString("gateLogOverwriteFileWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Проверка кода защиты выполнена успешно.
        /// </summary>
        internal static string gateLogProtectionCodeChecked {
            get {
                return ResourceManager.GetString("gateLogProtectionCodeChecked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Файл {0} доступен только для чтения и игнорируется.
        /// </summary>
        internal static string gateLogReadOnlyFileIsIgnoredWarning {
            get {
                return ResourceManager.GetString("gateLogReadOnlyFileIsIgnoredWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Получение документов из СВК.
        /// </summary>
        internal static string gateLogReceivingFromSVK {
            get {
                return ResourceManager.GetString("gateLogReceivingFromSVK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Файл {0} переименован в {1}.
        /// </summary>
        internal static string gateLogRenameFileInfo {
            get {
                return ResourceManager.GetString("gateLogRenameFileInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отправка документов в СВК.
        /// </summary>
        internal static string gateLogSendingToSVK {
            get {
                return ResourceManager.GetString("gateLogSendingToSVK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отправка документов в СВК завершена.
        /// </summary>
        internal static string gateLogSendingToSVKFinished {
            get {
                return ResourceManager.GetString("gateLogSendingToSVKFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отправка документов в СВК начата.
        /// </summary>
        internal static string gateLogSendingToSVKStarted {
            get {
                return ResourceManager.GetString("gateLogSendingToSVKStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сохранен исходящий конверт для {0} с именем {1}.
        /// </summary>
        internal static string gateLogSentEnvMessFileStored {
            get {
                return ResourceManager.GetString("gateLogSentEnvMessFileStored", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Исходящее сообщение {0} {1} отправлено. На него есть ответ {2}.
        /// </summary>
        internal static string gateLogSentToSVKStatus {
            get {
                return ResourceManager.GetString("gateLogSentToSVKStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ошибка формирования служебного конверта: не задан текст ответной ошибки;так и не был найден ни один действующий адрес для отправки документа {0} {1}.
        /// </summary>
        internal static string gateLogServEnvHasNoRcvAddrError {
            get {
                return ResourceManager.GetString("gateLogServEnvHasNoRcvAddrError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ошибка формирования служебного конверта: не задан текст ответной ошибки;у документа {0} {1} не найден отправитель.
        /// </summary>
        internal static string gateLogServEnvHasNoSenderAddrError {
            get {
                return ResourceManager.GetString("gateLogServEnvHasNoSenderAddrError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Формирование служебного конверта.
        /// </summary>
        internal static string gateLogServEnvHeaderCaption {
            get {
                return ResourceManager.GetString("gateLogServEnvHeaderCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ошибка Web-сервера: {0}.
        /// </summary>
        internal static string gateLogSVKServerHTTP {
            get {
                return ResourceManager.GetString("gateLogSVKServerHTTP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web-сервер {0}, прием документа, страница {1}.
        /// </summary>
        internal static string gateLogSVKServerHTTPReceive {
            get {
                return ResourceManager.GetString("gateLogSVKServerHTTPReceive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web-сервер {0}, передача документа, страница {1}.
        /// </summary>
        internal static string gateLogSVKServerHTTPSend {
            get {
                return ResourceManager.GetString("gateLogSVKServerHTTPSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Нельзя сформировать SWIFT-транспортный конверт для отправки документа - соответствующее сообщение не существует.
        /// </summary>
        internal static string gateLogSWIFTFailsMessNotExist {
            get {
                return ResourceManager.GetString("gateLogSWIFTFailsMessNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Нельзя сформировать SWIFT-транспортный конверт для отправки документа - соответствующее сообщение является неправильным.
        /// </summary>
        internal static string gateLogSWIFTFailsWrongMess {
            get {
                return ResourceManager.GetString("gateLogSWIFTFailsWrongMess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Завершение работы потока {0}.
        /// </summary>
        internal static string gateLogThreadFinishing {
            get {
                return ResourceManager.GetString("gateLogThreadFinishing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Запуск потока {0}.
        /// </summary>
        internal static string gateLogThreadStarting {
            get {
                return ResourceManager.GetString("gateLogThreadStarting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сохранен файл квитанции {0}.
        /// </summary>
        internal static string gateLogTicketFileStored {
            get {
                return ResourceManager.GetString("gateLogTicketFileStored", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Превышено предельное время ожидания ответа для файла {0}.
        /// </summary>
        internal static string gateLogTimeoutLimit {
            get {
                return ResourceManager.GetString("gateLogTimeoutLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вновь загруженные сообщения {0} совпадают с уже имеющимися в архиве {1}.
        /// </summary>
        internal static string gateLogTwinMessagesFoundWarning {
            get {
                return ResourceManager.GetString("gateLogTwinMessagesFoundWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Передача файла {0} в {1} каталог.
        /// </summary>
        internal static string gateLogUploadFileInfo {
            get {
                return ResourceManager.GetString("gateLogUploadFileInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неправильный тип {0} вместо {1}.
        /// </summary>
        internal static string gateLogWrongMessType {
            get {
                return ResourceManager.GetString("gateLogWrongMessType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Максимальный размер {0} байт(а).
        /// </summary>
        internal static string gateMaxSize {
            get {
                return ResourceManager.GetString("gateMaxSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщение должно быть закодировано.
        /// </summary>
        internal static string gateMessageMustBeEncodedException {
            get {
                return ResourceManager.GetString("gateMessageMustBeEncodedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщение содержит слишком большой контейнер {0}. Размер контейнера должен быть не более {1} Мб.
        /// </summary>
        internal static string gateMessageMustBePackedException {
            get {
                return ResourceManager.GetString("gateMessageMustBePackedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отсутствует кодовое слово.
        /// </summary>
        internal static string gateMissingAuthCodeException {
            get {
                return ResourceManager.GetString("gateMissingAuthCodeException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Монитор.
        /// </summary>
        internal static string gateMonName {
            get {
                return ResourceManager.GetString("gateMonName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Повторы на случай ошибки {0} [sec.] раз с паузой {1} сек.
        /// </summary>
        internal static string gateMoveFileWithWaiting {
            get {
                return ResourceManager.GetString("gateMoveFileWithWaiting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Преобразовать имя файла сервисного конверта к формату {0}.
        /// </summary>
        internal static string gateOwnIncorrectFilename {
            get {
                return ResourceManager.GetString("gateOwnIncorrectFilename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to тип {0} ={1}, GUID {2} Док. EDNo {3}.
        /// </summary>
        internal static string gateOwnLogMessControl {
            get {
                return ResourceManager.GetString("gateOwnLogMessControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to СО.
        /// </summary>
        internal static string gateOwnName {
            get {
                return ResourceManager.GetString("gateOwnName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Преобразовать длину имени файла сервисного конверта к формату {0}.
        /// </summary>
        internal static string gateOwnSize {
            get {
                return ResourceManager.GetString("gateOwnSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Уникальность имени файла входящего сообщения {0}.
        /// </summary>
        internal static string gateOwnUniqueControl {
            get {
                return ResourceManager.GetString("gateOwnUniqueControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не задан код защиты ЭС - {0} в {1} сообщении.
        /// </summary>
        internal static string gateProtectionCodeCheckingException {
            get {
                return ResourceManager.GetString("gateProtectionCodeCheckingException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В транспортном конверте не указан код защиты ЭС.
        /// </summary>
        internal static string gateProtectionCodeValueNotFoundException {
            get {
                return ResourceManager.GetString("gateProtectionCodeValueNotFoundException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Реквизит: Считающая система.
        /// </summary>
        internal static string gateRcvName {
            get {
                return ResourceManager.GetString("gateRcvName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отсутствует считающая система с кодом {0}, заданная в транспортном конверте {1}.
        /// </summary>
        internal static string gateRcvSpecialUserNotFound {
            get {
                return ResourceManager.GetString("gateRcvSpecialUserNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BIC-коды в блоках {0} и {1} {2} сопроводительного письма ЭС не совпадают.
        /// </summary>
        internal static string gateReceiverSwiftBicNotMatched {
            get {
                return ResourceManager.GetString("gateReceiverSwiftBicNotMatched", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BIC-коды в блоках {0} и {1} {2} сопроводительного письма ЭС не совпадают.
        /// </summary>
        internal static string gateReceiverSwiftMxBicNotMatched {
            get {
                return ResourceManager.GetString("gateReceiverSwiftMxBicNotMatched", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to вставлена.
        /// </summary>
        internal static string gateRecordInserted {
            get {
                return ResourceManager.GetString("gateRecordInserted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не могут быть получены реквизиты архивного файла {0}.
        /// </summary>
        internal static string gateSelectAttributesFailedException {
            get {
                return ResourceManager.GetString("gateSelectAttributesFailedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Нельзя создать файл {0}; источник {1}.
        /// </summary>
        internal static string gateSelectFileFailedException {
            get {
                return ResourceManager.GetString("gateSelectFileFailedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BIC-коды в блоках {0} и {1} {2} реквизита &apos;Отправитель&apos; ЭС не совпадают.
        /// </summary>
        internal static string gateSenderSwiftBicNotMatched {
            get {
                return ResourceManager.GetString("gateSenderSwiftBicNotMatched", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BIC-коды в блоках {0} и {1} {2} реквизита &apos;Отправитель&apos; ЭС не совпадают.
        /// </summary>
        internal static string gateSenderSwiftMxBicNotMatched {
            get {
                return ResourceManager.GetString("gateSenderSwiftMxBicNotMatched", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .txt.
        /// </summary>
        internal static string gateServiceOfficeOwnFilenameExtension {
            get {
                return ResourceManager.GetString("gateServiceOfficeOwnFilenameExtension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Длина имени файла сервисного конверта равна {0}, а должна быть {1}.
        /// </summary>
        internal static string gateServiceOfficeOwnFilenameLength {
            get {
                return ResourceManager.GetString("gateServiceOfficeOwnFilenameLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .fin.
        /// </summary>
        internal static string gateServiceOfficeSwiftMtFilenameExtension {
            get {
                return ResourceManager.GetString("gateServiceOfficeSwiftMtFilenameExtension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .fin.
        /// </summary>
        internal static string gateServiceOfficeSwiftMxFilenameExtension {
            get {
                return ResourceManager.GetString("gateServiceOfficeSwiftMxFilenameExtension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Реквизит: Отправитель.
        /// </summary>
        internal static string gateSndName {
            get {
                return ResourceManager.GetString("gateSndName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} конверт {1} имеет неверные адреса &apos;{2}-{3}&apos;.
        /// </summary>
        internal static string gateSoapEnvelopeHaveIncorrectAddress {
            get {
                return ResourceManager.GetString("gateSoapEnvelopeHaveIncorrectAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} конверт не содержит данных {1}.
        /// </summary>
        internal static string gateSoapEnvelopeNotHaveRequiredData {
            get {
                return ResourceManager.GetString("gateSoapEnvelopeNotHaveRequiredData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} конверт {1} без документов.
        /// </summary>
        internal static string gateSoapEnvelopeRequiredException {
            get {
                return ResourceManager.GetString("gateSoapEnvelopeRequiredException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Запущен на.
        /// </summary>
        internal static string gateStarted {
            get {
                return ResourceManager.GetString("gateStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Запуск агента невозможен.
        /// </summary>
        internal static string gateStartNotAllowed {
            get {
                return ResourceManager.GetString("gateStartNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Невозможно определить структуру SWIFT-сообщения.
        /// </summary>
        internal static string gateSwiftBlockIncorrectException {
            get {
                return ResourceManager.GetString("gateSwiftBlockIncorrectException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не удается найти блок {0} сообщения {1}.
        /// </summary>
        internal static string gateSwiftBlockNotFoundException {
            get {
                return ResourceManager.GetString("gateSwiftBlockNotFoundException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не удается определить идентификатор ЭС в сообщении {0}.
        /// </summary>
        internal static string gateSwiftEDRefIDReceiveException {
            get {
                return ResourceManager.GetString("gateSwiftEDRefIDReceiveException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SWIFT-сообщение {0} неправильное.
        /// </summary>
        internal static string gateSwiftIncorrectIOException {
            get {
                return ResourceManager.GetString("gateSwiftIncorrectIOException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Одно SWIFT-сообщение может включать не более {0} документа.
        /// </summary>
        internal static string gateSwiftMaxDocsAmount {
            get {
                return ResourceManager.GetString("gateSwiftMaxDocsAmount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SWIFT-сообщение {0} с ЭС {1} добавлено к ранее созданному пакету.
        /// </summary>
        internal static string gateSwiftMessageAdded {
            get {
                return ResourceManager.GetString("gateSwiftMessageAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to :-+.
        /// </summary>
        internal static string gateSwiftMtFileNameSeparators {
            get {
                return ResourceManager.GetString("gateSwiftMtFileNameSeparators", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неправильный текст &apos;{0}&apos; вместо &apos;{1}&apos;.
        /// </summary>
        internal static string gateSwiftMtIncorrectFilename {
            get {
                return ResourceManager.GetString("gateSwiftMtIncorrectFilename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не удается определить идентификатор ЭС в файле {0}.
        /// </summary>
        internal static string gateSwiftMxEDRefIDReceiveException {
            get {
                return ResourceManager.GetString("gateSwiftMxEDRefIDReceiveException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to :-+.
        /// </summary>
        internal static string gateSwiftMxFileNameSeparators {
            get {
                return ResourceManager.GetString("gateSwiftMxFileNameSeparators", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неправильный текст {0} вместо {1}.
        /// </summary>
        internal static string gateSwiftMxIncorrectFilename {
            get {
                return ResourceManager.GetString("gateSwiftMxIncorrectFilename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SWIFT-M.
        /// </summary>
        internal static string gateSwiftMxName {
            get {
                return ResourceManager.GetString("gateSwiftMxName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Проверка SWIFT-формата сообщения завершена.
        /// </summary>
        internal static string gateSwiftMXValidationComplete {
            get {
                return ResourceManager.GetString("gateSwiftMXValidationComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Swift.
        /// </summary>
        internal static string gateSwiftName {
            get {
                return ResourceManager.GetString("gateSwiftName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не удается найти SWIFT BIC-код получателя в таблице GateSvc.
        /// </summary>
        internal static string gateSwiftReceiverSWIFTBICNotFoundException {
            get {
                return ResourceManager.GetString("gateSwiftReceiverSWIFTBICNotFoundException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar toSWIFT-переупаковка.
        /// </summary>
        internal static string gateSwiftRenum {
            get {
                return ResourceManager.GetString("gateSwiftRenum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не удается найти SWIFT BIC-код отправителя в таблице GateSvc.
        /// </summary>
        internal static string gateSwiftSenderSWIFTBICNotFoundException {
            get {
                return ResourceManager.GetString("gateSwiftSenderSWIFTBICNotFoundException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В сокращенном корешке слишком много входящих файлов с заданием кода защиты.
        /// </summary>
        internal static string gateTooManyValuesOfProtectionCodeException {
            get {
                return ResourceManager.GetString("gateTooManyValuesOfProtectionCodeException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не могут быть созданы один или несколько документов архива EDArch.
        /// </summary>
        internal static string gateUfebsEDObjIsNotCreatedException {
            get {
                return ResourceManager.GetString("gateUfebsEDObjIsNotCreatedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщение {0} не может быть обработано - неподдерживаемый тип.
        /// </summary>
        internal static string gateUfebsForbiddenMessTypeException {
            get {
                return ResourceManager.GetString("gateUfebsForbiddenMessTypeException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неверное количество атрибутов {0} в документе {1}: заданное {2} - найденное {3}.
        /// </summary>
        internal static string gateUfebsIncorrectDocCount {
            get {
                return ResourceManager.GetString("gateUfebsIncorrectDocCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неверное количество {0} документов в SWIFT-пакете {1}: заданное {2} - найденное {3}.
        /// </summary>
        internal static string gateUfebsIncorrectDocCount1 {
            get {
                return ResourceManager.GetString("gateUfebsIncorrectDocCount1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Проверка документов ЭС.
        /// </summary>
        internal static string gateUfebsName {
            get {
                return ResourceManager.GetString("gateUfebsName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Проверка структуры сообщения завершена.
        /// </summary>
        internal static string gateUfebsValidate {
            get {
                return ResourceManager.GetString("gateUfebsValidate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неверная дата ЭС в {0} {1} в сравнении с транспортным конвертом {2}.
        /// </summary>
        internal static string gateUfebsWrongEDDate {
            get {
                return ResourceManager.GetString("gateUfebsWrongEDDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неверный адресат ЭС в {0} {1} в сравнении с транспортным конвертом {2}.
        /// </summary>
        internal static string gateUfebsWrongEDReceiver {
            get {
                return ResourceManager.GetString("gateUfebsWrongEDReceiver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Обработка сообщения прервана, т.к. получен документ ненайденного типа {0}.
        /// </summary>
        internal static string gateUnknownDocTypeAcceptedException {
            get {
                return ResourceManager.GetString("gateUnknownDocTypeAcceptedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неправильный тип ЭС {0} вместо {1}.
        /// </summary>
        internal static string gateWrongEDTypeException {
            get {
                return ResourceManager.GetString("gateWrongEDTypeException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неправильный тип сообщения {0} для {1}.
        /// </summary>
        internal static string gateWrongMessageTypeException {
            get {
                return ResourceManager.GetString("gateWrongMessageTypeException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неправильный тип сообщения {0}.
        /// </summary>
        internal static string gateWrongUnknownTypeException {
            get {
                return ResourceManager.GetString("gateWrongUnknownTypeException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Имя файла {0} не соответствует формату {1}.
        /// </summary>
        internal static string IncorrectFileNameFormat {
            get {
                return ResourceManager.GetString("IncorrectFileNameFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В сигнальном конверте неверный вид исходного электронного документа, список возможных значений: {0}.
        /// </summary>
        internal static string InitialEdForEd598HasWrongType {
            get {
                return ResourceManager.GetString("InitialEdForEd598HasWrongType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В сигнальном конверте неверный вид исходного электронного документа - электронный документ без сопроводительного письма.
        /// </summary>
        internal static string InitialEdForEd598IsWithoutNotice {
            get {
                return ResourceManager.GetString("InitialEdForEd598IsWithoutNotice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не определён исходный электронный документ в сигнальном конверте.
        /// </summary>
        internal static string InitialEdNotFoundForEd598 {
            get {
                return ResourceManager.GetString("InitialEdNotFoundForEd598", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Уведомление об исполнении.
        /// </summary>
        internal static string KA {
            get {
                return ResourceManager.GetString("KA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Десериализованный исполняемый файл превышает максимальный допустимый размер.
        /// </summary>
        internal static string MaxUnpackedMessageSizeExceed {
            get {
                return ResourceManager.GetString("MaxUnpackedMessageSizeExceed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to остановлен.
        /// </summary>
        internal static string NotRunning {
            get {
                return ResourceManager.GetString("NotRunning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Агент ЭА.
        /// </summary>
        internal static string OutputResource {
            get {
                return ResourceManager.GetString("OutputResource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to При проверке формата сообщения возникла ошибка.&lt;{0}&gt;.
        /// </summary>
        internal static string OuValidationError {
            get {
                return ResourceManager.GetString("OuValidationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ServiceOffice.
        /// </summary>
        internal static string serviceOfficeOwnName {
            get {
                return ResourceManager.GetString("serviceOfficeOwnName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сервисный конверт SWIFT-MT.
        /// </summary>
        internal static string serviceOfficeSwiftMtName {
            get {
                return ResourceManager.GetString("serviceOfficeSwiftMtName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сервисный конверт SWIFT-MX, содержащий результаты проверки ЭС по формату сообщения.
        /// </summary>
        internal static string serviceOfficeSwiftMxNameEd506 {
            get {
                return ResourceManager.GetString("serviceOfficeSwiftMxNameEd506", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сервисный конверт SWIFT-MX, содержащий сигнальный конверт по ЭС.
        /// </summary>
        internal static string serviceOfficeSwiftMxNameEd514 {
            get {
                return ResourceManager.GetString("serviceOfficeSwiftMxNameEd514", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Из сообщения {0} извлечен ED598.
        /// </summary>
        internal static string SigEnvelopeExtracted {
            get {
                return ResourceManager.GetString("SigEnvelopeExtracted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Некорректный идентификатор документа.
        /// </summary>
        internal static string ralneVanChkNotMessageIDTo {
            get {
                return ResourceManager.GetString("ralneVanChkNotMessageIDTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 12:Свойство &quot;Агент создает непустую запись о документе которая иначе будет отклонена СО&quot; реквизита &quot;Исходные данные загрузки файла ЭС&quot; не заполнено - проверка провалена.
        /// </summary>
        internal static string ralneVanChkSOInitialEDNotFilled {
            get {
                return ResourceManager.GetString("ralneVanChkSOInitialEDNotFilled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 12:BIC-код отправителя не определен Агентом.
        /// </summary>
        internal static string ralneVanChkSOReceiverSwitfBicNotFound {
            get {
                return ResourceManager.GetString("ralneVanChkSOReceiverSwitfBicNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 12:Уникальный абонентский код получателя не определен Агентом (по заполнению реквизита &quot;Получатель документа&quot;).
        /// </summary>
        internal static string ralneVanChkSOReceiverUICNotFound {
            get {
                return ResourceManager.GetString("ralneVanChkSOReceiverUICNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 12:В транспортном конверте не задан обязательный параметр - InfoHelper[&quot;SenderUIC&quot;].
        /// </summary>
        internal static string ralneVanChkSOSenderUICNotFound {
            get {
                return ResourceManager.GetString("ralneVanChkSOSenderUICNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ошибка при обработке файла {0}.
        /// </summary>
        internal static string ralneVanLogFileHandlingError {
            get {
                return ResourceManager.GetString("ralneVanLogFileHandlingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Файл {0} не содержит ошибок, и он перемещается  в {1} каталог.
        /// </summary>
        internal static string ralneVanLogMessInputFileRemovedTo {
            get {
                return ResourceManager.GetString("ralneVanLogMessInputFileRemovedTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to пауза {0} сек..
        /// </summary>
        internal static string ralneVanLogWarnWaitTimeIsOver {
            get {
                return ResourceManager.GetString("ralneVanLogWarnWaitTimeIsOver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Истекло ограничение по времени - {0} мин.
        /// </summary>
        internal static string TimeoutSendLimit {
            get {
                return ResourceManager.GetString("TimeoutSendLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ведомость.
        /// </summary>
        internal static string ZK {
            get {
                return ResourceManager.GetString("ZK", resourceCulture);
            }
        }
    }
}

namespace beltatra.Oper.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("beltatra.Oper.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Операционный день {0:dd.MM.yyyy} уже открыт.
        /// </summary>
        internal static string bdAlreadyOpened {
            get {
                return ResourceManager.GetString("bdAlreadyOpened", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Фамилия владельца сертификата: {0}.
        /// </summary>
        internal static string CertificateLastName {
            get {
                return ResourceManager.GetString("CertificateLastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Номер сертификата: {0}.
        /// </summary>
        internal static string CertificateNumber {
            get {
                return ResourceManager.GetString("CertificateNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Владелец сертификата: {0}.
        /// </summary>
        internal static string CertificateOwner {
            get {
                return ResourceManager.GetString("CertificateOwner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Срок действия сертификата: с {0} по {1}.
        /// </summary>
        internal static string CertificateValidityPeriod {
            get {
                return ResourceManager.GetString("CertificateValidityPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Дата операционного дня изменена с {0:dd.MM.yyyy} на {1:dd.MM.yyyy}.
        /// </summary>
        internal static string changeBDDate {
            get {
                return ResourceManager.GetString("changeBDDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Для файла &quot;{0}&quot; сформирован конверт с подписью ЭС.
        /// </summary>
        internal static string CreateSigEnvelope {
            get {
                return ResourceManager.GetString("CreateSigEnvelope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Добавление сообщений SWIFT MT.
        /// </summary>
        internal static string ed503addSwiftCaption {
            get {
                return ResourceManager.GetString("ed503addSwiftCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Файл {0}: неверный блок.
        /// </summary>
        internal static string ed503errIncorrectBlockInFile {
            get {
                return ResourceManager.GetString("ed503errIncorrectBlockInFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Файл {0}: БИК SWIFT получателя {1} отличается от {2}.
        /// </summary>
        internal static string ed503errWrongReceiverBICInFile {
            get {
                return ResourceManager.GetString("ed503errWrongReceiverBICInFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Файл {0}: БИК SWIFT отправителя {1} отличается от {2}.
        /// </summary>
        internal static string ed503errWrongSenderBICInFile {
            get {
                return ResourceManager.GetString("ed503errWrongSenderBICInFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неверный формат сообщения SWIFT MT: {0} {1}.
        /// </summary>
        internal static string ed503WrongSwiftFormatException {
            get {
                return ResourceManager.GetString("ed503WrongSwiftFormatException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Добавление документов TSLC.
        /// </summary>
        internal static string ed504AddingTSLCMessCaption {
            get {
                return ResourceManager.GetString("ed504AddingTSLCMessCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Список документов пуст.
        /// </summary>
        internal static string ed504EmptyDocsListError {
            get {
                return ResourceManager.GetString("ed504EmptyDocsListError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неверный формат документа TSLC: .
        /// </summary>
        internal static string ed504InvalidTSLCFormatException {
            get {
                return ResourceManager.GetString("ed504InvalidTSLCFormatException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Файл {0}: не указаны номер сессии терминала ({1}) или тип формата ({2}).
        /// </summary>
        internal static string ed504MissingFileDetailsError {
            get {
                return ResourceManager.GetString("ed504MissingFileDetailsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неверный УИС получателя.
        /// </summary>
        internal static string ed504WrongParamValueError {
            get {
                return ResourceManager.GetString("ed504WrongParamValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Список типов сообщений пуст.
        /// </summary>
        internal static string ed506errEmptyDocList {
            get {
                return ResourceManager.GetString("ed506errEmptyDocList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Добавить.
        /// </summary>
        internal static string ed512AddText {
            get {
                return ResourceManager.GetString("ed512AddText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Добавить тип сообщения.
        /// </summary>
        internal static string ed512AddTypeText {
            get {
                return ResourceManager.GetString("ed512AddTypeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Все типы сообщений.
        /// </summary>
        internal static string ed512AllSwiftTypes {
            get {
                return ResourceManager.GetString("ed512AllSwiftTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Укажите УИС из 10 цифр.
        /// </summary>
        internal static string ed512errEmptyField {
            get {
                return ResourceManager.GetString("ed512errEmptyField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отправитель.
        /// </summary>
        internal static string ed512SenderInfo {
            get {
                return ResourceManager.GetString("ed512SenderInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Добавление сообщений SWIFT MX.
        /// </summary>
        internal static string ed514addSwiftCaption {
            get {
                return ResourceManager.GetString("ed514addSwiftCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Файл {0}: БИК SWIFT получателя {1} отличается от {2}.
        /// </summary>
        internal static string ed514errWrongReceiverBICInFile {
            get {
                return ResourceManager.GetString("ed514errWrongReceiverBICInFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Файл {0}: БИК SWIFT отправителя {1} отличается от {2}.
        /// </summary>
        internal static string ed514errWrongSenderBICInFile {
            get {
                return ResourceManager.GetString("ed514errWrongSenderBICInFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неверный формат сообщения SWIFT MX: {0} {1}.
        /// </summary>
        internal static string ed514WrongSwiftFormatException {
            get {
                return ResourceManager.GetString("ed514WrongSwiftFormatException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Файл {0}: не указаны номер сессии терминала ({1}) или тип формата ({2}).
        /// </summary>
        internal static string edIsoParametersRequired {
            get {
                return ResourceManager.GetString("edIsoParametersRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Превышено допустимое число вложений: {0}.
        /// </summary>
        internal static string edMaxAttachmentCountExceeded {
            get {
                return ResourceManager.GetString("edMaxAttachmentCountExceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не удалось прочитать данные сообщения.
        /// </summary>
        internal static string FailedToReadMessageData {
            get {
                return ResourceManager.GetString("FailedToReadMessageData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Имя файла: {0}.
        /// </summary>
        internal static string FileName {
            get {
                return ResourceManager.GetString("FileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщение декодировано.
        /// </summary>
        internal static string gateLogMessageDecoded {
            get {
                return ResourceManager.GetString("gateLogMessageDecoded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщение распаковано.
        /// </summary>
        internal static string gateLogMessageUnpacked {
            get {
                return ResourceManager.GetString("gateLogMessageUnpacked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неизвестный тип сообщения TSLC.
        /// </summary>
        internal static string InvalidTslcMessageType {
            get {
                return ResourceManager.GetString("InvalidTslcMessageType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Лимит.
        /// </summary>
        internal static string limitDialogFormCaption {
            get {
                return ResourceManager.GetString("limitDialogFormCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Следующий операционный день откроется в {0} (UTC {1}).
        /// </summary>
        internal static string nextBusinessDayTime {
            get {
                return ResourceManager.GetString("nextBusinessDayTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Код авторизации сформирован.
        /// </summary>
        internal static string ofACIsGenerated {
            get {
                return ResourceManager.GetString("ofACIsGenerated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Код авторизации проверен.
        /// </summary>
        internal static string ofACIsVerified {
            get {
                return ResourceManager.GetString("ofACIsVerified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Контроль ЭС перед отправкой.
        /// </summary>
        internal static string ofControlFormCaption {
            get {
                return ResourceManager.GetString("ofControlFormCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Должностное лицо.
        /// </summary>
        internal static string officialPersonInfoFormCaption {
            get {
                return ResourceManager.GetString("officialPersonInfoFormCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Начата обработка файла {0}.
        /// </summary>
        internal static string ofFileProcessingStartedReport {
            get {
                return ResourceManager.GetString("ofFileProcessingStartedReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭС № {0} отправлено повторно.
        /// </summary>
        internal static string ofMessageReSentReport {
            get {
                return ResourceManager.GetString("ofMessageReSentReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭС № {0} отправлено.
        /// </summary>
        internal static string ofMessageSentReport {
            get {
                return ResourceManager.GetString("ofMessageSentReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Повторно отправлено {0} из {1} сообщений.
        /// </summary>
        internal static string ofMessagesReSentReport {
            get {
                return ResourceManager.GetString("ofMessagesReSentReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выбрано сообщений: {0}, отправлено: {1}, из них повторно: {2}.
        /// </summary>
        internal static string ofMessagesSentFullReport {
            get {
                return ResourceManager.GetString("ofMessagesSentFullReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отправлено {0} из {1} сообщений.
        /// </summary>
        internal static string ofMessagesSentReport {
            get {
                return ResourceManager.GetString("ofMessagesSentReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщение {0} не найдено в хранилище.
        /// </summary>
        internal static string ofMessNotFoundError {
            get {
                return ResourceManager.GetString("ofMessNotFoundError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщения не отправлены.
        /// </summary>
        internal static string ofMessNotSent {
            get {
                return ResourceManager.GetString("ofMessNotSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Обработка ЭС № {0}.
        /// </summary>
        internal static string ofMessProcessingCaption {
            get {
                return ResourceManager.GetString("ofMessProcessingCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭС № {0} заблокировано, обработка запрещена.
        /// </summary>
        internal static string ofMessProcessingDisabledText {
            get {
                return ResourceManager.GetString("ofMessProcessingDisabledText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ЭС № {0} уже отправлялось. Отправить повторно?.
        /// </summary>
        internal static string ofMessReProcessingQuestion {
            get {
                return ResourceManager.GetString("ofMessReProcessingQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Продолжить отправку остальных сообщений?.
        /// </summary>
        internal static string ofMessSendingQuestion {
            get {
                return ResourceManager.GetString("ofMessSendingQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отправка сообщений.
        /// </summary>
        internal static string ofNullAttrErrAction {
            get {
                return ResourceManager.GetString("ofNullAttrErrAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Нет атрибутов записи {0}.
        /// </summary>
        internal static string ofNullAttrErrText {
            get {
                return ResourceManager.GetString("ofNullAttrErrText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to из {0}.
        /// </summary>
        internal static string ofPagesCount {
            get {
                return ResourceManager.GetString("ofPagesCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  (повторно).
        /// </summary>
        internal static string ofRepeated {
            get {
                return ResourceManager.GetString("ofRepeated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отправить.
        /// </summary>
        internal static string ofSendButton {
            get {
                return ResourceManager.GetString("ofSendButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщению присвоено имя файла {0}.
        /// </summary>
        internal static string ofSetFileNameReport {
            get {
                return ResourceManager.GetString("ofSetFileNameReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Подписать и отправить.
        /// </summary>
        internal static string ofSignAndSendButton {
            get {
                return ResourceManager.GetString("ofSignAndSendButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Пропустить.
        /// </summary>
        internal static string ofSkipButton {
            get {
                return ResourceManager.GetString("ofSkipButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Прервать.
        /// </summary>
        internal static string ofStopButton {
            get {
                return ResourceManager.GetString("ofStopButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Все файлы (*.*)|*.*.
        /// </summary>
        internal static string operAllFilesFilter {
            get {
                return ResourceManager.GetString("operAllFilesFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Любой.
        /// </summary>
        internal static string operAny {
            get {
                return ResourceManager.GetString("operAny", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Любые типы.
        /// </summary>
        internal static string operAnyTypes {
            get {
                return ResourceManager.GetString("operAnyTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Операционист отправил ЭС.
        /// </summary>
        internal static string OperatorSentEM {
            get {
                return ResourceManager.GetString("OperatorSentEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Операционист подписал и отправил ЭС.
        /// </summary>
        internal static string OperatorSignedAndSentEM {
            get {
                return ResourceManager.GetString("OperatorSignedAndSentEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Операционист пропустил ЭС.
        /// </summary>
        internal static string OperatorSkippedEM {
            get {
                return ResourceManager.GetString("OperatorSkippedEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Операционист прервал отправку.
        /// </summary>
        internal static string OperatorStoppedSending {
            get {
                return ResourceManager.GetString("OperatorStoppedSending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Просмотр файла.
        /// </summary>
        internal static string operBELTATRAFileViewing {
            get {
                return ResourceManager.GetString("operBELTATRAFileViewing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отмена.
        /// </summary>
        internal static string operCancel {
            get {
                return ResourceManager.GetString("operCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Создано ЭС {0} № {1} от {2}.
        /// </summary>
        internal static string operDocumentCreated {
            get {
                return ResourceManager.GetString("operDocumentCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &amp;Документы.
        /// </summary>
        internal static string operMenuDocuments {
            get {
                return ResourceManager.GetString("operMenuDocuments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В&amp;ыход.
        /// </summary>
        internal static string operMenuExit {
            get {
                return ResourceManager.GetString("operMenuExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &amp;Файл.
        /// </summary>
        internal static string operMenuFile {
            get {
                return ResourceManager.GetString("operMenuFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Монитор &amp;шлюзов.
        /// </summary>
        internal static string operMenuGates {
            get {
                return ResourceManager.GetString("operMenuGates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Монитор &amp;сообщений.
        /// </summary>
        internal static string operMenuMessages {
            get {
                return ResourceManager.GetString("operMenuMessages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Новое ED504 (документы TSLC)....
        /// </summary>
        internal static string operMenuNewEd504 {
            get {
                return ResourceManager.GetString("operMenuNewEd504", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Новый запрос ED540....
        /// </summary>
        internal static string operMenuNewEd540 {
            get {
                return ResourceManager.GetString("operMenuNewEd540", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &amp;Дата обработки....
        /// </summary>
        internal static string operMenuProcDate {
            get {
                return ResourceManager.GetString("operMenuProcDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &amp;Отправить выбранные.
        /// </summary>
        internal static string operMenuSend {
            get {
                return ResourceManager.GetString("operMenuSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &amp;Сервис.
        /// </summary>
        internal static string operMenuService {
            get {
                return ResourceManager.GetString("operMenuService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &amp;Вид.
        /// </summary>
        internal static string operMenuView {
            get {
                return ResourceManager.GetString("operMenuView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &amp;Просмотр файла....
        /// </summary>
        internal static string operMenuViewFile {
            get {
                return ResourceManager.GetString("operMenuViewFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Операционист.
        /// </summary>
        internal static string operOperator {
            get {
                return ResourceManager.GetString("operOperator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Операционный день: {0}.
        /// </summary>
        internal static string operProcDate {
            get {
                return ResourceManager.GetString("operProcDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сохранить.
        /// </summary>
        internal static string operSave {
            get {
                return ResourceManager.GetString("operSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Изменить.
        /// </summary>
        internal static string operUpdate {
            get {
                return ResourceManager.GetString("operUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Поле должно быть заполнено.
        /// </summary>
        internal static string personFieldDatarequired {
            get {
                return ResourceManager.GetString("personFieldDatarequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Смена даты обработки.
        /// </summary>
        internal static string procDateChangeCaption {
            get {
                return ResourceManager.GetString("procDateChangeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Дата обработки изменена с {0} на {1}.
        /// </summary>
        internal static string procDateChangeText {
            get {
                return ResourceManager.GetString("procDateChangeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Изменение даты обработки.
        /// </summary>
        internal static string procDateChanging {
            get {
                return ResourceManager.GetString("procDateChanging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Укажите дату обработки.
        /// </summary>
        internal static string procDateNeeded {
            get {
                return ResourceManager.GetString("procDateNeeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to За закрытый операционный день есть отвергнутые документы.
        /// </summary>
        internal static string procDateThereAreRejected {
            get {
                return ResourceManager.GetString("procDateThereAreRejected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Часовой пояс: {0}.
        /// </summary>
        internal static string selectedTimezone {
            get {
                return ResourceManager.GetString("selectedTimezone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Смена операционного дня по таймеру.
        /// </summary>
        internal static string setBDChangeTimer {
            get {
                return ResourceManager.GetString("setBDChangeTimer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Интервал таймера: {0} мс.
        /// </summary>
        internal static string timerSetInterval {
            get {
                return ResourceManager.GetString("timerSetInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Просмотр подписи перед отправкой.
        /// </summary>
        internal static string ViewingSignatureBeforeSending {
            get {
                return ResourceManager.GetString("ViewingSignatureBeforeSending", resourceCulture);
            }
        }
    }
}

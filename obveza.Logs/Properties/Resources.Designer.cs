namespace obveza.Logs.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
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
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("obveza.Logs.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на 
        ///Запись в лог-файл протокола &apos;{0}&apos;.
        ///	Выполнил: &apos;{1}&apos;.
        ///	Отметка времени: &apos;{2}&apos;.
        ///	Сообщение об ошибке: &apos;{3}&apos; [&apos;{4}&apos;]
        ///.
        /// </summary>
        internal static string ActionLogWrite {
            get {
                return ResourceManager.GetString("ActionLogWrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фукнция &apos;{0}&apos;.
        /// </summary>
        internal static string ActionName {
            get {
                return ResourceManager.GetString("ActionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удается сбросить событие, не существует.
        /// </summary>
        internal static string CantResetPauseEvent {
            get {
                return ResourceManager.GetString("CantResetPauseEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удается установить событие, не существует.
        /// </summary>
        internal static string CantSetPauseEvent {
            get {
                return ResourceManager.GetString("CantSetPauseEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка текущей даты.
        /// </summary>
        internal static string CheckDateAction {
            get {
                return ResourceManager.GetString("CheckDateAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Лог открыт с [&apos;{0}:&apos;], текущая дата [&apos;{1}:&apos;].
        /// </summary>
        internal static string CheckDateText {
            get {
                return ResourceManager.GetString("CheckDateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Журнал событий.
        /// </summary>
        internal static string EventLogInfoAction {
            get {
                return ResourceManager.GetString("EventLogInfoAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл описателя лога не найден.
        /// </summary>
        internal static string obvezaDailyDescriptorNotFoundException {
            get {
                return ResourceManager.GetString("obvezaDailyDescriptorNotFoundException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл описателя протокола не найден.
        /// </summary>
        internal static string obvezaDailyPrtclDescrFileNotFoundException {
            get {
                return ResourceManager.GetString("obvezaDailyPrtclDescrFileNotFoundException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл описателя протокола недоступен.
        /// </summary>
        internal static string obvezaDailyPrtclDescrFileUnaviableException {
            get {
                return ResourceManager.GetString("obvezaDailyPrtclDescrFileUnaviableException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка регистрации файла лога. Файл уже зарегистрирован..
        /// </summary>
        internal static string obvezaFileAlreadyRegisteredException {
            get {
                return ResourceManager.GetString("obvezaFileAlreadyRegisteredException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно считать хеш.
        /// </summary>
        internal static string obvezaLogCannotReadFileHash {
            get {
                return ResourceManager.GetString("obvezaLogCannotReadFileHash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка сертификата безопасного подключения.
        /// </summary>
        internal static string obvezaLogCertificateError {
            get {
                return ResourceManager.GetString("obvezaLogCertificateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сбой инициализации связи через TCP сокет (входной порт {0}, адрес {1}, выходной порт {2}).
        /// </summary>
        internal static string obvezaLogConnectionImpossibleException {
            get {
                return ResourceManager.GetString("obvezaLogConnectionImpossibleException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Критическая ошибка модуля.
        /// </summary>
        internal static string obvezaLogCriticalErrorException {
            get {
                return ResourceManager.GetString("obvezaLogCriticalErrorException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на нарушена.
        /// </summary>
        internal static string obvezaLogDamaged {
            get {
                return ResourceManager.GetString("obvezaLogDamaged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Требование наименования протокола.
        /// </summary>
        internal static string obvezaLogDemandName {
            get {
                return ResourceManager.GetString("obvezaLogDemandName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка открытия лога.
        ///Описатель протокола не найден [&apos;{0}:&apos;]..
        /// </summary>
        internal static string obvezaLogDescriptorNotFoundError {
            get {
                return ResourceManager.GetString("obvezaLogDescriptorNotFoundError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на выключен.
        /// </summary>
        internal static string obvezaLogDisabled {
            get {
                return ResourceManager.GetString("obvezaLogDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при записи в лог.
        /// </summary>
        internal static string obvezaLogErrorCaption {
            get {
                return ResourceManager.GetString("obvezaLogErrorCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл повреждён.
        /// </summary>
        internal static string obvezaLogFileDamagedError {
            get {
                return ResourceManager.GetString("obvezaLogFileDamagedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Повреждение файла.
        /// </summary>
        internal static string obvezaLogFileDamagedErrorCaption {
            get {
                return ResourceManager.GetString("obvezaLogFileDamagedErrorCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка записи заложенного хеша.Содержимое файла записи [&apos;{0}&apos;].
        /// </summary>
        internal static string obvezaLogFileHashWiteError {
            get {
                return ResourceManager.GetString("obvezaLogFileHashWiteError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Целостность файла лога нарушена.Файл станет доступен для чтения но только администратору..
        /// </summary>
        internal static string obvezaLogFileIntegrityViolated {
            get {
                return ResourceManager.GetString("obvezaLogFileIntegrityViolated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка позиционирования потока в файле записей лога.Попытка переместить поток за искомый блок [&apos;{0}:&apos;]..
        /// </summary>
        internal static string obvezaLogFileSeekError {
            get {
                return ResourceManager.GetString("obvezaLogFileSeekError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поиск файла журнала по дате.
        /// </summary>
        internal static string obvezaLogFindFileByDateCaption {
            get {
                return ResourceManager.GetString("obvezaLogFindFileByDateCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка инициализации.
        /// </summary>
        internal static string obvezaLogInitErrorCaption {
            get {
                return ResourceManager.GetString("obvezaLogInitErrorCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка инициализации. Проверьте доступность папки каталогов [&apos;{0}&apos;], и ее подпапок..
        /// </summary>
        internal static string obvezaLogInitErrorMessage {
            get {
                return ResourceManager.GetString("obvezaLogInitErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Инициализация.
        /// </summary>
        internal static string obvezaLogInitializationCaption {
            get {
                return ResourceManager.GetString("obvezaLogInitializationCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Лог открыт с [&apos;{0}:&apos;], текущая дата [&apos;{1}:&apos;]..
        /// </summary>
        internal static string obvezaLogInitializationMessage {
            get {
                return ResourceManager.GetString("obvezaLogInitializationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Журнал.
        /// </summary>
        internal static string obvezaLogJournalCaption {
            get {
                return ResourceManager.GetString("obvezaLogJournalCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Следующий файл лога:.
        /// </summary>
        internal static string obvezaLogNextProtocolFileIs {
            get {
                return ResourceManager.GetString("obvezaLogNextProtocolFileIs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на не нарушена.
        /// </summary>
        internal static string obvezaLogNotDamaged {
            get {
                return ResourceManager.GetString("obvezaLogNotDamaged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предыдущий файл лога был:.
        /// </summary>
        internal static string obvezaLogPrevProtocolFileWas {
            get {
                return ResourceManager.GetString("obvezaLogPrevProtocolFileWas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка работы протокола.
        /// </summary>
        internal static string obvezaLogProtFileRemoveCaption {
            get {
                return ResourceManager.GetString("obvezaLogProtFileRemoveCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл имеет непозволительно старую дату создания и был удалён.
        /// </summary>
        internal static string obvezaLogProtFileRemoveDetails {
            get {
                return ResourceManager.GetString("obvezaLogProtFileRemoveDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Штатно.
        /// </summary>
        internal static string obvezaLogProtocolAllowed {
            get {
                return ResourceManager.GetString("obvezaLogProtocolAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка работы протокола.
        /// </summary>
        internal static string obvezaLogProtocolCaption {
            get {
                return ResourceManager.GetString("obvezaLogProtocolCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Контроль цели.
        /// </summary>
        internal static string obvezaLogProtocolCheck {
            get {
                return ResourceManager.GetString("obvezaLogProtocolCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описатель повреждён.
        /// </summary>
        internal static string obvezaLogProtocolFileDamagedError {
            get {
                return ResourceManager.GetString("obvezaLogProtocolFileDamagedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Повреждён файл описателя протокола.
        /// </summary>
        internal static string obvezaLogProtocolFileDamagedException {
            get {
                return ResourceManager.GetString("obvezaLogProtocolFileDamagedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл описателя протокола пуст.
        /// </summary>
        internal static string obvezaLogProtocolFileIsEmptyException {
            get {
                return ResourceManager.GetString("obvezaLogProtocolFileIsEmptyException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переименовать &apos;{0}&apos; не удалось..
        /// </summary>
        internal static string obvezaLogProtocolFileRenamedError {
            get {
                return ResourceManager.GetString("obvezaLogProtocolFileRenamedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запрещено.
        /// </summary>
        internal static string obvezaLogProtocolForbidden {
            get {
                return ResourceManager.GetString("obvezaLogProtocolForbidden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка формата файла протокола.Файл имеет неправильную структуру [&apos;{0}:&apos;].
        /// </summary>
        internal static string obvezaLogProtocolFormatViolationError {
            get {
                return ResourceManager.GetString("obvezaLogProtocolFormatViolationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка инициализации описателя протокола.
        /// </summary>
        internal static string obvezaLogProtocolInitErrorException {
            get {
                return ResourceManager.GetString("obvezaLogProtocolInitErrorException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неудача чтения внутреннего имени протокола.
        /// </summary>
        internal static string obvezaLogProtocolInternalNameReadingFailsException {
            get {
                return ResourceManager.GetString("obvezaLogProtocolInternalNameReadingFailsException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предупреждение о следующем протоколе..
        /// </summary>
        internal static string obvezaLogProtocolMessage {
            get {
                return ResourceManager.GetString("obvezaLogProtocolMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Протокол не открыт.
        ///Обратитесь к администратору..
        /// </summary>
        internal static string obvezaLogProtocolNotOpenException {
            get {
                return ResourceManager.GetString("obvezaLogProtocolNotOpenException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка записи в лог.
        /// </summary>
        internal static string obvezaLogProtocolWriteError {
            get {
                return ResourceManager.GetString("obvezaLogProtocolWriteError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка работы протокола.
        /// </summary>
        internal static string obvezaLogPrtclCheckingDetails {
            get {
                return ResourceManager.GetString("obvezaLogPrtclCheckingDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Повреждён файл описателя лога.
        /// </summary>
        internal static string obvezaLogPrtclDescrFileDamagedException {
            get {
                return ResourceManager.GetString("obvezaLogPrtclDescrFileDamagedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл описателя лога пуст.
        /// </summary>
        internal static string obvezaLogPrtclDescrIsEmptyException {
            get {
                return ResourceManager.GetString("obvezaLogPrtclDescrIsEmptyException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл описателя лога не найден.
        /// </summary>
        internal static string obvezaLogPrtclDescrNotFoundException {
            get {
                return ResourceManager.GetString("obvezaLogPrtclDescrNotFoundException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл описателя лога недоступен.
        /// </summary>
        internal static string obvezaLogPrtclDescrUnaviableException {
            get {
                return ResourceManager.GetString("obvezaLogPrtclDescrUnaviableException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл повреждён.
        /// </summary>
        internal static string obvezaLogPrtclFileDamagedException {
            get {
                return ResourceManager.GetString("obvezaLogPrtclFileDamagedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует файл протокола.
        /// </summary>
        internal static string obvezaLogPrtclFileIsMissingError {
            get {
                return ResourceManager.GetString("obvezaLogPrtclFileIsMissingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка наличия папки каталога.
        /// </summary>
        internal static string obvezaLogsFolderExistenseErrorCaption {
            get {
                return ResourceManager.GetString("obvezaLogsFolderExistenseErrorCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Папка каталогов не существует [&apos;{0}:&apos;].
        /// </summary>
        internal static string obvezaLogsFolderNotExistsException {
            get {
                return ResourceManager.GetString("obvezaLogsFolderNotExistsException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка фрейминга TLS соединения.
        /// </summary>
        internal static string obvezaLogTLSConnFramingException {
            get {
                return ResourceManager.GetString("obvezaLogTLSConnFramingException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Требуется поток транспорта.
        /// </summary>
        internal static string obvezaLogTransportThreadRequiredException {
            get {
                return ResourceManager.GetString("obvezaLogTransportThreadRequiredException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невочможно вычислить хеш.
        /// </summary>
        internal static string obvezaLogUnableToComputeFileHash {
            get {
                return ResourceManager.GetString("obvezaLogUnableToComputeFileHash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поток фиксации логируемых событий.
        /// </summary>
        internal static string obvezaLogWriterThreadName {
            get {
                return ResourceManager.GetString("obvezaLogWriterThreadName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись в файл сопроводительный [&apos;{0}&apos;], считанный хеш не правильной длины (&apos;{1}&apos;)..
        /// </summary>
        internal static string obvezaLogWrongHASHLengthException {
            get {
                return ResourceManager.GetString("obvezaLogWrongHASHLengthException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно определить формат генерации записей журнала.
        /// </summary>
        internal static string obvezaLogWrongProtocolFileFormatException {
            get {
                return ResourceManager.GetString("obvezaLogWrongProtocolFileFormatException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверное имя файла.
        /// </summary>
        internal static string obvezaLogWrongProtocolFileNameException {
            get {
                return ResourceManager.GetString("obvezaLogWrongProtocolFileNameException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно сохранить описатель протокола.Файл недоступен.
        /// </summary>
        internal static string obvezaPrtclDescrFileUnaviableException {
            get {
                return ResourceManager.GetString("obvezaPrtclDescrFileUnaviableException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка инициализации протокола логирования.
        /// </summary>
        internal static string LogInitError {
            get {
                return ResourceManager.GetString("LogInitError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка записи лог-файла.
        /// </summary>
        internal static string LogWriteError {
            get {
                return ResourceManager.GetString("LogWriteError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при подсчете контрольной суммы лог-файла лог-файла.(Файл &apos;{0}&apos;).
        /// </summary>
        internal static string LogWriterHashError {
            get {
                return ResourceManager.GetString("LogWriterHashError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция запускаемого потока не запущена.
        /// </summary>
        internal static string NotRunningException {
            get {
                return ResourceManager.GetString("NotRunningException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начало нового лога.
        /// </summary>
        internal static string startNewLogAction {
            get {
                return ResourceManager.GetString("startNewLogAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка нового лог-файла сорвлась.
        /// </summary>
        internal static string startNewLogException {
            get {
                return ResourceManager.GetString("startNewLogException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Инициализирован и открыт новый лог-файл &apos;{0}&apos;.
        /// </summary>
        internal static string startNewLogText {
            get {
                return ResourceManager.GetString("startNewLogText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция запускаемого потока еще запущена.
        /// </summary>
        internal static string StillRunningException {
            get {
                return ResourceManager.GetString("StillRunningException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция отправки системного журнала.
        /// </summary>
        internal static string sysLogMessSendCaption {
            get {
                return ResourceManager.GetString("sysLogMessSendCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Системный журнал не получил запись.
        ///	Причина &apos;{0}&apos;.
        /// </summary>
        internal static string sysLogMessSendErrorText {
            get {
                return ResourceManager.GetString("sysLogMessSendErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверьте окружение.
        ///.
        /// </summary>
        internal static string sysLogMessSendErrorTraceText {
            get {
                return ResourceManager.GetString("sysLogMessSendErrorTraceText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на отсутствует соединение.
        /// </summary>
        internal static string sysLogMessSendNoConnection {
            get {
                return ResourceManager.GetString("sysLogMessSendNoConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трассировочные метки модуля отключены.
        /// </summary>
        internal static string TraceMessagesDisabled {
            get {
                return ResourceManager.GetString("TraceMessagesDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трассировочные метки модуля включены.
        /// </summary>
        internal static string TraceMessagesEnabled {
            get {
                return ResourceManager.GetString("TraceMessagesEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Prefix.
        /// </summary>
        internal static string UarmNamePrefix {
            get {
                return ResourceManager.GetString("UarmNamePrefix", resourceCulture);
            }
        }
    }
}

namespace beltatra.Gate.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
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
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("beltatra.Gate.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на &quot;Ошибка закрытия sender для устройства \&quot;{0}\&quot;: {1} , {2}-{3}&quot;.
        /// </summary>
        internal static string AmqpSenderCloseError {
            get {
                return ResourceManager.GetString("AmqpSenderCloseError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Ошибка создания sender для устройства \&quot;{0}\&quot;: {1}&quot;.
        /// </summary>
        internal static string AmqpSenderCreateError {
            get {
                return ResourceManager.GetString("AmqpSenderCreateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось перенести файл с ошибкой {0}.
        /// </summary>
        internal static string CopyFileError {
            get {
                return ResourceManager.GetString("CopyFileError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для файла &quot;{0}&quot; был сформирован конверт с подписью ЭД..
        /// </summary>
        internal static string CreateSigEnvelope {
            get {
                return ResourceManager.GetString("CreateSigEnvelope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запрещена работа.
        /// </summary>
        internal static string Disabled {
            get {
                return ResourceManager.GetString("Disabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешена работа.
        /// </summary>
        internal static string Enabled {
            get {
                return ResourceManager.GetString("Enabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка выгрузки в ИС &quot;{0}&quot;: {1}.
        /// </summary>
        internal static string ErrorDirOutputEmpty {
            get {
                return ResourceManager.GetString("ErrorDirOutputEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Устройство, указанное для загрузки ошибок, не разрешено к использованию..
        /// </summary>
        internal static string ErrorOutputDisabled {
            get {
                return ResourceManager.GetString("ErrorOutputDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл в ИС &quot;{0}&quot; =&gt; {1}.
        /// </summary>
        internal static string FileUploaded {
            get {
                return ResourceManager.GetString("FileUploaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [END].
        /// </summary>
        internal static string gateEnd {
            get {
                return ResourceManager.GetString("gateEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [END] {0}.
        /// </summary>
        internal static string gateEndError {
            get {
                return ResourceManager.GetString("gateEndError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [INIT] {0}.
        /// </summary>
        internal static string gateInitError {
            get {
                return ResourceManager.GetString("gateInitError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перед запуском необходимо вызвать Initialize.
        /// </summary>
        internal static string gateInitNotPerformed {
            get {
                return ResourceManager.GetString("gateInitNotPerformed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [Gate:Info] Входящий файл {0} помещен в хранилище с номером {1}.
        /// </summary>
        internal static string gateRecordInserted {
            get {
                return ResourceManager.GetString("gateRecordInserted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [STOP].
        /// </summary>
        internal static string gateStop {
            get {
                return ResourceManager.GetString("gateStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [STOP] {0}.
        /// </summary>
        internal static string gateStopError {
            get {
                return ResourceManager.GetString("gateStopError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конечный ресурс недоступен: {0}.
        /// </summary>
        internal static string HostUnAvailable {
            get {
                return ResourceManager.GetString("HostUnAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файловый ресурс &quot;{0}&quot;.
        /// </summary>
        internal static string InputResource {
            get {
                return ResourceManager.GetString("InputResource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Превышен максимальный разрешенный размер сообщения! Размер Вашего сообщения {0} байт, допустимый размер {1} байт..
        /// </summary>
        internal static string MaxMessageSizeExceed {
            get {
                return ResourceManager.GetString("MaxMessageSizeExceed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение &quot;{0}&quot; загружено в место назначения.
        /// </summary>
        internal static string MessageUploadedToDestination {
            get {
                return ResourceManager.GetString("MessageUploadedToDestination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выходной файл уже существует.
        /// </summary>
        internal static string OutputFileAlreadyExists {
            get {
                return ResourceManager.GetString("OutputFileAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Исходящий файл в собственном формате.
        /// </summary>
        internal static string OutputOwnFormat {
            get {
                return ResourceManager.GetString("OutputOwnFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выходной файловый ресурс &quot;{0}&quot;.
        /// </summary>
        internal static string OutputResource {
            get {
                return ResourceManager.GetString("OutputResource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Исходящий файл SWIFT.
        /// </summary>
        internal static string OutputSWIFT {
            get {
                return ResourceManager.GetString("OutputSWIFT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Исходящий файл SWIFTMX.
        /// </summary>
        internal static string OutputSwiftMx {
            get {
                return ResourceManager.GetString("OutputSwiftMx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Исходящий файл ED-212.
        /// </summary>
        internal static string OutputUFEBS {
            get {
                return ResourceManager.GetString("OutputUFEBS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внешний ресурс недоступен: {0}.
        /// </summary>
        internal static string ResourceUnaviable {
            get {
                return ResourceManager.GetString("ResourceUnaviable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обрабатывается входящее ЭП для {0} {1} от {2} #{3}.
        /// </summary>
        internal static string ServiceOfficeIncomingMessagesPerforming {
            get {
                return ResourceManager.GetString("ServiceOfficeIncomingMessagesPerforming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЭП было выгружено для {0} {1} от {2} #{3}.
        /// </summary>
        internal static string ServiceOfficeMessageUploadedToFile {
            get {
                return ResourceManager.GetString("ServiceOfficeMessageUploadedToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не указан делегат события.
        /// </summary>
        internal static string beltatraCommErrDelegateNotSpecified {
            get {
                return ResourceManager.GetString("beltatraCommErrDelegateNotSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Очередь запросов пуста.
        /// </summary>
        internal static string beltatraCommErrEmptyQueue {
            get {
                return ResourceManager.GetString("beltatraCommErrEmptyQueue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка в подсистеме для работы с внешними устройствами.
        /// </summary>
        internal static string beltatraCommErrExternalError {
            get {
                return ResourceManager.GetString("beltatraCommErrExternalError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл удален с диска до начала передачи.
        /// </summary>
        internal static string beltatraCommErrFileDeleted {
            get {
                return ResourceManager.GetString("beltatraCommErrFileDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Указанная папка не существует, или нет прав доступа.
        /// </summary>
        internal static string beltatraCommErrInvalidFolder {
            get {
                return ResourceManager.GetString("beltatraCommErrInvalidFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнено успешно.
        /// </summary>
        internal static string beltatraCommErrOK {
            get {
                return ResourceManager.GetString("beltatraCommErrOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление файла &quot;{0}&quot; из очереди транспортного конверта с ошибкой.
        /// </summary>
        internal static string beltatraCommLogDeleteFileFromQueue {
            get {
                return ResourceManager.GetString("beltatraCommLogDeleteFileFromQueue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнение обработчика события {0}.
        /// </summary>
        internal static string beltatraCommLogEventHandlerError {
            get {
                return ResourceManager.GetString("beltatraCommLogEventHandlerError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Корректное завершение работы слушателя.
        /// </summary>
        internal static string beltatraCommLogFinishing {
            get {
                return ResourceManager.GetString("beltatraCommLogFinishing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шлюз.
        /// </summary>
        internal static string ralneVanCaption {
            get {
                return ResourceManager.GetString("ralneVanCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка изменения статуса документа с GUID=&quot;{0}&quot; на &quot;{1}&quot;: {2}.
        /// </summary>
        internal static string ralneVanDocStatusUpdateError {
            get {
                return ResourceManager.GetString("ralneVanDocStatusUpdateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ с таким идентификатором уже существует в ЕС.
        /// </summary>
        internal static string ralneVanDocumentAlreadyExists {
            get {
                return ResourceManager.GetString("ralneVanDocumentAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не указан каталог с входящими файлами от абонентов.
        /// </summary>
        internal static string ralneVanErrorTextEmptyFolder {
            get {
                return ResourceManager.GetString("ralneVanErrorTextEmptyFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}[{1}].
        /// </summary>
        internal static string ralneVanErrorTextInBrackets {
            get {
                return ResourceManager.GetString("ralneVanErrorTextInBrackets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный ключ!!!.
        /// </summary>
        internal static string ralneVanErrorTextInvalidKey {
            get {
                return ResourceManager.GetString("ralneVanErrorTextInvalidKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Работа только с тестовыми ключами для генерации.
        /// </summary>
        internal static string ralneVanErrorTextInvalidKeyUsage {
            get {
                return ResourceManager.GetString("ralneVanErrorTextInvalidKeyUsage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не указан идентификатор из URL адреса сообщения.
        /// </summary>
        internal static string ralneVanErrorTextMissingID {
            get {
                return ResourceManager.GetString("ralneVanErrorTextMissingID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не указан каталог для выгрузки готовых файлов.
        /// </summary>
        internal static string ralneVanErrorTextMissingOutputFolder {
            get {
                return ResourceManager.GetString("ralneVanErrorTextMissingOutputFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибок нет.
        /// </summary>
        internal static string ralneVanErrorTextNoError {
            get {
                return ResourceManager.GetString("ralneVanErrorTextNoError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка проверки подписи документа. Документ не был сохранен.
        /// </summary>
        internal static string ralneVanErrorTextValidationError {
            get {
                return ResourceManager.GetString("ralneVanErrorTextValidationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Указанный каталог не существует или нет прав доступа.
        /// </summary>
        internal static string ralneVanErrorTextWrongFolder {
            get {
                return ResourceManager.GetString("ralneVanErrorTextWrongFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка инициализации компонента для взаимодействия со слушателем: {0}.
        /// </summary>
        internal static string ralneVangInitComponentException {
            get {
                return ResourceManager.GetString("ralneVangInitComponentException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [KsPayGate:Fatal] Ошибка перемещения невалидного файла &quot;{0}&quot; в карантин : {1}.
        /// </summary>
        internal static string ralneVanLogCarantineFatalError {
            get {
                return ResourceManager.GetString("ralneVanLogCarantineFatalError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [Gate:Info] Файл &quot;{0}&quot; удален..
        /// </summary>
        internal static string ralneVanLogFileDeleted {
            get {
                return ResourceManager.GetString("ralneVanLogFileDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [Gate:Warn] Ошибка удаления файла &quot;{0}&quot;: {1} ({2}); 
        ///  Будет сделано до {3} попыток удалить файл с интервалом {4} сек..
        /// </summary>
        internal static string ralneVanLogFileDeletingError {
            get {
                return ResourceManager.GetString("ralneVanLogFileDeletingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на  ; перезапись исходного файла&quot;{0}&quot;: {1} ({2})
        ///  ; будет сделано до {3} попыток перезаписать файл с интервалом {4} сек..
        /// </summary>
        internal static string ralneVanLogFileOverwritingError {
            get {
                return ResourceManager.GetString("ralneVanLogFileOverwritingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [Gate:Error] Ошибка трансформации {0}: {1}.
        /// </summary>
        internal static string ralneVanLogFileProcessingError {
            get {
                return ResourceManager.GetString("ralneVanLogFileProcessingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [Gate:Info] Обработка файла {0} завершена.
        /// </summary>
        internal static string ralneVanLogFileProcessingFinished {
            get {
                return ResourceManager.GetString("ralneVanLogFileProcessingFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на [Gate:Warn] Запуск обработки файла {0}..
        /// </summary>
        internal static string ralneVanLogFileProcessingStarted {
            get {
                return ResourceManager.GetString("ralneVanLogFileProcessingStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [Gate:Info] Запуск обработки файла с именем {0} и длиной {1} байт..
        /// </summary>
        internal static string ralneVanLogFileProcessingStartedWithBytes {
            get {
                return ResourceManager.GetString("ralneVanLogFileProcessingStartedWithBytes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [Gate:Info] Останов шлюза...
        /// </summary>
        internal static string ralneVanLogInfoStopping {
            get {
                return ResourceManager.GetString("ralneVanLogInfoStopping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [Gate:Error] {0}.
        /// </summary>
        internal static string ralneVanLogInitError {
            get {
                return ResourceManager.GetString("ralneVanLogInitError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [Gate:Info] Создание элемента для обработки файла {1} ({0}).
        /// </summary>
        internal static string ralneVanLogMessHandlerLaunch {
            get {
                return ResourceManager.GetString("ralneVanLogMessHandlerLaunch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Инициализация входного файла &quot;{0}&quot; запрещена..
        /// </summary>
        internal static string ralneVanLogMessInitializationDenied {
            get {
                return ResourceManager.GetString("ralneVanLogMessInitializationDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [Gate:Info] Файл передан для обработки {1} ({0})..
        /// </summary>
        internal static string ralneVanLogMessInitialized {
            get {
                return ResourceManager.GetString("ralneVanLogMessInitialized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Входной файл {0} удален.
        /// </summary>
        internal static string ralneVanLogMessInputFileRemovedTo {
            get {
                return ResourceManager.GetString("ralneVanLogMessInputFileRemovedTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка запуска для обработки файла &quot;{0}&quot;: {1}.
        /// </summary>
        internal static string ralneVanLogMessLaunchError {
            get {
                return ResourceManager.GetString("ralneVanLogMessLaunchError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [Gate:Info] Переименовываем выходной файл {0} в {1}.
        /// </summary>
        internal static string ralneVanLogMessOutputFileRename {
            get {
                return ResourceManager.GetString("ralneVanLogMessOutputFileRename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [Gate:Info] Файл {0} прошел проверку ({1}).
        /// </summary>
        internal static string ralneVanLogMessValidated {
            get {
                return ResourceManager.GetString("ralneVanLogMessValidated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выходной файл &quot;{0}&quot; уже существует..
        /// </summary>
        internal static string ralneVanLogOutputFileAlreadyExist {
            get {
                return ResourceManager.GetString("ralneVanLogOutputFileAlreadyExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [Gate:Error] Отсутствует выходной файл &quot;{0}&quot; ({1}).
        /// </summary>
        internal static string ralneVanLogOutputFileDisappeared {
            get {
                return ResourceManager.GetString("ralneVanLogOutputFileDisappeared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка: выходной файл &quot;{0}&quot; уже существует..
        /// </summary>
        internal static string ralneVanLogOverwriteOutputFile {
            get {
                return ResourceManager.GetString("ralneVanLogOverwriteOutputFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [KsPayGate:Error] {0}.
        /// </summary>
        internal static string ralneVanLogStoppingError {
            get {
                return ResourceManager.GetString("ralneVanLogStoppingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на  ; будет сделано до {0} попыток переместить файл в карантин.
        /// </summary>
        internal static string ralneVanLogWarnFileToCarantine {
            get {
                return ResourceManager.GetString("ralneVanLogWarnFileToCarantine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [Gate:Warn] Файл &quot;{0}&quot; доступен только для чтения. Передача игнорируется..
        /// </summary>
        internal static string ralneVanLogWarnIgnoreReadOnlyFile {
            get {
                return ResourceManager.GetString("ralneVanLogWarnIgnoreReadOnlyFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на   используемый поток &quot;{0}&quot; был остановлен аварийно. Причина: {1}.
        /// </summary>
        internal static string ralneVanLogWarnThreadAborted {
            get {
                return ResourceManager.GetString("ralneVanLogWarnThreadAborted", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на [Gate:Warn] Время ожидания окончании обработки файлов закончилось. Не все файлы были обработаны!.
        /// </summary>
        internal static string ralneVanLogWarnWaitTimeIsOver {
            get {
                return ResourceManager.GetString("ralneVanLogWarnWaitTimeIsOver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [START].
        /// </summary>
        internal static string ralneVanStarted {
            get {
                return ResourceManager.GetString("ralneVanStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка отправки почтового сообщения на адрес =&gt; {0}..
        /// </summary>
        internal static string beltatraMailSendError {
            get {
                return ResourceManager.GetString("beltatraMailSendError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка процесса: {0}.
        /// </summary>
        internal static string beltatraProcessErrorText {
            get {
                return ResourceManager.GetString("beltatraProcessErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дополнительные папки.
        /// </summary>
        internal static string SubFolders {
            get {
                return ResourceManager.GetString("SubFolders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес e-mail.
        /// </summary>
        internal static string trnsPrmMailName {
            get {
                return ResourceManager.GetString("trnsPrmMailName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выгрузчик не инициализирован.
        /// </summary>
        internal static string UnloaderIsNotInitializedError {
            get {
                return ResourceManager.GetString("UnloaderIsNotInitializedError", resourceCulture);
            }
        }
    }
}

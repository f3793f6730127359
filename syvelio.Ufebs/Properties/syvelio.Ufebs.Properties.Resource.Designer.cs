namespace syvelio.Ufebs.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str, или перестройте свой проект VS.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("syvelio.Ufebs.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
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
        ///   Ищет локализованную строку, похожую на Не допускается использование операторов обработки ошибокEnt/Exit при работе с Base64-строками.
        /// </summary>
        internal static string errorBase64 {
            get {
                return ResourceManager.GetString("errorBase64", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Document source: with ImportedDoc.
        /// </summary>
        internal static string beltatraUFEBSDocSourceImport {
            get {
                return ResourceManager.GetString("beltatraUFEBSDocSourceImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Document source: with ImportedCOI.
        /// </summary>
        internal static string beltatraUFEBSDocSourceImportCOI {
            get {
                return ResourceManager.GetString("beltatraUFEBSDocSourceImportCOI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Document source: with ImportedKA.
        /// </summary>
        internal static string beltatraUFEBSDocSourceImportKA {
            get {
                return ResourceManager.GetString("beltatraUFEBSDocSourceImportKA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Document source: with Input.
        /// </summary>
        internal static string beltatraUFEBSDocSourceInput {
            get {
                return ResourceManager.GetString("beltatraUFEBSDocSourceInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Document source: with Isolated.
        /// </summary>
        internal static string beltatraUFEBSDocSourceIsolated {
            get {
                return ResourceManager.GetString("beltatraUFEBSDocSourceIsolated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Document source: with LogCtrl.
        /// </summary>
        internal static string beltatraUFEBSDocSourceLogCtrl {
            get {
                return ResourceManager.GetString("beltatraUFEBSDocSourceLogCtrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка десериализации содержимого документа типа Exchange.
        /// </summary>
        internal static string beltatraUFEBSEDDeserializationError {
            get {
                return ResourceManager.GetString("beltatraUFEBSEDDeserializationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Elements have not any first part!.
        /// </summary>
        internal static string beltatraUFEBSFirstPartMissingError {
            get {
                return ResourceManager.GetString("beltatraUFEBSFirstPartMissingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неправильный вызов заполнения секции обработки ошибок для документа EnvelopeType.
        /// </summary>
        internal static string beltatraUFEBSIncorrectEDCallException {
            get {
                return ResourceManager.GetString("beltatraUFEBSIncorrectEDCallException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Финансовое информационное сообщение.
        /// </summary>
        internal static string beltatraUFEBSInfMesType {
            get {
                return ResourceManager.GetString("beltatraUFEBSInfMesType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на First Bracket not found in Detached signature.
        /// </summary>
        internal static string beltatraUFEBSLeadingBracketNotFoundError {
            get {
                return ResourceManager.GetString("beltatraUFEBSLeadingBracketNotFoundError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сериализатор не способен преобразовывать потоки сообщений типа {0} в такие сообщения.
        /// </summary>
        internal static string beltatraUFEBSSerializerIsNotReadable {
            get {
                return ResourceManager.GetString("beltatraUFEBSSerializerIsNotReadable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сериализатор не способен преобразовывать сообщения типа {0} в потоки.
        /// </summary>
        internal static string beltatraUFEBSSerializerIsNotWriteable {
            get {
                return ResourceManager.GetString("beltatraUFEBSSerializerIsNotWriteable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сериализатор не способен преобразовывать потоки сообщений типа {0} в такие сообщения, когда они разсматриваются как многопоточная передача.
        /// </summary>
        internal static string beltatraUFEBSSerializerThreadIsNotReadable {
            get {
                return ResourceManager.GetString("beltatraUFEBSSerializerThreadIsNotReadable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сериализатор не способен преобразовывать сообщения типа {0} в потоки, когда они разсматриваются как многопоточная передача.
        /// </summary>
        internal static string beltatraUFEBSSerializerThreadIsNotWriteable {
            get {
                return ResourceManager.GetString("beltatraUFEBSSerializerThreadIsNotWriteable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конверт сообщения.
        /// </summary>
        internal static string beltatraUFEBSSoapEnvType {
            get {
                return ResourceManager.GetString("beltatraUFEBSSoapEnvType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IsRejected.
        /// </summary>
        internal static string beltatraUFEBSStateAccepted {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateAccepted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на AcceptError.
        /// </summary>
        internal static string beltatraUFEBSStateAcceptError {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateAcceptError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Answer.
        /// </summary>
        internal static string beltatraUFEBSStateAnswer {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateAnswer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IsCanceled.
        /// </summary>
        internal static string beltatraUFEBSStateCanceled {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IsDelivered.
        /// </summary>
        internal static string beltatraUFEBSStateDelivered {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateDelivered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DeliverError.
        /// </summary>
        internal static string beltatraUFEBSStateDeliverError {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateDeliverError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IsDisabled.
        /// </summary>
        internal static string beltatraUFEBSStateDisabled {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Indeterminate.
        /// </summary>
        internal static string beltatraUFEBSStateIndeterminate {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateIndeterminate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IsRejected.
        /// </summary>
        internal static string beltatraUFEBSStateInputError {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateInputError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid.
        /// </summary>
        internal static string beltatraUFEBSStateInvalid {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MonFinish.
        /// </summary>
        internal static string beltatraUFEBSStateMonFinish {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateMonFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MonStart.
        /// </summary>
        internal static string beltatraUFEBSStateMonStart {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateMonStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IsNegative.
        /// </summary>
        internal static string beltatraUFEBSStateNegative {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateNegative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IsPassed.
        /// </summary>
        internal static string beltatraUFEBSStatePassed {
            get {
                return ResourceManager.GetString("beltatraUFEBSStatePassed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Positive.
        /// </summary>
        internal static string beltatraUFEBSStatePositive {
            get {
                return ResourceManager.GetString("beltatraUFEBSStatePositive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ChkOper.
        /// </summary>
        internal static string beltatraUFEBSStateProcChkOper {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateProcChkOper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IsRejected.
        /// </summary>
        internal static string beltatraUFEBSStateProcessPassed {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateProcessPassed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IsPassed.
        /// </summary>
        internal static string beltatraUFEBSStateProcessReady {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateProcessReady", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ProcOk.
        /// </summary>
        internal static string beltatraUFEBSStateProcOk {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateProcOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на RcvCtrlOk.
        /// </summary>
        internal static string beltatraUFEBSStateRcvCtrlOk {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateRcvCtrlOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на RcvProcCtrl.
        /// </summary>
        internal static string beltatraUFEBSStateRcvProcCtrl {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateRcvProcCtrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Received.
        /// </summary>
        internal static string beltatraUFEBSStateReceived {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ReceiveProcess.
        /// </summary>
        internal static string beltatraUFEBSStateReceiveProcess {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateReceiveProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на FunctionReply.
        /// </summary>
        internal static string beltatraUFEBSStateReply {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateReply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IsSended.
        /// </summary>
        internal static string beltatraUFEBSStateSended {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateSended", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SendError.
        /// </summary>
        internal static string beltatraUFEBSStateSendError {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateSendError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Transmitted.
        /// </summary>
        internal static string beltatraUFEBSStateTransmitted {
            get {
                return ResourceManager.GetString("beltatraUFEBSStateTransmitted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Финансовое сообщение межгосударственной информационной системы подтверждения приема входящих из ФК финансовых документов.
        /// </summary>
        internal static string beltatraUFEBSTckAcpType {
            get {
                return ResourceManager.GetString("beltatraUFEBSTckAcpType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Финансовое сообщение межгосударственной информационной системы подтверждения получения исходящих в ФК финансовых документов.
        /// </summary>
        internal static string beltatraUFEBSTckRcvType {
            get {
                return ResourceManager.GetString("beltatraUFEBSTckRcvType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Финансовое сообщение межгосударственной информационной системы подтверждения отправки исходящих в ФК финансовых документов.
        /// </summary>
        internal static string beltatraUFEBSTckSndType {
            get {
                return ResourceManager.GetString("beltatraUFEBSTckSndType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Second Bracket not found in Detached signature.
        /// </summary>
        internal static string beltatraUFEBSTrailingBracketNotFoundError {
            get {
                return ResourceManager.GetString("beltatraUFEBSTrailingBracketNotFoundError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип документа {0} не поддерживается.
        /// </summary>
        internal static string beltatraUFEBSUnknownDocType {
            get {
                return ResourceManager.GetString("beltatraUFEBSUnknownDocType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестный тип документа: {0}.
        /// </summary>
        internal static string beltatraUFEBSUnknownDocumentType {
            get {
                return ResourceManager.GetString("beltatraUFEBSUnknownDocumentType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неправильный тип объекта {0}. Должен быть XMLTypedBinder.
        /// </summary>
        internal static string beltatraUFEBSWrongDocTypeException {
            get {
                return ResourceManager.GetString("beltatraUFEBSWrongDocTypeException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wrong document structure!.
        /// </summary>
        internal static string beltatraUFEBSWrongDocumentStructureError {
            get {
                return ResourceManager.GetString("beltatraUFEBSWrongDocumentStructureError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Parts in Document's structure are not ordered as specifications require!.
        /// </summary>
        internal static string beltatraUFEBSWrongPartsOrderError {
            get {
                return ResourceManager.GetString("beltatraUFEBSWrongPartsOrderError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Parts in Document's structure have wrong order!.
        /// </summary>
        internal static string beltatraUFEBSWrongPartsSequenceError {
            get {
                return ResourceManager.GetString("beltatraUFEBSWrongPartsSequenceError", resourceCulture);
            }
        }
    }
}

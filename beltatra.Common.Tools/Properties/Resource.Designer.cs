namespace beltatra.Common.Tools.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или полностью перестройте свой проект VS.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("beltatra.Common.Tools.Properties.Resource", typeof(Resource).Assembly);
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
        
        internal static string clearOlderThanDateAction {
            get {
                return ResourceManager.GetString("clearOlderThanDateAction", resourceCulture);
            }
        }
        
        internal static string clearOlderThanDateReport {
            get {
                return ResourceManager.GetString("clearOlderThanDateReport", resourceCulture);
            }
        }
        
        internal static string clearStorageAction {
            get {
                return ResourceManager.GetString("clearStorageAction", resourceCulture);
            }
        }
        
        internal static string Continue {
            get {
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }
        
        internal static string ed506InvalidIsoFormatException {
            get {
                return ResourceManager.GetString("ed506InvalidIsoFormatException", resourceCulture);
            }
        }
        
        internal static string ed514InvalidSwiftMxFormatException {
            get {
                return ResourceManager.GetString("ed514InvalidSwiftMxFormatException", resourceCulture);
            }
        }
        
        internal static string OpenArchive {
            get {
                return ResourceManager.GetString("OpenArchive", resourceCulture);
            }
        }
        
        internal static string beltatraCommAckRequest {
            get {
                return ResourceManager.GetString("beltatraCommAckRequest", resourceCulture);
            }
        }
        
        internal static string beltatraCommAddTransDataUnknownDocType {
            get {
                return ResourceManager.GetString("beltatraCommAddTransDataUnknownDocType", resourceCulture);
            }
        }
        
        internal static string beltatraCommAddTransDataWrongDocType {
            get {
                return ResourceManager.GetString("beltatraCommAddTransDataWrongDocType", resourceCulture);
            }
        }
        
        internal static string beltatraCommAnswerNo {
            get {
                return ResourceManager.GetString("beltatraCommAnswerNo", resourceCulture);
            }
        }
        
        internal static string beltatraCommAnswerYes {
            get {
                return ResourceManager.GetString("beltatraCommAnswerYes", resourceCulture);
            }
        }
        
        internal static string beltatraCommAppMessID {
            get {
                return ResourceManager.GetString("beltatraCommAppMessID", resourceCulture);
            }
        }
        
        internal static string beltatraCommArchiveAlreadyOpenException {
            get {
                return ResourceManager.GetString("beltatraCommArchiveAlreadyOpenException", resourceCulture);
            }
        }
        
        internal static string beltatraCommClientNameHeader {
            get {
                return ResourceManager.GetString("beltatraCommClientNameHeader", resourceCulture);
            }
        }
        
        internal static string beltatraCommControlResultCode {
            get {
                return ResourceManager.GetString("beltatraCommControlResultCode", resourceCulture);
            }
        }
        
        internal static string beltatraCommConvertDateError {
            get {
                return ResourceManager.GetString("beltatraCommConvertDateError", resourceCulture);
            }
        }
        
        internal static string beltatraCommCorrMessID {
            get {
                return ResourceManager.GetString("beltatraCommCorrMessID", resourceCulture);
            }
        }
        
        internal static string beltatraCommCurrUISNotDefinedException {
            get {
                return ResourceManager.GetString("beltatraCommCurrUISNotDefinedException", resourceCulture);
            }
        }
        
        internal static string beltatraCommDisplayMessageFailedException {
            get {
                return ResourceManager.GetString("beltatraCommDisplayMessageFailedException", resourceCulture);
            }
        }
        
        internal static string beltatraCommDocHasNoProtectionCodeException {
            get {
                return ResourceManager.GetString("beltatraCommDocHasNoProtectionCodeException", resourceCulture);
            }
        }
        
        internal static string beltatraCommED201DetailsLine2 {
            get {
                return ResourceManager.GetString("beltatraCommED201DetailsLine2", resourceCulture);
            }
        }
        
        internal static string beltatraCommED201DetailsLine3 {
            get {
                return ResourceManager.GetString("beltatraCommED201DetailsLine3", resourceCulture);
            }
        }
        
        internal static string beltatraCommED201DetailsLine4 {
            get {
                return ResourceManager.GetString("beltatraCommED201DetailsLine4", resourceCulture);
            }
        }
        
        internal static string beltatraCommED201DetailsLine5 {
            get {
                return ResourceManager.GetString("beltatraCommED201DetailsLine5", resourceCulture);
            }
        }
        
        internal static string beltatraCommED201DetailsLineAppendix {
            get {
                return ResourceManager.GetString("beltatraCommED201DetailsLineAppendix", resourceCulture);
            }
        }
        
        internal static string beltatraCommED421AssetCrimean {
            get {
                return ResourceManager.GetString("beltatraCommED421AssetCrimean", resourceCulture);
            }
        }
        
        internal static string beltatraCommED421AssetEKSAR {
            get {
                return ResourceManager.GetString("beltatraCommED421AssetEKSAR", resourceCulture);
            }
        }
        
        internal static string beltatraCommED421AssetGold {
            get {
                return ResourceManager.GetString("beltatraCommED421AssetGold", resourceCulture);
            }
        }
        
        internal static string beltatraCommED421AssetInvest {
            get {
                return ResourceManager.GetString("beltatraCommED421AssetInvest", resourceCulture);
            }
        }
        
        internal static string beltatraCommED421AssetIpotech {
            get {
                return ResourceManager.GetString("beltatraCommED421AssetIpotech", resourceCulture);
            }
        }
        
        internal static string beltatraCommED421AssetLombard {
            get {
                return ResourceManager.GetString("beltatraCommED421AssetLombard", resourceCulture);
            }
        }
        
        internal static string beltatraCommED421AssetNonMarked {
            get {
                return ResourceManager.GetString("beltatraCommED421AssetNonMarked", resourceCulture);
            }
        }
        
        internal static string beltatraCommED421AssetTrusted {
            get {
                return ResourceManager.GetString("beltatraCommED421AssetTrusted", resourceCulture);
            }
        }
        
        internal static string beltatraCommED421AssetZaklad {
            get {
                return ResourceManager.GetString("beltatraCommED421AssetZaklad", resourceCulture);
            }
        }
        
        internal static string beltatraCommED504TableCaption {
            get {
                return ResourceManager.GetString("beltatraCommED504TableCaption", resourceCulture);
            }
        }
        
        internal static string beltatraCommED505TableCaption {
            get {
                return ResourceManager.GetString("beltatraCommED505TableCaption", resourceCulture);
            }
        }
        
        internal static string beltatraCommED507SenderSWIFTBIC {
            get {
                return ResourceManager.GetString("beltatraCommED507SenderSWIFTBIC", resourceCulture);
            }
        }
        
        internal static string beltatraCommED507TableCaption {
            get {
                return ResourceManager.GetString("beltatraCommED507TableCaption", resourceCulture);
            }
        }
        
        internal static string beltatraCommED512DictionaryUpdateMode1 {
            get {
                return ResourceManager.GetString("beltatraCommED512DictionaryUpdateMode1", resourceCulture);
            }
        }
        
        internal static string beltatraCommED512DictionaryUpdateMode2 {
            get {
                return ResourceManager.GetString("beltatraCommED512DictionaryUpdateMode2", resourceCulture);
            }
        }
        
        internal static string beltatraCommED515TableCaption {
            get {
                return ResourceManager.GetString("beltatraCommED515TableCaption", resourceCulture);
            }
        }
        
        internal static string beltatraCommED540ExchangeType1 {
            get {
                return ResourceManager.GetString("beltatraCommED540ExchangeType1", resourceCulture);
            }
        }
        
        internal static string beltatraCommED540ExchangeType2 {
            get {
                return ResourceManager.GetString("beltatraCommED540ExchangeType2", resourceCulture);
            }
        }
        
        internal static string beltatraCommED541TableCaptionLine1 {
            get {
                return ResourceManager.GetString("beltatraCommED541TableCaptionLine1", resourceCulture);
            }
        }
        
        internal static string beltatraCommED541TableCaptionLine2 {
            get {
                return ResourceManager.GetString("beltatraCommED541TableCaptionLine2", resourceCulture);
            }
        }
        
        internal static string beltatraCommED541TableCaptionLine3 {
            get {
                return ResourceManager.GetString("beltatraCommED541TableCaptionLine3", resourceCulture);
            }
        }
        
        internal static string beltatraCommED573SYVELIOCustomerPropertyValue1 {
            get {
                return ResourceManager.GetString("beltatraCommED573SYVELIOCustomerPropertyValue1", resourceCulture);
            }
        }
        
        internal static string beltatraCommED573SYVELIOCustomerPropertyValue3 {
            get {
                return ResourceManager.GetString("beltatraCommED573SYVELIOCustomerPropertyValue3", resourceCulture);
            }
        }
        
        internal static string beltatraCommED573SYVELIOCustomerPropertyValue4 {
            get {
                return ResourceManager.GetString("beltatraCommED573SYVELIOCustomerPropertyValue4", resourceCulture);
            }
        }
        
        internal static string beltatraCommED573DetailsLine1 {
            get {
                return ResourceManager.GetString("beltatraCommED573DetailsLine1", resourceCulture);
            }
        }
        
        internal static string beltatraCommED573DetailsLine2 {
            get {
                return ResourceManager.GetString("beltatraCommED573DetailsLine2", resourceCulture);
            }
        }
        
        internal static string beltatraCommED573DictionRequestType1 {
            get {
                return ResourceManager.GetString("beltatraCommED573DictionRequestType1", resourceCulture);
            }
        }
        
        internal static string beltatraCommED573DictionRequestType2 {
            get {
                return ResourceManager.GetString("beltatraCommED573DictionRequestType2", resourceCulture);
            }
        }
        
        internal static string beltatraCommED573DictionRequestType3 {
            get {
                return ResourceManager.GetString("beltatraCommED573DictionRequestType3", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574ARMNo {
            get {
                return ResourceManager.GetString("beltatraCommED574ARMNo", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574ClientAUID {
            get {
                return ResourceManager.GetString("beltatraCommED574ClientAUID", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574ClientEnglishName {
            get {
                return ResourceManager.GetString("beltatraCommED574ClientEnglishName", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574ClientKP {
            get {
                return ResourceManager.GetString("beltatraCommED574ClientKP", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574ClientName {
            get {
                return ResourceManager.GetString("beltatraCommED574ClientName", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574ClientPBRBIC {
            get {
                return ResourceManager.GetString("beltatraCommED574ClientPBRBIC", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574ClientsInfo {
            get {
                return ResourceManager.GetString("beltatraCommED574ClientsInfo", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574ClientUID {
            get {
                return ResourceManager.GetString("beltatraCommED574ClientUID", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574DailyBilling {
            get {
                return ResourceManager.GetString("beltatraCommED574DailyBilling", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574DailyBillingDoNotSend {
            get {
                return ResourceManager.GetString("beltatraCommED574DailyBillingDoNotSend", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574DailyBillingSend {
            get {
                return ResourceManager.GetString("beltatraCommED574DailyBillingSend", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574DictionMode {
            get {
                return ResourceManager.GetString("beltatraCommED574DictionMode", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574ExchangeMode {
            get {
                return ResourceManager.GetString("beltatraCommED574ExchangeMode", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574ExchangeModePaused {
            get {
                return ResourceManager.GetString("beltatraCommED574ExchangeModePaused", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574ExchangeModeUnlimited {
            get {
                return ResourceManager.GetString("beltatraCommED574ExchangeModeUnlimited", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574IsPayFreeClient {
            get {
                return ResourceManager.GetString("beltatraCommED574IsPayFreeClient", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574IsPayFreeClientIncoming {
            get {
                return ResourceManager.GetString("beltatraCommED574IsPayFreeClientIncoming", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574IsPayFreeClientNo {
            get {
                return ResourceManager.GetString("beltatraCommED574IsPayFreeClientNo", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574IsPayFreeClientYes {
            get {
                return ResourceManager.GetString("beltatraCommED574IsPayFreeClientYes", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574MaxMessSize {
            get {
                return ResourceManager.GetString("beltatraCommED574MaxMessSize", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574MessExchangeBeginDate {
            get {
                return ResourceManager.GetString("beltatraCommED574MessExchangeBeginDate", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574MessExchangeEndDate {
            get {
                return ResourceManager.GetString("beltatraCommED574MessExchangeEndDate", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574MessSenderInfo {
            get {
                return ResourceManager.GetString("beltatraCommED574MessSenderInfo", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574Mode2ByQuery {
            get {
                return ResourceManager.GetString("beltatraCommED574Mode2ByQuery", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574Mode3AfterCorrection {
            get {
                return ResourceManager.GetString("beltatraCommED574Mode3AfterCorrection", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574Mode4AddedOrDeletedUsers {
            get {
                return ResourceManager.GetString("beltatraCommED574Mode4AddedOrDeletedUsers", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574ModeByReglament {
            get {
                return ResourceManager.GetString("beltatraCommED574ModeByReglament", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574ServiceCode1ESMess {
            get {
                return ResourceManager.GetString("beltatraCommED574ServiceCode1ESMess", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574ServiceCode2OwnMess {
            get {
                return ResourceManager.GetString("beltatraCommED574ServiceCode2OwnMess", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574ServiceCode3SpecMess {
            get {
                return ResourceManager.GetString("beltatraCommED574ServiceCode3SpecMess", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574ServiceCode4JurISO {
            get {
                return ResourceManager.GetString("beltatraCommED574ServiceCode4JurISO", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574ServiceCodeCaption {
            get {
                return ResourceManager.GetString("beltatraCommED574ServiceCodeCaption", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574StatusUpdate {
            get {
                return ResourceManager.GetString("beltatraCommED574StatusUpdate", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574StatusUpdateAddUser {
            get {
                return ResourceManager.GetString("beltatraCommED574StatusUpdateAddUser", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574StatusUpdateDelUser {
            get {
                return ResourceManager.GetString("beltatraCommED574StatusUpdateDelUser", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574StatusUpdateExchMode {
            get {
                return ResourceManager.GetString("beltatraCommED574StatusUpdateExchMode", resourceCulture);
            }
        }
        
        internal static string beltatraCommED574UniqueID {
            get {
                return ResourceManager.GetString("beltatraCommED574UniqueID", resourceCulture);
            }
        }
        
        internal static string beltatraCommED598ReceiptDateTime {
            get {
                return ResourceManager.GetString("beltatraCommED598ReceiptDateTime", resourceCulture);
            }
        }
        
        internal static string beltatraCommED819FreeText {
            get {
                return ResourceManager.GetString("beltatraCommED819FreeText", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldBankInfo {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldBankInfo", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldBaseDocDate {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldBaseDocDate", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldBaseDocNum {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldBaseDocNum", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldKBK {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldKBK", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldNameDateOrder {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldNameDateOrder", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldNameNumOrder {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldNameNumOrder", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldNamePayer {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldNamePayer", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldNamePayerAccount {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldNamePayerAccount", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldNamePayerBankAccount {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldNamePayerBankAccount", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldNamePayerBIC {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldNamePayerBIC", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldNamePayerINN {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldNamePayerINN", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldNamePaymentSum {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldNamePaymentSum", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldNamePaymentType {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldNamePaymentType", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldNamePrevInstructorBankName {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldNamePrevInstructorBankName", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldNameReceiver {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldNameReceiver", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldNameReceiverAccount {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldNameReceiverAccount", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldNameReceiverBankAccount {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldNameReceiverBankAccount", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldNameReceiverBIC {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldNameReceiverBIC", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldNameReceiverINN {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldNameReceiverINN", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldOKATO {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldOKATO", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPartialPaymentNumber {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPartialPaymentNumber", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPartialPaymentSum {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPartialPaymentSum", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPayerBankBIC {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPayerBankBIC", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPayerBankName {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPayerBankName", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPayerBankSWIFTBIC {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPayerBankSWIFTBIC", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPaymentDestination {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPaymentDestination", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPaymentDocAuthorStatus {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPaymentDocAuthorStatus", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPaymentDocCode {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPaymentDocCode", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPaymentDocDate {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPaymentDocDate", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPaymentDocNumber {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPaymentDocNumber", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPaymentOrderDate {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPaymentOrderDate", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPaymentOrderNumber {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPaymentOrderNumber", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPaymentPriority {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPaymentPriority", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPaymentSumRemains {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPaymentSumRemains", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPerformerBankSWIFTBIC {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPerformerBankSWIFTBIC", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPrevInstructorBankAccount {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPrevInstructorBankAccount", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPrevInstructorBankBIC {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPrevInstructorBankBIC", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPrevInstructorBankSWIFTBIC {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPrevInstructorBankSWIFTBIC", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldPutIntoCardListDate {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldPutIntoCardListDate", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldReceiverBankAccount {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldReceiverBankAccount", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldReceiverBankAgentAccount {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldReceiverBankAgentAccount", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldReceiverBankAgentBIC {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldReceiverBankAgentBIC", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldReceiverBankAgentName {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldReceiverBankAgentName", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldReceiverBankAgentSWIFTBIC {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldReceiverBankAgentSWIFTBIC", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldReceiverBankBIC {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldReceiverBankBIC", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldReceiverBankMarkDate {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldReceiverBankMarkDate", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldReceiverBankName {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldReceiverBankName", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldReceiverBankReceived {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldReceiverBankReceived", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldReceiverBankSWIFTBIC {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldReceiverBankSWIFTBIC", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldRestOperationContent {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldRestOperationContent", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldRestPaymentSum {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldRestPaymentSum", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldSenderBankSWIFTBIC {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldSenderBankSWIFTBIC", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldTakedFromPayerAccount {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldTakedFromPayerAccount", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldTaxDocNumber {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldTaxDocNumber", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldTaxDocType {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldTaxDocType", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldTaxPaymentReason {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldTaxPaymentReason", resourceCulture);
            }
        }
        
        internal static string beltatraCommEDFieldTaxPeriod {
            get {
                return ResourceManager.GetString("beltatraCommEDFieldTaxPeriod", resourceCulture);
            }
        }
        
        internal static string beltatraCommFemaleUnits1 {
            get {
                return ResourceManager.GetString("beltatraCommFemaleUnits1", resourceCulture);
            }
        }
        
        internal static string beltatraCommFemaleUnits2 {
            get {
                return ResourceManager.GetString("beltatraCommFemaleUnits2", resourceCulture);
            }
        }
        
        internal static string beltatraCommFileIsDamagedException {
            get {
                return ResourceManager.GetString("beltatraCommFileIsDamagedException", resourceCulture);
            }
        }
        
        internal static string beltatraCommFileIsMissingException {
            get {
                return ResourceManager.GetString("beltatraCommFileIsMissingException", resourceCulture);
            }
        }
        
        internal static string beltatraCommFileIsNotOpenException {
            get {
                return ResourceManager.GetString("beltatraCommFileIsNotOpenException", resourceCulture);
            }
        }
        
        internal static string beltatraCommFileIsUnaviableException {
            get {
                return ResourceManager.GetString("beltatraCommFileIsUnaviableException", resourceCulture);
            }
        }
        
        internal static string beltatraCommFileIsUndefinedException {
            get {
                return ResourceManager.GetString("beltatraCommFileIsUndefinedException", resourceCulture);
            }
        }
        
        internal static string beltatraCommFolderIsNotEmpty {
            get {
                return ResourceManager.GetString("beltatraCommFolderIsNotEmpty", resourceCulture);
            }
        }
        
        internal static string beltatraCommFreeText {
            get {
                return ResourceManager.GetString("beltatraCommFreeText", resourceCulture);
            }
        }
        
        internal static string beltatraCommGenRepInPartsCaption {
            get {
                return ResourceManager.GetString("beltatraCommGenRepInPartsCaption", resourceCulture);
            }
        }
        
        internal static string beltatraCommGenRepSelectDocCaption {
            get {
                return ResourceManager.GetString("beltatraCommGenRepSelectDocCaption", resourceCulture);
            }
        }
        
        internal static string beltatraCommGettingMessageFeatures {
            get {
                return ResourceManager.GetString("beltatraCommGettingMessageFeatures", resourceCulture);
            }
        }
        
        internal static string beltatraCommIllegalXmNamespaceException {
            get {
                return ResourceManager.GetString("beltatraCommIllegalXmNamespaceException", resourceCulture);
            }
        }
        
        internal static string beltatraCommIllegalXmNodeException {
            get {
                return ResourceManager.GetString("beltatraCommIllegalXmNodeException", resourceCulture);
            }
        }
        
        internal static string beltatraCommIncorrectSpellOutResult {
            get {
                return ResourceManager.GetString("beltatraCommIncorrectSpellOutResult", resourceCulture);
            }
        }
        
        internal static string beltatraCommInitialED {
            get {
                return ResourceManager.GetString("beltatraCommInitialED", resourceCulture);
            }
        }
        
        internal static string beltatraCommInitialEDParams {
            get {
                return ResourceManager.GetString("beltatraCommInitialEDParams", resourceCulture);
            }
        }
        
        internal static string beltatraCommInitialMessID {
            get {
                return ResourceManager.GetString("beltatraCommInitialMessID", resourceCulture);
            }
        }
        
        internal static string beltatraCommInvalidED503ED514Exception {
            get {
                return ResourceManager.GetString("beltatraCommInvalidED503ED514Exception", resourceCulture);
            }
        }
        
        internal static string beltatraCommInvalidIsoMessageType {
            get {
                return ResourceManager.GetString("beltatraCommInvalidIsoMessageType", resourceCulture);
            }
        }
        
        internal static string beltatraCommInvalidRedixException {
            get {
                return ResourceManager.GetString("beltatraCommInvalidRedixException", resourceCulture);
            }
        }
        
        internal static string beltatraCommIso20022IdNotFound {
            get {
                return ResourceManager.GetString("beltatraCommIso20022IdNotFound", resourceCulture);
            }
        }
        
        internal static string beltatraCommIso20022IncorrectFormat {
            get {
                return ResourceManager.GetString("beltatraCommIso20022IncorrectFormat", resourceCulture);
            }
        }
        
        internal static string beltatraCommIso20022MissingAppHdr {
            get {
                return ResourceManager.GetString("beltatraCommIso20022MissingAppHdr", resourceCulture);
            }
        }
        
        internal static string beltatraCommIso20022MissingOrEmptyBicFiTag {
            get {
                return ResourceManager.GetString("beltatraCommIso20022MissingOrEmptyBicFiTag", resourceCulture);
            }
        }
        
        internal static string beltatraCommIso20022MissingOrEmptyDocumentTag {
            get {
                return ResourceManager.GetString("beltatraCommIso20022MissingOrEmptyDocumentTag", resourceCulture);
            }
        }
        
        internal static string beltatraCommISOErrorCodes {
            get {
                return ResourceManager.GetString("beltatraCommISOErrorCodes", resourceCulture);
            }
        }
        
        internal static string beltatraCommISOMessMonInfo {
            get {
                return ResourceManager.GetString("beltatraCommISOMessMonInfo", resourceCulture);
            }
        }
        
        internal static string beltatraCommLegacyTransportFileName {
            get {
                return ResourceManager.GetString("beltatraCommLegacyTransportFileName", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogAcknowledgementType {
            get {
                return ResourceManager.GetString("beltatraCommLogAcknowledgementType", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogARMNumber {
            get {
                return ResourceManager.GetString("beltatraCommLogARMNumber", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogControlCaption {
            get {
                return ResourceManager.GetString("beltatraCommLogControlCaption", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogDocFormat {
            get {
                return ResourceManager.GetString("beltatraCommLogDocFormat", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogDocID {
            get {
                return ResourceManager.GetString("beltatraCommLogDocID", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogDocType {
            get {
                return ResourceManager.GetString("beltatraCommLogDocType", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED501DetailsLine2 {
            get {
                return ResourceManager.GetString("beltatraCommLogED501DetailsLine2", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED501DetailsLine3 {
            get {
                return ResourceManager.GetString("beltatraCommLogED501DetailsLine3", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED503DetailsLine4 {
            get {
                return ResourceManager.GetString("beltatraCommLogED503DetailsLine4", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED503DetailsLine6 {
            get {
                return ResourceManager.GetString("beltatraCommLogED503DetailsLine6", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED503DetailsLine7 {
            get {
                return ResourceManager.GetString("beltatraCommLogED503DetailsLine7", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED503DetailsLine8 {
            get {
                return ResourceManager.GetString("beltatraCommLogED503DetailsLine8", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED503DetailsLine9 {
            get {
                return ResourceManager.GetString("beltatraCommLogED503DetailsLine9", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED508DetailsLine1 {
            get {
                return ResourceManager.GetString("beltatraCommLogED508DetailsLine1", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED508DetailsLine3 {
            get {
                return ResourceManager.GetString("beltatraCommLogED508DetailsLine3", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED508DetailsLine4 {
            get {
                return ResourceManager.GetString("beltatraCommLogED508DetailsLine4", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED508DetailsLine5 {
            get {
                return ResourceManager.GetString("beltatraCommLogED508DetailsLine5", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED510DetailsLine1 {
            get {
                return ResourceManager.GetString("beltatraCommLogED510DetailsLine1", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED510DetailsLine2 {
            get {
                return ResourceManager.GetString("beltatraCommLogED510DetailsLine2", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED510DetailsLine3 {
            get {
                return ResourceManager.GetString("beltatraCommLogED510DetailsLine3", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED510DetailsLine31 {
            get {
                return ResourceManager.GetString("beltatraCommLogED510DetailsLine31", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED510DetailsLine4 {
            get {
                return ResourceManager.GetString("beltatraCommLogED510DetailsLine4", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED510DetailsLine41 {
            get {
                return ResourceManager.GetString("beltatraCommLogED510DetailsLine41", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED510DetailsLine5 {
            get {
                return ResourceManager.GetString("beltatraCommLogED510DetailsLine5", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED510DetailsLine51 {
            get {
                return ResourceManager.GetString("beltatraCommLogED510DetailsLine51", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED511DetailsLine1 {
            get {
                return ResourceManager.GetString("beltatraCommLogED511DetailsLine1", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED511DetailsLine10 {
            get {
                return ResourceManager.GetString("beltatraCommLogED511DetailsLine10", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED511DetailsLine11 {
            get {
                return ResourceManager.GetString("beltatraCommLogED511DetailsLine11", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED511DetailsLine12 {
            get {
                return ResourceManager.GetString("beltatraCommLogED511DetailsLine12", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED511DetailsLine2 {
            get {
                return ResourceManager.GetString("beltatraCommLogED511DetailsLine2", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED511DetailsLine3 {
            get {
                return ResourceManager.GetString("beltatraCommLogED511DetailsLine3", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED511DetailsLine4 {
            get {
                return ResourceManager.GetString("beltatraCommLogED511DetailsLine4", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED511DetailsLine5 {
            get {
                return ResourceManager.GetString("beltatraCommLogED511DetailsLine5", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED511DetailsLine6 {
            get {
                return ResourceManager.GetString("beltatraCommLogED511DetailsLine6", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED511DetailsLine7 {
            get {
                return ResourceManager.GetString("beltatraCommLogED511DetailsLine7", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED511DetailsLine8 {
            get {
                return ResourceManager.GetString("beltatraCommLogED511DetailsLine8", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED511DetailsLine9 {
            get {
                return ResourceManager.GetString("beltatraCommLogED511DetailsLine9", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED512DetailsLine1 {
            get {
                return ResourceManager.GetString("beltatraCommLogED512DetailsLine1", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED512DetailsLine2 {
            get {
                return ResourceManager.GetString("beltatraCommLogED512DetailsLine2", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED512DetailsLine3 {
            get {
                return ResourceManager.GetString("beltatraCommLogED512DetailsLine3", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED512DetailsLine5 {
            get {
                return ResourceManager.GetString("beltatraCommLogED512DetailsLine5", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED512DetailsLine6 {
            get {
                return ResourceManager.GetString("beltatraCommLogED512DetailsLine6", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED514DetailsLine5 {
            get {
                return ResourceManager.GetString("beltatraCommLogED514DetailsLine5", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED514DetailsLine6 {
            get {
                return ResourceManager.GetString("beltatraCommLogED514DetailsLine6", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED514DetailsLine7 {
            get {
                return ResourceManager.GetString("beltatraCommLogED514DetailsLine7", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED514DetailsLine8 {
            get {
                return ResourceManager.GetString("beltatraCommLogED514DetailsLine8", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED514DetailsLine9 {
            get {
                return ResourceManager.GetString("beltatraCommLogED514DetailsLine9", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED540DetailsLine10 {
            get {
                return ResourceManager.GetString("beltatraCommLogED540DetailsLine10", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogED540DetailsLine8 {
            get {
                return ResourceManager.GetString("beltatraCommLogED540DetailsLine8", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogEtlDescFileDamaged {
            get {
                return ResourceManager.GetString("beltatraCommLogEtlDescFileDamaged", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogEtlDescFileNotFound {
            get {
                return ResourceManager.GetString("beltatraCommLogEtlDescFileNotFound", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogEtlDescRecordNotFound {
            get {
                return ResourceManager.GetString("beltatraCommLogEtlDescRecordNotFound", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogFileAddedToArchive {
            get {
                return ResourceManager.GetString("beltatraCommLogFileAddedToArchive", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogHandlerError {
            get {
                return ResourceManager.GetString("beltatraCommLogHandlerError", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogInfoParsingError {
            get {
                return ResourceManager.GetString("beltatraCommLogInfoParsingError", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogIsNotice {
            get {
                return ResourceManager.GetString("beltatraCommLogIsNotice", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogKP {
            get {
                return ResourceManager.GetString("beltatraCommLogKP", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogMessAuthor {
            get {
                return ResourceManager.GetString("beltatraCommLogMessAuthor", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogMessDate {
            get {
                return ResourceManager.GetString("beltatraCommLogMessDate", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogMessNum {
            get {
                return ResourceManager.GetString("beltatraCommLogMessNum", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogMessType {
            get {
                return ResourceManager.GetString("beltatraCommLogMessType", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogNoSchemasLoadedException {
            get {
                return ResourceManager.GetString("beltatraCommLogNoSchemasLoadedException", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogReceiverAddress {
            get {
                return ResourceManager.GetString("beltatraCommLogReceiverAddress", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogResultCode {
            get {
                return ResourceManager.GetString("beltatraCommLogResultCode", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogResultText {
            get {
                return ResourceManager.GetString("beltatraCommLogResultText", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogSchemaFileLoaded {
            get {
                return ResourceManager.GetString("beltatraCommLogSchemaFileLoaded", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogSchemasLoadingCaption {
            get {
                return ResourceManager.GetString("beltatraCommLogSchemasLoadingCaption", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogSenderAddress {
            get {
                return ResourceManager.GetString("beltatraCommLogSenderAddress", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogSequenceDate {
            get {
                return ResourceManager.GetString("beltatraCommLogSequenceDate", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogSequenceNumber {
            get {
                return ResourceManager.GetString("beltatraCommLogSequenceNumber", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogSWIFTFileNotFound {
            get {
                return ResourceManager.GetString("beltatraCommLogSWIFTFileNotFound", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogSWIFTLoadedAmount {
            get {
                return ResourceManager.GetString("beltatraCommLogSWIFTLoadedAmount", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogSWIFTLoadingDetails {
            get {
                return ResourceManager.GetString("beltatraCommLogSWIFTLoadingDetails", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogSWIFTMembersLoading {
            get {
                return ResourceManager.GetString("beltatraCommLogSWIFTMembersLoading", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogSWIFTMessagesTypes {
            get {
                return ResourceManager.GetString("beltatraCommLogSWIFTMessagesTypes", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogSWIFTNothingToCheck {
            get {
                return ResourceManager.GetString("beltatraCommLogSWIFTNothingToCheck", resourceCulture);
            }
        }
        
        internal static string beltatraCommLogWriteInfoReport {
            get {
                return ResourceManager.GetString("beltatraCommLogWriteInfoReport", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessAcceptTime {
            get {
                return ResourceManager.GetString("beltatraCommMessAcceptTime", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessAuthorID {
            get {
                return ResourceManager.GetString("beltatraCommMessAuthorID", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessCreateTime {
            get {
                return ResourceManager.GetString("beltatraCommMessCreateTime", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessDailyNumber {
            get {
                return ResourceManager.GetString("beltatraCommMessDailyNumber", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessGenerationDate {
            get {
                return ResourceManager.GetString("beltatraCommMessGenerationDate", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessHasNoAuthCodeException {
            get {
                return ResourceManager.GetString("beltatraCommMessHasNoAuthCodeException", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessHasNoProtectionCodeException {
            get {
                return ResourceManager.GetString("beltatraCommMessHasNoProtectionCodeException", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessID {
            get {
                return ResourceManager.GetString("beltatraCommMessID", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessList {
            get {
                return ResourceManager.GetString("beltatraCommMessList", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessPriority {
            get {
                return ResourceManager.GetString("beltatraCommMessPriority", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessReceiverID {
            get {
                return ResourceManager.GetString("beltatraCommMessReceiverID", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessReceiverIDAppendix {
            get {
                return ResourceManager.GetString("beltatraCommMessReceiverIDAppendix", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessReceiverSWIFTBIC {
            get {
                return ResourceManager.GetString("beltatraCommMessReceiverSWIFTBIC", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessReceiveTime {
            get {
                return ResourceManager.GetString("beltatraCommMessReceiveTime", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessSenderIDsList {
            get {
                return ResourceManager.GetString("beltatraCommMessSenderIDsList", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessSenderSWIFTBIC {
            get {
                return ResourceManager.GetString("beltatraCommMessSenderSWIFTBIC", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessSendTime {
            get {
                return ResourceManager.GetString("beltatraCommMessSendTime", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessType {
            get {
                return ResourceManager.GetString("beltatraCommMessType", resourceCulture);
            }
        }
        
        internal static string beltatraCommMessTypes {
            get {
                return ResourceManager.GetString("beltatraCommMessTypes", resourceCulture);
            }
        }
        
        internal static string beltatraCommMoneyPartsShortDenote {
            get {
                return ResourceManager.GetString("beltatraCommMoneyPartsShortDenote", resourceCulture);
            }
        }
        
        internal static string beltatraCommMoneyUnitsShortDenote {
            get {
                return ResourceManager.GetString("beltatraCommMoneyUnitsShortDenote", resourceCulture);
            }
        }
        
        internal static string beltatraCommMultiplyFactor1e_2 {
            get {
                return ResourceManager.GetString("beltatraCommMultiplyFactor1e_2", resourceCulture);
            }
        }
        
        internal static string beltatraCommMultiplyFactor1e_2Form2 {
            get {
                return ResourceManager.GetString("beltatraCommMultiplyFactor1e_2Form2", resourceCulture);
            }
        }
        
        internal static string beltatraCommMultiplyFactor1e_2Form3 {
            get {
                return ResourceManager.GetString("beltatraCommMultiplyFactor1e_2Form3", resourceCulture);
            }
        }
        
        internal static string beltatraCommMultiplyFactor1e00 {
            get {
                return ResourceManager.GetString("beltatraCommMultiplyFactor1e00", resourceCulture);
            }
        }
        
        internal static string beltatraCommMultiplyFactor1e00Form2 {
            get {
                return ResourceManager.GetString("beltatraCommMultiplyFactor1e00Form2", resourceCulture);
            }
        }
        
        internal static string beltatraCommMultiplyFactor1e00Form3 {
            get {
                return ResourceManager.GetString("beltatraCommMultiplyFactor1e00Form3", resourceCulture);
            }
        }
        
        internal static string beltatraCommMultiplyFactor1e03 {
            get {
                return ResourceManager.GetString("beltatraCommMultiplyFactor1e03", resourceCulture);
            }
        }
        
        internal static string beltatraCommMultiplyFactor1e03Form2 {
            get {
                return ResourceManager.GetString("beltatraCommMultiplyFactor1e03Form2", resourceCulture);
            }
        }
        
        internal static string beltatraCommMultiplyFactor1e03Form3 {
            get {
                return ResourceManager.GetString("beltatraCommMultiplyFactor1e03Form3", resourceCulture);
            }
        }
        
        internal static string beltatraCommMultiplyFactor1e06 {
            get {
                return ResourceManager.GetString("beltatraCommMultiplyFactor1e06", resourceCulture);
            }
        }
        
        internal static string beltatraCommMultiplyFactor1e09 {
            get {
                return ResourceManager.GetString("beltatraCommMultiplyFactor1e09", resourceCulture);
            }
        }
        
        internal static string beltatraCommMultiplyFactor1e12 {
            get {
                return ResourceManager.GetString("beltatraCommMultiplyFactor1e12", resourceCulture);
            }
        }
        
        internal static string beltatraCommMultiplyFactor1e15 {
            get {
                return ResourceManager.GetString("beltatraCommMultiplyFactor1e15", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalDecades1 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalDecades1", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalDecades2 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalDecades2", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalDecades3 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalDecades3", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalDecades4 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalDecades4", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalDecades5 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalDecades5", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalDecades6 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalDecades6", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalDecades7 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalDecades7", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalDecades8 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalDecades8", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalDecades9 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalDecades9", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalHundreds1 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalHundreds1", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalHundreds2 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalHundreds2", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalHundreds3 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalHundreds3", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalHundreds4 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalHundreds4", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalHundreds5 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalHundreds5", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalHundreds6 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalHundreds6", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalHundreds7 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalHundreds7", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalHundreds8 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalHundreds8", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalHundreds9 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalHundreds9", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalUnits0 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalUnits0", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalUnits1 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalUnits1", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalUnits2 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalUnits2", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalUnits3 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalUnits3", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalUnits4 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalUnits4", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalUnits5 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalUnits5", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalUnits6 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalUnits6", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalUnits7 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalUnits7", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalUnits8 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalUnits8", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumericalUnits9 {
            get {
                return ResourceManager.GetString("beltatraCommNumericalUnits9", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumlDecade1Units1 {
            get {
                return ResourceManager.GetString("beltatraCommNumlDecade1Units1", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumlDecade1Units2 {
            get {
                return ResourceManager.GetString("beltatraCommNumlDecade1Units2", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumlDecade1Units3 {
            get {
                return ResourceManager.GetString("beltatraCommNumlDecade1Units3", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumlDecade1Units4 {
            get {
                return ResourceManager.GetString("beltatraCommNumlDecade1Units4", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumlDecade1Units5 {
            get {
                return ResourceManager.GetString("beltatraCommNumlDecade1Units5", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumlDecade1Units6 {
            get {
                return ResourceManager.GetString("beltatraCommNumlDecade1Units6", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumlDecade1Units7 {
            get {
                return ResourceManager.GetString("beltatraCommNumlDecade1Units7", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumlDecade1Units8 {
            get {
                return ResourceManager.GetString("beltatraCommNumlDecade1Units8", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumlDecade1Units9 {
            get {
                return ResourceManager.GetString("beltatraCommNumlDecade1Units9", resourceCulture);
            }
        }
        
        internal static string beltatraCommNumOfTSLCMess {
            get {
                return ResourceManager.GetString("beltatraCommNumOfTSLCMess", resourceCulture);
            }
        }
        
        internal static string beltatraCommonSWIFTMembersUISMatched {
            get {
                return ResourceManager.GetString("beltatraCommonSWIFTMembersUISMatched", resourceCulture);
            }
        }
        
        internal static string beltatraCommonWrongSOAPAddressFormat {
            get {
                return ResourceManager.GetString("beltatraCommonWrongSOAPAddressFormat", resourceCulture);
            }
        }
        
        internal static string beltatraCommonWrongUICFormat {
            get {
                return ResourceManager.GetString("beltatraCommonWrongUICFormat", resourceCulture);
            }
        }
        
        internal static string beltatraCommonWrongWorkPlaceNumberFormat {
            get {
                return ResourceManager.GetString("beltatraCommonWrongWorkPlaceNumberFormat", resourceCulture);
            }
        }
        
        internal static string beltatraCommPartInfoCaption {
            get {
                return ResourceManager.GetString("beltatraCommPartInfoCaption", resourceCulture);
            }
        }
        
        internal static string beltatraCommPartNumber {
            get {
                return ResourceManager.GetString("beltatraCommPartNumber", resourceCulture);
            }
        }
        
        internal static string beltatraCommPartsAmount {
            get {
                return ResourceManager.GetString("beltatraCommPartsAmount", resourceCulture);
            }
        }
        
        internal static string beltatraCommPartsSetUID {
            get {
                return ResourceManager.GetString("beltatraCommPartsSetUID", resourceCulture);
            }
        }
        
        internal static string beltatraCommPDI {
            get {
                return ResourceManager.GetString("beltatraCommPDI", resourceCulture);
            }
        }
        
        internal static string beltatraCommPrintDelegateNotDefinedException {
            get {
                return ResourceManager.GetString("beltatraCommPrintDelegateNotDefinedException", resourceCulture);
            }
        }
        
        internal static string beltatraCommQueryType {
            get {
                return ResourceManager.GetString("beltatraCommQueryType", resourceCulture);
            }
        }
        
        internal static string beltatraCommQuickTransferService {
            get {
                return ResourceManager.GetString("beltatraCommQuickTransferService", resourceCulture);
            }
        }
        
        internal static string beltatraCommReceivedOnExternalMedium {
            get {
                return ResourceManager.GetString("beltatraCommReceivedOnExternalMedium", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldFederalAccount {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldFederalAccount", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldNamePaymentDocSenderStatus {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldNamePaymentDocSenderStatus", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldOperationID {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldOperationID", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldPayerBankAccount {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldPayerBankAccount", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldPayerID {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldPayerID", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldPayerName {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldPayerName", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldPayerOrderDate {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldPayerOrderDate", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldPayerOrderNum {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldPayerOrderNum", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldPayerPersonAddress {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldPayerPersonAddress", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldPayerPersonFullName {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldPayerPersonFullName", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldPaymentDestination {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldPaymentDestination", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldReceiverAccount {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldReceiverAccount", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldReceiverBankAccount {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldReceiverBankAccount", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldReceiverDocID {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldReceiverDocID", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldReceiverID {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldReceiverID", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldReceiverName {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldReceiverName", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldReceiverPersonAddress {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldReceiverPersonAddress", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldReceiverPersonFullName {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldReceiverPersonFullName", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldTaxDocDate {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldTaxDocDate", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldTransferAttachedInfo {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldTransferAttachedInfo", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldTransferDate {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldTransferDate", resourceCulture);
            }
        }
        
        internal static string beltatraCommReestrFieldTransferSum {
            get {
                return ResourceManager.GetString("beltatraCommReestrFieldTransferSum", resourceCulture);
            }
        }
        
        internal static string beltatraCommRequestType1 {
            get {
                return ResourceManager.GetString("beltatraCommRequestType1", resourceCulture);
            }
        }
        
        internal static string beltatraCommRequestType2 {
            get {
                return ResourceManager.GetString("beltatraCommRequestType2", resourceCulture);
            }
        }
        
        internal static string beltatraCommRequestType3 {
            get {
                return ResourceManager.GetString("beltatraCommRequestType3", resourceCulture);
            }
        }
        
        internal static string beltatraCommRequestType4 {
            get {
                return ResourceManager.GetString("beltatraCommRequestType4", resourceCulture);
            }
        }
        
        internal static string beltatraCommSenderID {
            get {
                return ResourceManager.GetString("beltatraCommSenderID", resourceCulture);
            }
        }
        
        internal static string beltatraCommServiceCode1 {
            get {
                return ResourceManager.GetString("beltatraCommServiceCode1", resourceCulture);
            }
        }
        
        internal static string beltatraCommServiceCode2 {
            get {
                return ResourceManager.GetString("beltatraCommServiceCode2", resourceCulture);
            }
        }
        
        internal static string beltatraCommServiceCode3 {
            get {
                return ResourceManager.GetString("beltatraCommServiceCode3", resourceCulture);
            }
        }
        
        internal static string beltatraCommServiceCode4 {
            get {
                return ResourceManager.GetString("beltatraCommServiceCode4", resourceCulture);
            }
        }
        
        internal static string beltatraCommServiceCode5 {
            get {
                return ResourceManager.GetString("beltatraCommServiceCode5", resourceCulture);
            }
        }
        
        internal static string beltatraCommServiceCode6 {
            get {
                return ResourceManager.GetString("beltatraCommServiceCode6", resourceCulture);
            }
        }
        
        internal static string beltatraCommServiceCode7 {
            get {
                return ResourceManager.GetString("beltatraCommServiceCode7", resourceCulture);
            }
        }
        
        internal static string beltatraCommSessionTypeCONS {
            get {
                return ResourceManager.GetString("beltatraCommSessionTypeCONS", resourceCulture);
            }
        }
        
        internal static string beltatraCommSessionTypeNURG {
            get {
                return ResourceManager.GetString("beltatraCommSessionTypeNURG", resourceCulture);
            }
        }
        
        internal static string beltatraCommSessionTypeURGN {
            get {
                return ResourceManager.GetString("beltatraCommSessionTypeURGN", resourceCulture);
            }
        }
        
        internal static string beltatraCommSimpleTransferService {
            get {
                return ResourceManager.GetString("beltatraCommSimpleTransferService", resourceCulture);
            }
        }
        
        internal static string beltatraCommSoapEnvelopeType {
            get {
                return ResourceManager.GetString("beltatraCommSoapEnvelopeType", resourceCulture);
            }
        }
        
        internal static string beltatraCommStorageReadingFailsException {
            get {
                return ResourceManager.GetString("beltatraCommStorageReadingFailsException", resourceCulture);
            }
        }
        
        internal static string beltatraCommSWIFTLoadingException {
            get {
                return ResourceManager.GetString("beltatraCommSWIFTLoadingException", resourceCulture);
            }
        }
        
        internal static string beltatraCommSwiftMxBahParsingError {
            get {
                return ResourceManager.GetString("beltatraCommSwiftMxBahParsingError", resourceCulture);
            }
        }
        
        internal static string beltatraCommSwiftMXContainerIncorrectFormat {
            get {
                return ResourceManager.GetString("beltatraCommSwiftMXContainerIncorrectFormat", resourceCulture);
            }
        }
        
        internal static string beltatraCommSwiftMXContainerIncorrectId {
            get {
                return ResourceManager.GetString("beltatraCommSwiftMXContainerIncorrectId", resourceCulture);
            }
        }
        
        internal static string beltatraCommSwiftMXContainerIncorrectQuantity {
            get {
                return ResourceManager.GetString("beltatraCommSwiftMXContainerIncorrectQuantity", resourceCulture);
            }
        }
        
        internal static string beltatraCommSwiftMXContainerValidationError {
            get {
                return ResourceManager.GetString("beltatraCommSwiftMXContainerValidationError", resourceCulture);
            }
        }
        
        internal static string beltatraCommSwiftMxControlInformationError {
            get {
                return ResourceManager.GetString("beltatraCommSwiftMxControlInformationError", resourceCulture);
            }
        }
        
        internal static string beltatraCommSwiftMxControlInformationGeneration {
            get {
                return ResourceManager.GetString("beltatraCommSwiftMxControlInformationGeneration", resourceCulture);
            }
        }
        
        internal static string beltatraCommSwiftMxMessMonInfo {
            get {
                return ResourceManager.GetString("beltatraCommSwiftMxMessMonInfo", resourceCulture);
            }
        }
        
        internal static string beltatraCommSwiftMxWrongReciverSwiftBic {
            get {
                return ResourceManager.GetString("beltatraCommSwiftMxWrongReciverSwiftBic", resourceCulture);
            }
        }
        
        internal static string beltatraCommSwiftMxWrongSenderSwiftBic {
            get {
                return ResourceManager.GetString("beltatraCommSwiftMxWrongSenderSwiftBic", resourceCulture);
            }
        }
        
        internal static string beltatraCommTicketAcceptType {
            get {
                return ResourceManager.GetString("beltatraCommTicketAcceptType", resourceCulture);
            }
        }
        
        internal static string beltatraCommTicketReceiveType {
            get {
                return ResourceManager.GetString("beltatraCommTicketReceiveType", resourceCulture);
            }
        }
        
        internal static string beltatraCommTicketSendType {
            get {
                return ResourceManager.GetString("beltatraCommTicketSendType", resourceCulture);
            }
        }
        
        internal static string beltatraCommTitleEsidLine1 {
            get {
                return ResourceManager.GetString("beltatraCommTitleEsidLine1", resourceCulture);
            }
        }
        
        internal static string beltatraCommTitleEsidLine2 {
            get {
                return ResourceManager.GetString("beltatraCommTitleEsidLine2", resourceCulture);
            }
        }
        
        internal static string beltatraCommTitleEsidLine3 {
            get {
                return ResourceManager.GetString("beltatraCommTitleEsidLine3", resourceCulture);
            }
        }
        
        internal static string beltatraCommTSLCErrorCodes {
            get {
                return ResourceManager.GetString("beltatraCommTSLCErrorCodes", resourceCulture);
            }
        }
        
        internal static string beltatraCommTSLCMessages {
            get {
                return ResourceManager.GetString("beltatraCommTSLCMessages", resourceCulture);
            }
        }
        
        internal static string beltatraCommTSLCMessMonInfo {
            get {
                return ResourceManager.GetString("beltatraCommTSLCMessMonInfo", resourceCulture);
            }
        }
        
        internal static string beltatraCommUndefinedXmNamespaceDefinitionException {
            get {
                return ResourceManager.GetString("beltatraCommUndefinedXmNamespaceDefinitionException", resourceCulture);
            }
        }
        
        internal static string beltatraCommUndefinedXmNamespaceUsingException {
            get {
                return ResourceManager.GetString("beltatraCommUndefinedXmNamespaceUsingException", resourceCulture);
            }
        }
        
        internal static string beltatraCommValidationErrorsDetectedException {
            get {
                return ResourceManager.GetString("beltatraCommValidationErrorsDetectedException", resourceCulture);
            }
        }
        
        internal static string beltatraCommWordFinalPart1 {
            get {
                return ResourceManager.GetString("beltatraCommWordFinalPart1", resourceCulture);
            }
        }
        
        internal static string beltatraCommWordFinalPart2 {
            get {
                return ResourceManager.GetString("beltatraCommWordFinalPart2", resourceCulture);
            }
        }
        
        internal static string beltatraCommWrongIsoFormatType {
            get {
                return ResourceManager.GetString("beltatraCommWrongIsoFormatType", resourceCulture);
            }
        }
        
        internal static string beltatraCommXmlSchemaDeclarationIsMissingException {
            get {
                return ResourceManager.GetString("beltatraCommXmlSchemaDeclarationIsMissingException", resourceCulture);
            }
        }
        
        internal static string ralneVanUcForUimaNotMatchedWithServiceOfficeDictionary {
            get {
                return ResourceManager.GetString("ralneVanUcForUimaNotMatchedWithServiceOfficeDictionary", resourceCulture);
            }
        }
        
        internal static string ralneVanUimaOfSenderNotInServiceOfficeDictionary {
            get {
                return ResourceManager.GetString("ralneVanUimaOfSenderNotInServiceOfficeDictionary", resourceCulture);
            }
        }
        
        internal static string beltatraMessageDirectoryNotFound {
            get {
                return ResourceManager.GetString("beltatraMessageDirectoryNotFound", resourceCulture);
            }
        }
        
        internal static string beltatraSWIFTMembersForServiceOfficeUISMatched {
            get {
                return ResourceManager.GetString("beltatraSWIFTMembersForServiceOfficeUISMatched", resourceCulture);
            }
        }
        
        internal static string TooLargeFiles {
            get {
                return ResourceManager.GetString("TooLargeFiles", resourceCulture);
            }
        }
        
        internal static string TooManyFiles {
            get {
                return ResourceManager.GetString("TooManyFiles", resourceCulture);
            }
        }
    }
}

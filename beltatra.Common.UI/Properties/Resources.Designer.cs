namespace beltatra.Common.UI.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("beltatra.Common.UI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string aboutCLRDirectory {
            get {
                return ResourceManager.GetString("aboutCLRDirectory", resourceCulture);
            }
        }
        
        internal static string aboutCopyright {
            get {
                return ResourceManager.GetString("aboutCopyright", resourceCulture);
            }
        }
        
        internal static string aboutFrameworkDirsCaption {
            get {
                return ResourceManager.GetString("aboutFrameworkDirsCaption", resourceCulture);
            }
        }
        
        internal static string aboutModulesInfo {
            get {
                return ResourceManager.GetString("aboutModulesInfo", resourceCulture);
            }
        }
        
        internal static string aboutReadingModulesList {
            get {
                return ResourceManager.GetString("aboutReadingModulesList", resourceCulture);
            }
        }
        
        internal static string aboutSoftwareNameOBVEZA {
            get {
                return ResourceManager.GetString("aboutSoftwareNameOBVEZA", resourceCulture);
            }
        }
        
        internal static string aboutSoftwareNameOBVEZA_BELTATRA {
            get {
                return ResourceManager.GetString("aboutSoftwareNameOBVEZA_BELTATRA", resourceCulture);
            }
        }
        
        internal static string aboutSoftwareVersion {
            get {
                return ResourceManager.GetString("aboutSoftwareVersion", resourceCulture);
            }
        }
        
        internal static string aboutSoftwareVersionARM {
            get {
                return ResourceManager.GetString("aboutSoftwareVersionARM", resourceCulture);
            }
        }
        
        internal static string aboutSoftwareVersionCLR {
            get {
                return ResourceManager.GetString("aboutSoftwareVersionCLR", resourceCulture);
            }
        }
        
        internal static string aboutSystemInfo {
            get {
                return ResourceManager.GetString("aboutSystemInfo", resourceCulture);
            }
        }
        
        internal static string alerterAlertSent {
            get {
                return ResourceManager.GetString("alerterAlertSent", resourceCulture);
            }
        }
        
        internal static string alerterWindowsAlert {
            get {
                return ResourceManager.GetString("alerterWindowsAlert", resourceCulture);
            }
        }
        
        internal static string Brief {
            get {
                return ResourceManager.GetString("Brief", resourceCulture);
            }
        }
        
        internal static string btnClose {
            get {
                return ResourceManager.GetString("btnClose", resourceCulture);
            }
        }
        
        internal static string cancelButtonText {
            get {
                return ResourceManager.GetString("cancelButtonText", resourceCulture);
            }
        }
        
        internal static string ccdClear {
            get {
                return ResourceManager.GetString("ccdClear", resourceCulture);
            }
        }
        
        internal static string ccdColumnsList {
            get {
                return ResourceManager.GetString("ccdColumnsList", resourceCulture);
            }
        }
        
        internal static string ccdDown {
            get {
                return ResourceManager.GetString("ccdDown", resourceCulture);
            }
        }
        
        internal static string ccdSet {
            get {
                return ResourceManager.GetString("ccdSet", resourceCulture);
            }
        }
        
        internal static string ccdUp {
            get {
                return ResourceManager.GetString("ccdUp", resourceCulture);
            }
        }
        
        internal static string clsDataMissing {
            get {
                return ResourceManager.GetString("clsDataMissing", resourceCulture);
            }
        }
        
        internal static string clsDataNonUnique {
            get {
                return ResourceManager.GetString("clsDataNonUnique", resourceCulture);
            }
        }
        
        internal static string dirBoxEntry {
            get {
                return ResourceManager.GetString("dirBoxEntry", resourceCulture);
            }
        }
        
        internal static string dirBoxExit {
            get {
                return ResourceManager.GetString("dirBoxExit", resourceCulture);
            }
        }
        
        internal static string dirBoxInput {
            get {
                return ResourceManager.GetString("dirBoxInput", resourceCulture);
            }
        }
        
        internal static string dirBoxOutput {
            get {
                return ResourceManager.GetString("dirBoxOutput", resourceCulture);
            }
        }
        
        internal static string dirBoxSelectFolder {
            get {
                return ResourceManager.GetString("dirBoxSelectFolder", resourceCulture);
            }
        }
        
        internal static string docFragmentChoiseCaption {
            get {
                return ResourceManager.GetString("docFragmentChoiseCaption", resourceCulture);
            }
        }
        
        internal static string docFragmentNotExistsText {
            get {
                return ResourceManager.GetString("docFragmentNotExistsText", resourceCulture);
            }
        }
        
        internal static string docViewingFile {
            get {
                return ResourceManager.GetString("docViewingFile", resourceCulture);
            }
        }
        
        internal static string docViewingMess {
            get {
                return ResourceManager.GetString("docViewingMess", resourceCulture);
            }
        }
        
        internal static string docWrongMessFormat {
            get {
                return ResourceManager.GetString("docWrongMessFormat", resourceCulture);
            }
        }
        
        internal static string EmptyQueueName {
            get {
                return ResourceManager.GetString("EmptyQueueName", resourceCulture);
            }
        }
        
        internal static string errBoxError {
            get {
                return ResourceManager.GetString("errBoxError", resourceCulture);
            }
        }
        
        internal static string errBoxInfo {
            get {
                return ResourceManager.GetString("errBoxInfo", resourceCulture);
            }
        }
        
        internal static string errBoxLine1 {
            get {
                return ResourceManager.GetString("errBoxLine1", resourceCulture);
            }
        }
        
        internal static string errBoxLine2 {
            get {
                return ResourceManager.GetString("errBoxLine2", resourceCulture);
            }
        }
        
        internal static string errBoxLine3 {
            get {
                return ResourceManager.GetString("errBoxLine3", resourceCulture);
            }
        }
        
        internal static string errBoxLine4 {
            get {
                return ResourceManager.GetString("errBoxLine4", resourceCulture);
            }
        }
        
        internal static string errBoxLine5 {
            get {
                return ResourceManager.GetString("errBoxLine5", resourceCulture);
            }
        }
        
        internal static string errBoxLogString {
            get {
                return ResourceManager.GetString("errBoxLogString", resourceCulture);
            }
        }
        
        internal static string errBoxTrace {
            get {
                return ResourceManager.GetString("errBoxTrace", resourceCulture);
            }
        }
        
        internal static string errBoxTrackString {
            get {
                return ResourceManager.GetString("errBoxTrackString", resourceCulture);
            }
        }
        
        internal static string errBoxWarning {
            get {
                return ResourceManager.GetString("errBoxWarning", resourceCulture);
            }
        }
        
        internal static string errCodeTemplate {
            get {
                return ResourceManager.GetString("errCodeTemplate", resourceCulture);
            }
        }
        
        internal static string ErrorExecutingOperation {
            get {
                return ResourceManager.GetString("ErrorExecutingOperation", resourceCulture);
            }
        }
        
        internal static string errViewDataLoading {
            get {
                return ResourceManager.GetString("errViewDataLoading", resourceCulture);
            }
        }
        
        internal static string errViewErrorListLoaded {
            get {
                return ResourceManager.GetString("errViewErrorListLoaded", resourceCulture);
            }
        }
        
        internal static string errViewIllegalCode {
            get {
                return ResourceManager.GetString("errViewIllegalCode", resourceCulture);
            }
        }
        
        internal static string errViewLogCaption {
            get {
                return ResourceManager.GetString("errViewLogCaption", resourceCulture);
            }
        }
        
        internal static string errViewNoXssLoaded {
            get {
                return ResourceManager.GetString("errViewNoXssLoaded", resourceCulture);
            }
        }
        
        internal static string errViewSchemasLoaded {
            get {
                return ResourceManager.GetString("errViewSchemasLoaded", resourceCulture);
            }
        }
        
        internal static string errViewSchemasLoading {
            get {
                return ResourceManager.GetString("errViewSchemasLoading", resourceCulture);
            }
        }
        
        internal static string errViewString {
            get {
                return ResourceManager.GetString("errViewString", resourceCulture);
            }
        }
        
        internal static string errViewValidated {
            get {
                return ResourceManager.GetString("errViewValidated", resourceCulture);
            }
        }
        
        internal static string errViewValidation {
            get {
                return ResourceManager.GetString("errViewValidation", resourceCulture);
            }
        }
        
        internal static string exitFormAcceptButtonText {
            get {
                return ResourceManager.GetString("exitFormAcceptButtonText", resourceCulture);
            }
        }
        
        internal static string exitFormCaption {
            get {
                return ResourceManager.GetString("exitFormCaption", resourceCulture);
            }
        }
        
        internal static string Filter_InitFailed {
            get {
                return ResourceManager.GetString("Filter_InitFailed", resourceCulture);
            }
        }
        
        internal static string Filter_InvalidRangeValue {
            get {
                return ResourceManager.GetString("Filter_InvalidRangeValue", resourceCulture);
            }
        }
        
        internal static string Full {
            get {
                return ResourceManager.GetString("Full", resourceCulture);
            }
        }
        
        internal static string isChecked {
            get {
                return ResourceManager.GetString("isChecked", resourceCulture);
            }
        }
        
        internal static string msgBoxCancelButton {
            get {
                return ResourceManager.GetString("msgBoxCancelButton", resourceCulture);
            }
        }
        
        internal static string msgBoxNoButton {
            get {
                return ResourceManager.GetString("msgBoxNoButton", resourceCulture);
            }
        }
        
        internal static string msgBoxOkButton {
            get {
                return ResourceManager.GetString("msgBoxOkButton", resourceCulture);
            }
        }
        
        internal static string msgBoxYesButton {
            get {
                return ResourceManager.GetString("msgBoxYesButton", resourceCulture);
            }
        }
        
        internal static string msgNumLogCaption {
            get {
                return ResourceManager.GetString("msgNumLogCaption", resourceCulture);
            }
        }
        
        internal static string msgNumLogText1 {
            get {
                return ResourceManager.GetString("msgNumLogText1", resourceCulture);
            }
        }
        
        internal static string msgNumLogText2 {
            get {
                return ResourceManager.GetString("msgNumLogText2", resourceCulture);
            }
        }
        
        internal static string notFound {
            get {
                return ResourceManager.GetString("notFound", resourceCulture);
            }
        }
        
        internal static string numMessFormCaption {
            get {
                return ResourceManager.GetString("numMessFormCaption", resourceCulture);
            }
        }
        
        internal static string pathNotExistError {
            get {
                return ResourceManager.GetString("pathNotExistError", resourceCulture);
            }
        }
        
        internal static string searchAcceptButtonText {
            get {
                return ResourceManager.GetString("searchAcceptButtonText", resourceCulture);
            }
        }
        
        internal static string searchButtonText {
            get {
                return ResourceManager.GetString("searchButtonText", resourceCulture);
            }
        }
        
        internal static string searchCancelButtonText {
            get {
                return ResourceManager.GetString("searchCancelButtonText", resourceCulture);
            }
        }
        
        internal static string searchCaption {
            get {
                return ResourceManager.GetString("searchCaption", resourceCulture);
            }
        }
        
        internal static string searchChkBoxRegisterText {
            get {
                return ResourceManager.GetString("searchChkBoxRegisterText", resourceCulture);
            }
        }
        
        internal static string searchResultNotFound {
            get {
                return ResourceManager.GetString("searchResultNotFound", resourceCulture);
            }
        }
        
        internal static string searchResultsCaption {
            get {
                return ResourceManager.GetString("searchResultsCaption", resourceCulture);
            }
        }
        
        internal static string beltatraCommBriefProjectCaption {
            get {
                return ResourceManager.GetString("beltatraCommBriefProjectCaption", resourceCulture);
            }
        }
        
        internal static string beltatraCommFullProjectCaption {
            get {
                return ResourceManager.GetString("beltatraCommFullProjectCaption", resourceCulture);
            }
        }
        
        internal static string beltatraCommPrintCaption {
            get {
                return ResourceManager.GetString("beltatraCommPrintCaption", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap beltatraSplash {
            get {
                object obj = ResourceManager.GetObject("beltatraSplash", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon beltatraStar {
            get {
                object obj = ResourceManager.GetObject("beltatraStar", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap beltatraStar1 {
            get {
                object obj = ResourceManager.GetObject("beltatraStar1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string splashSoftwareName {
            get {
                return ResourceManager.GetString("splashSoftwareName", resourceCulture);
            }
        }
        
        internal static string splashSoftwareBELTATRAName {
            get {
                return ResourceManager.GetString("splashSoftwareBELTATRAName", resourceCulture);
            }
        }
        
        internal static string stgCntrlApply {
            get {
                return ResourceManager.GetString("stgCntrlApply", resourceCulture);
            }
        }
        
        internal static string stgCntrlAuthorUniqueID {
            get {
                return ResourceManager.GetString("stgCntrlAuthorUniqueID", resourceCulture);
            }
        }
        
        internal static string stgCntrlControl {
            get {
                return ResourceManager.GetString("stgCntrlControl", resourceCulture);
            }
        }
        
        internal static string stgCntrlDeleteRecordCaption {
            get {
                return ResourceManager.GetString("stgCntrlDeleteRecordCaption", resourceCulture);
            }
        }
        
        internal static string stgCntrlDeleteRecordQuestion {
            get {
                return ResourceManager.GetString("stgCntrlDeleteRecordQuestion", resourceCulture);
            }
        }
        
        internal static string stgCntrlDeleteRecordsCaption {
            get {
                return ResourceManager.GetString("stgCntrlDeleteRecordsCaption", resourceCulture);
            }
        }
        
        internal static string stgCntrlDeleteRecordsQuestion {
            get {
                return ResourceManager.GetString("stgCntrlDeleteRecordsQuestion", resourceCulture);
            }
        }
        
        internal static string stgCntrlDocsSum {
            get {
                return ResourceManager.GetString("stgCntrlDocsSum", resourceCulture);
            }
        }
        
        internal static string stgCntrlDuplicatedPartsText {
            get {
                return ResourceManager.GetString("stgCntrlDuplicatedPartsText", resourceCulture);
            }
        }
        
        internal static string stgCntrlEmptyRecordError {
            get {
                return ResourceManager.GetString("stgCntrlEmptyRecordError", resourceCulture);
            }
        }
        
        internal static string stgCntrlESIS {
            get {
                return ResourceManager.GetString("stgCntrlESIS", resourceCulture);
            }
        }
        
        internal static string stgCntrlFiltering {
            get {
                return ResourceManager.GetString("stgCntrlFiltering", resourceCulture);
            }
        }
        
        internal static string stgCntrlFilterOff {
            get {
                return ResourceManager.GetString("stgCntrlFilterOff", resourceCulture);
            }
        }
        
        internal static string stgCntrlINFOFileViewing {
            get {
                return ResourceManager.GetString("stgCntrlINFOFileViewing", resourceCulture);
            }
        }
        
        internal static string stgCntrlItemIndexError {
            get {
                return ResourceManager.GetString("stgCntrlItemIndexError", resourceCulture);
            }
        }
        
        internal static string stgCntrlListRefreshError {
            get {
                return ResourceManager.GetString("stgCntrlListRefreshError", resourceCulture);
            }
        }
        
        internal static string stgCntrlNoReportWarning {
            get {
                return ResourceManager.GetString("stgCntrlNoReportWarning", resourceCulture);
            }
        }
        
        internal static string stgCntrlNoReportWarning1 {
            get {
                return ResourceManager.GetString("stgCntrlNoReportWarning1", resourceCulture);
            }
        }
        
        internal static string stgCntrlNoReportWarning2 {
            get {
                return ResourceManager.GetString("stgCntrlNoReportWarning2", resourceCulture);
            }
        }
        
        internal static string stgCntrlNoVirtualListSorting {
            get {
                return ResourceManager.GetString("stgCntrlNoVirtualListSorting", resourceCulture);
            }
        }
        
        internal static string stgCntrlOverwriteFileQuestion {
            get {
                return ResourceManager.GetString("stgCntrlOverwriteFileQuestion", resourceCulture);
            }
        }
        
        internal static string stgCntrlPartsTypeMismatchText1 {
            get {
                return ResourceManager.GetString("stgCntrlPartsTypeMismatchText1", resourceCulture);
            }
        }
        
        internal static string stgCntrlPartsTypeMismatchText2 {
            get {
                return ResourceManager.GetString("stgCntrlPartsTypeMismatchText2", resourceCulture);
            }
        }
        
        internal static string stgCntrlProcessing {
            get {
                return ResourceManager.GetString("stgCntrlProcessing", resourceCulture);
            }
        }
        
        internal static string stgCntrlProcSumLine1 {
            get {
                return ResourceManager.GetString("stgCntrlProcSumLine1", resourceCulture);
            }
        }
        
        internal static string stgCntrlProcSumLine2 {
            get {
                return ResourceManager.GetString("stgCntrlProcSumLine2", resourceCulture);
            }
        }
        
        internal static string stgCntrlProcSumLine3 {
            get {
                return ResourceManager.GetString("stgCntrlProcSumLine3", resourceCulture);
            }
        }
        
        internal static string stgCntrlProcSumLine4 {
            get {
                return ResourceManager.GetString("stgCntrlProcSumLine4", resourceCulture);
            }
        }
        
        internal static string stgCntrlProcSumLine5 {
            get {
                return ResourceManager.GetString("stgCntrlProcSumLine5", resourceCulture);
            }
        }
        
        internal static string stgCntrlRecordDeletingError {
            get {
                return ResourceManager.GetString("stgCntrlRecordDeletingError", resourceCulture);
            }
        }
        
        internal static string stgCntrlRecordInsertingError {
            get {
                return ResourceManager.GetString("stgCntrlRecordInsertingError", resourceCulture);
            }
        }
        
        internal static string stgCntrlRecordUpdatingError {
            get {
                return ResourceManager.GetString("stgCntrlRecordUpdatingError", resourceCulture);
            }
        }
        
        internal static string stgCntrlRefreshList {
            get {
                return ResourceManager.GetString("stgCntrlRefreshList", resourceCulture);
            }
        }
        
        internal static string stgCntrlReportFromPartsCaption {
            get {
                return ResourceManager.GetString("stgCntrlReportFromPartsCaption", resourceCulture);
            }
        }
        
        internal static string stgCntrlReportGenerating {
            get {
                return ResourceManager.GetString("stgCntrlReportGenerating", resourceCulture);
            }
        }
        
        internal static string stgCntrlReportIsNotFullWarning {
            get {
                return ResourceManager.GetString("stgCntrlReportIsNotFullWarning", resourceCulture);
            }
        }
        
        internal static string stgCntrlReportPartsDuplicationError {
            get {
                return ResourceManager.GetString("stgCntrlReportPartsDuplicationError", resourceCulture);
            }
        }
        
        internal static string stgCntrlSaveMessToFile {
            get {
                return ResourceManager.GetString("stgCntrlSaveMessToFile", resourceCulture);
            }
        }
        
        internal static string stgCntrlSaveRecord {
            get {
                return ResourceManager.GetString("stgCntrlSaveRecord", resourceCulture);
            }
        }
        
        internal static string stgCntrlSaveRecordCaption {
            get {
                return ResourceManager.GetString("stgCntrlSaveRecordCaption", resourceCulture);
            }
        }
        
        internal static string stgCntrlSaveRecordsCaption {
            get {
                return ResourceManager.GetString("stgCntrlSaveRecordsCaption", resourceCulture);
            }
        }
        
        internal static string stgCntrlSaveReportError {
            get {
                return ResourceManager.GetString("stgCntrlSaveReportError", resourceCulture);
            }
        }
        
        internal static string stgCntrlSum {
            get {
                return ResourceManager.GetString("stgCntrlSum", resourceCulture);
            }
        }
        
        internal static string stgCntrlViewReportError {
            get {
                return ResourceManager.GetString("stgCntrlViewReportError", resourceCulture);
            }
        }
        
        internal static string stgCntrlVirtualListSorting {
            get {
                return ResourceManager.GetString("stgCntrlVirtualListSorting", resourceCulture);
            }
        }
        
        internal static string stgCntrlWrongNumberOfPartsError1 {
            get {
                return ResourceManager.GetString("stgCntrlWrongNumberOfPartsError1", resourceCulture);
            }
        }
        
        internal static string stgCntrlWrongNumberOfPartsError2 {
            get {
                return ResourceManager.GetString("stgCntrlWrongNumberOfPartsError2", resourceCulture);
            }
        }
        
        internal static string strLstIncompleteInput {
            get {
                return ResourceManager.GetString("strLstIncompleteInput", resourceCulture);
            }
        }
        
        internal static string uiAdd {
            get {
                return ResourceManager.GetString("uiAdd", resourceCulture);
            }
        }
        
        internal static string uiCancel {
            get {
                return ResourceManager.GetString("uiCancel", resourceCulture);
            }
        }
        
        internal static string uiDelete {
            get {
                return ResourceManager.GetString("uiDelete", resourceCulture);
            }
        }
        
        internal static string uiSave {
            get {
                return ResourceManager.GetString("uiSave", resourceCulture);
            }
        }
        
        internal static string uiUpdate {
            get {
                return ResourceManager.GetString("uiUpdate", resourceCulture);
            }
        }
        
        internal static string unlDocAction {
            get {
                return ResourceManager.GetString("unlDocAction", resourceCulture);
            }
        }
        
        internal static string unlDocDialogCaption {
            get {
                return ResourceManager.GetString("unlDocDialogCaption", resourceCulture);
            }
        }
        
        internal static string unlDocLogMessage {
            get {
                return ResourceManager.GetString("unlDocLogMessage", resourceCulture);
            }
        }
        
        internal static string userFormAcceptButtonText {
            get {
                return ResourceManager.GetString("userFormAcceptButtonText", resourceCulture);
            }
        }
        
        internal static string userFormCaption {
            get {
                return ResourceManager.GetString("userFormCaption", resourceCulture);
            }
        }
        
        internal static string userNameNotFoundException {
            get {
                return ResourceManager.GetString("userNameNotFoundException", resourceCulture);
            }
        }
        
        internal static string usrDlgFormCaption {
            get {
                return ResourceManager.GetString("usrDlgFormCaption", resourceCulture);
            }
        }
        
        internal static string usrDlgGrantRoleHint {
            get {
                return ResourceManager.GetString("usrDlgGrantRoleHint", resourceCulture);
            }
        }
        
        internal static string usrDlgNameCheckingCaption {
            get {
                return ResourceManager.GetString("usrDlgNameCheckingCaption", resourceCulture);
            }
        }
        
        internal static string usrDlgUserFullName {
            get {
                return ResourceManager.GetString("usrDlgUserFullName", resourceCulture);
            }
        }
        
        internal static string usrDlgUserName {
            get {
                return ResourceManager.GetString("usrDlgUserName", resourceCulture);
            }
        }
        
        internal static string usrDlgUsernameHint {
            get {
                return ResourceManager.GetString("usrDlgUsernameHint", resourceCulture);
            }
        }
    }
}

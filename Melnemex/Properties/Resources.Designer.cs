namespace beltatra.MELNEMEX.Properties {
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
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("beltatra.MELNEMEX.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static string melnemexAdministratorIB {
            get {
                return ResourceManager.GetString("melnemexAdministratorIB", resourceCulture);
            }
        }
        
        internal static string melnemexMELNEMEX {
            get {
                return ResourceManager.GetString("melnemexMELNEMEX", resourceCulture);
            }
        }
        
        internal static string melnemexAppOpening {
            get {
                return ResourceManager.GetString("melnemexAppOpening", resourceCulture);
            }
        }
        
        internal static string melnemexCheckingOperProt {
            get {
                return ResourceManager.GetString("melnemexCheckingOperProt", resourceCulture);
            }
        }
        
        internal static string melnemexCheckingOperProtHealth {
            get {
                return ResourceManager.GetString("melnemexCheckingOperProtHealth", resourceCulture);
            }
        }
        
        internal static string melnemexCheckingReport {
            get {
                return ResourceManager.GetString("melnemexCheckingReport", resourceCulture);
            }
        }
        
        internal static string melnemexCheckingResultErrors {
            get {
                return ResourceManager.GetString("melnemexCheckingResultErrors", resourceCulture);
            }
        }
        
        internal static string melnemexCheckingResultSuccess {
            get {
                return ResourceManager.GetString("melnemexCheckingResultSuccess", resourceCulture);
            }
        }
        
        internal static string melnemexCleaning {
            get {
                return ResourceManager.GetString("melnemexCleaning", resourceCulture);
            }
        }
        
        internal static string melnemexClearStorage {
            get {
                return ResourceManager.GetString("melnemexClearStorage", resourceCulture);
            }
        }
        
        internal static string melnemexClearStorageConfirmQuestion1 {
            get {
                return ResourceManager.GetString("melnemexClearStorageConfirmQuestion1", resourceCulture);
            }
        }
        
        internal static string melnemexClearStorageFromFile {
            get {
                return ResourceManager.GetString("melnemexClearStorageFromFile", resourceCulture);
            }
        }
        
        internal static string melnemexConvertToUFEBS {
            get {
                return ResourceManager.GetString("melnemexConvertToUFEBS", resourceCulture);
            }
        }
        
        internal static string melnemexDatedProtRemoveDetails {
            get {
                return ResourceManager.GetString("melnemexDatedProtRemoveDetails", resourceCulture);
            }
        }
        
        internal static string melnemexDeleteMessageCaption {
            get {
                return ResourceManager.GetString("melnemexDeleteMessageCaption", resourceCulture);
            }
        }
        
        internal static string melnemexDeleteMessageQuestion {
            get {
                return ResourceManager.GetString("melnemexDeleteMessageQuestion", resourceCulture);
            }
        }

        internal static string melnemexDeleteMessagesCaption {
            get {
                return ResourceManager.GetString("melnemexDeleteMessagesCaption", resourceCulture);
            }
        }

        internal static string melnemexDeleteMessagesQuestion {
            get {
                return ResourceManager.GetString("melnemexDeleteMessagesQuestion", resourceCulture);
            }
        }

        internal static string melnemexDeleteMessFromStorage {
            get {
                return ResourceManager.GetString("melnemexDeleteMessFromStorage", resourceCulture);
            }
        }
        
        internal static string melnemexEntry {
            get {
                return ResourceManager.GetString("melnemexEntry", resourceCulture);
            }
        }
        
        internal static string melnemexExit {
            get {
                return ResourceManager.GetString("melnemexExit", resourceCulture);
            }
        }
        
        internal static string melnemexFolderClearing {
            get {
                return ResourceManager.GetString("melnemexFolderClearing", resourceCulture);
            }
        }
        
        internal static string melnemexFolderNotDefined {
            get {
                return ResourceManager.GetString("melnemexFolderNotDefined", resourceCulture);
            }
        }
        
        internal static string melnemexFolderNotExists {
            get {
                return ResourceManager.GetString("melnemexFolderNotExists", resourceCulture);
            }
        }
        
        internal static string melnemexInterrupted {
            get {
                return ResourceManager.GetString("melnemexInterrupted", resourceCulture);
            }
        }

        internal static string melnemexLogClearing {
            get {
                return ResourceManager.GetString("melnemexLogClearing", resourceCulture);
            }
        }

        internal static string melnemexLoginRegisteringRightsInfo {
            get {
                return ResourceManager.GetString("melnemexLoginRegisteringRightsInfo", resourceCulture);
            }
        }

        internal static string melnemexLogUsersCaption {
            get {
                return ResourceManager.GetString("melnemexLogUsersCaption", resourceCulture);
            }
        }
        
        internal static string melnemexMessDeleted {
            get {
                return ResourceManager.GetString("melnemexMessDeleted", resourceCulture);
            }
        }
        
        internal static string melnemexMessRemovingReport {
            get {
                return ResourceManager.GetString("melnemexMessRemovingReport", resourceCulture);
            }
        }
        
        internal static string melnemexMessUploadedAndDeleted {
            get {
                return ResourceManager.GetString("melnemexMessUploadedAndDeleted", resourceCulture);
            }
        }
        
        internal static string melnemexNickName {
            get {
                return ResourceManager.GetString("melnemexNickName", resourceCulture);
            }
        }
        
        internal static string melnemexOperFileIntegrityCheckError {
            get {
                return ResourceManager.GetString("melnemexOperFileIntegrityCheckError", resourceCulture);
            }
        }
        
        internal static string melnemexOperProtCompressing {
            get {
                return ResourceManager.GetString("melnemexOperProtCompressing", resourceCulture);
            }
        }
        
        internal static string melnemexOperProtDescrRepairCaption {
            get {
                return ResourceManager.GetString("melnemexOperProtDescrRepairCaption", resourceCulture);
            }
        }
        
        internal static string melnemexOperProtDescrRepairDetails {
            get {
                return ResourceManager.GetString("melnemexOperProtDescrRepairDetails", resourceCulture);
            }
        }
        
        internal static string melnemexOperProtFileIsDamaged {
            get {
                return ResourceManager.GetString("melnemexOperProtFileIsDamaged", resourceCulture);
            }
        }
        
        internal static string melnemexOperProtFileIsMissing {
            get {
                return ResourceManager.GetString("melnemexOperProtFileIsMissing", resourceCulture);
            }
        }
        
        internal static string melnemexOperProtFileRemoveCaption {
            get {
                return ResourceManager.GetString("melnemexOperProtFileRemoveCaption", resourceCulture);
            }
        }
        
        internal static string melnemexOperProtFileRemoveDetails {
            get {
                return ResourceManager.GetString("melnemexOperProtFileRemoveDetails", resourceCulture);
            }
        }
        
        internal static string melnemexOperProtIsMissing {
            get {
                return ResourceManager.GetString("melnemexOperProtIsMissing", resourceCulture);
            }
        }
        
        internal static string melnemexProtFile {
            get {
                return ResourceManager.GetString("melnemexProtFile", resourceCulture);
            }
        }
        
        internal static string melnemexProtRemoveCaption {
            get {
                return ResourceManager.GetString("melnemexProtRemoveCaption", resourceCulture);
            }
        }
        
        internal static string melnemexProtRemoveCaption1 {
            get {
                return ResourceManager.GetString("melnemexProtRemoveCaption1", resourceCulture);
            }
        }
        
        internal static string melnemexProtRemoveDetails {
            get {
                return ResourceManager.GetString("melnemexProtRemoveDetails", resourceCulture);
            }
        }
        
        internal static string melnemexProtRemoveDetails1 {
            get {
                return ResourceManager.GetString("melnemexProtRemoveDetails1", resourceCulture);
            }
        }
        
        internal static string melnemexProtUploadingCaption {
            get {
                return ResourceManager.GetString("melnemexProtUploadingCaption", resourceCulture);
            }
        }
        
        internal static string melnemexProtUploadingDetails {
            get {
                return ResourceManager.GetString("melnemexProtUploadingDetails", resourceCulture);
            }
        }

        internal static string melnemexReadingMessFromStorage {
            get {
                return ResourceManager.GetString("melnemexReadingMessFromStorage", resourceCulture);
            }
        }

        internal static string melnemexReadingOperProt {
            get {
                return ResourceManager.GetString("melnemexReadingOperProt", resourceCulture);
            }
        }
        
        internal static string melnemexReadingOperProtList {
            get {
                return ResourceManager.GetString("melnemexReadingOperProtList", resourceCulture);
            }
        }
        
        internal static string melnemexRepairing {
            get {
                return ResourceManager.GetString("melnemexRepairing", resourceCulture);
            }
        }
        
        internal static string melnemexRepLogHeaderComputer {
            get {
                return ResourceManager.GetString("melnemexRepLogHeaderComputer", resourceCulture);
            }
        }
        
        internal static string melnemexRepLogHeaderDate {
            get {
                return ResourceManager.GetString("melnemexRepLogHeaderDate", resourceCulture);
            }
        }
        
        internal static string melnemexRepLogHeaderMessage {
            get {
                return ResourceManager.GetString("melnemexRepLogHeaderMessage", resourceCulture);
            }
        }
        
        internal static string melnemexRepLogHeaderOperation {
            get {
                return ResourceManager.GetString("melnemexRepLogHeaderOperation", resourceCulture);
            }
        }
        
        internal static string melnemexRepLogHeaderTime {
            get {
                return ResourceManager.GetString("melnemexRepLogHeaderTime", resourceCulture);
            }
        }
        
        internal static string melnemexRepLogHeaderType {
            get {
                return ResourceManager.GetString("melnemexRepLogHeaderType", resourceCulture);
            }
        }
        
        internal static string melnemexRepLogHeaderUser {
            get {
                return ResourceManager.GetString("melnemexRepLogHeaderUser", resourceCulture);
            }
        }
        
        internal static string melnemexRepUsrHeader {
            get {
                return ResourceManager.GetString("melnemexRepUsrHeader", resourceCulture);
            }
        }
        
        internal static string melnemexRestoreStorageCaption {
            get {
                return ResourceManager.GetString("melnemexRestoreStorageCaption", resourceCulture);
            }
        }
        
        internal static string melnemexRestoreStorageComplete {
            get {
                return ResourceManager.GetString("melnemexRestoreStorageComplete", resourceCulture);
            }
        }
        
        internal static string melnemexRestoreStorageFromBackup {
            get {
                return ResourceManager.GetString("melnemexRestoreStorageFromBackup", resourceCulture);
            }
        }
        
        internal static string melnemexRestoreStorageFromFile {
            get {
                return ResourceManager.GetString("melnemexRestoreStorageFromFile", resourceCulture);
            }
        }
        
        internal static string melnemexRestoreStorageQuestion {
            get {
                return ResourceManager.GetString("melnemexRestoreStorageQuestion", resourceCulture);
            }
        }

        internal static string melnemexRoleChangingCaption {
            get {
                return ResourceManager.GetString("melnemexRoleChangingCaption", resourceCulture);
            }
        }

        internal static string melnemexRoleChangingForbiddenFor {
            get {
                return ResourceManager.GetString("melnemexRoleChangingForbiddenFor", resourceCulture);
            }
        }

        internal static string melnemexSearch {
            get {
                return ResourceManager.GetString("melnemexSearch", resourceCulture);
            }
        }

        internal static string melnemexSearchInProtFinished {
            get {
                return ResourceManager.GetString("melnemexSearchInProtFinished", resourceCulture);
            }
        }

        internal static string melnemexSelectFolderDescr {
            get {
                return ResourceManager.GetString("melnemexSelectFolderDescr", resourceCulture);
            }
        }

        internal static string melnemexSoftwareChecking {
            get {
                return ResourceManager.GetString("melnemexSoftwareChecking", resourceCulture);
            }
        }

        internal static string melnemexSoftwareCheckingFinished {
            get {
                return ResourceManager.GetString("melnemexSoftwareCheckingFinished", resourceCulture);
            }
        }
        
        internal static string melnemexSoftwareIsCheckedNow {
            get {
                return ResourceManager.GetString("melnemexSoftwareIsCheckedNow", resourceCulture);
            }
        }
        
        internal static string melnemexStorage {
            get {
                return ResourceManager.GetString("melnemexStorage", resourceCulture);
            }
        }

        internal static string melnemexStuffRole {
            get {
                return ResourceManager.GetString("melnemexStuffRole", resourceCulture);
            }
        }

        internal static string melnemexStuffTunes {
            get {
                return ResourceManager.GetString("melnemexStuffTunes", resourceCulture);
            }
        }

        internal static string melnemexUnloadForRKS {
            get {
                return ResourceManager.GetString("melnemexUnloadForRKS", resourceCulture);
            }
        }

        internal static string melnemexUploadingCaption {
            get {
                return ResourceManager.GetString("melnemexUploadingCaption", resourceCulture);
            }
        }

        internal static string melnemexUploadingToFile {
            get {
                return ResourceManager.GetString("melnemexUploadingToFile", resourceCulture);
            }
        }

        internal static string melnemexUserAskPinReset {
            get {
                return ResourceManager.GetString("melnemexUserAskPinReset", resourceCulture);
            }
        }

        internal static string melnemexUserAskPinSet {
            get {
                return ResourceManager.GetString("melnemexUserAskPinSet", resourceCulture);
            }
        }
        
        internal static string melnemexUserName {
            get {
                return ResourceManager.GetString("melnemexUserName", resourceCulture);
            }
        }
        
        internal static string melnemexUserNameChangingRightsInfo {
            get {
                return ResourceManager.GetString("melnemexUserNameChangingRightsInfo", resourceCulture);
            }
        }
        
        internal static string melnemexUserRole {
            get {
                return ResourceManager.GetString("melnemexUserRole", resourceCulture);
            }
        }
        
        internal static string melnemexUserRoleChanged {
            get {
                return ResourceManager.GetString("melnemexUserRoleChanged", resourceCulture);
            }
        }
        
        internal static string melnemexUserRoleSelectionHint {
            get {
                return ResourceManager.GetString("melnemexUserRoleSelectionHint", resourceCulture);
            }
        }
        
        internal static string melnemexUsersReportCaption {
            get {
                return ResourceManager.GetString("melnemexUsersReportCaption", resourceCulture);
            }
        }
        
        internal static string melnemexUserStorageAccessDenied {
            get {
                return ResourceManager.GetString("melnemexUserStorageAccessDenied", resourceCulture);
            }
        }
        
        internal static string melnemexUserStorageIsEmpty {
            get {
                return ResourceManager.GetString("melnemexUserStorageIsEmpty", resourceCulture);
            }
        }

        internal static string logBackupDialogDescr {
            get {
                return ResourceManager.GetString("logBackupDialogDescr", resourceCulture);
            }
        }

        internal static string logBackupDialogLabel {
            get {
                return ResourceManager.GetString("logBackupDialogLabel", resourceCulture);
            }
        }

        internal static string logBackupSelectOperDate {
            get {
                return ResourceManager.GetString("logBackupSelectOperDate", resourceCulture);
            }
        }

        internal static string logCfgCheckingOperProt {
            get {
                return ResourceManager.GetString("logCfgCheckingOperProt", resourceCulture);
            }
        }

        internal static string logCfgCheckingOperProtByDate {
            get {
                return ResourceManager.GetString("logCfgCheckingOperProtByDate", resourceCulture);
            }
        }

        internal static string logCfgOperProtFileNotFound {
            get {
                return ResourceManager.GetString("logCfgOperProtFileNotFound", resourceCulture);
            }
        }
        
        internal static string LogCfgPageName {
            get {
                return ResourceManager.GetString("LogCfgPageName", resourceCulture);
            }
        }

        internal static string logCfgProtUploadingReport {
            get {
                return ResourceManager.GetString("logCfgProtUploadingReport", resourceCulture);
            }
        }

        internal static string LogCfgShortName {
            get {
                return ResourceManager.GetString("LogCfgShortName", resourceCulture);
            }
        }

        internal static string panelControlStatusBarPanelErrorToolTipText {
            get {
                return ResourceManager.GetString("panelControlStatusBarPanelErrorToolTipText", resourceCulture);
            }
        }

        internal static string panelControlStatusBarPanelInfoToolTipText {
            get {
                return ResourceManager.GetString("panelControlStatusBarPanelInfoToolTipText", resourceCulture);
            }
        }

        internal static string panelControlStatusBarPanelTotalToolTipText {
            get {
                return ResourceManager.GetString("panelControlStatusBarPanelTotalToolTipText", resourceCulture);
            }
        }

        internal static string panelControlStatusBarPanelTraceToolTipText {
            get {
                return ResourceManager.GetString("panelControlStatusBarPanelTraceToolTipText", resourceCulture);
            }
        }

        internal static string panelControlStatusBarPanelWarningToolTipText {
            get {
                return ResourceManager.GetString("panelControlStatusBarPanelWarningToolTipText", resourceCulture);
            }
        }
    }
}

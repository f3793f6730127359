/*
 * Gives typed access to the strings embedded under the base name obveza.Tools.Properties.Resource.
 * Each property asks one lazily created ResourceManager for the entry whose key is the property's
 * own name, in the culture held by Culture. Nothing is cached per string, so each read is a fresh
 * lookup that follows any later change of Culture. BooleanExtensions, UnzipFile, Packman and
 * RamMonitorArgs read these properties, several of them as composite format strings for
 * string.Format.
 */
namespace obveza.Tools.Properties {
    /// <summary>
    ///   Класс ресурсов со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан средством StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        /// <summary>
        /// Stays null until the first string read creates the manager through the ResourceManager
        /// property.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Passed to every GetString call. While it is null, lookups use the reading thread's
        /// CurrentUICulture, so two threads with different UI cultures can get different text for
        /// one key.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Instances carry no state; every member that looks strings up is static.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The check and the assignment are not synchronized, so concurrent first reads may
                // each build a manager, and the last assignment is kept; all of them are built
                // from the same base name and assembly.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the manifest name of the embedded .resources in
                    // this assembly; when none is found, GetString throws
                    // MissingManifestResourceException rather than returning null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("obveza.Tools.Properties.Resource", typeof(Resource).Assembly);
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
            // The field is static, so the value applies to the whole process: it changes the
            // language of every later read from any thread and takes precedence over each thread's
            // CurrentUICulture.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Keys are string literals that the compiler does not check against the .resx, and
        /// matching is case-sensitive unless IgnoreCase is set. A key absent from both the chosen
        /// culture and the neutral resources makes the property return null.
        /// </summary>
        internal static string aboutCLRDirectory {
            get {
                return ResourceManager.GetString("aboutCLRDirectory", resourceCulture);
            }
        }
        
        internal static string aboutFrameworkDirsCaption {
            get {
                return ResourceManager.GetString("aboutFrameworkDirsCaption", resourceCulture);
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
        
        internal static string commConvertDateError {
            get {
                return ResourceManager.GetString("commConvertDateError", resourceCulture);
            }
        }
        
        internal static string commFemaleUnits1 {
            get {
                return ResourceManager.GetString("commFemaleUnits1", resourceCulture);
            }
        }
        
        internal static string commFemaleUnits2 {
            get {
                return ResourceManager.GetString("commFemaleUnits2", resourceCulture);
            }
        }
        
        internal static string commIncorrectSpellOutResult {
            get {
                return ResourceManager.GetString("commIncorrectSpellOutResult", resourceCulture);
            }
        }
        
        internal static string commInvalidRedixException {
            get {
                return ResourceManager.GetString("commInvalidRedixException", resourceCulture);
            }
        }
        
        internal static string commMoneyPartsShortDenote {
            get {
                return ResourceManager.GetString("commMoneyPartsShortDenote", resourceCulture);
            }
        }
        
        internal static string commMoneyUnitsShortDenote {
            get {
                return ResourceManager.GetString("commMoneyUnitsShortDenote", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each suffixed variant is an independent entry; nothing in this class relates one form to
        /// another or chooses between them.
        /// </summary>
        internal static string commMultiplyFactor1e_2 {
            get {
                return ResourceManager.GetString("commMultiplyFactor1e_2", resourceCulture);
            }
        }
        
        internal static string commMultiplyFactor1e_2Form2 {
            get {
                return ResourceManager.GetString("commMultiplyFactor1e_2Form2", resourceCulture);
            }
        }
        
        internal static string commMultiplyFactor1e_2Form3 {
            get {
                return ResourceManager.GetString("commMultiplyFactor1e_2Form3", resourceCulture);
            }
        }
        
        internal static string commMultiplyFactor1e00 {
            get {
                return ResourceManager.GetString("commMultiplyFactor1e00", resourceCulture);
            }
        }
        
        internal static string commMultiplyFactor1e00Form2 {
            get {
                return ResourceManager.GetString("commMultiplyFactor1e00Form2", resourceCulture);
            }
        }
        
        internal static string commMultiplyFactor1e00Form3 {
            get {
                return ResourceManager.GetString("commMultiplyFactor1e00Form3", resourceCulture);
            }
        }
        
        internal static string commMultiplyFactor1e03 {
            get {
                return ResourceManager.GetString("commMultiplyFactor1e03", resourceCulture);
            }
        }
        
        internal static string commMultiplyFactor1e03Form2 {
            get {
                return ResourceManager.GetString("commMultiplyFactor1e03Form2", resourceCulture);
            }
        }
        
        internal static string commMultiplyFactor1e03Form3 {
            get {
                return ResourceManager.GetString("commMultiplyFactor1e03Form3", resourceCulture);
            }
        }
        
        internal static string commMultiplyFactor1e06 {
            get {
                return ResourceManager.GetString("commMultiplyFactor1e06", resourceCulture);
            }
        }
        
        internal static string commMultiplyFactor1e09 {
            get {
                return ResourceManager.GetString("commMultiplyFactor1e09", resourceCulture);
            }
        }
        
        internal static string commMultiplyFactor1e12 {
            get {
                return ResourceManager.GetString("commMultiplyFactor1e12", resourceCulture);
            }
        }
        
        internal static string commMultiplyFactor1e15 {
            get {
                return ResourceManager.GetString("commMultiplyFactor1e15", resourceCulture);
            }
        }
        
        internal static string commNumericalDecades1 {
            get {
                return ResourceManager.GetString("commNumericalDecades1", resourceCulture);
            }
        }
        
        internal static string commNumericalDecades2 {
            get {
                return ResourceManager.GetString("commNumericalDecades2", resourceCulture);
            }
        }
        
        internal static string commNumericalDecades3 {
            get {
                return ResourceManager.GetString("commNumericalDecades3", resourceCulture);
            }
        }
        
        internal static string commNumericalDecades4 {
            get {
                return ResourceManager.GetString("commNumericalDecades4", resourceCulture);
            }
        }
        
        internal static string commNumericalDecades5 {
            get {
                return ResourceManager.GetString("commNumericalDecades5", resourceCulture);
            }
        }
        
        internal static string commNumericalDecades6 {
            get {
                return ResourceManager.GetString("commNumericalDecades6", resourceCulture);
            }
        }
        
        internal static string commNumericalDecades7 {
            get {
                return ResourceManager.GetString("commNumericalDecades7", resourceCulture);
            }
        }
        
        internal static string commNumericalDecades8 {
            get {
                return ResourceManager.GetString("commNumericalDecades8", resourceCulture);
            }
        }
        
        internal static string commNumericalDecades9 {
            get {
                return ResourceManager.GetString("commNumericalDecades9", resourceCulture);
            }
        }
        
        internal static string commNumericalHundreds1 {
            get {
                return ResourceManager.GetString("commNumericalHundreds1", resourceCulture);
            }
        }
        
        internal static string commNumericalHundreds2 {
            get {
                return ResourceManager.GetString("commNumericalHundreds2", resourceCulture);
            }
        }
        
        internal static string commNumericalHundreds3 {
            get {
                return ResourceManager.GetString("commNumericalHundreds3", resourceCulture);
            }
        }
        
        internal static string commNumericalHundreds4 {
            get {
                return ResourceManager.GetString("commNumericalHundreds4", resourceCulture);
            }
        }
        
        internal static string commNumericalHundreds5 {
            get {
                return ResourceManager.GetString("commNumericalHundreds5", resourceCulture);
            }
        }
        
        internal static string commNumericalHundreds6 {
            get {
                return ResourceManager.GetString("commNumericalHundreds6", resourceCulture);
            }
        }
        
        internal static string commNumericalHundreds7 {
            get {
                return ResourceManager.GetString("commNumericalHundreds7", resourceCulture);
            }
        }
        
        internal static string commNumericalHundreds8 {
            get {
                return ResourceManager.GetString("commNumericalHundreds8", resourceCulture);
            }
        }
        
        internal static string commNumericalHundreds9 {
            get {
                return ResourceManager.GetString("commNumericalHundreds9", resourceCulture);
            }
        }
        
        /// <summary>
        /// This family runs from suffix 0 to 9, while the Decades, Hundreds and NumlDecade1Units
        /// families start at 1 and have no 0 entry.
        /// </summary>
        internal static string commNumericalUnits0 {
            get {
                return ResourceManager.GetString("commNumericalUnits0", resourceCulture);
            }
        }
        
        internal static string commNumericalUnits1 {
            get {
                return ResourceManager.GetString("commNumericalUnits1", resourceCulture);
            }
        }
        
        internal static string commNumericalUnits2 {
            get {
                return ResourceManager.GetString("commNumericalUnits2", resourceCulture);
            }
        }
        
        internal static string commNumericalUnits3 {
            get {
                return ResourceManager.GetString("commNumericalUnits3", resourceCulture);
            }
        }
        
        internal static string commNumericalUnits4 {
            get {
                return ResourceManager.GetString("commNumericalUnits4", resourceCulture);
            }
        }
        
        internal static string commNumericalUnits5 {
            get {
                return ResourceManager.GetString("commNumericalUnits5", resourceCulture);
            }
        }
        
        internal static string commNumericalUnits6 {
            get {
                return ResourceManager.GetString("commNumericalUnits6", resourceCulture);
            }
        }
        
        internal static string commNumericalUnits7 {
            get {
                return ResourceManager.GetString("commNumericalUnits7", resourceCulture);
            }
        }
        
        internal static string commNumericalUnits8 {
            get {
                return ResourceManager.GetString("commNumericalUnits8", resourceCulture);
            }
        }
        
        internal static string commNumericalUnits9 {
            get {
                return ResourceManager.GetString("commNumericalUnits9", resourceCulture);
            }
        }
        
        internal static string commNumlDecade1Units1 {
            get {
                return ResourceManager.GetString("commNumlDecade1Units1", resourceCulture);
            }
        }
        
        internal static string commNumlDecade1Units2 {
            get {
                return ResourceManager.GetString("commNumlDecade1Units2", resourceCulture);
            }
        }
        
        internal static string commNumlDecade1Units3 {
            get {
                return ResourceManager.GetString("commNumlDecade1Units3", resourceCulture);
            }
        }
        
        internal static string commNumlDecade1Units4 {
            get {
                return ResourceManager.GetString("commNumlDecade1Units4", resourceCulture);
            }
        }
        
        internal static string commNumlDecade1Units5 {
            get {
                return ResourceManager.GetString("commNumlDecade1Units5", resourceCulture);
            }
        }
        
        internal static string commNumlDecade1Units6 {
            get {
                return ResourceManager.GetString("commNumlDecade1Units6", resourceCulture);
            }
        }
        
        internal static string commNumlDecade1Units7 {
            get {
                return ResourceManager.GetString("commNumlDecade1Units7", resourceCulture);
            }
        }
        
        internal static string commNumlDecade1Units8 {
            get {
                return ResourceManager.GetString("commNumlDecade1Units8", resourceCulture);
            }
        }
        
        internal static string commNumlDecade1Units9 {
            get {
                return ResourceManager.GetString("commNumlDecade1Units9", resourceCulture);
            }
        }
        
        internal static string commWordFinalPart1 {
            get {
                return ResourceManager.GetString("commWordFinalPart1", resourceCulture);
            }
        }
        
        internal static string commWordFinalPart2 {
            get {
                return ResourceManager.GetString("commWordFinalPart2", resourceCulture);
            }
        }
        
        internal static string DirectoryNotFound {
            get {
                return ResourceManager.GetString("DirectoryNotFound", resourceCulture);
            }
        }
        
        internal static string ExceptionMessage_FieldNotDefine {
            get {
                return ResourceManager.GetString("ExceptionMessage_FieldNotDefine", resourceCulture);
            }
        }
        
        internal static string ExceptionMessage_FieldNotFound {
            get {
                return ResourceManager.GetString("ExceptionMessage_FieldNotFound", resourceCulture);
            }
        }
        
        internal static string obvezaMultipleLaunchException {
            get {
                return ResourceManager.GetString("obvezaMultipleLaunchException", resourceCulture);
            }
        }
        
        /// <summary>
        /// Format string for RamMonitorArgs.GetFullInfo, filled with the used percent as a float,
        /// then used MiB, total MiB and managed heap MiB; the three MiB values are truncated by
        /// integer division.
        /// </summary>
        internal static string MemoryFullInfo {
            get {
                return ResourceManager.GetString("MemoryFullInfo", resourceCulture);
            }
        }
        
        /// <summary>
        /// Format string for RamMonitorArgs.GetShortInfo, filled with the first three of those
        /// arguments in the same order.
        /// </summary>
        internal static string MemoryShortInfo {
            get {
                return ResourceManager.GetString("MemoryShortInfo", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned by ToHumanString for false; if this lookup yields null, that method returns
        /// null as well.
        /// </summary>
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        internal static string NotEnoughSpace {
            get {
                return ResourceManager.GetString("NotEnoughSpace", resourceCulture);
            }
        }
        
        /// <summary>
        /// Thrown as-is when PackMemory gets a null or empty array; it is not passed through
        /// string.Format.
        /// </summary>
        internal static string PackmanNoData {
            get {
                return ResourceManager.GetString("PackmanNoData", resourceCulture);
            }
        }
        
        /// <summary>
        /// Format string for PackMemory, filled with the input length and then MaxDataSize, both in
        /// bytes. If the entry cannot be found, string.Format receives a null format and throws
        /// ArgumentNullException instead of ObvezaApplicationException.
        /// </summary>
        internal static string PackmanPackingDataSizeExceeds {
            get {
                return ResourceManager.GetString("PackmanPackingDataSizeExceeds", resourceCulture);
            }
        }
        
        /// <summary>
        /// Format string for UnpackMemory, filled with the value ZLib.UncompressDataLength returned
        /// and then MaxDataSize; a returned length of zero reports through this same message.
        /// </summary>
        internal static string PackmanUnpackingDataSizeExceeds {
            get {
                return ResourceManager.GetString("PackmanUnpackingDataSizeExceeds", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every remaining accessor follows the same pattern. The text is whatever the resolved
        /// culture's resources hold at read time, and nothing limits how many {n} markers a string
        /// contains, so a caller that formats one must pass matching arguments.
        /// </summary>
        internal static string beltatraBadFileName {
            get {
                return ResourceManager.GetString("beltatraBadFileName", resourceCulture);
            }
        }
        
        internal static string beltatraCannotOpenFile {
            get {
                return ResourceManager.GetString("beltatraCannotOpenFile", resourceCulture);
            }
        }
        
        internal static string beltatraCfgDataIntegrityViolationException {
            get {
                return ResourceManager.GetString("beltatraCfgDataIntegrityViolationException", resourceCulture);
            }
        }
        
        internal static string beltatraCfgEmptyPathToNodeException {
            get {
                return ResourceManager.GetString("beltatraCfgEmptyPathToNodeException", resourceCulture);
            }
        }
        
        internal static string beltatraCfgInvalidFirstCharException {
            get {
                return ResourceManager.GetString("beltatraCfgInvalidFirstCharException", resourceCulture);
            }
        }
        
        internal static string beltatraCfgNotElementReadingException {
            get {
                return ResourceManager.GetString("beltatraCfgNotElementReadingException", resourceCulture);
            }
        }
        
        internal static string beltatraCfgParamValueChangedLog {
            get {
                return ResourceManager.GetString("beltatraCfgParamValueChangedLog", resourceCulture);
            }
        }
        
        internal static string beltatraCommonOddNumberOfParamsException {
            get {
                return ResourceManager.GetString("beltatraCommonOddNumberOfParamsException", resourceCulture);
            }
        }
        
        internal static string beltatraFileHasZeroLength {
            get {
                return ResourceManager.GetString("beltatraFileHasZeroLength", resourceCulture);
            }
        }
        
        internal static string beltatraFileNotFound {
            get {
                return ResourceManager.GetString("beltatraFileNotFound", resourceCulture);
            }
        }
        
        internal static string beltatraHardDiscInformation {
            get {
                return ResourceManager.GetString("beltatraHardDiscInformation", resourceCulture);
            }
        }
        
        internal static string beltatraHddInfo {
            get {
                return ResourceManager.GetString("beltatraHddInfo", resourceCulture);
            }
        }
        
        internal static string beltatraPcAdditionaInfo {
            get {
                return ResourceManager.GetString("beltatraPcAdditionaInfo", resourceCulture);
            }
        }
        
        internal static string beltatraPCInfo {
            get {
                return ResourceManager.GetString("beltatraPCInfo", resourceCulture);
            }
        }
        
        internal static string beltatraRamInfo {
            get {
                return ResourceManager.GetString("beltatraRamInfo", resourceCulture);
            }
        }
        
        internal static string beltatraUnableDetermineHardMemory {
            get {
                return ResourceManager.GetString("beltatraUnableDetermineHardMemory", resourceCulture);
            }
        }
        
        internal static string beltatraUnableDetermineOsVersion {
            get {
                return ResourceManager.GetString("beltatraUnableDetermineOsVersion", resourceCulture);
            }
        }
        
        internal static string beltatraUnableDeterminePhysicalMemory {
            get {
                return ResourceManager.GetString("beltatraUnableDeterminePhysicalMemory", resourceCulture);
            }
        }
        
        /// <summary>
        /// Message for GetFiles when the target folder does not resolve under the root given to the
        /// UnzipFile constructor; used without format arguments.
        /// </summary>
        internal static string UnzipArchiveCanExtractedInto {
            get {
                return ResourceManager.GetString("UnzipArchiveCanExtractedInto", resourceCulture);
            }
        }
        
        /// <summary>
        /// Message for CheckEntryFilename when a resolved entry path is not under the root folder;
        /// used without format arguments.
        /// </summary>
        internal static string UnzipFileCanExtractedInto {
            get {
                return ResourceManager.GetString("UnzipFileCanExtractedInto", resourceCulture);
            }
        }
        
        /// <summary>
        /// Format string filled with the full path of the open archive, used when an entry would
        /// resolve onto the archive file itself.
        /// </summary>
        internal static string UnzipFilenameMatched {
            get {
                return ResourceManager.GetString("UnzipFilenameMatched", resourceCulture);
            }
        }
        
        /// <summary>
        /// Format string filled by CheckEntrySize with the entry's FullName, its declared length
        /// and the size limit, the last two in bytes.
        /// </summary>
        internal static string UnzipUnpackingFileSizeExceeds {
            get {
                return ResourceManager.GetString("UnzipUnpackingFileSizeExceeds", resourceCulture);
            }
        }
        
        internal static string UserAccountsReadError {
            get {
                return ResourceManager.GetString("UserAccountsReadError", resourceCulture);
            }
        }
        
        internal static string UserAccountsWriteFileError {
            get {
                return ResourceManager.GetString("UserAccountsWriteFileError", resourceCulture);
            }
        }
        
        internal static string UserOptionsFileDeleteError {
            get {
                return ResourceManager.GetString("UserOptionsFileDeleteError", resourceCulture);
            }
        }
        
        internal static string UserOptionsFileIsUnavaible {
            get {
                return ResourceManager.GetString("UserOptionsFileIsUnavaible", resourceCulture);
            }
        }
        
        internal static string UserOptionsReadError {
            get {
                return ResourceManager.GetString("UserOptionsReadError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each role label is a separate key; this class returns text only and maps no role value
        /// to a label.
        /// </summary>
        internal static string userRoleAdmin {
            get {
                return ResourceManager.GetString("userRoleAdmin", resourceCulture);
            }
        }
        
        internal static string userRoleMelnemex {
            get {
                return ResourceManager.GetString("userRoleMelnemex", resourceCulture);
            }
        }
        
        internal static string userRoleController {
            get {
                return ResourceManager.GetString("userRoleController", resourceCulture);
            }
        }
        
        internal static string userRoleOperator {
            get {
                return ResourceManager.GetString("userRoleOperator", resourceCulture);
            }
        }
        
        internal static string userRoleUndefined {
            get {
                return ResourceManager.GetString("userRoleUndefined", resourceCulture);
            }
        }
        
        internal static string WrongSOAPAddressFormat {
            get {
                return ResourceManager.GetString("WrongSOAPAddressFormat", resourceCulture);
            }
        }
        
        internal static string WrongUICFormat {
            get {
                return ResourceManager.GetString("WrongUICFormat", resourceCulture);
            }
        }
        
        internal static string WrongWorkPlaceNumberFormat {
            get {
                return ResourceManager.GetString("WrongWorkPlaceNumberFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned by ToHumanString for true.
        /// </summary>
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}

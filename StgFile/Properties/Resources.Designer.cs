namespace beltatra.Stg.File.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("beltatra.Stg.File.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static string StorageFileclearActionName {
            get {
                return ResourceManager.GetString("StorageFileclearActionName", resourceCulture);
            }
        }

        internal static string StorageFileclearCantDeleteFile {
            get {
                return ResourceManager.GetString("StorageFileclearCantDeleteFile", resourceCulture);
            }
        }

        internal static string StorageFileclearIncorrectFilesFound {
            get {
                return ResourceManager.GetString("StorageFileclearIncorrectFilesFound", resourceCulture);
            }
        }

        internal static string StorageFileclearIncorrectFilesRemoved {
            get {
                return ResourceManager.GetString("StorageFileclearIncorrectFilesRemoved", resourceCulture);
            }
        }

        internal static string StorageFileclearInfo {
            get {
                return ResourceManager.GetString("StorageFileclearInfo", resourceCulture);
            }
        }

        internal static string StorageFiledeleteError {
            get {
                return ResourceManager.GetString("StorageFiledeleteError", resourceCulture);
            }
        }

        internal static string StorageFiledone {
            get {
                return ResourceManager.GetString("StorageFiledone", resourceCulture);
            }
        }

        internal static string StorageFileInitDone {
            get {
                return ResourceManager.GetString("StorageFileInitDone", resourceCulture);
            }
        }

        internal static string StorageFileInitDoneInfo {
            get {
                return ResourceManager.GetString("StorageFileInitDoneInfo", resourceCulture);
            }
        }

        internal static string StorageFileInitError {
            get {
                return ResourceManager.GetString("StorageFileInitError", resourceCulture);
            }
        }

        internal static string StorageFileLoadDataCantOpenFile {
            get {
                return ResourceManager.GetString("StorageFileLoadDataCantOpenFile", resourceCulture);
            }
        }

        internal static string StorageFileLoadDataFileNotExists {
            get {
                return ResourceManager.GetString("StorageFileLoadDataFileNotExists", resourceCulture);
            }
        }

        internal static string StorageFileprocStorageError {
            get {
                return ResourceManager.GetString("StorageFileprocStorageError", resourceCulture);
            }
        }

        internal static string StorageFileprocStorageEventError {
            get {
                return ResourceManager.GetString("StorageFileprocStorageEventError", resourceCulture);
            }
        }

        internal static string StorageFileprocStorageStopping {
            get {
                return ResourceManager.GetString("StorageFileprocStorageStopping", resourceCulture);
            }
        }

        internal static string StorageFileSaveData {
            get {
                return ResourceManager.GetString("StorageFileSaveData", resourceCulture);
            }
        }
    }
}

namespace obveza.Print.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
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
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("obveza.Print.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Не установлен ни один принтер. Печать и предварительный просмотр отчета невозможны..
        /// </summary>
        internal static string CommNoPrinterInstalledWarning {
            get {
                return ResourceManager.GetString("CommNoPrinterInstalledWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден каталог временных файлов &apos;{0}&apos; и системный временный каталог &apos;{1}&apos;..
        /// </summary>
        internal static string CommTemporaryDirNotFound {
            get {
                return ResourceManager.GetString("CommTemporaryDirNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть.
        /// </summary>
        internal static string PreviewClose {
            get {
                return ResourceManager.GetString("PreviewClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Следующая &gt;.
        /// </summary>
        internal static string PreviewNextPage {
            get {
                return ResourceManager.GetString("PreviewNextPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Страница {0} из {1}.
        /// </summary>
        internal static string PreviewPageOf {
            get {
                return ResourceManager.GetString("PreviewPageOf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt; Предыдущая.
        /// </summary>
        internal static string PreviewPreviousPage {
            get {
                return ResourceManager.GetString("PreviewPreviousPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Печать....
        /// </summary>
        internal static string PreviewPrint {
            get {
                return ResourceManager.GetString("PreviewPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отмена.
        /// </summary>
        internal static string SelectFragmentCancel {
            get {
                return ResourceManager.GetString("SelectFragmentCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фрагменты для печати.
        /// </summary>
        internal static string SelectFragmentCaption {
            get {
                return ResourceManager.GetString("SelectFragmentCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ОК.
        /// </summary>
        internal static string SelectFragmentOk {
            get {
                return ResourceManager.GetString("SelectFragmentOk", resourceCulture);
            }
        }
    }
}

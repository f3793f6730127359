namespace beltatra.Log.UI.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("beltatra.Log.UI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to Протокол операций.
        /// </summary>
        internal static string beltatraLogOperProt {
            get { return ResourceManager.GetString("beltatraLogOperProt", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Окно протокола.
        /// </summary>
        internal static string beltatraLogWindow {
            get { return ResourceManager.GetString("beltatraLogWindow", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Окно протокола открыто.
        /// </summary>
        internal static string beltatraLogWindowOpen {
            get { return ResourceManager.GetString("beltatraLogWindowOpen", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Окно протокола закрыто.
        /// </summary>
        internal static string beltatraLogWindowClose {
            get { return ResourceManager.GetString("beltatraLogWindowClose", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ошибка при закрытии окна протокола: .
        /// </summary>
        internal static string beltatraLogClosing {
            get { return ResourceManager.GetString("beltatraLogClosing", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Время.
        /// </summary>
        internal static string logTableTimeColumn {
            get { return ResourceManager.GetString("logTableTimeColumn", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Действие.
        /// </summary>
        internal static string logTableActionColumn {
            get { return ResourceManager.GetString("logTableActionColumn", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Сообщение.
        /// </summary>
        internal static string logTableTextColumn {
            get { return ResourceManager.GetString("logTableTextColumn", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Настройка протокола.
        /// </summary>
        internal static string logOptionsCaption {
            get { return ResourceManager.GetString("logOptionsCaption", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ошибки.
        /// </summary>
        internal static string logOptionsError {
            get { return ResourceManager.GetString("logOptionsError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Предупреждения.
        /// </summary>
        internal static string logOptionsWarning {
            get { return ResourceManager.GetString("logOptionsWarning", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Информация.
        /// </summary>
        internal static string logOptionsInfo {
            get { return ResourceManager.GetString("logOptionsInfo", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Трассировка.
        /// </summary>
        internal static string logOptionsTrace {
            get { return ResourceManager.GetString("logOptionsTrace", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Цвет.
        /// </summary>
        internal static string logOptionsColor {
            get { return ResourceManager.GetString("logOptionsColor", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Шрифт.
        /// </summary>
        internal static string logOptionsFont {
            get { return ResourceManager.GetString("logOptionsFont", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Строк в окне (0 - все).
        /// </summary>
        internal static string logOptionsCapacity {
            get { return ResourceManager.GetString("logOptionsCapacity", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Поверх других окон.
        /// </summary>
        internal static string logOptionsTopMost {
            get { return ResourceManager.GetString("logOptionsTopMost", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Сетка.
        /// </summary>
        internal static string logOptionsGrid {
            get { return ResourceManager.GetString("logOptionsGrid", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Вести трассировку.
        /// </summary>
        internal static string logOptionsTracing {
            get { return ResourceManager.GetString("logOptionsTracing", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap ok24 {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ok24", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap trace {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("trace", resourceCulture); }
        }
    }
}

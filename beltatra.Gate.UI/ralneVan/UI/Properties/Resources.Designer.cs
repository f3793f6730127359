#pragma warning disable 1591

namespace ralneVan.UI.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ralneVan.UI.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Ошибок: {0}.
        /// </summary>
        internal static string cmpErrorIndicator {
            get {
                return ResourceManager.GetString("cmpErrorIndicator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Канал {0}.
        /// </summary>
        internal static string cmpStateIndicator {
            get {
                return ResourceManager.GetString("cmpStateIndicator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активен.
        /// </summary>
        internal static string isOff {
            get {
                return ResourceManager.GetString("isOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не активен.
        /// </summary>
        internal static string isOn {
            get {
                return ResourceManager.GetString("isOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояние шлюза.
        /// </summary>
        internal static string mntGate {
            get {
                return ResourceManager.GetString("mntGate", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap own {
            get {
                object obj = ResourceManager.GetObject("own", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap rcv_svk {
            get {
                object obj = ResourceManager.GetObject("rcv_svk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap snd_svk {
            get {
                object obj = ResourceManager.GetObject("snd_svk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap so_mt {
            get {
                object obj = ResourceManager.GetObject("so_mt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap so_mxEd506 {
            get {
                object obj = ResourceManager.GetObject("so_mxEd506", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap so_mxEd514 {
            get {
                object obj = ResourceManager.GetObject("so_mxEd514", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap so_own {
            get {
                object obj = ResourceManager.GetObject("so_own", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap swift {
            get {
                object obj = ResourceManager.GetObject("swift", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap swiftmx {
            get {
                object obj = ResourceManager.GetObject("swiftmx", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ufebs {
            get {
                object obj = ResourceManager.GetObject("ufebs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Только активные.
        /// </summary>
        internal static string uiActiveOnly {
            get {
                return ResourceManager.GetString("uiActiveOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Все...
        /// </summary>
        internal static string uiAll {
            get {
                return ResourceManager.GetString("uiAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть.
        /// </summary>
        internal static string uiCloseForm {
            get {
                return ResourceManager.GetString("uiCloseForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрытие...
        /// </summary>
        internal static string uiClosing {
            get {
                return ResourceManager.GetString("uiClosing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мониторинг шлюзов.
        /// </summary>
        internal static string uiGatePanel {
            get {
                return ResourceManager.GetString("uiGatePanel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Помощь.
        /// </summary>
        internal static string uiHelp {
            get {
                return ResourceManager.GetString("uiHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скрыть.
        /// </summary>
        internal static string uiHide {
            get {
                return ResourceManager.GetString("uiHide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При наведении отображать только активные компоненты.
        /// </summary>
        internal static string uiOnlyActiveComponents {
            get {
                return ResourceManager.GetString("uiOnlyActiveComponents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поверх остальных окон.
        /// </summary>
        internal static string uiOnTop {
            get {
                return ResourceManager.GetString("uiOnTop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запуск...
        /// </summary>
        internal static string uiOpening {
            get {
                return ResourceManager.GetString("uiOpening", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поверх остальных окон.
        /// </summary>
        internal static string uiOverOtherForms {
            get {
                return ResourceManager.GetString("uiOverOtherForms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показать.
        /// </summary>
        internal static string uiShow {
            get {
                return ResourceManager.GetString("uiShow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отображать компоненты...
        /// </summary>
        internal static string uiShowComponents {
            get {
                return ResourceManager.GetString("uiShowComponents", resourceCulture);
            }
        }
    }
}

namespace beltatra.Cfg.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ресурсов и перезапустите ResGen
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("beltatra.Cfg.Properties.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, похожую на Пароль.
        /// </summary>
        internal static string AmqpPassword {
            get {
                return ResourceManager.GetString("AmqpPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь.
        /// </summary>
        internal static string AmqpUsername {
            get {
                return ResourceManager.GetString("AmqpUsername", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось загрузить файл конфигурации + beltatra.Cfg.EnumTypes.ConfigList.MainConfigFilename.
        /// </summary>
        internal static string ConfigFileLoadFailed {
            get {
                return ResourceManager.GetString("ConfigFileLoadFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файловая система.
        /// </summary>
        internal static string FileSystem {
            get {
                return ResourceManager.GetString("FileSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл конфигурации {0} не найден.
        /// </summary>
        internal static string beltatraCfgConfFileNotFoundException {
            get {
                return ResourceManager.GetString("beltatraCfgConfFileNotFoundException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конфигурация.
        /// </summary>
        internal static string beltatraCfgConfigurationCaption {
            get {
                return ResourceManager.GetString("beltatraCfgConfigurationCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Полученное значение {0} не входит в тестами определенное допустимое диапазон значений {1}.
        /// </summary>
        internal static string beltatraCfgDataIntegrityViolationException {
            get {
                return ResourceManager.GetString("beltatraCfgDataIntegrityViolationException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Развёрнут автоматический режим работы.
        /// </summary>
        internal static string beltatraCfgDefaultSettingsAppliedLog {
            get {
                return ResourceManager.GetString("beltatraCfgDefaultSettingsAppliedLog", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Путь к узлу пустой.
        /// </summary>
        internal static string beltatraCfgEmptyPathToNodeException {
            get {
                return ResourceManager.GetString("beltatraCfgEmptyPathToNodeException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Первый символ узла пути должен быть / или \\.
        /// </summary>
        internal static string beltatraCfgInvalidFirstCharException {
            get {
                return ResourceManager.GetString("beltatraCfgInvalidFirstCharException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конфигурация ПО.
        /// </summary>
        internal static string beltatraCfgMessageBoxCaption {
            get {
                return ResourceManager.GetString("beltatraCfgMessageBoxCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на BELTATRA.CFG.NotElementReading.
        /// </summary>
        internal static string beltatraCfgNotElementReadingException {
            get {
                return ResourceManager.GetString("beltatraCfgNotElementReadingException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение параметра &apos;{0}&apos; изменилось с {1} на {2}.
        /// </summary>
        internal static string beltatraCfgParamValueChangedLog {
            get {
                return ResourceManager.GetString("beltatraCfgParamValueChangedLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматический.
        /// </summary>
        internal static string beltatraCfgWorkModeAuto {
            get {
                return ResourceManager.GetString("beltatraCfgWorkModeAuto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматический шлюз.
        /// </summary>
        internal static string beltatraCfgWorkModeAutoGate {
            get {
                return ResourceManager.GetString("beltatraCfgWorkModeAutoGate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Объединенный.
        /// </summary>
        internal static string beltatraCfgWorkModeCombined {
            get {
                return ResourceManager.GetString("beltatraCfgWorkModeCombined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Генератор входных файлов.
        /// </summary>
        internal static string beltatraCfgWorkModeInput {
            get {
                return ResourceManager.GetString("beltatraCfgWorkModeInput", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ручной.
        /// </summary>
        internal static string beltatraCfgWorkModeManual {
            get {
                return ResourceManager.GetString("beltatraCfgWorkModeManual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ручной шлюз.
        /// </summary>
        internal static string beltatraCfgWorkModeManualGate {
            get {
                return ResourceManager.GetString("beltatraCfgWorkModeManualGate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Папка с последовательностями не существует.
        /// </summary>
        internal static string beltatraSeqFolderNotExistsException {
            get {
                return ResourceManager.GetString("beltatraSeqFolderNotExistsException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неправильный блок с последовательностью или ошибка в конфигурции.
        /// </summary>
        internal static string beltatraSeqWrongMessNumberException {
            get {
                return ResourceManager.GetString("beltatraSeqWrongMessNumberException", resourceCulture);
            }
        }
    }
}

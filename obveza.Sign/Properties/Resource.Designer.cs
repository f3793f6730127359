namespace obveza.Sign.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("obveza.Sign.Properties.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, похожую на Найденное количество сертификатов превышает 1..
        /// </summary>
        internal static string obvezaSignCertificateDuplicationException {
            get {
                return ResourceManager.GetString("obvezaSignCertificateDuplicationException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на obvezaSign CryptoProvider.
        /// </summary>
        internal static string obvezaSignCryptoModuleName {
            get {
                return ResourceManager.GetString("obvezaSignCryptoModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на obvezaSign CryptoSystem не инициализирован..
        /// </summary>
        internal static string obvezaSignCryptoSystemNotInitializedException {
            get {
                return ResourceManager.GetString("obvezaSignCryptoSystemNotInitializedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество подписей превышает 1..
        /// </summary>
        internal static string obvezaSignDigitalSignatureDuplicationException {
            get {
                return ResourceManager.GetString("obvezaSignDigitalSignatureDuplicationException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [{0}].
        /// </summary>
        internal static string obvezaSignInitErrorCodeFrame {
            get {
                return ResourceManager.GetString("obvezaSignInitErrorCodeFrame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неэкспортируемый{0};Идентификована как: &quot;{1}&quot;;Заявитель: &quot;{2}&quot;, сертификатi: {3} {4}.
        /// </summary>
        internal static string obvezaSignProxyDescriptionLine1 {
            get {
                return ResourceManager.GetString("obvezaSignProxyDescriptionLine1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на УГО: &quot;{0}&quot;.
        /// </summary>
        internal static string obvezaSignProxyDescriptionLine2 {
            get {
                return ResourceManager.GetString("obvezaSignProxyDescriptionLine2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поток должен быть доступен для чтения..
        /// </summary>
        internal static string obvezaSignStreamMustBeReadable {
            get {
                return ResourceManager.GetString("obvezaSignStreamMustBeReadable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось прочитать поток полностью..
        /// </summary>
        internal static string obvezaSignStreamReadingIsIncomplete {
            get {
                return ResourceManager.GetString("obvezaSignStreamReadingIsIncomplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестная ошибка проверки подлинности..
        /// </summary>
        internal static string obvezaSignVerifyErrorException {
            get {
                return ResourceManager.GetString("obvezaSignVerifyErrorException", resourceCulture);
            }
        }
    }
}

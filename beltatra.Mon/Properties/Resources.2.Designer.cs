namespace beltatra.Mon.Properties
{
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("beltatra.Mon.Properties.Resources", typeof(Resources).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание записи.
        /// </summary>
        internal static string docAddRecord
        {
            get
            {
                return ResourceManager.GetString("docAddRecord", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на %@FILE% - %@DATE% - %@NUM% - %@UNO%.
        /// </summary>
        internal static string docByDate
        {
            get
            {
                return ResourceManager.GetString("docByDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление записи.
        /// </summary>
        internal static string docDelRecord
        {
            get
            {
                return ResourceManager.GetString("docDelRecord", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление списка &quot;%@DocType%&quot; документов уже выполняется.
        /// </summary>
        internal static string docIsPerforming
        {
            get
            {
                return ResourceManager.GetString("docIsPerforming", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление списка &quot;%@DocType%&quot; документов завершено.
        /// </summary>
        internal static string docListUpdate
        {
            get
            {
                return ResourceManager.GetString("docListUpdate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при обновлении списка &quot;%@DocType%&quot; документов.
        /// </summary>
        internal static string docListUpdateError
        {
            get
            {
                return ResourceManager.GetString("docListUpdateError", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Монитор ДО.
        /// </summary>
        internal static string docMonMess
        {
            get
            {
                return ResourceManager.GetString("docMonMess", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработка события в хранилище.
        /// </summary>
        internal static string docStoreEventsHandling
        {
            get
            {
                return ResourceManager.GetString("docStoreEventsHandling", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестный статус в объекте &quot;%@&quot; для документа во входном каталоге.
        /// </summary>
        internal static string docUnknownStatusFormat
        {
            get
            {
                return ResourceManager.GetString("docUnknownStatusFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка обновления.
        /// </summary>
        internal static string docUpdateFailed
        {
            get
            {
                return ResourceManager.GetString("docUpdateFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Задан неизвестный индекс списка монитора документов.
        /// </summary>
        internal static string docWrongIndex
        {
            get
            {
                return ResourceManager.GetString("docWrongIndex", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрытие модуля мониторинга.
        /// </summary>
        internal static string monClosing
        {
            get
            {
                return ResourceManager.GetString("monClosing", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на монитор ошибок: %@.
        /// </summary>
        internal static string monErrorFormat
        {
            get
            {
                return ResourceManager.GetString("monErrorFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Открытие модуля мониторинга.
        /// </summary>
        internal static string monOpening
        {
            get
            {
                return ResourceManager.GetString("monOpening", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление списка документов.
        /// </summary>
        internal static string monUpdate
        {
            get
            {
                return ResourceManager.GetString("monUpdate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Монитор сообщений.
        /// </summary>
        internal static string msgMonMess
        {
            get
            {
                return ResourceManager.GetString("msgMonMess", resourceCulture);
            }
        }
    }
}

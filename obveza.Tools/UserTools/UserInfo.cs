using System;
using System.Collections.Generic;

namespace obveza.Tools.UserTools
{
    public class UserInfo
    {
        /// <summary>
        /// The colon separates date from time; for example 20240131:235900. Parsing uses the
        /// current culture.
        /// </summary>
        public const string TIMESTAMP_FORMAT = "yyyyMMdd:HHmmss";

        public UserInfo()
        {
            this.UserName = string.Empty;
            this.FullName = string.Empty;
            this.Role = UserRole.Unknown;
            this.LastChange = this.LastAccess = DateTime.MinValue;
            this.Modificator = string.Empty;
        }


        // внутренние атрибуты пользователя, задаваемые приложением

        public string UserName { get; set; }
        public string FullName { get; set; }


        // настройки пользователя

        /// <summary>
        /// Роль пользователя Оператор
        /// </summary>
        public bool IsOperator => this.Role == UserRole.Operator;

        /// <summary>
        /// Роль пользователя АИБ
        /// </summary>
        public bool IsMelnemex => this.Role == UserRole.MELNEMEX;

        /// <summary>
        /// Роль пользователя
        /// </summary>
        public UserRole Role { get; set; }

        public bool AskPin { get; set; }

        public UserOptions Options { get; set; } = new UserOptions();

        /// <summary>
        /// Время внесения последних изменений в запись.
        /// Изначально устанавливается конструктором в минимум для типа DateTime.
        /// Задавать вручную значение не рекомендуется.
        /// </summary>
        public DateTime LastChange { get; internal set; }

        /// <summary>
        /// Время последнего доступа
        /// </summary>
        public DateTime LastAccess
        {
            get
            {
                // Last access lives in Options, so replacing Options also replaces it.
                var timestamp = Options["LastAccess"];
                return string.IsNullOrEmpty(timestamp)
                    ? DateTime.MinValue
                    : DateTime.ParseExact(timestamp, TIMESTAMP_FORMAT, null);
            }

            set => Options["LastAccess"] = value.ToString(TIMESTAMP_FORMAT);
        }

        /// <summary>
        /// Имя текущего (последнего) модификатора. Точнее, это страховочный атрибут для проверки целостности файла хранилища.
        /// </summary>
        public string Modificator { get; internal set; }

        /// <summary>
        /// Shared empty list; callers must not cast it back and modify it.
        /// </summary>
        public static readonly IReadOnlyList<UserInfo> NoUsers = new List<UserInfo>();
    }
}

namespace obveza.Tools
{
    /// <summary>
    /// Роль пользователия.
    /// </summary>
    public enum UserRole
    {
        /// <summary>
        /// Неопознанная роль.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Администратор.
        /// </summary>
        Admin = 1,

        /// <summary>
        /// Специалист ИБ.
        /// </summary>
        MELNEMEX = 2,

        /// <summary>
        /// Оператор.
        /// </summary>
        Operator = 3,

        /// <summary>
        /// Контроллер.
        /// </summary>
        Controler = 4,

        /// <summary>
        /// Просмотр (печать недоступна).
        /// </summary>
        Viewer = 5,

        /// <summary>
        /// Архивариус (печать недоступна).
        /// </summary>
        Archiver = 6,

        // Имена, под которыми роли известны в других частях. Имя роли входит в хеш записи
        // usr.Melnemex.rec, поэтому псевдоним не должен менять ToString() основных ролей.
        None = Unknown,
        User = Operator
    }
}

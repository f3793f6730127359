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
        Controler = 4
    }
}

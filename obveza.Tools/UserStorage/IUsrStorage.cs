using System.Collections.Generic;
using obveza.Tools.UserTools;

namespace obveza.Tools.UserStorage
{
    /// <summary>
    /// Интерфейс хранилища данных о пользователях.
    /// </summary>
    public interface IUsrStorage
    {
        #region Свойства
        /// <summary>Количество записей.</summary>
        int Count { get; }
        #endregion Свойства

        #region Методы
        /// <summary>Инициализировать хранилище.</summary>
        void Init();

        /// <summary>Установить флаг Повреждение.</summary>
        void SetCorrupted();

        /// <summary>Проверить целостность хранилища.</summary>
        bool CheckMediaIntegrity();

        /// <summary>Проверить целостность всех записей.</summary>
        bool CheckIntegrity();

        /// <summary>
        /// Проверка целостности базы данных электронного замка по имени пользователя.
        /// </summary>
        /// <param name="username">Имя пользователя.</param>
        /// <returns>Пользователь существует.</returns>
        bool CheckIntegrity(string username);

        /// <summary>
        /// Добавить информацию о пользователе в хранилище.
        /// </summary>
        /// <param name="userInfo">Информация о пользователе.</param>
        /// <returns>Добавлен ли пользователь.</returns>
        bool Add(UserInfo userInfo);

        /// <summary>Удалить запись по пользователю.</summary>
        /// <param name="username">Имя пользователя.</param>
        void Delete(string username);

        /// <summary>Сохранить информацию о пользователе.</summary>
        /// <param name="userInfo">Информация о пользователе.</param>
        void Update(UserInfo userInfo);

        /// <summary>Получить список пользователей в хранилище.</summary>
        /// <returns>Список пользователей.</returns>
        IReadOnlyList<UserInfo> EnumerateUsers(bool withOptions = false);

        /// <summary>
        /// Получить информацию о пользователе из хранилища.
        /// </summary>
        /// <param name="username">Имя пользователя.</param>
        /// <returns>Информация о пользователе.</returns>
        UserInfo GetProperties(string username);

        /// <summary>
        /// Получить опции пользователя из хранилища.
        /// </summary>
        /// <param name="username">Имя пользователя.</param>
        /// <param name="options">Опции пользователя.</param>
        /// <returns>Получены ли опции.</returns>
        bool GetOptions(string username, out UserOptions options);

        /// <summary>
        /// Изменить опции пользователя в хранилище.
        /// </summary>
        /// <param name="username">Имя пользователя.</param>
        /// <param name="options">Опции пользователя.</param>
        void SetOptions(string username, UserOptions options);
        #endregion Методы
    }
}

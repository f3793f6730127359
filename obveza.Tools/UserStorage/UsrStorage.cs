/*
 * Keeps user accounts in two XML record files: a name file (usr.Admin.rec) and a role file
 * (usr.Melnemex.rec). Each user also has one options file under usr\Preferences, named by the
 * user's RecId. Both record files load into dictionaries keyed by upper-cased user name, and Init
 * must run before other members, because the dictionaries are null until then. Each change edits
 * the dictionaries first and then rewrites the whole affected file. After SetCorrupted, the save
 * helpers write nothing, and reads merge both parts into one UserInfo per user.
 */
using static obveza.Tools.FileOperations;
using obveza.Tools.Properties;
using obveza.Tools.UserTools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace obveza.Tools.UserStorage
{
    public class UsrStorage: IUsrStorage
    {
        public const string USR_STORAGE_FOLDERNAME = "usr";
        public const string USR_PREFERENCES_FOLDERNAME = "Preferences";

        internal const string USR_STORAGE_ADM_FILENAME = "usr.Admin.rec";
        internal const string USR_STORAGE_MELNEMEX_FILENAME = "usr.Melnemex.rec";

        /// <summary>
        /// Name records keyed by upper-cased nick; the RecId in each record selects that user's
        /// options file.
        /// </summary>
        Dictionary<string, UserData> _userDictionary;
        /// <summary>
        /// Role records, present only for users whose role is not Unknown.
        /// </summary>
        Dictionary<string, UserDataMelnemexPart> _userMelnemexPartDictionary;

        /// <summary>
        /// Stamped as modifier on every record this instance changes; in Update, this user's role
        /// decides what may be changed.
        /// </summary>
        readonly string _modifierName;


        internal UsrStoragePart<UserData> AdminPart { get; set; }
        internal UsrStoragePart<UserDataMelnemexPart> MelnemexPart { get; set; }
        internal UsrStorageOptionsPart OptionsPart { get; set; }

        /// <summary>
        /// Set by SetCorrupted and never cleared for the life of the instance.
        /// </summary>
        bool _isCorrupted;

        public int Count => _userDictionary?.Count ?? 0;


        public UsrStorage(string storagesFolderName, string modifierName)
        {
            _modifierName = modifierName;

            var storageFolder = Path.Combine(storagesFolderName, USR_STORAGE_FOLDERNAME);

            AdminPart = new UsrStoragePart<UserData>(storageFolder, USR_STORAGE_ADM_FILENAME);
            MelnemexPart = new UsrStoragePart<UserDataMelnemexPart>(storageFolder, USR_STORAGE_MELNEMEX_FILENAME);
            OptionsPart = new UsrStorageOptionsPart(Path.Combine(storageFolder, USR_PREFERENCES_FOLDERNAME));
        }


        public void Init()
        {
            try
            {
                // Each part's Init creates an empty file when it is missing, so Load returns an
                // empty dictionary on first run. Any failure is rethrown as UsrStorageException
                // with the cause as inner exception.
                this.AdminPart.Init();
                this._userDictionary = this.AdminPart.Load();

                this.MelnemexPart.Init();
                this._userMelnemexPartDictionary = this.MelnemexPart.Load();
            }
            catch (Exception e)
            {
                throw new UsrStorageException(string.Format(Resource.UserAccountsReadError, e.Message), e);
            }
        }
        /// <summary>
        /// Копируем пользователей из переданного источника в новое хранилище
        /// </summary>
        /// <param name="historicalUsers">пользоватли из источника</param>
        public void Import(IEnumerable<UserInfo> historicalUsers)
        {
            // Record ids are given in input order starting at 1, e.g. three users get 1, 2 and 3.
            // Dictionary.Add throws on a name already loaded, and also on two input names that
            // differ only in case.
            int counter = 1;
            
            foreach (var u in historicalUsers)
            {
                var keyUpper = u.UserName.ToUpper();

                var admEntity = new UserData
                {
                    RecId = counter,
                    Nick = u.UserName,
                    FullName = u.FullName,
                };
                admEntity.SetModified(_modifierName);

                this._userDictionary.Add(keyUpper, admEntity);

                // Users with role Unknown get no role record.
                if (u.Role != UserRole.Unknown)
                {
                    var melnemexEntity = new UserDataMelnemexPart
                    {
                        Nick = u.UserName,
                        Role = u.Role,
                        AskPin = u.AskPin
                    };
                    melnemexEntity.SetModified(_modifierName);

                    this._userMelnemexPartDictionary.Add(keyUpper, melnemexEntity);
                }

                // Options are written as each user is added, while both record files are saved
                // only after the loop.
                this.SetOptions(u.UserName, u.Options);

                counter++;
            }

            this.SaveAdminPart();
            this.SaveMelnemexPart();
        }

        /// <summary>
        /// Выставляет признак отсутствия доступа
        /// </summary>
        public void SetCorrupted() => _isCorrupted = true;

        /// <summary>
        /// Reads the files on disk rather than the loaded dictionaries, checking each Record
        /// element as the reader reaches it. The name file must contain at least one record, or the
        /// result is false; the role file may contain none.
        /// </summary>
        public bool CheckMediaIntegrity()
        {
            var hasXmlRecords = false;

            using (var stream = this.AdminPart.GetInputStream())
            using (var reader = XmlReader.Create(stream))
            {
                while (reader.Read())
                    if (AUserRecord.IsUserRecordElement(reader))
                    {
                        if (!AUserRecord.CheckXmlIntegrity<UserData>(reader))
                            return false;

                        hasXmlRecords = true;
                    }
            }

            if (!hasXmlRecords)
                return false;

            using (var stream = this.MelnemexPart.GetInputStream())
            using (var reader = XmlReader.Create(stream))
                while (reader.Read())
                    if(AUserRecord.IsUserRecordElement(reader))
                        if (!AUserRecord.CheckXmlIntegrity<UserDataMelnemexPart>(reader))
                            return false;

            return true;
        }


        public bool CheckIntegrity()
        {
            // Checks each name record together with the role record of the same key. Role records
            // with no matching name record are not visited.
            foreach (var e in this._userDictionary.Values)
            {
                if (!e.CheckIntegrity()) return false;

                if (_userMelnemexPartDictionary.TryGetValue(e.Key, out var extraEntity))
                    if (!extraEntity.CheckIntegrity()) return false;
            }

            return true;
        }

        /// <summary>
        /// False for an unknown user. A user without a role record passes when the name record
        /// passes.
        /// </summary>
        public bool CheckIntegrity(string username)
        {
            var key = username.ToUpper();

            return this._userDictionary.TryGetValue(key, out var e)
                && e.CheckIntegrity()
                && (!_userMelnemexPartDictionary.TryGetValue(key, out var melnemexEntity) || melnemexEntity.CheckIntegrity());
        }

        #region Создание списков

        /// <summary>
        /// Добавляет пользователя программного комплекса в список с установленными признаками.
        /// </summary>
        /// <param name="userInfo">запись пользователя</param>
        /// <returns>Возвращает True если пользователь добавлен, False если пользователь присутствует в списке</returns>
        public bool Add(UserInfo userInfo)
        {
            // The new RecId is one above the highest in use, e.g. existing ids 1, 2 and 5 give 6,
            // and an empty list gives 1. The same loop rejects a name already present in any
            // letter case.
            var recId = 1;
            var keyUpper = userInfo.UserName.ToUpper();

            foreach (var userData in _userDictionary.Values)
            {
                if (userData.Key.Equals(keyUpper))
                    return false;

                if (userData.RecId >= recId)
                    recId = userData.RecId + 1;
            }

            // Checked after the scan, so a corrupted storage returns false just as a duplicate
            // does, and nothing is changed.
            if (this._isCorrupted) return false;

            var u = new UserData { RecId = recId, Nick = userInfo.UserName };

            if (!string.IsNullOrEmpty(userInfo.FullName))
                u.FullName = userInfo.FullName;

            u.SetModified(_modifierName);

            this._userDictionary.Add(keyUpper, u);
            this.SaveAdminPart();

            // The name file is saved first; a role record is added and the role file saved only
            // for a known role.
            if (userInfo.Role != UserRole.Unknown) UpdateMelnemexPart(userInfo);

            // Creates an empty options file for the new RecId; GetOptions treats zero length as
            // having no options.
            this.OptionsPart.WriteOptions(recId, new byte[0]);

            return true;
        }

        /// <summary>
        /// Удаляет пользователя программного комплекса из списка
        /// </summary>
        /// <param name="username">Имя пользователя программного комплекса</param>
        public void Delete(string username)
        {
            // Corrupted storage and unknown names are ignored without error.
            if (this._isCorrupted) return;

            var keyUpper = username.ToUpper();
            
            if (!this._userDictionary.TryGetValue(keyUpper, out var userData))
                return;

            var recId = userData.RecId;

            // The security-officer record is removed as well, so a user re-added under the same name
            // starts without the old role.
            this._userDictionary.Remove(keyUpper);
            this.SaveAdminPart();

            // The role file is rewritten only when a role record was actually removed.
            if (this._userMelnemexPartDictionary.Remove(keyUpper))
                this.SaveMelnemexPart();
            
            // The options file is found by the RecId read before the record was removed.
            this.OptionsPart.RemoveOptions(recId);
        }

        /// <summary>
        /// Обновляет список пользователей новыми атрибутами указанного пользователя программного комплекса
        /// </summary>
        /// <param name="userInfo">запись пользователя</param>
        public void Update(UserInfo userInfo)
        {
            var username = userInfo.UserName;

            if (!_userDictionary.TryGetValue(username.ToUpper(), out var userData))
                return;
            
            // The modifier's role, not the edited user's role, decides what changes. The update
            // stops silently if the edited user is unknown or the modifier has no role record.
            if (!_userMelnemexPartDictionary.TryGetValue(this._modifierName.ToUpper(), out var melnemexEntity))
                return;
            
            if (this._isCorrupted) return;

            // An Admin modifier may change only the full name, and a MELNEMEX modifier only the
            // role and AskPin. Any other role changes nothing.
            switch (melnemexEntity.Role)
            {
                case UserRole.Admin:
                    userData.FullName = userInfo.FullName;
                    userData.SetModified(this._modifierName);
                    this.SaveAdminPart();
                    break;

                case UserRole.MELNEMEX:
                    UpdateMelnemexPart(userInfo);
                    break;
            }
        }

        private void UpdateMelnemexPart(UserInfo userInfo)
        {
            var nick = userInfo.UserName;
            var key = nick.ToUpper();

            // A missing role record is created first, so a known role is applied to a fresh
            // record. With role Unknown, the record, old or new, is removed instead, and the role
            // file is saved in both cases.
            if (!_userMelnemexPartDictionary.TryGetValue(key, out var melnemexEntity))
            {
                melnemexEntity = new UserDataMelnemexPart { Nick = nick };
                this._userMelnemexPartDictionary.Add(key, melnemexEntity);
            }

            if (userInfo.Role == UserRole.Unknown)
                this._userMelnemexPartDictionary.Remove(key);
            else
            {
                melnemexEntity.Role = userInfo.Role;
                melnemexEntity.AskPin = userInfo.AskPin;
                melnemexEntity.SetModified(this._modifierName);
            }

            this.SaveMelnemexPart();
        }

        /// <summary>
        /// Формирует список пользователей программного комплекса. Подтягивает данные из обоих хранилищ
        /// </summary>
        /// <returns>Список записей пользователей</returns>
        public IReadOnlyList<UserInfo> EnumerateUsers(bool withOptions = false)
        {
            var result = new List<UserInfo>(Count);

            foreach (var userData in _userDictionary.Values)
            {
                var userInfo = GetUserInfo(userData);

                // Options are read only when asked for; otherwise each UserInfo keeps the empty
                // UserOptions set by its constructor.
                if (withOptions && GetOptions(userData.Nick, out var options))
                    userInfo.Options = options;

                result.Add(userInfo);
            }

            return result;
        }

        #endregion // Формирование списка

        #region Свойства

        /// <summary>
        /// Получает свойства пользователя
        /// </summary>
        /// <param name="username">Логин пользователя</param>
        /// <returns>Запись пользователя из хранилища</returns>
        public UserInfo GetProperties(string username)
            => _userDictionary.TryGetValue(username.ToUpper(), out var user) ? GetUserInfo(user) : null;

        /// <summary>
        /// Получает все настройки пользователя
        /// </summary>
        /// <param name="username">пользователь</param>
        /// <param name="options">коллекция настроек программы</param>
        /// <returns>Когда файл существует false если он пустой</returns>
        public bool GetOptions(string username, out UserOptions options)
        {
            try
            {
                // options stays null whenever false is returned: for an unknown user, or for a
                // missing or empty options file. Only a failure to open the file is rethrown, as
                // UsrStorageException.
                options = null;
                
                if (!_userDictionary.TryGetValue(username.ToUpper(), out var user))
                    return false;

                var optionsData = OptionsPart.GetOptions(user.RecId);
                if (optionsData.Length == 0) return false;

                options = new UserOptions();
                options.Load(new MemoryStream(optionsData));

                return true;
            }
            catch (CannotOpenFileException fc)
            {
                throw new UsrStorageException(String.Format(Resource.UserOptionsReadError, username, fc.Message));
            }
        }

        /// <summary>
        /// Записывает все настройки пользователя
        /// </summary>
        /// <param name="username">пользователь</param>
        /// <param name="options">коллекция настроек программы</param>
        public void SetOptions(string username, UserOptions options)
        {
            // An unknown user is skipped silently; otherwise the user's options file is
            // overwritten with the serialised options.
            if(_userDictionary.TryGetValue(username.ToUpper(), out var user))
                OptionsPart.WriteOptions(user.RecId, options.Save().ToArray());
        }

        UserInfo GetUserInfo(UserData userData)
        {
            var userInfo = new UserInfo
            {
                UserName = userData.Nick,
                FullName = userData.FullName,
                LastChange = userData.LastChangeDateTime,
                Modificator = userData.Modifier
            };

            // Role and AskPin come only from the role record; a user without one keeps Unknown and
            // false.
            if (_userMelnemexPartDictionary.TryGetValue(userData.Key, out var extraEntity))
            {
                userInfo.Role = extraEntity.Role;
                userInfo.AskPin = extraEntity.AskPin;

                //Получаем более свежие данные
                var entityLastChare = extraEntity.LastChangeDateTime;
                // The later of the two record timestamps wins, together with its modifier. E.g. a
                // name record changed at 10:00 by A and a role record at 11:00 by B give
                // LastChange 11:00 and Modificator B.
                if (entityLastChare > userInfo.LastChange)
                {
                    userInfo.LastChange = entityLastChare;
                    userInfo.Modificator = extraEntity.Modifier;
                }
            }

            return userInfo;
        }

        #endregion Свойства

        void SaveAdminPart()
        {
            // With the corrupted flag set, changes stay in memory and the file keeps its old
            // content.
            if (this._isCorrupted) return;
            
            AdminPart.Save(_userDictionary);
        }

        void SaveMelnemexPart()
        {
            if (this._isCorrupted) return;
            
            MelnemexPart.Save(_userMelnemexPartDictionary);
        }
    }
}

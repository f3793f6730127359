/*
 * Reads a user list from an older storage layout: a single usr.rec record file under the "usr"
 * subfolder, plus one option file per record under "usr\Preferences". The constructor only builds
 * the paths and an empty dictionary, and Init must be called to load the records. Until then,
 * Enumerate returns nothing. Records are keyed by upper-cased nick, so lookups by name ignore
 * case. Enumerate turns each record into a UserInfo and joins in the options found by the record's
 * RecId. From those options it derives AskPin and a fallback LastAccess.
 */
using obveza.Tools.Properties;
using obveza.Tools.UserTools;
using System;
using System.Collections.Generic;
using System.IO;

namespace obveza.Tools.UserStorage
{
    public class HistoricalUsrStorage
    {
        /// <summary>Возможность запрашивать пин-код для приватного ключа подписи пользователя. Активирована</summary>
        private const string ASKPIN_ON = "1";

        /// <summary>Возможность запрашивать пин-код для приватного ключа подписи пользователя. Не активирована</summary>
        private const string ASKPIN_OFF = "0";

        /// <summary>значение по умолчанию</summary>
        private const string ASKPIN_DEFAULT = ASKPIN_OFF;

        internal const string USR_STORAGE_FILENAME = "usr.rec";
        
        Dictionary<string, HistoricalUserData> _userDictionary;

        readonly UsrStoragePart<HistoricalUserData> _historicalPart;
        readonly UsrStorageOptionsPart _historicalOptionsPart;

        /// <summary>
        /// Количество пользователей в списке
        /// </summary>
        public int Count => _userDictionary?.Count ?? 0;


        public HistoricalUsrStorage(string storagesFolderName)
        {
            var storageFolder = Path.Combine(storagesFolderName, "usr");
      
            _userDictionary = new Dictionary<string, HistoricalUserData>();

            _historicalPart = new UsrStoragePart<HistoricalUserData>(storageFolder, USR_STORAGE_FILENAME);
            _historicalOptionsPart = new UsrStorageOptionsPart(Path.Combine(storageFolder, "Preferences"));
        }


        public void Init()
        {
            try
            {
                // A missing file is not an error: the dictionary keeps the empty instance made by
                // the constructor. Any load failure is rethrown as UsrStorageException with the
                // original as inner exception. Such failures include unreadable XML or two records
                // whose nicks match once upper-cased.
                if (_historicalPart.IsExist)
                    _userDictionary = _historicalPart.Load();
            }
            catch (Exception e)
            {
                throw new UsrStorageException(string.Format(Resource.UserAccountsReadError, e.Message), e);
            }
        }
        /// <summary>
        /// Returns false at the first record whose own check fails, and true for an empty storage.
        /// </summary>
        public bool CheckIntegrity()
        {
            foreach (var usrData in _userDictionary.Values)
                if (!usrData.CheckIntegrity()) return false;

            return true; 
        }

        /// <summary>
        /// Формирует список пользователей программного комплекса.
        /// </summary>
        /// <returns>Enumerator списка</returns>
        public IEnumerable<UserInfo> Enumerate()
        {
            var result = new List<UserInfo>(Count);

            foreach (var userData in _userDictionary.Values)
            {
                var u = GetUserInfo(userData);
                var options = GetOptions(userData.Nick);

                // Options are null when the user has no options file or the file is empty; AskPin
                // and Options then keep UserInfo's defaults.
                if (options != null)
                {
                    u.Options = options;
                    // AskPin is on only when the stored value is exactly "1"; a missing key falls
                    // back to "0", which is off.
                    u.AskPin = options.Get("Signatura", "AskPin", ASKPIN_DEFAULT) == ASKPIN_ON;

                    // u.Options was just replaced, so LastAccess here reads the loaded options.
                    // The record's own LASTACCESS string is copied in only when those options
                    // carry no access time.
                    if (u.LastAccess == DateTime.MinValue && !String.IsNullOrEmpty(userData.HistoricalLastAccess))
                        u.Options["LastAccess"] = userData.HistoricalLastAccess;
                }

                result.Add(u);
            }

            return result;
        }

        /// <summary>
        /// Получает все настройки пользователя
        /// </summary>
        /// <param name="username">пользователь</param>
        /// <returns>настройки пользователя</returns>
        public UserOptions GetOptions(string username)
        {
            try
            {
                // Returns null for an unknown user and for a missing or empty options file. Only a
                // failure to open the file is rewrapped, with the user name in the message.
                if (!_userDictionary.TryGetValue(username.ToUpper(), out var userData))
                    return null;

                var optionsData = _historicalOptionsPart.GetOptions(userData.RecId);
                if (optionsData.Length == 0) return null;

                var userOptions = new UserOptions();
                userOptions.Load(new MemoryStream(optionsData));

                return userOptions;
            }
            catch (FileOperations.CannotOpenFileException fc)
            {
                throw new UsrStorageException(String.Format(Resource.UserOptionsReadError, username, fc.Message));
            }
        }

        /// <summary>
        /// The stored integer role is cast to UserRole as it is; AskPin and Options are filled in
        /// afterwards by Enumerate.
        /// </summary>
        UserInfo GetUserInfo(HistoricalUserData userData)
            => new UserInfo
            {
                UserName = userData.Nick,
                FullName = userData.FullName,
                LastChange = userData.LastChangeDateTime,
                Modificator = userData.Modifier,
                Role = (UserRole)userData.Role
            };
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using obveza.Tools;
using obveza.Tools.UserStorage;
using obveza.Tools.UserTools;

namespace beltatra.Usr
{
	/// <summary>
	/// The user of this workstation session: their stored options and the list of the suite's
	/// users, kept in the user storage (usr folder under the storages folder). Init sets the current
	/// user at start; Done writes their options back.
	/// </summary>
	public static class BeltatraUsr
	{
		private static IUsrStorage _storage;

		public static string UserName { get; private set; }

		public static UserOptions Options { get; private set; } = new UserOptions();

		/// <summary>
		/// The role the user storage records for the current user.
		/// </summary>
		public static UserRole Role => GetUser(UserName)?.Role ?? UserRole.Unknown;

		public static void Init(string storagesFolder, string userName)
		{
			Directory.CreateDirectory(Path.Combine(storagesFolder, UsrStorage.USR_STORAGE_FOLDERNAME, UsrStorage.USR_PREFERENCES_FOLDERNAME));
			var storage = new UsrStorage(storagesFolder, userName);
			storage.Init();
			_storage = storage;
			UserName = userName;
			Options = _storage.GetOptions(userName, out var options) ? options : new UserOptions();
		}

		public static void Done()
		{
			_storage?.SetOptions(UserName, Options);
		}

		public static bool IsCurrent(string userName)
		{
			return string.Equals(userName, UserName, StringComparison.OrdinalIgnoreCase);
		}

		public static IEnumerable<UserInfo> GetUsers()
		{
			return _storage.EnumerateUsers();
		}

		public static IEnumerable<UserInfo> GetUsersWithOptions()
		{
			return _storage.EnumerateUsers(true);
		}

		public static UserInfo GetUser(string userName)
		{
			return _storage.GetProperties(userName);
		}

		public static bool AddUser(UserInfo userInfo)
		{
			return _storage.Add(userInfo);
		}

		public static void UpdUser(UserInfo userInfo)
		{
			_storage.Update(userInfo);
		}

		public static void DelUser(string userName)
		{
			_storage.Delete(userName);
		}
	}
}

/*
 * Builds and holds the program's storages. Create loads storage.desc from the given folder,
 * creates a storage factory by reflection for the configured storage type, and fills two static
 * arrays indexed by the INP..BCK constants. The first six storages also get a gate adapter slot,
 * while the backup storage has only a storage slot. CreateShadowStorages, the Init methods and
 * Done all work on these arrays, so Create must run first. The nested Storages and GateStorages
 * classes are read-only views over the same slots.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

using obveza.Logs;

using beltatra.Cfg;
using beltatra.Cfg.Helpers;
using ConfigMappers = beltatra.Cfg.ConfigMappers;

namespace beltatra.Stg
{
	/// <summary>
	/// Фабрика объектов хранения
	/// </summary>
	public static class BeltatraStg
	{
        /// <summary>Входящие файлы в системе</summary>
        private const int INP_INDEX = 0;
        /// <summary>Подтвержденные документы</summary>
        private const int ACP_INDEX = 1;
        /// <summary>Исходящие сообщения</summary>
        private const int SND_INDEX = 2;
        /// <summary>Входящие сообщения</summary>
        private const int RCV_INDEX = 3;
        /// <summary>Квитанции</summary>
        private const int TCK_INDEX = 4;
        /// <summary>Ошибки приема</summary>
        private const int ERR_INDEX = 5;
        /// <summary>Резервное хранилище</summary>
        private const int BCK_INDEX = 6;

        /// <summary>Хранилища</summary>
		private static readonly IUniversalStorage[] _storages = new IUniversalStorage[8];
        /// <summary>Адаптеры для гейтов</summary>
        private static readonly IStorageAdapterForGates[] _gatesStorages = new IStorageAdapterForGates[6];
		/// <summary>
		/// Создать структуру хранения данных
		/// </summary>
		/// <param name="descriptionDir"> * путь к папке с файлом описаний </param>
		public static void Create(string descriptionDir)
		{
			// XmlDocument.Load throws if the file is missing or is not well-formed XML, so Create
			// stops before any storage exists.
			string descriptionPath = Path.Combine(descriptionDir, @"storage.desc");
            var xdocStgDesc = new XmlDocument();
            xdocStgDesc.Load(descriptionPath);

			// The factory must be assigned before CreateStorages, which calls
			// _storagesFactory.CreateStorage for every slot.
			CreateStoragesFactory();
			CreateStorages(xdocStgDesc);
		}

		/// <summary>
		/// Создать фабрику хранилищ
		/// </summary>
		private static void CreateStoragesFactory()
		{
			string assemblyName = null;
			string storageFactoryName = null;
			// File and DBMS both select the same assembly and class. The configured type is passed
			// to the factory constructor below, and the factory instance uses it to tell the two
			// apart.
			switch (ConfigMappers.beltatraCfg.Storages.StorageType)
			{
				case Cfg.EnumTypes.StorageType.File:
				case Cfg.EnumTypes.StorageType.DBMS:
                    {
                        assemblyName = "StgFile";
                        storageFactoryName = "beltatra.Stg.File.StoragesFactory";
                    }
				    break;
			}

		    // The configured StorageType is the single constructor argument, and the class name is
		    // matched case-sensitively (ignoreCase false). The cast throws InvalidCastException if
		    // the created object does not implement IStoragesFactory.
		    _storagesFactory = (IStoragesFactory)Assembly.Load(assemblyName).CreateInstance(storageFactoryName, false, BindingFlags.CreateInstance, null, new object[] { ConfigMappers.beltatraCfg.Storages.StorageType }, null, null);
		}

		/// <summary>
		/// Создать хранилища
		/// </summary>
		/// <param name="xdocStgDesc"> * документ с описаниями хранилищ</param>
		private static void CreateStorages(XmlDocument xdocStgDesc)
		{
			// The chained assignment puts the same object into both arrays, so until
			// CreateShadowStorages runs, the gate adapter and the storage are one instance. Each
			// nickname must exist in storage.desc with at least one column, or
			// StorageDescription.Create throws StorageException.
			_gatesStorages[INP_INDEX] = _storages[INP_INDEX] = _storagesFactory.CreateStorage(StorageDescription.Create(xdocStgDesc, "inp"));
			_gatesStorages[ACP_INDEX] = _storages[ACP_INDEX] = _storagesFactory.CreateStorage(StorageDescription.Create(xdocStgDesc, "acp"));
			_gatesStorages[SND_INDEX] = _storages[SND_INDEX] = _storagesFactory.CreateStorage(StorageDescription.Create(xdocStgDesc, "snd"));
			_gatesStorages[RCV_INDEX] = _storages[RCV_INDEX] = _storagesFactory.CreateStorage(StorageDescription.Create(xdocStgDesc, "rcv"));
			_gatesStorages[TCK_INDEX] = _storages[TCK_INDEX] = _storagesFactory.CreateStorage(StorageDescription.Create(xdocStgDesc, "tck"));
			_gatesStorages[ERR_INDEX] = _storages[ERR_INDEX] = _storagesFactory.CreateStorage(StorageDescription.Create(xdocStgDesc, "err"));
			// The backup storage has no gate slot, because _gatesStorages has only six entries.
			_storages[BCK_INDEX] = _storagesFactory.CreateStorage(StorageDescription.Create(xdocStgDesc, "bck"));
		}

		/// <summary>
		/// Создать теневые хранилища
		/// </summary>
		public static void CreateShadowStorages()
		{
            // Indices 0 to 5 cover INP through ERR, so the backup storage keeps its plain storage.
            // Calling this method twice would wrap the already shadowed storages a second time.
            for (int i = 0; i < 6; i++)
            {
                // The storage is wrapped first and the gate adapter is rebuilt from the wrapper on
                // the next line. Swapping the two lines would build the adapter over the
                // unshadowed storage.
                _storages[i] = _storagesFactory.CreateShadowedStorage(_storages[i]);
                _gatesStorages[i] = _storagesFactory.CreateStorageForGates(_storages[i]);
            }
		}

        /// <summary>
        /// Инициализация хранилищ документов
        /// </summary>
        public static void InitDocumentStg()
        {
            // Input is read with an as-cast. If the slot does not implement IInputStorageForGui,
            // the property returns null and this call throws NullReferenceException.
            Storages.Input.Init();
            Storages.Accept.Init();
        }

        /// <summary>
        /// Инициализация хранилищ сообщений
        /// </summary>
        public static void InitMessageStg()
        {
			Storages.Send.Init();
			Storages.Receive.Init();
			Storages.Ticket.Init();
        }

        /// <summary>
        /// Инициализация ошибочных данных приема
        /// </summary>
        public static void InitErrorStg()
        {
            Storages.Error.Init();
        }

		/// <summary>
		/// Освободить ресурсы всех хранилищ
		/// </summary>
		public static void Done(EventHandler eh)
		{
            // Each element is cast to IStorageForGui as the loop runs. Slot 7 of the eight-element
            // array is never filled, so it stays null and the check below skips it. The backup
            // storage at slot 6 is stopped like the others.
            foreach (IStorageForGui storage in _storages)
            {
                if (storage != null)
                {
                    // Each storage has its own try block, so one failing Done or handler does not
                    // stop the remaining storages from being released.
                    try
                    {
                        storage.Done();
                        // The handler runs only after that storage's Done succeeds, and the
                        // storage is passed as the sender. An exception thrown by the handler is
                        // caught and logged in the same way as a failing Done.
                        if (eh != null)
                            eh.Invoke(storage, EventArgs.Empty);
					}
					catch (Exception ex)
					{
						// The storage name is formatted into the action text and the exception
						// message is logged, but the exception is not rethrown.
						ObvezaLog.PrintArgs(default(LogMsgTypes),
							string.Format(Properties.Resources.beltatraStgDoneStopStorageErrorAction, storage.Name),
							Properties.Resources.beltatraStgDoneStopStorageErrorText, ex.Message);
					}
				}
            }
		}

        /// <summary>
        /// Хранилища
        /// </summary>
        public static class Storages
        {
            /// <summary>Источник документов</summary>
            public static IInputStorageForGui Input
            {
                // The as-cast returns null instead of throwing when the stored object lacks
                // IInputStorageForGui.
                get { return _storages[INP_INDEX] as IInputStorageForGui; }
            }

	        /// <summary>
            /// Контейнер подтвержденных документов
            /// </summary>
            public static IStorageForGui Accept
            {
                // After CreateShadowStorages, this returns the shadowed wrapper, because that
                // method overwrites the slot.
                get { return _storages[ACP_INDEX]; }
            }

            /// <summary>
            /// Контейнер исходящих сообщений
            /// </summary>
            public static IStorageForGui Send
            {
                get { return _storages[SND_INDEX]; }
            }

            /// <summary>
            /// Контейнер входящих сообщений
            /// </summary>
            public static IStorageForGui Receive
            {
                get { return _storages[RCV_INDEX]; }
            }

            /// <summary>
            /// Контейнер квитанций
            /// </summary>
            public static IStorageForGui Ticket
            {
                get { return _storages[TCK_INDEX]; }
            }

            /// <summary>
            /// Контейнер ошибок приема
            /// </summary>
            public static IStorageForGui Error
            {
                get { return _storages[ERR_INDEX]; }
            }

            /// <summary>
            /// Контейнер резервного хранилища
            /// </summary>
            public static IStorageForGui Backup
            {
                get { return _storages[BCK_INDEX]; }
            }
        }

        /// <summary>
        /// Адаптеры этих хранилищ для гейтов
        /// </summary>
        public static class GateStorages
        {
            /// <summary>входящие файлы в системе</summary>
            public static IInputStorageAdapterForGates Input
            {
                // The gate adapters use the same as-cast rule: the property is null if the adapter
                // in the slot does not implement the specific interface.
                get { return _gatesStorages[INP_INDEX] as IInputStorageAdapterForGates; }
            }

            /// <summary>подтвержденные документы</summary>
            public static IAcceptStorageAdapterForGates Accept
            {
                get { return _gatesStorages[ACP_INDEX] as IAcceptStorageAdapterForGates; }
            }

            /// <summary>исходящие сообщения</summary>
            public static ISendStorageAdapterForGates Send
            {
                get { return _gatesStorages[SND_INDEX] as ISendStorageAdapterForGates; }
            }

            /// <summary>входящие сообщения</summary>
            public static IReceivedStorageAdapterForGates Receive
            {
                get { return _gatesStorages[RCV_INDEX] as IReceivedStorageAdapterForGates; }
            }

            /// <summary>квитанции</summary>
            public static IStorageAdapterForGates Ticket
            {
                // Ticket and Error are returned as the base adapter type, so they need no cast.
                get { return _gatesStorages[TCK_INDEX]; }
            }

            /// <summary>ошибки приема</summary>
            public static IStorageAdapterForGates Error
            {
                get { return _gatesStorages[ERR_INDEX]; }
            }
        }

        /// <summary>
		/// Фабрика хранилищ
		/// </summary>
		private static IStoragesFactory _storagesFactory;
	}
}

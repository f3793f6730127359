using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;

using syvelio.Ufebs;
using obveza.Tools;
using obveza.Ufebs.Enums;
using beltatra.Cfg.Helpers;
using beltatra.Stg.Config;
using beltatra.Stg.Properties;

namespace beltatra.Stg
{
	/// <summary>
	/// Класс, инкапсулирующий поля классического электронного документа СПФС.
	/// </summary>
	public class StorageAttributes
    {
    	/// <summary>
    	/// Holds only the attributes this record actually has; a missing key means the attribute is
    	/// absent, which is different from a key holding an empty string.
    	/// </summary>
    	private readonly Dictionary<StorageAttribute, string> _values = new Dictionary<StorageAttribute, string>();

    	/// <summary>
    	/// Seeding RecId with an empty string makes the key present, so later RecId assignments go
    	/// through the indexer's update path instead of being dropped.
    	/// </summary>
    	public StorageAttributes()
	    {
            RecId = ""; // поле recid должно быть всегда
	    }

		/// <summary>
		/// Copies only the attribute set of the source; a null source yields an instance with no
		/// attributes at all, not even RecId.
		/// </summary>
		public StorageAttributes(StorageAttributes sourceAttributes)
        {
			if (sourceAttributes != null)
				foreach (var pair in sourceAttributes._values)
					_values[pair.Key] = pair.Value;
		}

    	public StorageAttributes(StorageDescription sd)
    	{
    		// A description with no columns produces an empty attribute set, so every later
    		// assignment through the private indexer adds a new key rather than updating.
    		if (sd == null || sd.ColumnDescriptions == null) return;
    		foreach (var column in sd.ColumnDescriptions)
    		{
    			StorageAttribute code;
					// Column names not listed in the name table are skipped, so a storage column
					// with an unknown name never becomes an attribute.
					if (_attributeNameCodes.TryGetValue(column.Name, out code))
						this[code] = string.Empty;
    		}
    	}

        #region Общие поля, доступные для любой таблицы

        /// <summary>
        /// ID записи
        /// </summary>
        /// <remarks>
        /// Это поле должно быть всегда.
        /// В нем содержится идентификатор записи.
        /// Поначалу этот идентификатор отсутствует, т.к. не известно,
        /// в какую таблицу будет сохранена запись. Поэтому данное поле
        /// инициализируется пустой строкой.
        /// </remarks>
        public string RecId
        {
            get
            {
                return this[StorageAttribute.RecId];
            }

            set
            {
                this[StorageAttribute.RecId] = value;
            }
        }





        /// <summary>
        /// Установка/получение значения атрибута объекта хранения по коду атрибута
        /// </summary>
        public string this[StorageAttribute attributeCode]
        {
            get
            {
                string value;
                // Returns null both for an absent attribute and for one removed by assigning null,
                // so callers cannot tell the two apart.
                return !_values.TryGetValue(attributeCode, out value) ? null : value;
            }

            private set
            {
				// An existing key is updated, or removed on null; a new key is added only for a
				// non-null value, so assigning null to an absent attribute does nothing.
				if (SetValue(attributeCode, value) || value == null) return;
            	_values.Add(attributeCode, value);
            }
        }

		/// <summary>
		/// Время регистрации документа (время записи в хранилище) в формате yyyyMMdd:HHmmss
		/// </summary>
		public DateTime TimeStamp
		{
			get
			{
				try
				{
					// Any missing or malformed value, including null, falls to the catch and
					// yields DateTime.MinValue instead of throwing.
					return DateTime.ParseExact(this[StorageAttribute.Timestamp], "yyyyMMdd:HHmmss", null);
				}
				catch (Exception)
				{
					return DateTime.MinValue;
				}
			}
			set
			{
				// Example: 5 March 2024 14:07:09 is stored as "20240305:140709"; seconds are kept,
				// fractions are lost.
				this[StorageAttribute.Timestamp] = value.ToString("yyyyMMdd:HHmmss");
			}
		}



		/// <summary>Вид документа в системе ПФС</summary>
        public DocTypes DocType
        {
			get
			{
				DocTypes docType;
				// The value is written as the enum's integer, and Enum.TryParse also accepts that
				// numeric text; anything unparsable reads back as default(DocTypes).
				return Enum.TryParse(this[StorageAttribute.EDType], out docType) ? docType : default(DocTypes);
			}

			set
			{
				// Stored as decimal integer text, so changing the enum's numeric values changes
				// how existing records read back.
				this[StorageAttribute.EDType] = ((int)value).ToString(@"d");
			}
        }

		/// <summary>Состояние документа</summary>
        public DocState State
        {
			get
			{
				DocState state;
				// Unparsable or absent text reads back as default(DocState) rather than failing.
				return Enum.TryParse(this[StorageAttribute.State], out state) ? state : default(DocState);
			}

			set
			{
				this[StorageAttribute.State] = ((int)value).ToString(@"d");
			}
        }

		/// <summary>Источник регистрации документа. Либо локальный, либо удаленный узел.</summary>
		public DocSource Source
		{
			get
			{
				DocSource source;
				return Enum.TryParse(this[StorageAttribute.Source], out source) ? source : default(DocSource);
			}

			set
			{
				this[StorageAttribute.Source] = ((int)value).ToString(@"d");
			}
		}

		/// <summary>
		/// Признак контроля
		/// </summary>
		public bool Control
        {
            get
            {
                // Only the exact text "1" counts as true; "0", empty or an absent attribute all
                // read as false.
                return this[StorageAttribute.Control] == "1";
            }

            set
            {
                this[StorageAttribute.Control] = value ? "1" : "0";
            }
        }

        /// <summary>
        /// путь к VFS-файлу документа/сообщения
        /// </summary>
		/// <remarks>
		/// Это поле должно заполняться для документов определенных в интерфейсе <see cref="Cfg.IFileBased"/> (т.е. физических файловых документов),
		/// и отсутствовать для всех остальных (напр. биллинграммы).
		/// </remarks>
        public string FileName
        {
            get
            {
                return this[StorageAttribute.FileName];
            }

            set
            {
                this[StorageAttribute.FileName] = value;
            }
        }

		/// <summary>
		/// логин пользователя, продвинувшего документ в данное хранилище
		/// </summary>
		public string UserName
		{
			get
			{
				return this[StorageAttribute.UserName];
			}

			set
			{
				this[StorageAttribute.UserName] = value;
			}
		}

        #region Поля электронного платежного документа

	    /// <summary>Номер электронного документа</summary>
        public string EDNo
        {
            get
            {
                return this[StorageAttribute.EDNo];
            }

            set
            {
                this[StorageAttribute.EDNo] = value;
            }
        }

	    /// <summary>Дата электронного документа</summary>
        public string EDDate
        {
            get
            {
                return this[StorageAttribute.EDDate];
            }

            set
            {
                this[StorageAttribute.EDDate] = value;
            }
        }

	    /// <summary>Автор электронного документа (3-х буквенный номер места ввода в данной структурной единице)</summary>
        public string EDAuthor
        {
            get
            {
                return this[StorageAttribute.EDAuthor];
            }

            set
            {
                this[StorageAttribute.EDAuthor] = value;
            }
        }
        #endregion

        #region Поля квитанции

        /// <summary>
        /// идентификатор квитанции
        /// </summary>
        public string MessageId
        {
            get
            {
                return this[StorageAttribute.MessageId];
            }

            set
            {
                this[StorageAttribute.MessageId] = value;
            }
        }

        /// <summary>
        /// идентификатор приложения
        /// </summary>
        public string AppMessageId
        {
            get
            {
                return this[StorageAttribute.AppMessageId];
            }

            set
            {
                this[StorageAttribute.AppMessageId] = value;
            }
        }

        /// <summary>
        /// идентификатор исходного сообщения (сообщения, на факт приема/отправки
        /// которого, сформирована данная квитанция)
        /// </summary>
        public string RefMessageId
        {
            get
            {
                return this[StorageAttribute.RefMessageId];
            }

            set
            {
                this[StorageAttribute.RefMessageId] = value;
            }
        }

        /// <summary>
        /// время отправки сообщения
        /// </summary>
        public string SendTime
        {
            get
            {
                return this[StorageAttribute.SendTime];
            }

            set
            {
                this[StorageAttribute.SendTime] = value;
            }
        }

        /// <summary>
        /// время приема сообщения
        /// </summary>
        public string ReceiveTime
        {
            get
            {
                return this[StorageAttribute.ReceiveTime];
            }

            set
            {
                this[StorageAttribute.ReceiveTime] = value;
            }
        }

        /// <summary>
        /// время обработки сообщения
        /// </summary>
        public string AcceptTime
        {
            get
            {
                return this[StorageAttribute.AcceptTime];
            }

            set
            {
                this[StorageAttribute.AcceptTime] = value;
            }
        }

        /// <summary>
        /// причина отказа
        /// </summary>
        public string Reason
        {
            get
            {
                return this[StorageAttribute.Reason];
            }

            set
            {
                this[StorageAttribute.Reason] = value;
            }
        }

        /// <summary>
        /// идентификатор исходного электронного документа
        /// </summary>
        public string EdRefId
        {
            get
            {
                return this[StorageAttribute.EDRefId];
            }

            set
            {
                this[StorageAttribute.EDRefId] = value;
            }
        }

        #endregion

        #region Поля исходного электронного документа

        /// <summary>
        /// формулировка исходного электронного документа
        /// </summary>
        public string InitialEd
        {
            get
            {
                return this[StorageAttribute.InitialEd];
            }

            set
            {
                this[StorageAttribute.InitialEd] = value;
            }
        }

        /// <summary>
        /// номер исходного электронного документа
        /// </summary>
        public string InitialEdEdNo
        {
            get
            {
                return this[StorageAttribute.InitialEdEdNo];
            }

            set
            {
                this[StorageAttribute.InitialEdEdNo] = value;
            }
        }

        /// <summary>
        /// автор исходного электронного документа
        /// </summary>
        public string InitialEdEdAuthor
        {
            get
            {
                return this[StorageAttribute.InitialEdEdAuthor];
            }

            set
            {
                this[StorageAttribute.InitialEdEdAuthor] = value;
            }
        }

        /// <summary>
        /// дата исходного электронного документа
        /// </summary>
        public string InitialEdEdDate
        {
            get
            {
                return this[StorageAttribute.InitialEdEdDate];
            }

            set
            {
                this[StorageAttribute.InitialEdEdDate] = value;
            }
        }

        /// <summary>
        /// Основа значимости
        /// </summary>
        public byte[] KA
        {
            get
            {
                var base64KaPath = this[StorageAttribute.KA];
                // An absent or empty value reads as null; text that is not valid Base64 throws
                // FormatException here.
                return !string.IsNullOrEmpty(base64KaPath) ? Convert.FromBase64String(base64KaPath) : null;
            }
            set
            {
                // Convert.ToBase64String throws on a null array, so KA cannot be cleared by
                // assigning null.
                this[StorageAttribute.KA] = Convert.ToBase64String(value);
            }
        }
        #endregion

        #region Прочие поля
        /// <summary>
		/// путь к VFS-файлу вспомогательной информации документа
		/// для универсальных шлюзов.
		/// Для типов данных где атрибут не используется должен быть null или string.Empty.
		/// </summary>
		public string LogFileName
		{
			get
			{
				return this[StorageAttribute.LogFileName];
			}

			set
			{
				this[StorageAttribute.LogFileName] = value;
			}
		}

		/// <summary>
		/// путь к VFS-файлу информации о многокомпонентном документе
		/// для универсальных шлюзов.
		/// Для типов данных где атрибут не используется должен быть null или string.Empty.
		/// </summary>
		public string PartInfo
		{
			get
			{
				return this[StorageAttribute.PartInfo];
			}

			set
			{
				this[StorageAttribute.PartInfo] = value;
			}
		}

		/// <summary>
        /// признак "собственно для НСИ" - файл направлен только в Департамент НСИ
        /// </summary>
        public bool NSI
        {
            get
            {
                return this[StorageAttribute.NSI] == "1";
            }

            set
            {
                this[StorageAttribute.NSI] = value ? "1" : "0";
            }
        }

        /// <summary>
        /// Данные ответа
        /// </summary>
        public string Response
        {
            get
            {
                return this[StorageAttribute.Response];
            }

            set
            {
                this[StorageAttribute.Response] = value;
            }
        }

        /// <summary>
        /// Получатель ПД
        /// </summary>
        public string EDRecipient
        {
            get
            {
                return this[StorageAttribute.EDRecipient];
            }

            set
            {
                this[StorageAttribute.EDRecipient] = value;
            }
        }

        /// <summary>
        /// Номер местоположения отправителя
        /// </summary>
        public string WorkplaceNumber
        {
            get
            {
                return this[StorageAttribute.WorkplaceNumber];
            }

            set
            {
                this[StorageAttribute.WorkplaceNumber] = value;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Содержит ли текущий экземпляр класса атрибут с указанным кодом
        /// </summary>
        /// <param name="attributeCode"> код атрибута </param>
        /// <returns>Признак наличия атрибута</returns>
        public bool Contains(StorageAttribute attributeCode)
        {
			return _values.ContainsKey(attributeCode);
        }

        /// <summary>
        /// Установить значение поля по его коду
        /// </summary>
        /// <param name="attributeCode">код атрибута</param>
        /// <param name="value">значение атрибута</param>
		/// <remarks>
		/// Обновление значения происходит только если текущий экземпляр класса
		/// содержит ключ <paramref name="attributeCode"/> с любым значением в т.ч null или string.Empty
		/// </remarks>
        /// <returns>был ли изменен атрибут</returns>
        private bool SetValue(StorageAttribute attributeCode, string value)
        {
			// Returns false for an absent key so the indexer setter can decide whether to add it.
			if (!_values.ContainsKey(attributeCode)) return false;

            // Null removes the key entirely, so Contains turns false after a null assignment.
            if (value == null)
                _values.Remove(attributeCode);
            else
                _values[attributeCode] = value;
			return true;
        }

        /// <summary>
        /// Установить значение поля по имени атрибута
        /// </summary>
        /// <param name="attributeName">имя атрибута</param>
        /// <param name="value">значение атрибута</param>
        public void SetValue(string attributeName, string value)
        {
        	StorageAttribute code;
					// Names are matched exactly against the uppercase constants; an unknown name
					// is silently ignored.
					if (_attributeNameCodes.TryGetValue(attributeName, out code))
						this[code] = value;
        }

        /// <summary>
        /// Получить перечислитель пар "код атрибута - значение"
        /// </summary>
        /// <returns>Перечислитель атрибутов</returns>
        public IEnumerator<KeyValuePair<StorageAttribute, string>> GetEnumerator()
        {
            // Enumerates the live dictionary, so changing attributes while enumerating throws
            // InvalidOperationException.
            return _values.GetEnumerator();
        }

        #region - Сущности для работы в формах и преобразования кодов к именам -
		/// <summary>Существующие на данный момент имена атрибутов</summary>
        public const string AN_REC_ID = "RECID";
        public const string AN_TIMESTAMP = "TIMESTAMP";
        public const string AN_ED_NO = "EDNO";
        public const string AN_ED_DATE = "EDDATE";
        public const string AN_ED_AUTHOR = "EDAUTHOR";
        public const string AN_ED_TYPE = "EDTYPE";
        public const string AN_STATE = "STATE";
        public const string AN_FILENAME = "FILENAME";
		public const string AN_USERNAME = "USERNAME";
        public const string AN_MESS_ID = "MESSAGEID";
        public const string AN_APP_MESS_ID = "APPMESSAGEID";
        public const string AN_REF_MESS_ID = "REFMESSAGEID";
        public const string AN_SND_TIME = "SNDTIME";
        public const string AN_RCV_TIME = "RCVTIME";
        public const string AN_ACP_TIME = "ACPTIME";
        public const string AN_REASON = "REASON";
        public const string AN_KA = "KA";
        public const string AN_CONTROL = "CONTROL";
        public const string AN_INITIAL_ED = "INITIALED";
        private const string AN_INITIAL_ED_AUTHOR = "INITAUTH";
        private const string AN_INITIAL_ED_DATE = "INITDATE";
        private const string AN_INITIAL_ED_NO = "INITNO";
        public const string AN_EDREF_ID = "EDREFID";
        public const string AN_SOURCE = "SOURCE";
        public const string AN_LOGFILENAME = "LOGFILENAME";
        public const string AN_PARTINFO = "PARTINFO";
        public const string AN_NSI = "NSI";
        public const string AN_RESPONSE = "RESPONSE";
        public const string AN_ED_RECIPIENT = "EDRECIPIENT";
        public const string AN_WPNO = "WPNO";
        public const string AN_NICK = "NICKNAME";
        public const string AN_FULL = "FULLNAME";
        public const string AN_ROLE = "ROLE";
        public const string AN_LASTACC = "LASTACCESS";
        public const string AN_LASTCHG = "LASTCHANGE";
        public const string AN_HASH = "HASH";

		/// <summary>
		/// The single map from textual names to codes; the constructor from a description, SetValue
		/// by name, and the resource-driven descriptors all depend on an entry being present here.
		/// </summary>
		private static readonly ReadOnlyDictionary<string, StorageAttribute> _attributeNameCodes =
			new ReadOnlyDictionary<string, StorageAttribute>(
				     new Dictionary<string, StorageAttribute>
				     	{
				     		{AN_REC_ID, StorageAttribute.RecId},
				     		{AN_TIMESTAMP, StorageAttribute.Timestamp},
				     		{AN_ED_NO, StorageAttribute.EDNo},
				     		{AN_ED_DATE, StorageAttribute.EDDate},
				     		{AN_ED_AUTHOR, StorageAttribute.EDAuthor},
				     		{AN_ED_TYPE, StorageAttribute.EDType},
				     		{AN_STATE, StorageAttribute.State},
				     		{AN_FILENAME, StorageAttribute.FileName},
				     		{AN_USERNAME, StorageAttribute.UserName},
				     		{AN_MESS_ID, StorageAttribute.MessageId},
				     		{AN_APP_MESS_ID, StorageAttribute.AppMessageId},
				     		{AN_REF_MESS_ID, StorageAttribute.RefMessageId},
				     		{AN_SND_TIME, StorageAttribute.SendTime},
				     		{AN_RCV_TIME, StorageAttribute.ReceiveTime},
				     		{AN_ACP_TIME, StorageAttribute.AcceptTime},
				     		{AN_REASON, StorageAttribute.Reason},
				     		{AN_KA, StorageAttribute.KA},
				     		{AN_CONTROL, StorageAttribute.Control},
				     		{AN_INITIAL_ED, StorageAttribute.InitialEd},
				     		{AN_INITIAL_ED_NO, StorageAttribute.InitialEdEdNo},
				     		{AN_INITIAL_ED_DATE, StorageAttribute.InitialEdEdDate},
				     		{AN_INITIAL_ED_AUTHOR, StorageAttribute.InitialEdEdAuthor},
				     		{AN_EDREF_ID, StorageAttribute.EDRefId},
							{AN_SOURCE, StorageAttribute.Source},
							{AN_LOGFILENAME, StorageAttribute.LogFileName},
							{AN_PARTINFO, StorageAttribute.PartInfo},
				     		{AN_NSI, StorageAttribute.NSI},
				     		{AN_RESPONSE, StorageAttribute.Response},
				     		{AN_ED_RECIPIENT, StorageAttribute.EDRecipient},
				     		{AN_WPNO, StorageAttribute.WorkplaceNumber},
							{AN_NICK, StorageAttribute.Nick},
							{AN_FULL, StorageAttribute.Full},
							{AN_ROLE, StorageAttribute.Role},
				     		{AN_LASTACC, StorageAttribute.LastAccess},
				     		{AN_LASTCHG, StorageAttribute.LastChange},
				     		{AN_HASH, StorageAttribute.Hash},
				     	});

	    /// <summary>
	    /// Filled once in the static constructor and only read afterwards.
	    /// </summary>
	    private static readonly Dictionary<StorageAttribute, StorageAttributeDescriptor> _attributeDescriptions = new Dictionary<StorageAttribute, StorageAttributeDescriptor>();

		/// <summary>
		/// Any failure here, such as an Alignment or FieldType text that does not parse, makes the
		/// type initializer fail and every later use of the class throws
		/// TypeInitializationException.
		/// </summary>
		static StorageAttributes()
		{
			var docManager = new DocManager();
			using (MemoryStream st = new MemoryStream(Resources.Attributes))
			{
				docManager.Load(st);
			}

			foreach (var descNode in docManager.Root.Elements["Attribute"])
			{
				// Из описания объекта хранения определяем код атрибута
				// по имени атрибута, и получаем описание атрибута
				var name = descNode["Name"];
				var localizedName = descNode["LocalizedName"];
				// Enum.Parse is case-sensitive here and throws if the node lacks the attribute or
				// its value is not a HorizontalAlignment name.
				var headerAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), descNode["Alignment"]);

				var fieldType = (AttributeType)Enum.Parse(typeof(AttributeType), descNode["FieldType"]);
				StorageAttribute attributeCode;
				// Resource entries whose name is not in the name table are ignored.
				if (_attributeNameCodes.TryGetValue(name, out attributeCode))
				{
					_attributeDescriptions[attributeCode] = new StorageAttributeDescriptor(attributeCode, name, localizedName, fieldType, headerAlignment);
				}
			}

			// для поддержки универсальных шлюзов имена для неизвестных "пока" атрибутов отдаем без локализации,
			// т.к. шлюз будет их заполнять
			foreach (var pair in _attributeNameCodes)
			{
				StorageAttribute code = pair.Value;
				if (!_attributeDescriptions.ContainsKey(code))
				{
					// Every code in the name table ends up with a descriptor, so GetDescriptor by
					// a known code never returns Empty.
					_attributeDescriptions[code] = new StorageAttributeDescriptor(code, pair.Key);
				}
			}
		}

	    /// <summary>
		/// Получить локализованное имя атрибута по его коду
		/// </summary>
		/// <param name="attributeCode">Код атрибута</param>
		/// <returns>Локализованное имя атрибута</returns>
		public static string GetLocalizedName(StorageAttribute attributeCode)
		{
			StorageAttributeDescriptor descriptor = GetDescriptor(attributeCode);
			// Attributes given only the name-only descriptor are expected to report Unknown type,
			// which then shows the shared "unknown field" text instead of a localized name.
			return descriptor.DataType == AttributeType.Unknown ? Resources.StorageAttributesUnknownField : descriptor.LocalizedName;
		}

    	/// <summary>
        /// Получить код атрибута по его имени
        /// </summary>
        /// <param name="attributeName"> * имя атрибута </param>
        /// <returns>Код атрибута</returns>
        public static StorageAttribute GetAttributeCode(string attributeName)
        {
            StorageAttribute result;
        	// Unknown names map to StorageAttribute.Unknown rather than throwing.
        	return _attributeNameCodes.TryGetValue(attributeName, out result) ? result : StorageAttribute.Unknown;
        }

        /// <summary>
        /// Получить описание атрибута по его имени
        /// </summary>
        /// <param name="attributeName">имя атрибута</param>
        /// <returns>описание атрибута</returns>
        public static StorageAttributeDescriptor GetDescriptor(string attributeName)
        {
            StorageAttribute attributeCode;
            return _attributeNameCodes.TryGetValue(attributeName, out attributeCode) &&
                   _attributeDescriptions.ContainsKey(attributeCode)
                       ? _attributeDescriptions[attributeCode]
                       : StorageAttributeDescriptor.Empty;
        }

        /// <summary>
        /// Получить описание атрибута по его коду
        /// </summary>
        /// <param name="attributeCode">код атрибута</param>
        /// <returns>описание атрибута</returns>
        public static StorageAttributeDescriptor GetDescriptor(StorageAttribute attributeCode)
        {
			return _attributeDescriptions.ContainsKey(attributeCode) ? _attributeDescriptions[attributeCode]
                   : StorageAttributeDescriptor.Empty;
        }

        #endregion - Сущности для работы в формах и преобразования кодов к именам -

        #region - Перегрузка операторов для работы с экземплярами класса -

        /// <summary>
        /// Объединяет две структуры StorageAttributes в одну по следующему принципу:
        /// <list type="number">
        ///     <item>
        ///         если атрибут с одинаковым кодом есть в обоих структурах, то
        ///         в результирующую структуру заносится имя и значение второй structStorageAttribute
        ///     </item>
        ///     <item>
        ///         если атрибут с одинаковым кодом есть только в первой структуре,
        ///         то в результирующую структуру заносится имя и значение первой structStorageAttribute
        ///         (для атрибута с таким кодом)
        ///     </item>
        /// </list>
        /// Актуально в основном для объединения атрибутов базы и блобов.
        /// </summary>
        /// <param name="first">первая структура атрибутов</param>
        /// <param name="second">вторая структура атрибутов</param>
        /// <returns>Объединение атрибутов</returns>
        public static StorageAttributes operator |(StorageAttributes first, StorageAttributes second)
        {
            // The result starts as a copy of the first operand, so its key set is exactly that of
            // first; attributes present only in second are not carried over.
            var result = new StorageAttributes(first);

            // Значения атрибутов второй структуры в результирующей структуре должны
            // замещать значения атрибутов из первой структуры
			foreach (var attribute in first._values.Keys)
                if (second._values.ContainsKey(attribute))
                    result[attribute] = second[attribute];

            return result;
        }

        #endregion - Перегрузка операторов для работы с экземплярами класса -

        /// <summary>
		/// Сгенерировать короткое имя файла, на основе аргументов
		/// </summary>
		/// <param name="author"> * автор </param>
		/// <param name="date"> дата документа </param>
		/// <param name="no"> номер документа </param>
		/// <remarks>
		/// <paramref name="author"/> не должен быть пустой строкой.
		/// <paramref name="no"/> должен содержать десятичное число.
		/// </remarks>
		/// <returns>Сгенерированное имя</returns>
        public static string MakeShortFileName(string author, DateTime date, string no)
		{
			// Convert.ToInt32 throws FormatException for non-decimal text and OverflowException
			// past Int32.MaxValue.
			if(string.IsNullOrEmpty(no)) throw new ArgumentException(Resources.EmptyEDArgsExceptionText, @"no");
			return MakeShortFileName(author, date, Convert.ToInt32(no, 10));
		}

		/// <summary>
		/// Сгенерировать короткое имя файла, на основе аргументов
		/// </summary>
		/// <param name="author"> * автор </param>
		/// <param name="date"> * дата документа </param>
		/// <param name="no"> * номер документа </param>
		/// <remarks>
		/// <paramref name="author"/> не должен быть пустой строкой.
		/// Месяц, день и номер документа записываются в 36-ричной системе,
		/// из автора берутся 5 символов, начиная с 3-го.
		/// </remarks>
		/// <returns>Сгенерированное имя</returns>
		public static string MakeShortFileName(string author, DateTime date, int no)
		{
			// The length is not checked here: an author shorter than 7 characters makes
			// Substring(2, 5) throw ArgumentOutOfRangeException.
			if (string.IsNullOrEmpty(author)) throw new ArgumentException(Resources.EmptyEDArgsExceptionText, @"author");
			// Example: 5 March, author "ABCDEFGH", number 100 gives "35CDEFG." followed by 100
			// written in base 36 with at least three digits ("2S4"). Months and days fit one
			// base-36 digit because both stay below 36.
			var fileName = Convertor.ConvertToAnyBase(date.Month, 36, 1) +
				   Convertor.ConvertToAnyBase(date.Day, 36, 1) +
				   author.Substring(2, 5) +
				   "." +
				   Convertor.ConvertToAnyBase(no, 36, 3);
			return fileName;
		}

		/// <summary>
		/// Составить имя файла, на основе аргументов
		/// </summary>
		/// <param name="author"> * автор </param>
		/// <param name="date"> дата документа </param>
		/// <param name="no"> * номер документа </param>
		/// <remarks>
		/// <paramref name="author"/> и <paramref name="no"/> не должны быть пустыми строками
		/// </remarks>
		/// <returns>Сгенерированное имя файла</returns>
		public static string MakeFileName(string author, DateTime date, string no)
		{
			if (string.IsNullOrEmpty(author) || string.IsNullOrEmpty(no)) throw new ArgumentException(Resources.EmptyEDArgsExceptionText, @"author or no");
			// Numbers shorter than six characters are zero-padded, longer ones are kept whole.
			// Example: author "X", 5 March 2024, "42" gives "X20240305000042.dat".
			var number = no.Length >= 6 ? no : no.PadLeft(6, '0');
			return string.Format("{0}{1:yyyyMMdd}{2}.dat", author, date, number);
		}

    }
}

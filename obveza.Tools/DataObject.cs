using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using obveza.Tools.Properties;

namespace obveza.Tools
{
	/// <summary>
	/// Settings are held as section, then option, then value. Both levels are sorted by key, so the
	/// saved XML lists sections and options in sorted order, not insertion order.
	/// </summary>
	public abstract class DataObject : PersistentObject
	{
		protected delegate void PrintMessageToLogMethod( string message );

		/// <summary>
		/// Optional. When it is null, value changes are not logged.
		/// </summary>
		protected PrintMessageToLogMethod PrintToLog;
		protected SectionDictionary sectionDictionary = new SectionDictionary();

		protected DataObject( string strRootName ) : base( strRootName ) { }
		
		/// <summary>
		/// The base returns an empty string. Derived classes provide the real file name.
		/// </summary>
		public virtual string GetCfgFileName()
		{
			return string.Empty;
		}

		/// <summary>
		/// Копировать данные в объект objData.
		/// Существующие данные перезаписываются.
		/// </summary>
		/// <param name="objData"></param>
		/// <returns></returns>
		public bool CopyTo( DataObject objData )
		{
			// A null target returns false and nothing is copied.
			if (objData == null) {
				return false;
			}

			try {
				// Only matching keys in the target are overwritten. Options that exist only in the
				// target are kept. Values are trimmed and null values are skipped. If an exception
				// occurs, the result is false and the target may already be partly filled.
				var sectionDictionaryEnum = sectionDictionary.GetEnumerator();
				while (sectionDictionaryEnum.MoveNext()) {
					var optionDictionary = sectionDictionaryEnum.Current.Value;
					var optionDictionaryEnum = optionDictionary.GetEnumerator();

					while (optionDictionaryEnum.MoveNext()) {
						var optionValue = optionDictionaryEnum.Current.Value;

						if (optionValue != null) {
							objData.Set( sectionDictionaryEnum.Current.Key, optionDictionaryEnum.Current.Key, optionValue.Trim() );
						}
					}
				}

				return true;
			} catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// Получить значение параметра по имени секции и имени параметра
		/// </summary>
		/// <param name="sectionName">Имя секции</param>
		/// <param name="optionName">Имя параметра</param>
		/// <returns></returns>
		public string Get( string sectionName, string optionName )
		{
			// Returns null when either the section or the option is missing.
			return sectionDictionary.Get( sectionName )?[optionName];
		}

		/// <summary>
		/// Задать значение параметра для конкретной секции
		/// </summary>
		/// <param name="sectionName">Имя секции</param>
		/// <param name="optionName">Имя параметра</param>
		/// <param name="optionValue">Значение параметра</param>
		public void Set( string sectionName, string optionName, string optionValue )
		{
			// Первый символ имен секций и параметров обязательно должен быть буквой ("wm", "i0", etc.)
			if (char.IsLetter( sectionName[0] ) == false || char.IsLetter( optionName[0] ) == false) {
				// Section and option names become XML element names on Save, and an XML name
				// cannot start with a digit. An empty name fails on the indexing above instead of
				// reaching this throw.
				throw new PersistentObjectException( Resource.beltatraCfgInvalidFirstCharException );
			}

			// The section is created on the first Set even when the value is null. That leaves an
			// empty section, which Save writes as an empty element.
			OptionDictionary optDict = sectionDictionary.Get( sectionName );

			if (optDict == null) {
				optDict = new OptionDictionary();
				sectionDictionary.Add( sectionName, optDict );
			}

			string oldValue = optDict[optionName];
			// A null value removes the option (see the OptionDictionary indexer).
			optDict[optionName] = optionValue;

			// Проверяем модификацию объекта
			var isModified = optionValue != oldValue;
			// The flag is OR-ed in, so an unchanged value never clears a modification that is
			// still pending.
			Modified |= isModified;

			// Only changes to existing values are logged. A first assignment, including every
			// option read by Load into an empty object, produces no log line.
			if (PrintToLog != null && isModified && oldValue != null) {
				PrintToLog( string.Format( Resource.beltatraCfgParamValueChangedLog, sectionName, optionName, oldValue, optionValue ) );
			}
		}

		/// <summary>
		/// Очистка объекта
		/// </summary>
		public virtual void Clear( bool isConfigModified )
		{
			sectionDictionary.Clear();
			// The caller chooses whether clearing counts as a modification.
			Modified = isConfigModified;
		}

		/// <summary>
		/// Удаление целой секции
		/// </summary>
		/// <param name="sectionName">Имя секции</param>
		public virtual void Remove( string sectionName )
		{
			sectionDictionary.Remove( sectionName );
			// The object is marked modified even if the section did not exist.
			Modified = true;
		}

		/// <summary>
		/// Удаление конкретного параметра из конкретной секции
		/// </summary>
		/// <param name="sectionName">Имя секции</param>
		/// <param name="optionName">Имя параметра</param>
		public virtual void Remove( string sectionName, string optionName )
		{
			OptionDictionary optDict = sectionDictionary.Get( sectionName );

			if (optDict != null) {
				optDict.Remove( optionName );
				Modified = true;
			}
		}

		/// <summary>
		/// Количество сохраненных секций
		/// </summary>
		public int SectionCount => sectionDictionary.Count;

		/// <summary>
		/// Сериализовать объект
		/// </summary>
		public override void Save( Stream fs, string hash )
		{
			// The hash is computed over these exact bytes (Windows-1251, CRLF, indentation).
			// Changing any setting here changes the bytes and breaks verification of files already
			// written.
			var sett = new XmlWriterSettings {
				Indent = true,
				NewLineChars = "\r\n",
				Encoding = System.Text.Encoding.GetEncoding( "Windows-1251" )
			};
			XmlWriter xw = XmlWriter.Create( fs, sett );
			xw.WriteStartDocument();
			xw.WriteStartElement( RootName );

			// A null hash leaves out the attribute. DataSerializer hashes the output written with
			// null, so the hash never covers itself.
			if (hash != null) {
				xw.WriteAttributeString( "hash", hash );
			}

			var settingsSectionDictionaryEnum = sectionDictionary.GetEnumerator();
			while (settingsSectionDictionaryEnum.MoveNext()) {
				xw.WriteStartElement( settingsSectionDictionaryEnum.Current.Key );
				var settingsOptionDictionaryEnum = settingsSectionDictionaryEnum.Current.Value.GetEnumerator();
				while (settingsOptionDictionaryEnum.MoveNext()) {
					xw.WriteStartElement( settingsOptionDictionaryEnum.Current.Key );
					// Values are trimmed. An empty value is written as an empty element, which
					// Load reads back as "" rather than as a missing option.
					var optionValue = settingsOptionDictionaryEnum.Current.Value?.Trim();
					if (!string.IsNullOrEmpty( optionValue )) {
						xw.WriteString( optionValue );
					}

					xw.WriteEndElement();
				}

				xw.WriteEndElement();
			}

			xw.WriteEndElement();
			xw.WriteEndDocument();
			xw.Flush();

			// This is cleared even when writing into the hashing buffer.
			Modified = false;
		} // Save

		/// <summary>
		/// Десериализация объекта
		/// </summary>
		public override void Load( Stream fs, out string hash )
		{
			var doc = new XmlDocument();
			doc.Load( fs );

			// A missing attribute yields an empty string, not null.
			hash = doc.DocumentElement.GetAttribute( "hash" );

			// Only two levels are read: root children become sections and their children become
			// options. Deeper elements and attributes are ignored.
			XmlNodeList eln = doc.DocumentElement.SelectNodes( "./*" );
			foreach (XmlElement el in eln) {
				XmlNodeList nl = el.SelectNodes( "./*" );
				foreach (XmlElement var in nl) {
					// Goes through Set, so the first-letter rule applies and the loaded values
					// merge into the current content. Nothing is cleared beforehand.
					this.Set( el.LocalName, var.LocalName, var.InnerText );
				}
			}

			Modified = false;
		} // Load

		/// <summary>
		/// Извлекает последовательность значений свойства с указанным именем.
		/// Имена параметров для хранимых в таком массиве значений формируются
		/// путем добавления к префиксу, переданному в качестве аргумента метода,
		/// порядкового номера значения, начиная с 0.
		/// К примеру, если задан префикс "spPil", то будут получены все значения
		/// параметров spPil0, spPil1, spPil2 и т.д. вплоть до первого несуществующего
		/// или пустого параметра; все эти значения будут помещены в строчный массив, который
		/// будет возвращен методом.
		/// Если ни один из требуемых параметров не определен, то метод вернет пустой массив.
		/// </summary>
		/// <param name="sectionName">Имя секции</param>
		/// <param name="optionNamePrefix">Префикс имен параметров, сохраненных в массиве</param>
		/// <returns>Массив значений или пустой массив,
		/// если не найден ни один параметр с заданным префиксом</returns>
		public string[] GetArray( string sectionName, string optionNamePrefix )
		{
			// Reading stops at the first missing or empty option. For example, p0="a", p1="",
			// p2="c" returns ["a"].
			List<string> list = new List<string>();
			int idx = 0;

			while (true) {
				string optionName = optionNamePrefix + idx.ToString();
				string optionValue = Get( sectionName, optionName );
				if (string.IsNullOrEmpty( optionValue )) {
					break;
				}
				list.Add( optionValue );
				idx++;
			}

			return list.ToArray();
		}

		/// <summary>
		/// Сохраняет последовательность значений с указанным именем.
		/// Последовательность значений сохраняется в виде множества значений свойств,
		/// которые имеют имена, формируемые путем добавления к префиксу порядкового
		/// номера значения, начиная с 0.
		/// К примеру, если задан префикс "spPil", то будут сохранены значения параметров 
		/// spPil0, spPil1, spPil2 и т.д. вплоть до последней позиции массива optionValueCollection
		/// включительно.
		/// Если передается пустой массив, то метод попытается
		/// удалить все ранее заданные параметры.
		/// Метод предполагает, что значения свойства с заданным префиксом могут произвольно
		/// изменяться между вызовами метода, т.е. может измениться длина последовательности
		/// или может измениться одно из ее значений.
		/// В этих случаях, метод гарантирует единообразный формат сохраняемых значений свойств:
		/// в случае уменьшения длины последовательности метод удалит часть прежних
		/// параметров.
		/// </summary>
		/// <param name="sectionName">Имя секции</param>
		/// <param name="optionNamePrefix">Префикс имен сохраняемых параметров</param>
		/// <param name="optionValueCollection">Массив значений, которые в случае необходимости будут сохранены</param>
		public void SetArray( string sectionName, string optionNamePrefix, string[] optionValueCollection )
		{
			// 1. Сохраняем новые значения, если они отличаются от имеющихся ранее.
			if (optionValueCollection != null) {
				for (int idx = 0; idx < optionValueCollection.Length; idx++) {
					string optionName = optionNamePrefix + idx.ToString();
					if (Get( sectionName, optionName ) != optionValueCollection[idx]) {
						Modified = true;
					}
					// A null element removes that option, and GetArray then stops reading at that
					// index.
					Set( sectionName, optionName, optionValueCollection[idx] );
				}
			}

			// 2. Если новых значений меньше, чем существующих, то удаляем остаток
			int oIdx = optionValueCollection != null ? optionValueCollection.Length : 0;
			while (true) {
				string optionName = optionNamePrefix + oIdx.ToString();
				if (Get( sectionName, optionName ) == null) {
					break;
				}

				Modified = true;
				Set( sectionName, optionName, null );
				oIdx++;
			}
		}
	} // DataObject
} // namespace

/*
 * Holds configuration as named sections of string options. SectionDictionary maps section names to
 * OptionDictionary instances, and each of those is a sorted name-to-value map. Both return null
 * for a missing key instead of throwing.
 */
using System.Collections;
using System.Collections.Generic;

namespace obveza.Tools
{
	/// <summary>
	/// Словарь параметров
	/// </summary>
	public sealed class OptionDictionary : IEnumerable<KeyValuePair<string, string>>
	{
		private readonly SortedDictionary<string, string> _optionList = new SortedDictionary<string, string>();

		/// <summary>
		/// Значение параметра
		/// </summary>
		public string this[string key] {
			// A missing key reads as null instead of throwing.
			get => _optionList.ContainsKey( key ) ? _optionList[key] : null;
			set {
				// Assigning null deletes the option rather than storing it, so a null read always
				// means the option is absent.
				if (value == null)
					_optionList.Remove( key );
				else
					_optionList[key] = value;
			}
		}

		/// <summary>
		/// Количество параметров
		/// </summary>
		public int Count => _optionList.Count;

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return _optionList.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _optionList.GetEnumerator();
		}

		public void Remove( string key )
		{
			_optionList.Remove( key );
		}
	}

	/// <summary>
	/// Словарь секций
	/// </summary>
	public class SectionDictionary : SortedDictionary<string, OptionDictionary>
	{
		/// <summary>
		/// Возвращает словарь параметров секции
		/// </summary>
		public OptionDictionary Get( string key )
		{
			return ContainsKey( key ) ? this[key] : null;
		}
	}
} // namespace

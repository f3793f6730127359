/*
 * Contract for a sectioned configuration store. Load and Save move it to and from ConfigFolder and
 * ConfigFileName, and values are strings addressed by section and option, with arrays kept under
 * option-name prefixes.
 */
using obveza.Tools;

namespace beltatra.Cfg.ConfigReaders
{
	public interface IConfigReader
	{
		#region Properties

		string ConfigFileName { get; }
		string ConfigFolder { get; }

		#endregion

		#region Methods

		void Save();
		void Load();

		void Clear(bool isConfigModified);

		string Get(string sectionName, string optionName);
		string[] GetArray(string sectionName, string optionNamePrefix);
		void Set(string sectionName, string optionName, string optionValue);
		void SetArray(string sectionName, string optionNamePrefix, string[] optionValueCollection);
		void Remove(string sectionName);
		#endregion
	}
}

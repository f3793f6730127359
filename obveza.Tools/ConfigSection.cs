/*
 * A base class that copies its own public properties to and from a CfgData store by reflection,
 * one key per property within the given section. Each key is the subclass's GetSubSectionPrefix()
 * followed by the property name. Save and Load first handle the properties, then recurse into
 * every public field whose current value is a ConfigSection, passing the same section name. Nested
 * sections that share one section name are therefore told apart only by their prefixes. Subclasses
 * can override SavePropertyValue and LoadPropertyValue to change how a single property is handled.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;

namespace obveza.Tools
{
    public abstract class ConfigSection
    {
        /// <summary>
        ///  Получить префикс для подсекции
        /// </summary>
        /// <returns></returns>
        protected abstract string GetSubSectionPrefix();

        /// <summary>
        /// Сохранение section в саму section конфига
        /// </summary>
        public void Save(CfgData config_data, string sectionName)
        {
            if (config_data == null)
                throw new ArgumentNullException("config_data", "ConfigSection.Save - the config data can not be a null");

            // Only public properties are visited, so non-public state is never written.
            foreach (PropertyInfo propertyInfo in GetType().GetProperties())
            {
                SavePropertyValue(config_data, propertyInfo, sectionName);
            }

            foreach (FieldInfo fieldInfo in GetType().GetFields())
            {
                // Null fields and fields of other types are skipped. A subsection is saved into
                // the same sectionName, so only its prefix keeps its keys apart.
                ConfigSection subsection = fieldInfo.GetValue(this) as ConfigSection;
                if (subsection != null)
                    subsection.Save(config_data, sectionName);
            }
        }

        /// <summary>
        /// Загрузка section из самой section конфига
        /// </summary>        
        public void Load(CfgData config_data, string sectionName)
        {
            if (config_data == null)
                throw new ArgumentNullException("config_data", "ConfigSection.Save - the config data can not be a null");

            foreach (PropertyInfo propertyInfo in GetType().GetProperties())
            {
                LoadPropertyValue(config_data, propertyInfo, sectionName);
            }

            foreach (FieldInfo fieldInfo in GetType().GetFields())
            {
                // Only subsection objects that already exist are filled. A null field stays null
                // and is not created here.
                ConfigSection subsection = fieldInfo.GetValue(this) as ConfigSection;
                if (subsection != null)
                    subsection.Load(config_data, sectionName);
            }
        }

        #region Method - HelpMethods
        private static bool HasXmlIgnoreAttribute(PropertyInfo propertyInfo)
        {
            // Properties marked with XmlIgnore are neither saved nor loaded.
            return Array.Exists(propertyInfo.GetCustomAttributes(false), (attr) => attr is XmlIgnoreAttribute);
        }

        private static bool TryGetDefaultValue(PropertyInfo propertyInfo, out object defaultValue)
        {
            defaultValue = null;
            foreach (var attribute in propertyInfo.GetCustomAttributes(false))
            {
                var defaultValueAttribute = attribute as DefaultValueAttribute;
                if (defaultValueAttribute != null)
                {
                    // Returns the first DefaultValue attribute found. Its value may itself be
                    // null.
                    defaultValue = defaultValueAttribute.Value;
                    return true;
                }
            }
            return false;
        }

        #endregion Method - HelpMethods

        #region Method - SaveConfigParam
        /// <summary>
        /// Базовый метод сохранения значений параметра
        /// </summary>
        protected virtual void SavePropertyValue(CfgData cfgData, PropertyInfo fi, string sectionName)
        {
            if (HasXmlIgnoreAttribute(fi))
                return;

            object fieldValue = fi.GetValue(this, (object[])null);
            if (fi.PropertyType.IsEnum)
            {
                // Enums are written as their integer value, so a member with value 2 becomes "2".
                // A null value is written as an empty string.
                cfgData.Set(sectionName, GetSubSectionPrefix() + fi.Name, fieldValue != null ? ((int)fieldValue).ToString() : "");
            }
            else
            {
                cfgData.Set(sectionName, GetSubSectionPrefix() + fi.Name, fieldValue != null ? fieldValue.ToString() : "");
            }
        }
        #endregion Method - SaveConfigParam


        #region Method - LoadConfigParam
        /// <summary>
        /// Задание значений параметра секции класса.  
        /// </summary>
        protected virtual void LoadPropertyValue(CfgData cfgData, PropertyInfo propertyInfo, string sectionName)
        {
            if (HasXmlIgnoreAttribute(propertyInfo))
                return;

            // A null result means the key is absent, and only then does a DefaultValue attribute
            // apply. The default is turned into text with ToString so it goes through the same
            // parsing as stored values.
            string propertyValue = cfgData.Get(sectionName, GetSubSectionPrefix() + propertyInfo.Name);
            object defaultValue;
            if (propertyValue == null && TryGetDefaultValue(propertyInfo, out defaultValue))
            {
                propertyValue = defaultValue.ToString();
            }
            SetPropertyValue(propertyInfo, propertyValue);
        }

        private void SetPropertyValue(PropertyInfo fi, string val)
        {
            // Only string, bool, int, long and enum properties are assigned. A property of any
            // other type keeps its current value.
            if (fi.PropertyType == typeof(string))
            {
                fi.SetValue(this, val, (object[])null);
            }
            else if (fi.PropertyType == typeof(bool))
            {
                // The comparison is case-sensitive: only "True" or "1" give true, while "true",
                // empty or null give false.
                fi.SetValue(this, (object)(val == bool.TrueString || val == "1"), (object[])null);
            }
            else if (fi.PropertyType == typeof(int))
            {
                // Empty or null gives 0. Other non-numeric text makes int.Parse throw, and the
                // exception propagates out of Load.
                fi.SetValue(this, (object)((val != null && val.Length > 0) ? int.Parse(val) : 0), (object[])null);
            }
            else if (fi.PropertyType == typeof(long))
            {
                fi.SetValue(this, (object)((val != null && val.Length > 0) ? long.Parse(val) : 0), (object[])null);
            }
            else if (fi.PropertyType.IsEnum)
            {
                // Reads back the integer text that SavePropertyValue writes for enums.
                fi.SetValue(this, (object)((val != null && val.Length > 0) ? int.Parse(val) : 0), (object[])null);
            }
        }
        #endregion Method - LoadConfigParam
    }
}

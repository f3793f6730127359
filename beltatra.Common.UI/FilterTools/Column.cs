using beltatra.Stg;
using System;

namespace beltatra.Common.UI.FilterTools {
    /// <summary>Описывает колонку</summary>
    internal sealed class Column {
        /// <summary>Признак использования столбца</summary>
        internal Boolean IsChecked { get; set; }

        /// <summary>Код атрибута</summary>
        internal StorageAttribute Attribute { get; }

        /// <summary>Наименование атрибута в базе</summary>
        internal string AttributeName { get; }

        /// <summary>Ссылка на описание атрибута</summary>
        internal String Description { get; set; }

        /// <summary>Ширина колонки</summary>
        internal Int32 Width { get; set; }

        /// <summary>Создание нового экземпляра</summary>
        /// <param name="columnAttributeDescription">Описание атрибута</param>
        internal Column(StorageAttributeDescriptor columnAttributeDescription, Boolean check, Int32 width) {
            Attribute = columnAttributeDescription.Attribute;
            AttributeName = columnAttributeDescription.Name;
            Description = columnAttributeDescription.LocalizedName;
            IsChecked = check;
            Width = width;
        }

        /// <summary>Создание копии экземпляра</summary>
        /// <param name="сopy">Копируемый экземпляр</param>
        internal Column(Column сopy) {
            Attribute = сopy.Attribute;
            IsChecked = сopy.IsChecked;
            AttributeName = сopy.AttributeName;
            Description = сopy.Description;
            Width = сopy.Width;
        }

        /// <summary>Создание нового экземпляра из строки</summary>
        /// <param name="str">Источник данных</param>
        internal Column(String str) {
            // Expects at least four ';'-separated fields: flag, attribute name, description,
            // width. A description containing ';' shifts the width field.
            var c = str.Split(';');
            // Any flag other than "0", including an empty one, means the column is checked.
            IsChecked = c[0] != "0";
            // Name is upper-cased before the code lookup, so the lookup never sees lower-case
            // input.
            AttributeName = c[1].ToUpper();
            Description = c[2];
            // Width must be an integer, e.g. "1;DOCNUM;Number;120" gives checked, DOCNUM, width
            // 120.
            Width = Convert.ToInt32(c[3]);
            // Attribute is resolved last, from the upper-cased name.
            Attribute = StorageAttributes.GetAttributeCode(AttributeName);
        }

        /// <summary>Формат для сохранения</summary>
        /// <returns>Строка</returns>
        public override String ToString() => $"{(IsChecked ? "1" : "0")};{AttributeName};{Description};{Width}";
    }
}

/*
 * Dialog that stacks one filter row per column, prefilled from the saved records, and writes the
 * result back into the caller's record list when closed with OK. Closing with OK first checks
 * every checked row, then rebuilds the list from the checked rows; a failure in either step keeps
 * the dialog open. The deactivate button closes with No after emptying the list, and any non-OK
 * close skips validation. The window's position and size are read from user options on Load and
 * stored only after a successful OK close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using obveza.Common.Ui.Forms;
using obveza.Ufebs.Enums;
using obveza.Tools;
using obveza.Logs;
using syvelio.Ufebs;
using beltatra.Usr;
using beltatra.Stg;
using beltatra.Common.UI.ExtendedControls;
using beltatra.Common.UI.FilterTools.Filters;
using beltatra.Common.UI.Properties;

namespace beltatra.Common.UI.FilterTools
{
    /// <summary>
    /// Name and value pair; built from a document type, it holds the type name and the type's
    /// numeric value as text.
    /// </summary>
    internal class Parameters
    {
        internal Parameters(DocTypes dt)
        {
            _name = DocType.GetTypeName(dt);
            _value = ((int) dt).ToString();
        }

        internal Parameters(string name, string val)
        {
            _name = name;
            _value = val;
        }

        public String Name
        {
            get { return _name; }
        }

        public String Value
        {
            get { return _value; }
        }

        private readonly string _name;
        private readonly string _value;
    }

    /// <summary>
    /// Класс формы фильтра по значениям поля сообщения.
    /// </summary>
    internal class MessageFilterDialog : GradientDialog
    {
        internal MessageFilterDialog(List<Column> columnList, List<AFilterRecord> filterRecordList, string section)
        {
            _sectionName = section;

            MinimizeBox = false;
            MaximizeBox = false;
            Caption = Resources.stgCntrlFiltering;
            Load += GformFilter_Load;
            _filterRecordList = filterRecordList;

            // Running height of the rows placed so far; rows start 40 pixels below the top.
            int controlY = 0;

            foreach (Column column in columnList)
            {
                // First saved record for this attribute, or null, which leaves the row unchecked
                // and empty.
                AFilterRecord savedFilterRecord = _filterRecordList.FirstOrDefault(fr => fr.Attribute == column.Attribute);
                StgFilter storageFilter = StorageFilterFactory.CreateStorageFilter(savedFilterRecord, column);

                if (storageFilter == null)
                {
                    ObvezaLog.Print(LogMsgTypes.Error, Resources.errBoxError, string.Format(Resources.Filter_InitFailed, column.AttributeName));
                    continue;
                }

                storageFilter.OnToggle = OnToggleFilterClick;
                // Example: rows 28, 56 and 28 high land at y 40, 68 and 124, and controlY ends at
                // 112.
                storageFilter.Location = new Point(0, controlY + 40);
                storageFilter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                controlY += storageFilter.Size.Height;

                Controls.Add(storageFilter);
                _controlList.Add(storageFilter);
            }

            // OK starts enabled only when saved records exist; afterwards OnToggleFilterClick
            // follows the check boxes.
            AcceptButtonEnabled = _filterRecordList.Count > 0;
            AssignAcceptButton = true;
            AssignCancelButton = true;
            AcceptButtonText = Resources.stgCntrlApply;

            // Its DialogResult of No closes the dialog, so OnClosing skips validation and geometry
            // saving.
            GradientButton deactivateFilterButton = new GradientButton
            {
                Visible = true,
                DialogResult = DialogResult.No,
                FlatStyle = FlatStyle.Popup,
                Location = new Point(4, 4),
                Name = @"btnOff",
                Size = new Size(145, 30),
                Text = Resources.stgCntrlFilterOff,
                TabIndex = 21
            };
            deactivateFilterButton.Click += OnClearFilterClick;

            ButtonPanel.Controls.Add(deactivateFilterButton);

            // With the example above, the height is 112 + 100 = 212; a saved geometry applied on
            // Load can replace it.
            Size = new Size(430, controlY + 100);
        }

        /// <summary>
        /// Сохранить геометрию окна фильтра
        /// </summary>
        private void StoreOptionsWinFilter()
        {
            string res = UserOptions.MergeParamString(Left, Top, Width, Height);
            BeltatraUsr.Options.Set(_sectionName, "WinFilterPosition", res);
        }

        /// <summary>
        /// Восстановить геометрию окна фильтра
        /// </summary>
        private void ApplyOptionsWinFilter()
        {
            // The fallback places the window at 400, 300 with the size set in the constructor; the
            // result is applied only when exactly four numbers come back.
            int[] val = UserOptions.ParseParamString(BeltatraUsr.Options.Get(_sectionName, "WinFilterPosition",
                UserOptions.MergeParamString(400, 300, Size.Width, Size.Height)));
            if (val.Length == 4)
            {
                SuspendLayout();

                Left = val[0];
                Top = val[1];

                Width = val[2];
                Height = val[3];

                ResumeLayout();
            }
        }

        /// <summary>
        /// Обработка события "форма закрывается".
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancel, No and other results close without touching the record list here.
            if (DialogResult != DialogResult.OK)
            {
                base.OnClosing(e);
                return;
            }

            if (IsFilterListValid() == false)
            {
                e.Cancel = true;
                return;
            }

            // Runs only after every checked row is valid, so range errors are reported before
            // record creation errors.
            if (UpdateFilterRecordList() == false)
            {
                e.Cancel = true;
                return;
            }

            // Geometry is stored only for a successful OK close.
            StoreOptionsWinFilter(); //запомнить геометрию окна
            base.OnClosing(e);
        }

        /// <summary>
        /// Обработка события загрузки формы - восстановление позиции окна фильтра.
        /// </summary>
        private void GformFilter_Load(object sender, EventArgs e)
        {
            ApplyOptionsWinFilter(); //восстановить геометрию окна
        }

        /// <summary>
        /// Обработка события "кнопка включения фильтра по значениям поля сообщения нажата".
        /// Разблокирует кнопку "Применить" в случае нажатия хотя бы на одну из кнопок включения параметра фильтра.
        /// </summary>
        private void OnToggleFilterClick()
        {
            // Also disables OK again once every row is unchecked.
            btnOk.Enabled = _controlList.Any(c => c.IsChecked);
        }

        /// <summary>
        /// Удалить заданные значения фильтрации по атрибутам сервисных данных транспортных сообщений.
        /// </summary>
        private void OnClearFilterClick(object sender, EventArgs e)
        {
            // Changes the caller's list directly, since _filterRecordList is the same list object
            // passed in.
            _filterRecordList.Clear();
        }

        /// <summary>
        /// Проверка значений заданных фильтров.
        /// </summary>
        private bool IsFilterListValid()
        {
            // Only the first invalid checked row is reported and focused; unchecked rows are never
            // validated.
            StgFilter invalidFilter = _controlList.FirstOrDefault(f => f.IsChecked && f.IsFilterValid() == false);
            bool filtersAreValid = invalidFilter == null;

            if (invalidFilter != null)
            {
                invalidFilter.CheckedControl.Focus();
                MsgBox.Show(this, Resources.Filter_InvalidRangeValue, Resources.errBoxError, MessageBoxButtons.OK);
            }

            return filtersAreValid;
        }

        /// <summary>
        /// Сохраняет заданные значения фильтрации в формате «атрибут=значение».
        /// </summary>
        private bool UpdateFilterRecordList()
        {
            // Existing records are dropped first, so the list ends up holding only the checked
            // rows.
            _filterRecordList.Clear();

            foreach (StgFilter filter in _controlList)
            {
                if (filter.IsChecked)
                {
                    try
                    {
                        AFilterRecord filterRecord = AFilterRecord.Create(filter.FilterAttribute, filter.MinValue, filter.MaxValue);
                        _filterRecordList.Add(filterRecord);
                    }
                    catch (ObvezaApplicationException ex)
                    {
                        // On a rejected value, the records added so far stay in the list and the
                        // dialog stays open with that row focused.
                        filter.Focus();
                        MsgBox.Show(this, ex.Message, Resources.errBoxError, MessageBoxButtons.OK);
                        return false;
                    }
                }
            }

            return true;
        }

        private readonly string _sectionName;

        /// <summary>
        /// The caller's own list: results are returned by changing it, not by copying.
        /// </summary>
        private readonly List<AFilterRecord> _filterRecordList;
        private readonly List<StgFilter> _controlList = new List<StgFilter>();
    }
}

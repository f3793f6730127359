using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
using obveza.Transport.Properties;
using obveza.Common.Ui.Forms;
using obveza.Tools;

namespace obveza.Transport
{
    public partial class ReservedHostsForm : BaseForm
    {
        /// <summary>
        /// Строка резервных хостов
        /// </summary>
        public string HostString { get; private set; }

        /// <summary>
        /// Хранилище резервных хостов
        /// </summary>
        private readonly BindingList<string> hostsStore = new BindingList<string>();

        /// <summary>
        /// Флаг режима редактирования
        /// </summary>
        private bool _isInEditMode;

        /// <summary>
        /// Индекс выделенной для редактирования строки
        /// </summary>
        private int _selectedIndex;

        /// <summary>
        /// Создает экземпляр формы списка резервных хостов
        /// </summary>
        public ReservedHostsForm(string hosts)
        {
            InitializeComponent();

            // Hosting the edit box inside the list box lets its location use the item rectangle
            // coordinates from GetItemRectangle directly.
            reservedServersListBox.Controls.Add(tbEdit);

            HostString = hosts ?? string.Empty;
            UpdateWidthSize();

            // Parsing must fill the store before it is bound as the data source, so the list shows
            // the initial hosts at once.
            ParseHosts();
            reservedServersListBox.DataSource = hostsStore;
            Icon = ApplicationIcon.Icon;
        }

        private void upButton_Click(object sender, System.EventArgs e)
        {
            MoveItem(-1);
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            MoveItem(1);
        }

        private void addServerButton_Click(object sender, System.EventArgs e)
        {
            if (!ProcessAddress(serverAddressTextBox))
            {
                return;
            }
            // Очищаем наш текстбокс
            serverAddressTextBox.Text = string.Empty;
        }

        private void removeServerButton_Click(object sender, System.EventArgs e)
        {
            var currentIndex = reservedServersListBox.SelectedIndex;
            // When the last item is removed, the selection steps back one place; otherwise the
            // same index now points at the item that followed. For a list of 3 with index 2
            // selected, index 1 gets selected.
            var newIndex = (currentIndex == reservedServersListBox.Items.Count - 1) && (currentIndex > 0) ? currentIndex - 1 : currentIndex;
            hostsStore.Remove((string)reservedServersListBox.SelectedItem);
            // Если есть элементы - возвращаем выделение из элементов списка
            if (hostsStore.Count > 0)
            {
                // This runs only when items remain, because SetSelected on an empty list would go
                // out of range.
                reservedServersListBox.SetSelected(newIndex, true);
            }
        }

        private void serverAddressTextBox_TextChanged(object sender, System.EventArgs e)
        {
            // Если поле пустое, кнопка добавления становится неактивной.
            btnAddServer.Enabled = !string.IsNullOrEmpty(serverAddressTextBox.Text);
        }

        private void hostsListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Any selection change during editing cancels the edit without saving, since the edit
            // box is bound to the index stored in _selectedIndex.
            if (_isInEditMode)
            {
                LeaveTextBox();
                return;
            }

            // Если нет ни одного выделенного элемента, кнопка удаления неактивна
            btnRemoveServer.Enabled = btnEdit.Enabled = reservedServersListBox.SelectedIndex >= 0;
        }

        private void serverAddressTextBox_Click(object sender, System.EventArgs e)
        {
            if (_isInEditMode)
            {
                LeaveTextBox();
                return;
            }

            // Если есть выделенный элемент
            btnRemoveServer.Enabled = btnEdit.Enabled = reservedServersListBox.SelectedItem != null;
        }

        private void saveButton_Click(object sender, System.EventArgs e)
        {
            // Hosts are joined with ';', the same separator that ParseHosts splits on, so the
            // string survives a round trip.
            HostString = string.Join(";", hostsStore);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            var dialogResult = DialogResult.Cancel;
            // The prompt is shown only when the list differs from the starting string. Answering
            // Yes saves the list and returns OK, exactly as the save button does.
            if (IsDataChanged())
            {
                dialogResult = MsgBox.Show(Resources.confirmMessageText, Resources.messageBoxHeaderText,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            }

            if (dialogResult == DialogResult.Yes)
            {
                HostString = string.Join(";", hostsStore);
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }

            Close();
        }

        /// <summary>
        /// Обработка введенного адреса сервера
        /// </summary>
        private void serverAddressTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Добавление по нажатию клавиши Enter
            if (!serverAddressTextBox.Focused || e.KeyChar != '\r')
            {
                return;
            }

            // Убираем звук клавишы
            e.Handled = true;
            // Обработка введенного адреса
            ProcessAddress(serverAddressTextBox);
        }

        /// <summary>
        /// Обработка действия "редактировать" для выделенного элемента
        /// </summary>
        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            _isInEditMode = true;
            btnAccept.Visible = _isInEditMode;
            btnUp.Enabled = btnDown.Enabled =
                btnRemoveServer.Enabled = btnEdit.Enabled = !_isInEditMode;
            btnAccept.Location = btnAddServer.Location;

            // The index is captured before the edit starts; ProcessAddress later writes back to
            // this slot and checks for duplicates against every other slot.
            _selectedIndex = reservedServersListBox.SelectedIndex;
            ShowEditTextBoxAndFocus();
        }

        /// <summary>
        /// Метод, отображающий текстбокс редактирования и получение ему фокуса
        /// </summary>
        private void ShowEditTextBoxAndFocus()
        {
            var itemRect = reservedServersListBox.GetItemRectangle(_selectedIndex);

            tbEdit.Location = new System.Drawing.Point(itemRect.Location.X, itemRect.Location.Y);
            tbEdit.Size = new System.Drawing.Size(itemRect.Width, itemRect.Height);
            tbEdit.Font = reservedServersListBox.Font;
            tbEdit.Text = reservedServersListBox.Items[_selectedIndex].ToString();
            tbEdit.Visible = true;
            tbEdit.Focus();
        }

        private void tbEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!tbEdit.Focused)
            {
                return;
            }

            // 27 is the Esc key. Esc goes through the same validate-and-save path as Enter, so it
            // does not discard the edit.
            if (e.KeyChar == '\r' || e.KeyChar == 27)
            {
                // Убираем звук клавишы
                e.Handled = true;
                ProcessEditActions();
            }
        }

        private void btnAccept_Click(object sender, System.EventArgs e)
        {
            ProcessEditActions();
        }

        /// <summary>
        /// Выход из режима редактирования
        /// </summary>
        private void LeaveTextBox()
        {
            _isInEditMode = false;
            tbEdit.Visible = btnAccept.Visible = _isInEditMode;
            btnUp.Enabled = btnDown.Enabled =
                btnRemoveServer.Enabled = btnEdit.Enabled = !_isInEditMode;
            tbEdit.Text = string.Empty;
        }

        /// <summary>
        /// Метод, производящий действия при нажатии Enter и Esc при режиме редактирования
        /// </summary>
        private void ProcessEditActions()
        {
            // If validation fails, edit mode stays on so the user can correct the text.
            if (!ProcessAddress(tbEdit))
            {
                return;
            }

            LeaveTextBox();
        }

        /// <summary>
        /// Метод, изменяющий размеры элементов UI если текст в них не влезает
        /// </summary>
        private void UpdateWidthSize()
        {
            // The text box is widened and moved only when the label has grown past 169 pixels, so
            // that longer label text does not overlap it.
            if (label1.Size.Width <= 169)
            {
                return;
            }

            serverAddressTextBox.Size = new System.Drawing.Size(183, 21);
            serverAddressTextBox.Location = new System.Drawing.Point(225, 12);
        }

        /// <summary>
        /// Парсит строку значений, добавляя элементы в список
        /// </summary>
        private void ParseHosts()
        {
            if (string.IsNullOrEmpty(HostString))
            {
                return;
            }

            // An input such as "a;;b" yields an empty entry, which is added unvalidated.
            // IsDataChanged splits the same way, so such a string still compares as unchanged.
            var hosts = HostString.Split(';');
            foreach (var host in hosts)
            {
                hostsStore.Add(host);
            }
        }

        /// <summary>
        /// Метод манипулирует расположением элементов в списке при нажатии кнопок перемещения
        /// </summary>
        /// <param name="direction">Направление перемещения объекта (UP -1, Down +1)</param>
        private void MoveItem(int direction)
        {
            // Не выделено ни одного элемента.
            if (reservedServersListBox.SelectedIndex == -1)
            {
                return;
            }

            // Если страемся передвинуть его за границы, просто выходим
            if (direction == -1 && reservedServersListBox.SelectedIndex == 0 // поднять первый
                || direction == 1 && reservedServersListBox.SelectedIndex == hostsStore.Count - 1) // опустить последний
            {
                return;
            }

            // The bounds checks above keep insertIndex inside 0..Count-1. Remove goes by value,
            // but values are unique, so the right item is removed.
            var insertIndex = reservedServersListBox.SelectedIndex + direction;
            var item = (string)reservedServersListBox.SelectedItem;
            hostsStore.Remove(item); // удаляем его из источника
            hostsStore.Insert(insertIndex, item); // Вставляем элемент 
            reservedServersListBox.SelectedIndex = insertIndex; // и выделяем
        }

        /// <summary>
        /// Выполняет валидацию введенного адреса сервера
        /// </summary>
        private bool ValidateServerAddress(string address)
        {
            var hostName = address;
            // The port is checked only when there is exactly one colon. "host:" passes with an
            // empty port, and strings with more colons, such as IPv6 addresses, are checked whole
            // as a host name.
            var hostAndPort = address.Split(':');

            // Если присутствует порт
            if (hostAndPort.Length == 2)
            {
                var port = hostAndPort[1];
                // Очищено всё, кроме хоста?
                if (!string.IsNullOrEmpty(port) && !ushort.TryParse(port, out ushort portResult))
                {
                    ShowMessage(Resources.portFormatError);
                    return false;
                }
                hostName = hostAndPort[0];
            }

            if (Uri.CheckHostName(hostName) == UriHostNameType.Unknown)
            {
                ShowMessage(Resources.addressFormatError);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Обработка введенного текста (добавление нового элемента или обновление выделенного)
        /// </summary>
        /// <param name="textBox">Текстбокс, содержащий введенный текст</param>
        /// <returns>Успешно ли выполнена обработка текста</returns>
        private bool ProcessAddress(TextBox textBox)
        {
            var address = textBox.Text.Trim();

            // Валидация адреса хоста
            if (!ValidateServerAddress(address))
            {
                return false;
            }

            // Проверяем уникальность введенного/измененного адреса
            if (UniqueValidation(address, _isInEditMode ? _selectedIndex : -1))
            {
                ShowMessage(Resources.duplicateAddressError);
                return false;
            }

            // Если это режим редактирования
            if (_isInEditMode)
            {
                // Assigning through the indexer changes the data without the list resizing, so the
                // data source is rebound to refresh the view.
                hostsStore[_selectedIndex] = address;
                // Хак для обновления источника - при прямом обращении индексатор кидает исключение
                // потому что кол-во записей не соответствует кол-ву отображаемых данных
                reservedServersListBox.DataSource = null;
                reservedServersListBox.DataSource = hostsStore;
            }
            else
            {
                hostsStore.Add(address);
                // И выделяем последний элемент
                reservedServersListBox.SelectedIndex = hostsStore.Count - 1;
            }

            return true;
        }

        /// <summary>
        /// Метод, проверяющий, были ли изменены данные в списке
        /// </summary>
        private bool IsDataChanged()
        {
            // Если строка была пустая и все элементы удалены
            int length = (HostString.Length > 0) ? HostString.Split(';').Length : 0;
            // An empty original string counts as zero hosts, whereas Split on "" would give one.
            if (length == 0 && hostsStore.Count == 0)
            {
                return false;
            }

            // Изначально какие-то серваки были добавлены и не удалены
            // или их добавили, а сейчас удалили все
            if (length != hostsStore.Count)
            {
                return true;
            }

            // Если кол-во не изменилось - делаем сравнение содержимого строк сравнением индекса
            var arrChanged = HostString.Split(';')
                .Where((t, i) => t != hostsStore[i]);

            return arrChanged.Any();
        }

        /// <summary>
        /// Проверка на уникальность адреса при добавлении либо редактировании элемента
        /// </summary>
        /// <param name="address">Добавляемый/изменяемый адрес</param>
        /// <param name="index">Индекс изменяемого элемента или -1 в случае добавления нового элемента</param>
        /// <returns>Проходит ли адрес проверку на уникальность</returns>
        private bool UniqueValidation(string address, int index)
        {
            // Если это режим редактирования
            if (index != -1)
            {
                // Проверка с исключением адресом редактируемого элемента
                return hostsStore.Where((host, i) => i != index) // Вытаскиваем все элементы кроме выделенного
                                    .Contains(address);             // Проверяем на наличие в списке
            }

            // Новый адрес
            return hostsStore.Contains(address);
        }

        /// <summary>
        /// Отображаетмодальное сообщение
        /// </summary>
        private void ShowMessage(string message)
        {
            MsgBox.Show(message, Resources.messageBoxHeaderText, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}

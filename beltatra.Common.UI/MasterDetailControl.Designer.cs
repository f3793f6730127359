using System;
using System.Drawing;
using System.Windows.Forms;
using beltatra.Stg;

namespace beltatra.Common.UI
{
  public class MasterDetailControl : UserControl
	{
		#region переменные

    private System.ComponentModel.IContainer components;
		
		private StgControl stgCtrlMaster;		
		private UserControl stgLastActive;
    /// <summary>
    /// Опции приложения в конфигурационном файле (секция)
    /// </summary>
    public string OptionsSection { get; set; } = "Section";
    /// <summary>
    /// Опции приложения в конфигурационном файле (префикс)
    /// </summary>
    public string OptionsPrefix { get; set; } = "Prefix";
    #endregion
    #region конструктор/деструктор
    /// <summary>
    /// конструктор
    /// </summary>
		public MasterDetailControl()
		{
			InitializeComponent();
			CreateControls();
      this.CreateControl();
    }
		/// <summary>
    /// очистка
    /// </summary>
    protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				// останавливаем таймер
				//
				if( timer != null ) 
					timer.Stop();

				components.Dispose();
      }
			base.Dispose( disposing );
    }
    #endregion
    #region Component Designer generated code

    private System.Windows.Forms.Timer timer;

		private void InitializeComponent()
		{
      this.components = new System.ComponentModel.Container();
      this.timer = new System.Windows.Forms.Timer(this.components);
      this.SuspendLayout();
      // 
      // timer
      // 
      this.timer.Interval = 1500;
      this.timer.Tick += new System.EventHandler(this.timer_Tick);
      // 
      // MasterDetailControl
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.AutoScroll = true;
      this.Name = "MasterDetailControl";
      this.Size = new System.Drawing.Size(307, 207);
      this.ResumeLayout(false);

		}
		#endregion

    #region построение конкретных форм
    /// <summary>
    /// конструирование полей формы произвольного размера
    /// </summary>
		private void CreateControls()
		{
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.SuspendLayout();
			// определяем минимальный размер контрола
			//
			MinimumSize = new Size(200, 300);
			//
			// элемент для master
			//
			this.stgCtrlMaster = new StgControl();
			this.stgCtrlMaster.Dock = System.Windows.Forms.DockStyle.Fill;
			this.stgCtrlMaster.Location = new System.Drawing.Point(0, 0);
			this.stgCtrlMaster.Name = "stgCtrlMaster";
			this.stgCtrlMaster.Size = new System.Drawing.Size(200, 150);
			this.stgCtrlMaster.TabIndex = 1;
            this.stgCtrlMaster.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            // определяем минимальный размер контрола
            //
            MinimumSize = new Size(200, 150);
            // 
            // обработчики событий
            //
            this.stgCtrlMaster.SelectedRecordsChanged += new System.EventHandler(this.procMasterChanged);
			this.stgCtrlMaster.Enter += new System.EventHandler(procEnter);
			this.stgCtrlMaster.PrintRecord += new OnPrintHandler(procOnPrint);
			this.stgCtrlMaster.DeleteRecord += new OnDeleteHandler(procOnDelete);
			this.stgCtrlMaster.BeforeDeleteRecord += new OnBeforeDeleteHandler(procOnBeforeDeleteRecord);
			this.stgCtrlMaster.OnDataLoaded += new StgControl.DataLoadedEventHandler(procOnDataLoaded);

			this.Controls.Add(this.stgCtrlMaster);

			this.Controls.SetChildIndex(stgCtrlMaster, 0);
			this.ResumeLayout(true);
		}
        /// <summary>
        /// признак активности
        /// </summary>
        public bool IsActive
        {
            get { return stgCtrlMaster.IsActive; }
            set { stgCtrlMaster.IsActive = value; }
        }
        #endregion
        #region свойства контролов
        #region общие

        /// <summary>
        /// установка/получение источника данных данных
        /// </summary>
        public IStorageForGui MasterStorage
		{
			get	{ return stgCtrlMaster.Storage;	}
			set	{ stgCtrlMaster.Storage=value; }
        }
        /// <summary>
        /// установка/получение значения неизменяемого поля отмеченной записи master
        /// </summary>
        public string MasterKey
        {
            get
            {
                string[] keys = this.stgCtrlMaster.SelectedKeys;
                if (keys == null || keys.Length == 0)
                    return null;
                return keys[0];
            }
            set
            {
                this.stgCtrlMaster.SelectedKeys = new string[1] { value };
            }
        }
		/// <summary>
		/// массив выбранных записей master 
		/// </summary>
		public string[] MasterKeys
		{
			get 
			{ 
        string[] keys = this.stgCtrlMaster.SelectedKeys;
        if (keys == null || keys.Length == 0)
          return null;
        return keys;
      }
      set { stgCtrlMaster.SelectedKeys = value; }
		}
		/// <summary>
		/// признак активности master
		/// </summary>
		public bool MasterActive
		{
			get { return stgLastActive == stgCtrlMaster; }
		}
		/// <summary>
		/// доступность операции удаления
		/// </summary>
		public bool DelEnabled
		{
			get { return stgCtrlMaster.DelEnabled; }
			set { stgCtrlMaster.DelEnabled = value; }
		}
		/// <summary>
		/// включена или отключена функция удаления для master
		/// </summary>
		public bool DelEnabledMaster
		{
			get { return stgCtrlMaster.DelEnabled; }
			set { stgCtrlMaster.DelEnabled = value; }
		}
    /// <summary>
    /// видимость командной кнопки Просмотр
    /// </summary>
    public bool ViewEnabled
    {
      get { return stgCtrlMaster.ViewEnabled; }
      set { stgCtrlMaster.ViewEnabled = value; } 
    }
    /// <summary>
    /// включена или отключена функция сохранения списка
    /// </summary>
    public bool SaveEnabled
    {
      get { return stgCtrlMaster.SaveEnabled; }
      set { stgCtrlMaster.SaveEnabled = value; }
    }
    /// <summary>
    /// Доступность печати документов
    /// </summary>
    public bool PrintEnabled
    {
      get { return stgCtrlMaster.PrintEnabled; }
      set { stgCtrlMaster.PrintEnabled = value; }
    }
    /// <summary>
    /// Видимость панели кнопок
    /// </summary>
    public bool ToolBarVisible
    {
      get { return stgCtrlMaster.ToolBarVisible; }
      set { stgCtrlMaster.ToolBarVisible = value; }
    }
    /// <summary>
    /// контекстное меню
    /// </summary>
    public ContextMenuStrip ContextMenuMaster
    {
      get { return stgCtrlMaster.ContextMenuStrip; }
      set { stgCtrlMaster.ContextMenuStrip = value; }
    }
    #endregion
    #endregion
    #region методы
    /// <summary>
    /// фильтрация записей
    /// </summary>
    /// <param name="filter">атрибуты с весовыми коэффициентами</param>
    public void SetFilter( FilterAttributes filter )
		{
			stgCtrlMaster.SetFilter( filter);
		}
		/// <summary>
		/// обновление системного представления
		/// </summary>
		public void RefreshList()
		{
      IStorageForGui stg = this.stgCtrlMaster?.Storage;
      stg?.BeginUpdate();
      stg?.EndUpdate();
		}
		/// <summary>
		/// отображение записи или документа
		/// </summary>
		public void ShowDoc()
		{
			if( stgLastActive != null )
				stgCtrlMaster.ShowDoc();
		}
		/// <summary>
		/// сохранение отчетной формы в файле
		/// </summary>
		/// <param name="FileName">имя файла для сохранения</param>
		public void SaveDoc(string FileName)
		{
			if( stgLastActive != null)
				stgCtrlMaster.SavePrintingForm(FileName);
		}
		/// <summary>
		/// печать документа или записи
		/// </summary>
		public void PrintDoc()
		{
			if( stgLastActive != null )
				stgCtrlMaster.PrintDoc();
		}
    /// <summary>
    /// Применение опций в контролах 
    /// </summary>
    public void ApplyOptions()
    {
      // грид мастер
      stgCtrlMaster.ApplyOptionsControl(OptionsSection, OptionsPrefix + "Master");
    }
    /// <summary>
    /// Сохранение опций программы в контролах
    /// </summary>
    public void StoreOptions()
    {
      // грид мастер
      stgCtrlMaster.StoreOptionsControl(OptionsSection, OptionsPrefix + "Master");
    }
    #endregion

    #region события
    /// <summary>
    /// события
    /// </summary>
    public event EventHandler SelectedRecordsChanged;
		public event OnPrintHandler PrintRecord;
		public event OnBeforeDeleteHandler BeforeDeleteRecordControl;
		public event EventHandler SelectedControlChanged;
    public event StgControl.DataLoadedEventHandler OnDataLoaded;
    private void procMasterChanged(object sender, EventArgs e)
		{
			Cursor curr = Cursor;
			Cursor = Cursors.WaitCursor;
			timer.Stop();
			procFireEvent(sender, e);
			Cursor = curr;
		}
		// сброс таймера
		private void timer_Tick(object sender, EventArgs e)
		{
			timer.Stop();
		}
		private void procFireEvent(object sender, EventArgs e)
		{
			if( SelectedRecordsChanged != null )
			{
				SelectedRecordsChanged(sender, e);
			}				
		}
		// определение активного контрола
		private void procEnter(object sender, EventArgs e)
		{
			stgLastActive = (UserControl) sender;
			if( SelectedControlChanged != null )
				SelectedControlChanged(sender, e);
		}
    // переадресация события печати
    private void procOnPrint(IStorageForGui stg, string key)
		{
			if( PrintRecord != null )
				PrintRecord(stg, key);
		}
    // выполнение действия для предупреждения удаления записей
    private bool procOnBeforeDeleteRecord(IStorageForGui stg, string key)
		{
			bool outerMethod = true;
			if( BeforeDeleteRecordControl != null )
				outerMethod = BeforeDeleteRecordControl(stg, key);
      return outerMethod;
    }
    // автоматизация удаления записи
    public void procOnDelete(IStorageForGui stg, string key)
    {
      stg.Delete(key);
    }
    public void procOnDataLoaded(object sender)
    {
      OnDataLoaded?.Invoke(sender);
    }
    #endregion
  }
}

namespace beltatra.MELNEMEX
{
    partial class IsolatedCfgPage
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox gbAgentProcessing;
        private beltatra.Common.UI.DirectoryBox dbAgentOut;
        private beltatra.Common.UI.DirectoryBox dbAgentIn;
        private System.Windows.Forms.CheckBox chBoxSplitChkDir;

        /// <summary>
        /// Освобождение занятых ресурсов.
        /// </summary>
        /// <param name="disposing">
        /// Признак необходимости вызова Dispose компонентов для контейнера.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Требуемый метод для поддержки конструктора - не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IsolatedCfgPage));
            this.gbAgentProcessing = new System.Windows.Forms.GroupBox();
            this.chBoxSplitChkDir = new System.Windows.Forms.CheckBox();
            this.dbAgentOut = new beltatra.Common.UI.DirectoryBox();
            this.dbAgentIn = new beltatra.Common.UI.DirectoryBox();
            this.gbAgentProcessing.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbAgentProcessing
            // 
            this.gbAgentProcessing.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbAgentProcessing.Controls.Add(this.chBoxSplitChkDir);
            this.gbAgentProcessing.Controls.Add(this.dbAgentOut);
            this.gbAgentProcessing.Controls.Add(this.dbAgentIn);
            resources.ApplyResources(this.gbAgentProcessing, "gbAgentProcessing");
            this.gbAgentProcessing.Name = "gbAgentProcessing";
            this.gbAgentProcessing.TabStop = false;
            // 
            // chBoxSplitChkDir
            // 
            resources.ApplyResources(this.chBoxSplitChkDir, "chBoxSplitChkDir");
            this.chBoxSplitChkDir.BackColor = System.Drawing.Color.Transparent;
            this.chBoxSplitChkDir.Name = "chBoxSplitChkDir";
            this.chBoxSplitChkDir.UseVisualStyleBackColor = false;
            // 
            // dbAgentOut
            // 
            this.dbAgentOut.AmqpQueue = "";
            this.dbAgentOut.Directory = "";
            resources.ApplyResources(this.dbAgentOut, "dbAgentOut");
            this.dbAgentOut.Image = beltatra.Admin.Properties.Resources.krug_10;
            this.dbAgentOut.ImageIndex = -1;
            this.dbAgentOut.ImageList = null;
            this.dbAgentOut.InterfaceType = beltatra.Cfg.Constants.InterfaceType.Standart;
            this.dbAgentOut.Label = "Выход";
            this.dbAgentOut.MarkChecked = true;
            this.dbAgentOut.MarkEnabled = true;
            this.dbAgentOut.MarkVisible = true;
            this.dbAgentOut.Name = "dbAgentOut";
            this.dbAgentOut.TextBoxOffset = 104;
            this.dbAgentOut.Type = beltatra.Common.UI.DirectoryBox.DirectoryBoxType.Out;
            this.dbAgentOut.MarkChanged += new System.EventHandler<bool>(this.dbAgentOut_MarkChanged);
            this.dbAgentOut.Leave += new System.EventHandler(this.dbAgentOut_Leave);
            // 
            // dbAgentIn
            // 
            this.dbAgentIn.AmqpQueue = "";
            this.dbAgentIn.Directory = "";
            resources.ApplyResources(this.dbAgentIn, "dbAgentIn");
            this.dbAgentIn.Image = beltatra.Admin.Properties.Resources.krug_9;
            this.dbAgentIn.ImageIndex = -1;
            this.dbAgentIn.ImageList = null;
            this.dbAgentIn.InterfaceType = beltatra.Cfg.Constants.InterfaceType.Standart;
            this.dbAgentIn.Label = "Вход";
            this.dbAgentIn.MarkChecked = true;
            this.dbAgentIn.MarkEnabled = true;
            this.dbAgentIn.MarkVisible = true;
            this.dbAgentIn.Name = "dbAgentIn";
            this.dbAgentIn.TextBoxOffset = 104;
            this.dbAgentIn.Type = beltatra.Common.UI.DirectoryBox.DirectoryBoxType.In;
            this.dbAgentIn.Leave += new System.EventHandler(this.dbAgentIn_Leave);
            // 
            // IsolatedCfgPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.gbAgentProcessing);
            resources.ApplyResources(this, "$this");
            this.Name = "IsolatedCfgPage";
            this.gbAgentProcessing.ResumeLayout(false);
            this.gbAgentProcessing.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

using System;
using System.Xml.Xsl;
using System.Windows.Forms;
using AMS.TextBox;
using obveza.Common.Ui;
using obveza.Ufebs;
using beltatra.Gate.UI;
using beltatra.Common;
using beltatra.Common.Tools;
using beltatra.Mon;
namespace beltatra.Oper
{
    partial class ED540Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        protected void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ED540Form));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rBtn1 = new System.Windows.Forms.RadioButton();
            this.rBtn2 = new System.Windows.Forms.RadioButton();
            this.EDTypeNo = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ArmNo = new AMS.TextBox.IntegerTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.Date = new AMS.TextBox.DateTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            // 
            // panelBottom
            // 
            resources.ApplyResources(this.panelBottom, "panelBottom");
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.rBtn1);
            this.groupBox1.Controls.Add(this.rBtn2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rBtn1
            // 
            resources.ApplyResources(this.rBtn1, "rBtn1");
            this.rBtn1.Name = "rBtn1";
            this.rBtn1.CheckedChanged += new System.EventHandler(this.rBtn1_CheckedChanged);
            // 
            // rBtn2
            // 
            resources.ApplyResources(this.rBtn2, "rBtn2");
            this.rBtn2.Name = "rBtn2";
            // 
            // EDTypeNo
            // 
            resources.ApplyResources(this.EDTypeNo, "EDTypeNo");
            this.EDTypeNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EDTypeNo.FormattingEnabled = true;
            this.EDTypeNo.Name = "EDTypeNo";
            this.EDTypeNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EDTypeNo_KeyDown);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // ArmNo
            // 
            this.ArmNo.AllowNegative = false;
            this.ArmNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ArmNo.DigitsInGroup = 0;
            this.ArmNo.Flags = 65536;
            resources.ApplyResources(this.ArmNo, "ArmNo");
            this.ArmNo.MaxDecimalPlaces = 0;
            this.ArmNo.MaxWholeDigits = 2;
            this.ArmNo.Name = "ArmNo";
            this.ArmNo.Prefix = "";
            this.ArmNo.RangeMax = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.ArmNo.RangeMin = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // Date
            // 
            this.Date.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Date.Flags = 65536;
            resources.ApplyResources(this.Date, "Date");
            this.Date.Name = "Date";
            this.Date.RangeMax = new System.DateTime(3000, 12, 31, 0, 0, 0, 0);
            this.Date.RangeMin = new System.DateTime(1990, 1, 1, 0, 0, 0, 0);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // ED540Form
            // 
            this.AcceptButtonVisible = true;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.ArmNo);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.Date);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.EDTypeNo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Name = "ED540Form";
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.EDTypeNo, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.Date, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.ArmNo, 0);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private GroupBox groupBox1;
        private RadioButton rBtn1;
        private RadioButton rBtn2;
        private ComboBox EDTypeNo;
        private Label label3;
        private IntegerTextBox ArmNo;
        private Label label4;
        private DateTextBox Date;
        private Label label2;
        #endregion
    }
}

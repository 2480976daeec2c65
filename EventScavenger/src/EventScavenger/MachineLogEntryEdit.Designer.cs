using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace EventScavenger
{
    partial class MachineLogEntryEdit
    {
        private IContainer components = null;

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
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MachineLogEntryEdit));
            this.label1 = new Label();
            this.txtMachine = new TextBox();
            this.label2 = new Label();
            this.frequencyNumericUpDown = new NumericUpDown();
            this.label3 = new Label();
            this.label4 = new Label();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.label5 = new Label();
            this.txtLastPollTime = new TextBox();
            this.label6 = new Label();
            this.numericUpDownMaxEntries = new NumericUpDown();
            this.cmdLoadLogs = new Button();
            this.cboLog = new ComboBox();
            this.cmdDelete = new Button();
            this.cboCollector = new ComboBox();
            this.lblCollector = new Label();
            this.cboPollingFilter = new ComboBox();
            this.label7 = new Label();
            this.groupBox1 = new GroupBox();
            this.cboDatabase = new ComboBox();
            this.cboServer = new ComboBox();
            this.label8 = new Label();
            this.label9 = new Label();
            this.optImport = new RadioButton();
            this.optEnabled = new RadioButton();
            this.optDisabled = new RadioButton();
            this.cmdClear = new Button();
            ((ISupportInitialize)(this.frequencyNumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownMaxEntries)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 39);
            this.label1.Name = "label1";
            this.label1.Size = new Size(48, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Machine";
            // 
            // txtMachine
            // 
            this.txtMachine.Location = new Point(113, 36);
            this.txtMachine.Name = "txtMachine";
            this.txtMachine.Size = new Size(212, 20);
            this.txtMachine.TabIndex = 3;
            this.txtMachine.KeyUp += new KeyEventHandler(this.txtMachine_KeyUp);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 65);
            this.label2.Name = "label2";
            this.label2.Size = new Size(25, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Log";
            // 
            // frequencyNumericUpDown
            // 
            this.frequencyNumericUpDown.Location = new Point(113, 114);
            this.frequencyNumericUpDown.Maximum = new decimal(new Int32[] {
            60,
            0,
            0,
            0});
            this.frequencyNumericUpDown.Minimum = new decimal(new Int32[] {
            1,
            0,
            0,
            0});
            this.frequencyNumericUpDown.Name = "frequencyNumericUpDown";
            this.frequencyNumericUpDown.Size = new Size(65, 20);
            this.frequencyNumericUpDown.TabIndex = 10;
            this.frequencyNumericUpDown.Value = new decimal(new Int32[] {
            15,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 116);
            this.label3.Name = "label3";
            this.label3.Size = new Size(88, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Polling frequency";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(184, 116);
            this.label4.Name = "label4";
            this.label4.Size = new Size(44, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Minutes";
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cmdOK.FlatStyle = FlatStyle.Popup;
            this.cmdOK.Location = new Point(169, 360);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 19;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.FlatStyle = FlatStyle.Popup;
            this.cmdCancel.Location = new Point(250, 360);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 20;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 91);
            this.label5.Name = "label5";
            this.label5.Size = new Size(68, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Last poll time";
            // 
            // txtLastPollTime
            // 
            this.txtLastPollTime.Location = new Point(113, 88);
            this.txtLastPollTime.Name = "txtLastPollTime";
            this.txtLastPollTime.Size = new Size(212, 20);
            this.txtLastPollTime.TabIndex = 8;
            this.txtLastPollTime.Leave += new EventHandler(this.txtLastPollTime_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 142);
            this.label6.Name = "label6";
            this.label6.Size = new Size(61, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "Max entries";
            // 
            // numericUpDownMaxEntries
            // 
            this.numericUpDownMaxEntries.Increment = new decimal(new Int32[] {
            5,
            0,
            0,
            0});
            this.numericUpDownMaxEntries.Location = new Point(113, 140);
            this.numericUpDownMaxEntries.Maximum = new decimal(new Int32[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDownMaxEntries.Name = "numericUpDownMaxEntries";
            this.numericUpDownMaxEntries.Size = new Size(65, 20);
            this.numericUpDownMaxEntries.TabIndex = 13;
            this.numericUpDownMaxEntries.Value = new decimal(new Int32[] {
            300000,
            0,
            0,
            0});
            // 
            // cmdLoadLogs
            // 
            this.cmdLoadLogs.FlatStyle = FlatStyle.Popup;
            this.cmdLoadLogs.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmdLoadLogs.Location = new Point(75, 61);
            this.cmdLoadLogs.Name = "cmdLoadLogs";
            this.cmdLoadLogs.Size = new Size(33, 23);
            this.cmdLoadLogs.TabIndex = 5;
            this.cmdLoadLogs.Text = ">>";
            this.cmdLoadLogs.UseVisualStyleBackColor = true;
            this.cmdLoadLogs.Click += new EventHandler(this.cmdLoadLogs_Click);
            // 
            // cboLog
            // 
            this.cboLog.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboLog.FlatStyle = FlatStyle.Popup;
            this.cboLog.FormattingEnabled = true;
            this.cboLog.Location = new Point(113, 62);
            this.cboLog.Name = "cboLog";
            this.cboLog.Size = new Size(212, 21);
            this.cboLog.TabIndex = 6;
            // 
            // cmdDelete
            // 
            this.cmdDelete.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cmdDelete.FlatStyle = FlatStyle.Popup;
            this.cmdDelete.Location = new Point(7, 360);
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.Size = new Size(75, 23);
            this.cmdDelete.TabIndex = 17;
            this.cmdDelete.Text = "Delete";
            this.cmdDelete.UseVisualStyleBackColor = true;
            this.cmdDelete.Visible = false;
            this.cmdDelete.Click += new EventHandler(this.cmdDelete_Click);
            // 
            // cboCollector
            // 
            this.cboCollector.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboCollector.FlatStyle = FlatStyle.Popup;
            this.cboCollector.FormattingEnabled = true;
            this.cboCollector.Location = new Point(113, 9);
            this.cboCollector.Name = "cboCollector";
            this.cboCollector.Size = new Size(212, 21);
            this.cboCollector.TabIndex = 1;
            // 
            // lblCollector
            // 
            this.lblCollector.AutoSize = true;
            this.lblCollector.Location = new Point(12, 12);
            this.lblCollector.Name = "lblCollector";
            this.lblCollector.Size = new Size(48, 13);
            this.lblCollector.TabIndex = 0;
            this.lblCollector.Text = "Collector";
            // 
            // cboPollingFilter
            // 
            this.cboPollingFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboPollingFilter.FlatStyle = FlatStyle.Popup;
            this.cboPollingFilter.FormattingEnabled = true;
            this.cboPollingFilter.Location = new Point(113, 327);
            this.cboPollingFilter.Name = "cboPollingFilter";
            this.cboPollingFilter.Size = new Size(194, 21);
            this.cboPollingFilter.TabIndex = 16;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(12, 330);
            this.label7.Name = "label7";
            this.label7.Size = new Size(60, 13);
            this.label7.TabIndex = 15;
            this.label7.Text = "Polling filter";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cboDatabase);
            this.groupBox1.Controls.Add(this.cboServer);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.optImport);
            this.groupBox1.Controls.Add(this.optEnabled);
            this.groupBox1.Controls.Add(this.optDisabled);
            this.groupBox1.Location = new Point(12, 166);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(313, 155);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "State";
            // 
            // cboDatabase
            // 
            this.cboDatabase.Enabled = false;
            this.cboDatabase.FlatStyle = FlatStyle.Popup;
            this.cboDatabase.FormattingEnabled = true;
            this.cboDatabase.Location = new Point(115, 119);
            this.cboDatabase.Name = "cboDatabase";
            this.cboDatabase.Size = new Size(171, 21);
            this.cboDatabase.TabIndex = 6;
            // 
            // cboServer
            // 
            this.cboServer.Enabled = false;
            this.cboServer.FlatStyle = FlatStyle.Popup;
            this.cboServer.FormattingEnabled = true;
            this.cboServer.Location = new Point(115, 93);
            this.cboServer.Name = "cboServer";
            this.cboServer.Size = new Size(171, 21);
            this.cboServer.TabIndex = 4;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(23, 122);
            this.label8.Name = "label8";
            this.label8.Size = new Size(53, 13);
            this.label8.TabIndex = 5;
            this.label8.Text = "Database";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(23, 96);
            this.label9.Name = "label9";
            this.label9.Size = new Size(60, 13);
            this.label9.TabIndex = 3;
            this.label9.Text = "SQL server";
            // 
            // optImport
            // 
            this.optImport.AutoSize = true;
            this.optImport.Location = new Point(11, 70);
            this.optImport.Name = "optImport";
            this.optImport.Size = new Size(126, 17);
            this.optImport.TabIndex = 2;
            this.optImport.Text = "Import from Database";
            this.optImport.UseVisualStyleBackColor = true;
            this.optImport.CheckedChanged += new EventHandler(this.optImport_CheckedChanged);
            // 
            // optEnabled
            // 
            this.optEnabled.AutoSize = true;
            this.optEnabled.Location = new Point(11, 45);
            this.optEnabled.Name = "optEnabled";
            this.optEnabled.Size = new Size(103, 17);
            this.optEnabled.TabIndex = 1;
            this.optEnabled.Text = "Enabled (polling)";
            this.optEnabled.UseVisualStyleBackColor = true;
            // 
            // optDisabled
            // 
            this.optDisabled.AutoSize = true;
            this.optDisabled.Checked = true;
            this.optDisabled.Location = new Point(11, 21);
            this.optDisabled.Name = "optDisabled";
            this.optDisabled.Size = new Size(177, 17);
            this.optDisabled.TabIndex = 0;
            this.optDisabled.TabStop = true;
            this.optDisabled.Text = "Disabled (no polling or importing)";
            this.optDisabled.UseVisualStyleBackColor = true;
            // 
            // cmdClear
            // 
            this.cmdClear.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cmdClear.FlatStyle = FlatStyle.Popup;
            this.cmdClear.Location = new Point(88, 360);
            this.cmdClear.Name = "cmdClear";
            this.cmdClear.Size = new Size(75, 23);
            this.cmdClear.TabIndex = 18;
            this.cmdClear.Text = "Clear";
            this.cmdClear.UseVisualStyleBackColor = true;
            this.cmdClear.Visible = false;
            this.cmdClear.Click += new EventHandler(this.cmdClear_Click);
            // 
            // MachineLogEntryEdit
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(337, 395);
            this.Controls.Add(this.cmdClear);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cboPollingFilter);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cboCollector);
            this.Controls.Add(this.lblCollector);
            this.Controls.Add(this.cmdDelete);
            this.Controls.Add(this.cboLog);
            this.Controls.Add(this.cmdLoadLogs);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.numericUpDownMaxEntries);
            this.Controls.Add(this.txtLastPollTime);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.frequencyNumericUpDown);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtMachine);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MachineLogEntryEdit";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Machine Event Log";
            ((ISupportInitialize)(this.frequencyNumericUpDown)).EndInit();
            ((ISupportInitialize)(this.numericUpDownMaxEntries)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Label label1;
        private TextBox txtMachine;
        private Label label2;
        private NumericUpDown frequencyNumericUpDown;
        private Label label3;
        private Label label4;
        private Button cmdOK;
        private Button cmdCancel;
        private Label label5;
        private TextBox txtLastPollTime;
        private Label label6;
        private NumericUpDown numericUpDownMaxEntries;
        private Button cmdLoadLogs;
        private ComboBox cboLog;
        private Button cmdDelete;
        private ComboBox cboCollector;
        private Label lblCollector;
        private ComboBox cboPollingFilter;
        private Label label7;
        private GroupBox groupBox1;
        private RadioButton optImport;
        private RadioButton optEnabled;
        private RadioButton optDisabled;
        private ComboBox cboDatabase;
        private ComboBox cboServer;
        private Label label8;
        private Label label9;
        private Button cmdClear;
    }
}

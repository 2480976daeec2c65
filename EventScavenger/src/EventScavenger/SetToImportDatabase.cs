/*
 * A modal dialog that lets the user choose the SQL server and database to import into. Names used
 * before come from the supplied data-access object, and other names can be typed. On load, the
 * dropdowns are filled and preset from the selected properties. Any change in either box re-checks
 * whether OK is allowed. OK builds a separate data-access object for the chosen pair, stores the
 * choice and tests the connection before the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;


namespace EventScavenger
{
    public class SetToImportDatabase : Form
    {
        private IContainer components;
        private Button cmdCancel;
        private Button cmdOK;
        private ComboBox cboDatabase;
        private ComboBox cboServer;
        private Label label8;
        private Label label9;

        public SetToImportDatabase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be set before the form loads for the dropdown lists to be filled; left null, both
        /// lists stay empty, but typing still works.
        /// </summary>
        public EventScavengerDAL EventScavengerDAL { get; set; }

        public string SelectedSqlServer { get; set; }

        public string SelectedDatabase { get; set; }

        #region Gui stuff
        private void SetToImportDatabase_Load(object sender, EventArgs e)
        {
            if (EventScavengerDAL != null)
            {
                LoadDBImportNames();
            }
            // Setting Text after the lists are filled raises TextChanged, so OK starts enabled
            // when both preset values are non-empty.
            cboServer.Text = SelectedSqlServer;
            cboDatabase.Text = SelectedDatabase;
        }

        private void LoadDBImportNames()
        {
            try
            {
                List<Tuple<string, string>> existingImports = EventScavengerDAL.GetExistingDBImportNames();

                cboServer.Items.Clear();
                cboDatabase.Items.Clear();
                // Each tuple is a server and database pair, but the two lists are filled
                // independently, skipping empty names and duplicates. For example, the pairs (A,X)
                // and (A,Y) give one server A and the databases X and Y.
                foreach (Tuple<string, string> import in existingImports)
                {
                    if (import.Item1.Length > 0 && !cboServer.Items.Contains(import.Item1))
                        cboServer.Items.Add(import.Item1);
                    if (import.Item2.Length > 0 && !cboDatabase.Items.Contains(import.Item2))
                        cboDatabase.Items.Add(import.Item2);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Import DB names", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cboServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckOKEnabled();
        }

        private void cboDatabase_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckOKEnabled();
        }

        private void CheckOKEnabled()
        {
            cmdOK.Enabled = cboServer.Text.Length > 0 && cboDatabase.Text.Length > 0;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                EventScavengerDAL eventscavengerDAL = new EventScavengerDAL();
                eventscavengerDAL.Server = cboServer.Text;
                eventscavengerDAL.Database = cboDatabase.Text;
                eventscavengerDAL.SetConnection();
                // The properties are assigned before the connection test, so they hold the typed
                // values even when the dialog ends with Cancel after a No answer.
                SelectedSqlServer = cboServer.Text;
                SelectedDatabase = cboDatabase.Text;
                if (eventscavengerDAL.TestConnection())
                    DialogResult = DialogResult.OK;
                else
                {
                    DialogResult dr = MessageBox.Show("Connection could not be verified!\r\nAccept anyway?", "Fail", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    // Yes accepts the unverified connection and No closes the dialog with Cancel.
                    // Cancel returns without closing, so the user can edit the names and try
                    // again.
                    if (dr == DialogResult.Yes)
                        DialogResult = DialogResult.OK;
                    else if (dr == DialogResult.Cancel)
                        return;
                    else
                        DialogResult = DialogResult.Cancel;
                }
                Close();
            }
            catch (Exception ex)
            {
                // An exception from building or testing the connection is shown, and the dialog
                // stays open.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void cboServer_TextChanged(object sender, EventArgs e)
        {
            CheckOKEnabled();
        }

        private void cboDatabase_TextChanged(object sender, EventArgs e)
        {
            CheckOKEnabled();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SetToImportDatabase));
            this.cmdCancel = new Button();
            this.cmdOK = new Button();
            this.cboDatabase = new ComboBox();
            this.cboServer = new ComboBox();
            this.label8 = new Label();
            this.label9 = new Label();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.FlatStyle = FlatStyle.Popup;
            this.cmdCancel.Location = new Point(225, 77);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdOK.Enabled = false;
            this.cmdOK.FlatStyle = FlatStyle.Popup;
            this.cmdOK.Location = new Point(144, 77);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 4;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            // 
            // cboDatabase
            // 
            this.cboDatabase.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cboDatabase.FlatStyle = FlatStyle.Popup;
            this.cboDatabase.FormattingEnabled = true;
            this.cboDatabase.Location = new Point(101, 38);
            this.cboDatabase.Name = "cboDatabase";
            this.cboDatabase.Size = new Size(199, 21);
            this.cboDatabase.TabIndex = 3;
            this.cboDatabase.SelectedIndexChanged += new EventHandler(this.cboDatabase_SelectedIndexChanged);
            this.cboDatabase.TextChanged += new EventHandler(this.cboDatabase_TextChanged);
            // 
            // cboServer
            // 
            this.cboServer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cboServer.FlatStyle = FlatStyle.Popup;
            this.cboServer.FormattingEnabled = true;
            this.cboServer.Location = new Point(101, 12);
            this.cboServer.Name = "cboServer";
            this.cboServer.Size = new Size(199, 21);
            this.cboServer.TabIndex = 1;
            this.cboServer.SelectedIndexChanged += new EventHandler(this.cboServer_SelectedIndexChanged);
            this.cboServer.TextChanged += new EventHandler(this.cboServer_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(9, 41);
            this.label8.Name = "label8";
            this.label8.Size = new Size(53, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Database";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(9, 15);
            this.label9.Name = "label9";
            this.label9.Size = new Size(60, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "SQL server";
            // 
            // SetToImportDatabase
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(312, 112);
            this.Controls.Add(this.cboDatabase);
            this.Controls.Add(this.cboServer);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetToImportDatabase";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Set Import Database";
            this.Load += new EventHandler(this.SetToImportDatabase_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

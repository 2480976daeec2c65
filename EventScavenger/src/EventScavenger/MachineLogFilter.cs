/*
 * Implements a modal dialog where the user checks which machine and log pairs to include, with an
 * extra "All" row at the top. A caller sets SelectedMachineLogs, AllEnabled and AllowNone, then
 * calls Show with a data source, which stores it and opens the dialog. Load restores the saved
 * bounds and defers filling the list, so the "Loading..." placeholder can paint first.
 * LoadListView builds the rows from the data source's cached list or from a fresh query.
 * ItemChecked keeps the "All" row in step with the other rows and enables or disables OK. OK
 * writes the checked entries and the "All" state back for the caller to read.
 */
namespace EventScavenger
{
    using EventReader.Controls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using EventScavenger.Properties;

    /// <summary>
    /// After OK, SelectedMachineLogs and AllEnabled hold the result; after Cancel they keep the
    /// values the caller set.
    /// </summary>
    public class MachineLogFilter : Form
    {
        /// <summary>
        /// When true, LoadListView checks every row. cmdOK_Click sets it from the "All" row.
        /// </summary>
        private bool allEnabled;
        /// <summary>
        /// When true, OK stays enabled even with no row checked.
        /// </summary>
        private bool allowNone;
        private IContainer components;
        private ColumnHeader columnHeader1;
        private Button cmdReload;
        private ListViewEx lvwEventMachineLogs;
        private Button cmdCancel;
        private Panel panel1;
        private Button cmdOK;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private CheckBox chkViewDisabled;
        /// <summary>
        /// This stays null until Show assigns it, and both the load and reload paths dereference
        /// it.
        /// </summary>
        private EventScavengerDAL sqlEventSource;
        /// <summary>
        /// Starts empty. It holds the prior selection used to pre-check rows, and OK replaces it
        /// with a new list.
        /// </summary>
        private List<MachineLogEntry> selectedMachineLogs = new List<MachineLogEntry>();
        /// <summary>
        /// True while the code itself sets check states, so ItemChecked ignores those changes.
        /// </summary>
        private bool selfChecking;
        /// <summary>
        /// The entries currently shown, in row order after the "All" row.
        /// </summary>
        private List<MachineLogEntry> availableMachineLog;

        public MachineLogFilter()
        {
            this.InitializeComponent();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // The list is rebuilt only on OK, so cancelling leaves the caller's previous selection
            // untouched.
            this.selectedMachineLogs = new List<MachineLogEntry>();
            foreach (ListViewItem item in this.lvwEventMachineLogs.Items)
            {
                // Log rows read "machine\log" and so always contain a backslash. Only the "All"
                // row can match this text.
                if (item.Text != "All")
                {
                    if (item.Checked)
                    {
                        this.selectedMachineLogs.Add((MachineLogEntry)item.Tag);
                    }
                }
                else
                {
                    // The "All" row goes into AllEnabled rather than into the list, because its
                    // Tag holds no entry.
                    this.allEnabled = item.Checked;
                }
            }
            base.DialogResult = System.Windows.Forms.DialogResult.OK;
            base.Close();
        }

        /// <summary>
        /// Shows the placeholder, queries the log list with the current ViewDisabledLogs setting,
        /// then lets LoadListView rebuild the rows.
        /// </summary>
        private void cmdReload_Click(object sender, EventArgs e)
        {
            this.ShowLoadingMessage();
            this.LoadMachineLogEntries();
            this.LoadListView();
            // Rows are repopulated with ItemChecked suppressed, so OK would otherwise keep its old
            // state.
            this.cmdOK.Enabled = true;
        }

        /// <summary>
        /// Releases the designer container if one exists, then the form's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the dialog: the list fills the area above a 40-pixel bottom panel. Cancel
        /// closes the dialog through its DialogResult with no handler. KeyPreview lets the form's
        /// KeyDown see keys before the focused control.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MachineLogFilter));
            this.columnHeader1 = new ColumnHeader();
            this.cmdReload = new Button();
            this.lvwEventMachineLogs = new ListViewEx();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.cmdCancel = new Button();
            this.panel1 = new Panel();
            this.chkViewDisabled = new CheckBox();
            this.cmdOK = new Button();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.columnHeader1.Text = "Machine\\Log";
            this.columnHeader1.Width = 180;
            this.cmdReload.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.cmdReload.BackColor = Color.Transparent;
            this.cmdReload.FlatStyle = FlatStyle.Popup;
            this.cmdReload.ForeColor = SystemColors.ControlText;
            this.cmdReload.Location = new Point(196, 6);
            this.cmdReload.Name = "cmdReload";
            this.cmdReload.Size = new Size(75, 23);
            this.cmdReload.TabIndex = 0;
            this.cmdReload.Text = "Reload";
            this.cmdReload.UseVisualStyleBackColor = false;
            this.cmdReload.Click += new EventHandler(this.cmdReload_Click);
            this.lvwEventMachineLogs.CheckBoxes = true;
            this.lvwEventMachineLogs.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3 });
            this.lvwEventMachineLogs.Dock = DockStyle.Fill;
            this.lvwEventMachineLogs.FullRowSelect = true;
            this.lvwEventMachineLogs.Location = new Point(0, 0);
            this.lvwEventMachineLogs.Name = "lvwEventMachineLogs";
            this.lvwEventMachineLogs.Size = new Size(445, 278);
            this.lvwEventMachineLogs.TabIndex = 2;
            this.lvwEventMachineLogs.UseCompatibleStateImageBehavior = false;
            this.lvwEventMachineLogs.View = System.Windows.Forms.View.Details;
            this.lvwEventMachineLogs.ItemChecked += new ItemCheckedEventHandler(this.lvwEventMachineLogs_ItemChecked);
            this.columnHeader2.Text = "Last update";
            this.columnHeader2.Width = 100;
            this.columnHeader3.Text = "Frequency";
            this.columnHeader3.TextAlign = HorizontalAlignment.Center;
            this.columnHeader3.Width = 80;
            this.cmdCancel.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.cmdCancel.BackColor = Color.Transparent;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.FlatStyle = FlatStyle.Popup;
            this.cmdCancel.ForeColor = SystemColors.ControlText;
            this.cmdCancel.Location = new Point(358, 6);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = false;
            this.panel1.Controls.Add(this.chkViewDisabled);
            this.panel1.Controls.Add(this.cmdReload);
            this.panel1.Controls.Add(this.cmdCancel);
            this.panel1.Controls.Add(this.cmdOK);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 278);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(445, 40);
            this.panel1.TabIndex = 3;
            this.chkViewDisabled.AutoSize = true;
            this.chkViewDisabled.BackColor = Color.Transparent;
            this.chkViewDisabled.ForeColor = SystemColors.ControlText;
            this.chkViewDisabled.Location = new Point(12, 10);
            this.chkViewDisabled.Name = "chkViewDisabled";
            this.chkViewDisabled.Size = new Size(91, 17);
            this.chkViewDisabled.TabIndex = 3;
            this.chkViewDisabled.Text = "View disabled";
            this.chkViewDisabled.UseVisualStyleBackColor = false;
            this.chkViewDisabled.CheckedChanged += new EventHandler(this.chkViewDisabled_CheckedChanged);
            this.cmdOK.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.cmdOK.BackColor = Color.Transparent;
            this.cmdOK.FlatStyle = FlatStyle.Popup;
            this.cmdOK.ForeColor = SystemColors.ControlText;
            this.cmdOK.Location = new Point(277, 6);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = false;
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(445, 318);
            base.Controls.Add(this.lvwEventMachineLogs);
            base.Controls.Add(this.panel1);
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Name = "MachineLogFilter";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Machine-Log filter";
            base.Load += new EventHandler(this.MachineLogFilter_Load);
            base.FormClosing += new FormClosingEventHandler(this.MachineLogFilter_FormClosing);
            base.KeyPreview = true;
            base.KeyDown += new KeyEventHandler(this.MachineLogFilter_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Example: the entries are A\System and B\Application, the selection holds only
        /// B\Application, and allEnabled is false. The rows are then "All" unchecked, A\System
        /// unchecked and B\Application checked.
        /// </summary>
        private void LoadListView()
        {
            // A null and an empty cache both fall back to a query; only a non-empty cache is
            // reused.
            if (this.sqlEventSource.AvailableMachineLog == null)
            {
                this.LoadMachineLogEntries();
            }
            else if (this.sqlEventSource.AvailableMachineLog.Count == 0)
            {
                this.LoadMachineLogEntries();
            }
            else
            {
                this.availableMachineLog = this.sqlEventSource.AvailableMachineLog;
            }
            Cursor.Current = Cursors.WaitCursor;
            // Rows are added with their check state already set. The flag keeps ItemChecked from
            // reacting to them.
            this.selfChecking = true;
            try
            {
                ListViewItem item;
                // BeginUpdate is paired with EndUpdate in finally, so painting resumes even after
                // an error.
                this.lvwEventMachineLogs.BeginUpdate();
                this.lvwEventMachineLogs.Items.Clear();
                // The rows are collected first and added in one AddRange. Any failure before that
                // leaves the list empty rather than half filled.
                List<ListViewItem> list = new List<ListViewItem>();
                item = new ListViewItem("All");
                if (this.allEnabled)
                {
                    item.Checked = true;
                }
                list.Add(item);
                foreach (MachineLogEntry entry in this.availableMachineLog)
                {
                    item = new ListViewItem(entry.Machine + @"\" + entry.LogName);
                    if (!entry.Enabled)
                    {
                        item.ForeColor = Color.Gray;
                    }
                    // With "All" enabled, every row is checked whatever the saved selection is.
                    item.Checked = this.MachineLogInList(this.selectedMachineLogs, entry) || this.allEnabled;
                    // These fill the "Last update" and "Frequency" columns in that order.
                    item.SubItems.Add(entry.LastPollTime.ToString("yyyy-MM-dd HH:mm"));
                    item.SubItems.Add(entry.PollFrequency.ToString());
                    // cmdOK_Click reads this entry back from the Tag.
                    item.Tag = entry;
                    list.Add(item);
                }
                this.lvwEventMachineLogs.Items.AddRange(list.ToArray());
            }
            catch (Exception exception)
            {
                // The error is shown rather than rethrown, so the dialog stays open with whatever
                // the list holds.
                MessageBox.Show(exception.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                this.lvwEventMachineLogs.EndUpdate();
            }
            Cursor.Current = Cursors.Default;
            // The flag is cleared only after all rows are in place, and also after a caught error.
            this.selfChecking = false;
        }

        /// <summary>
        /// Linear scan per row, so building the view costs rows times selected entries. String ==
        /// is case-sensitive, so "SERVER1" does not match "server1".
        /// </summary>
        private bool MachineLogInList(List<MachineLogEntry> list, MachineLogEntry searchItem)
        {
            foreach (MachineLogEntry entry in list)
            {
                // Matching is by machine and log name, not by reference, so a selection from an
                // earlier list still applies after a reload.
                if ((entry.Machine == searchItem.Machine) && (entry.LogName == searchItem.LogName))
                {
                    return true;
                }
            }
            return false;
        }

        private void LoadMachineLogEntries()
        {
            // Always queries the data source and ignores its cache, passing the saved
            // ViewDisabledLogs setting.
            this.availableMachineLog = this.sqlEventSource.GetMachineLogList(Settings.Default.ViewDisabledLogs);
        }

        private void lvwEventMachineLogs_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            int checkedCount = 0;
            // Checks set by this handler or by LoadListView re-raise ItemChecked. The flag stops
            // that recursion and also skips the OK-button update.
            if (!this.selfChecking)
            {
                this.selfChecking = true;
                // Toggling "All" copies its state to every other row.
                if (e.Item.Text == "All")
                {
                    foreach (ListViewItem item in this.lvwEventMachineLogs.Items)
                    {
                        if (item.Text != "All")
                        {
                            item.Checked = e.Item.Checked;
                        }
                    }
                }
                else if (!e.Item.Checked)
                {
                    // Row 0 is always "All" because LoadListView adds it first. Unchecking any
                    // single row clears it.
                    this.lvwEventMachineLogs.Items[0].Checked = false;
                }
                else
                {
                    // Example: the rows are All, A and B, with A checked. Checking B finds no
                    // unchecked row, so "All" becomes checked too.
                    bool allChecked = true;
                    foreach (ListViewItem item in this.lvwEventMachineLogs.Items)
                    {
                        if ((item.Text != "All") && !item.Checked)
                        {
                            allChecked = false;
                        }
                    }
                    // "All" stays checked only while every other row is checked.
                    this.lvwEventMachineLogs.Items[0].Checked = allChecked;
                }
                this.selfChecking = false;
                // The count runs after the guard is cleared and sees the final states, including
                // the cascade above.
                foreach (ListViewItem item in this.lvwEventMachineLogs.Items)
                {
                    if (item.Checked)
                    {
                        checkedCount++;
                    }
                }
                // The count includes the "All" row. OK is disabled when nothing is checked, unless
                // AllowNone is set.
                this.cmdOK.Enabled = this.allowNone || (checkedCount > 0);
            }
        }

        /// <summary>
        /// The settings are saved on every close, whether by OK, Cancel or Escape.
        /// </summary>
        private void MachineLogFilter_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Bounds are stored only in the Normal state, so maximized or minimized sizes are
            // never restored.
            if (base.WindowState == FormWindowState.Normal)
            {
                Settings.Default.MachineLogFilterLocation = base.Location;
                Settings.Default.MachineLogFilterSize = base.Size;
            }
            Settings.Default.Save();
        }

        /// <summary>
        /// Because KeyPreview is on, Escape reaches this handler even when the list has focus.
        /// </summary>
        private void MachineLogFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // The modal dialog then returns Cancel and the selection is unchanged.
                base.Close();
            }
        }

        private void MachineLogFilter_Load(object sender, EventArgs e)
        {
            // (0,0) means nothing has been saved yet. A window saved exactly at the screen origin
            // is not restored there.
            if (!Settings.Default.MachineLogFilterLocation.Equals(new Point(0, 0)))
            {
                base.Location = Settings.Default.MachineLogFilterLocation;
            }
            // A zero size likewise means no size has been saved.
            if (!Settings.Default.MachineLogFilterSize.Equals(new Size(0, 0)))
            {
                base.Size = Settings.Default.MachineLogFilterSize;
            }
            // Setting this fires CheckedChanged when the saved value is true, which saves and
            // reloads. sqlEventSource must already be set, which Show ensures.
            this.chkViewDisabled.Checked = Settings.Default.ViewDisabledLogs;
            // The thread only defers the work. BeginInvoke posts the load to the UI thread, where
            // it runs once the form is shown, so the placeholder can paint first. (Invoke ran it on
            // the thread itself under Mono, whose InvokeRequired is false before the form shows.)
            new System.Threading.Thread(delegate ()
            {
                this.BeginInvoke((MethodInvoker)delegate ()
                {
                    ShowLoadingMessage();
                    // The sleep runs on the UI thread, so the form does not respond for 500 ms
                    // before the rows load.
                    System.Threading.Thread.Sleep(500);
                    LoadListView();
                });
            }).Start();
        }

        /// <summary>
        /// The setter keeps the caller's list object. OK assigns a new list rather than changing
        /// that one.
        /// </summary>
        public List<MachineLogEntry> SelectedMachineLogs
        {
            get
            {
                return this.selectedMachineLogs;
            }
            set
            {
                this.selectedMachineLogs = value;
            }
        }

        /// <summary>
        /// Setting this to true before Show makes every row start checked.
        /// </summary>
        public bool AllEnabled
        {
            get
            {
                return this.allEnabled;
            }
            set
            {
                this.allEnabled = value;
            }
        }

        /// <summary>
        /// When false, OK is disabled whenever the user's checks leave nothing checked.
        /// </summary>
        public bool AllowNone
        {
            get
            {
                return this.allowNone;
            }
            set
            {
                this.allowNone = value;
            }
        }

        private void chkViewDisabled_CheckedChanged(object sender, EventArgs e)
        {
            // The setting must be written before reloading, because LoadMachineLogEntries reads
            // it.
            Settings.Default.ViewDisabledLogs = this.chkViewDisabled.Checked;
            Settings.Default.Save();
            // Calls the reload handler directly, so the rows are rebuilt and OK is re-enabled.
            this.cmdReload_Click(sender, e);
        }

        private void ShowLoadingMessage()
        {
            // LoadListView's Items.Clear removes this placeholder row later.
            this.lvwEventMachineLogs.Items.Clear();
            this.lvwEventMachineLogs.Items.Add("Loading...");
            // This pumps messages so the placeholder row paints before the blocking load.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Blocks until the dialog closes. OK comes only from cmdOK_Click, and Cancel comes from
        /// the Cancel button, Escape or the close box.
        /// </summary>
        public DialogResult Show(EventScavengerDAL sqlEventSource)
        {
            // This is assigned before ShowDialog because the Load handler and the reload path use
            // it.
            this.sqlEventSource = sqlEventSource;
            return this.ShowDialog();
        }
    }
}

/*
 * Edits or adds one machine/event log pair and saves it through the data-access object.
 * ShowMachineLogEntry must be called first: it stores the data-access object, reloads the entry by
 * machine and log name, fills the lookup lists, copies the entry into the controls and shows the
 * form modally. The entry and data-access fields set there are shared by every handler. OK checks
 * the inputs, copies them back into the entry and saves it. Delete and Clear act on the entry's
 * MachineLogID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Windows.Forms;

namespace EventScavenger
{
    /// <summary>
    /// Edit or add a machine/event log pair
    /// </summary>
    public partial class MachineLogEntryEdit : Form
    {
        /// <summary>
        /// The entry being edited, loaded in ShowMachineLogEntry; OK writes the control values back
        /// into this same object before saving it.
        /// </summary>
        MachineLogEntry entry;
        EventScavengerDAL eventScavengerDAL;

        public MachineLogEntryEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the Machine and LogName of the passed entry are used, as keys to fetch the stored
        /// entry.
        /// </summary>
        public DialogResult ShowMachineLogEntry(EventScavengerDAL sqlEventSource, MachineLogEntry EmptyEntry)
        {
            eventScavengerDAL = sqlEventSource;

            entry = eventScavengerDAL.GetMachineLogEntry(EmptyEntry.Machine, EmptyEntry.LogName);

            // The lists must be filled before their Text is set below, because a drop-down list
            // can only show text that matches one of its items.
            LoadCollectors();
            LoadPollFilters();
            LoadDBImportNames();

            // If no collector matches this text, nothing is selected and OK refuses to save until
            // one is picked.
            cboCollector.Text = entry.Collector;

            // With no filter ID the list keeps index 0, the "(None)" item added by
            // LoadPollFilters.
            if (entry.PollFilterID > 0)
            {
                cboPollingFilter.Text = entry.PollingFilterName;
            }

            txtMachine.Text = entry.Machine;
            // The log box is a drop-down list, so the current log name has to be an item before it
            // can be shown.
            cboLog.Items.Add(entry.LogName);
            cboLog.Text = entry.LogName;
            // Uses the same format as txtLastPollTime_Leave, so OK can parse it back.
            txtLastPollTime.Text = entry.LastPollTime.ToString("yyyy-MM-dd HH:mm");

            // A non-empty machine marks an existing entry. Its machine and log names are locked
            // (Enter in the machine box loads no logs either), and Delete and Clear become available.
            if (entry.Machine.Length > 0)
            {
                txtMachine.ReadOnly = true;
                cboLog.Enabled = false;
                cmdLoadLogs.Visible = false;
                cmdLoadLogs.Enabled = false;
                cmdDelete.Visible = true;
                cmdClear.Visible = true;
            }

            // Enabled wins over DBImportEnabled when both are set. Checking optImport raises
            // optImport_CheckedChanged, which unlocks the server and database boxes.
            if (entry.Enabled)
            {
                optEnabled.Checked = true;
            }
            else if (entry.DBImportEnabled)
            {
                optImport.Checked = true;
            }
            else
            {
                optDisabled.Checked = true;
            }

            cboServer.Text = entry.DBImportServer;
            cboDatabase.Text = entry.DBImportDatabase;

            // NumericUpDown throws if the value is outside its range: 1 to 60 for frequency, 0 to
            // 10,000,000 for max entries.
            frequencyNumericUpDown.Value = entry.PollFrequency;
            numericUpDownMaxEntries.Value = entry.MaxEntryCount;

            return ShowDialog();
        }
        #region events

        private void cmdLoadLogs_Click(object sender, EventArgs e)
        {
            LoadLogs();
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            // On success the dialog closes with OK. On failure the error is shown and the dialog
            // stays open.
            if (MessageBox.Show("Are you absolutely sure you want to delete this event log and all its data?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    eventScavengerDAL.DeleteMachineLog(entry.MachineLogID);
                    DialogResult = DialogResult.OK;
                    Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void cmdClear_Click(object sender, EventArgs e)
        {
            // Clearing leaves the dialog open, so the entry's settings can still be edited or
            // cancelled afterwards.
            if (MessageBox.Show("Are you sure you want to clear all event log entries in the database for this machine event log?", "Clear", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    eventScavengerDAL.ClearAllEntriesForMachineLog(entry.MachineLogID);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Clear", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Each check below shows a warning, focuses the control that failed and returns, so
            // the dialog stays open until every check passes.
            if (cboCollector.SelectedIndex == -1)
            {
                MessageBox.Show("You must specify a collector!", "Collector", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cboCollector.Focus();
                return;
            }

            if (txtMachine.Text.Length == 0)
            {
                MessageBox.Show("You must specify a machine name!", "Machine", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtMachine.Focus();
                return;
            }
            if (cboLog.Text.Length == 0)
            {
                MessageBox.Show("You must specify a log name!", "Log", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cboLog.Focus();
                return;
            }

            if (optImport.Checked)
            {
                if (cboServer.Text.Length == 0 || cboDatabase.Text.Length == 0)
                {
                    MessageBox.Show("You must specify a server and database name for imports!", "Imports", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    cboServer.Focus();
                    return;
                }
            }

            DateTime parseResult;
            if (!DateTime.TryParse(txtLastPollTime.Text, out parseResult))
            {
                MessageBox.Show("You must specify a valid date/time for last poll time!", "Last poll time", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtLastPollTime.Focus();
                return;
            }

            // This is safe only because the SelectedIndex check above ensured that a Collector
            // item is selected.
            entry.CollectorId = ((Collector)cboCollector.SelectedItem).Id;
            entry.Machine = txtMachine.Text;
            entry.LogName = cboLog.Text;
            entry.LastPollTime = DateTime.Parse(txtLastPollTime.Text);
            entry.Enabled = optEnabled.Checked;
            entry.DBImportEnabled = optImport.Checked;
            entry.PollFrequency = (int)frequencyNumericUpDown.Value;
            entry.MaxEntryCount = (int) numericUpDownMaxEntries.Value;
            // The reset covers a list that failed to load and so has no selection. Picking
            // "(None)" stores -1, the ID of that placeholder.
            entry.PollFilterID = 0;

            if (cboPollingFilter.SelectedItem != null)
            {
                entry.PollFilterID = ((PollFilter)cboPollingFilter.SelectedItem).PollFilterID;
            }

            entry.DBImportServer = cboServer.Text;
            entry.DBImportDatabase = cboDatabase.Text;

            eventScavengerDAL.UpdateMachineLogEntry(entry, false);

            DialogResult = DialogResult.OK;
            Close();
        }

        private void txtLastPollTime_Leave(object sender, EventArgs e)
        {
            // Normalises the text on leaving the box. For example, "1/2/2024 3:05 PM" becomes
            // "2024-01-02 15:05" under a US culture.
            try
            {
                txtLastPollTime.Text = DateTime.Parse(txtLastPollTime.Text).ToString("yyyy-MM-dd HH:mm");
            }
            catch
            {
                // Text that cannot be parsed is replaced with the current time, not left for OK to
                // reject.
                txtLastPollTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            }
        }

        private void txtMachine_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter loads logs only for a new entry, because LoadLogs checks cmdLoadLogs.Enabled,
            // which is turned off for existing entries.
            if (e.KeyCode == Keys.Enter)
            {
                LoadLogs();
            }
        }
        #endregion
        #region helper methods
        private void LoadCollectors()
        {
            try
            {
                List<Collector> results = eventScavengerDAL.GetCollectorList();

                foreach (Collector collector in results)
                {
                    cboCollector.Items.Add(collector);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void LoadLogs()
        {
            if (cmdLoadLogs.Enabled)
            {
                // The list is cleared first, so the previous machine's logs disappear even if the
                // lookup below fails.
                cboLog.Items.Clear();
                try
                {
                    // An unknown host makes GetHostAddresses throw, so the catch shows the error
                    // and leaves the list empty.
                    if (txtMachine.Text.Length > 0 && System.Net.Dns.GetHostAddresses(txtMachine.Text).Length > 0)
                    {
                        EventLog[] logs = System.Diagnostics.EventLog.GetEventLogs(txtMachine.Text);
                        foreach (EventLog log in logs)
                        {
                            cboLog.Items.Add(log.Log);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void LoadPollFilters()
        {
            try
            {
                List<PollFilter> results = eventScavengerDAL.GetPollingFilterList();


                //add the blank
                cboPollingFilter.Items.Add(new PollFilter() { PollFilterID = -1, Name = "(None)" });
                foreach (PollFilter pollFilter in results)
                {
                    cboPollingFilter.Items.Add(pollFilter);
                }


                // Index 0 is the "(None)" placeholder, the default when the entry has no filter.
                cboPollingFilter.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void LoadDBImportNames()
        {
            try
            {
                List<Tuple<string, string>> results = eventScavengerDAL.GetExistingDBImportNames();

                //clear to start
                cboServer.Items.Clear();
                cboDatabase.Items.Clear();
                // Server and database names go into separate, de-duplicated lists, and empty names
                // are skipped. For example, rows (S1,A), (S1,B) and ("",A) give servers [S1] and
                // databases [A,B]. The pairing between server and database is not kept.
                foreach (Tuple<string, string> row in results)
                {
                    if (row.Item1.Length > 0 && !cboServer.Items.Contains(row.Item1))
                    {
                        cboServer.Items.Add(row.Item1);
                    }
                    if (row.Item2.Length > 0 && !cboDatabase.Items.Contains(row.Item2))
                    {
                        cboDatabase.Items.Add(row.Item2);
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Import DB names", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        /// <summary>
        /// This fires on both check and uncheck, so choosing another state disables the two boxes
        /// again.
        /// </summary>
        private void optImport_CheckedChanged(object sender, EventArgs e)
        {
            cboServer.Enabled = optImport.Checked;
            cboDatabase.Enabled = optImport.Checked;
        }

    }
}

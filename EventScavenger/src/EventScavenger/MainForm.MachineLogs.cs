/*
 * Opens machine log dialogs on the form's shared sqlEventSource and rebuilds the event list only
 * when the dialog work ends with OK. Adding starts from a blank entry, while editing passes the
 * machine and log names of the first selected row. Setting logs to import runs two dialogs in
 * turn: one picks the logs, and the other picks the database those logs are saved to import from.
 */
using System;
using System.Windows.Forms;

namespace EventScavenger
{
    /// <summary>
    /// The menu that opens the machine log dialogs.
    /// </summary>
    public partial class MainForm
    {
        private void addMachineLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (MachineLogEntryEdit machineLogEntryEdit = new MachineLogEntryEdit())
            {
                // A blank MachineLogEntry opens the dialog for a new log.
                if (machineLogEntryEdit.ShowMachineLogEntry(this.sqlEventSource, new MachineLogEntry()) == DialogResult.OK)
                    this.RefreshList();
            }
        }

        private void editMachineLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without a selection nothing opens, and with several rows selected only the first one
            // is used.
            if (this.lvwEvents.SelectedItems.Count > 0)
            {
                EventEntry eventEntry = (EventEntry)this.lvwEvents.SelectedItems[0].Tag;
                using (MachineLogEntryEdit machineLogEntryEdit = new MachineLogEntryEdit())
                {
                    // The dialog loads the stored entry by these names.
                    MachineLogEntry machineLog = new MachineLogEntry { Machine = eventEntry.MachineName, LogName = eventEntry.LogName };
                    if (machineLogEntryEdit.ShowMachineLogEntry(this.sqlEventSource, machineLog) == DialogResult.OK)
                        this.RefreshList();
                }
            }
        }

        /// <summary>
        /// The logs picked are saved to import from the database picked, and no longer polled.
        /// </summary>
        private void setImportDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (MachineLogFilter logFilter = new MachineLogFilter())
            {
                // A cancelled pick or an empty selection ends here, before the database dialog
                // opens, and the list is left as it is.
                if (logFilter.Show(this.sqlEventSource) != DialogResult.OK || logFilter.SelectedMachineLogs.Count == 0)
                    return;
                using (SetToImportDatabase setToImportDatabase = new SetToImportDatabase())
                {
                    setToImportDatabase.EventScavengerDAL = this.sqlEventSource;
                    // Cancelling the database choice returns before any log is changed.
                    if (setToImportDatabase.ShowDialog() != DialogResult.OK)
                        return;
                    foreach (MachineLogEntry machineLog in logFilter.SelectedMachineLogs)
                    {
                        machineLog.Enabled = false;
                        machineLog.DBImportEnabled = true;
                        machineLog.DBImportServer = setToImportDatabase.SelectedSqlServer;
                        machineLog.DBImportDatabase = setToImportDatabase.SelectedDatabase;
                        // The collector keeps the last poll time; the list's copy may be older.
                        this.sqlEventSource.UpdateMachineLogEntry(machineLog, true);
                    }
                }
            }
            // Reached only when both dialogs ended with OK and each picked log has been updated.
            this.RefreshList();
        }
    }
}

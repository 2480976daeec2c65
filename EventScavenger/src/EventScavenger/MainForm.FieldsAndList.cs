/*
 * Shows the event list read through the shared sqlEventSource and keeps it in step with the filter
 * controls. The constructor lays out the defaults while initializing is set, so handlers that
 * check it do not query during setup. Filter changes, Enter in the text search and the dialogs all
 * end in RefreshList, which checks the filters, refetches every entry, rebuilds the items and
 * groups, then reapplies highlights and the summary. On closing, the DAL's current filters, the
 * type filter and the search text are written to a view named "Previous Session", and the user
 * settings are saved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EventReader.Controls;
using EventScavenger.Properties;

namespace EventScavenger
{
    public partial class MainForm : Form
    {
        private const int MAXPREVIEWDISPLAYCOUNT = 20;
        /// <summary>
        /// Built in the constructor from the saved server and database; its filter properties are
        /// read back on closing to save the session's view.
        /// </summary>
        private EventScavengerDAL sqlEventSource;
        /// <summary>
        /// Each RefreshList replaces this with the rows the DAL returns, and every list view item's
        /// Tag holds one of these entries.
        /// </summary>
        private List<EventEntry> list = new List<EventEntry>();
        /// <summary>
        /// While true, CheckStayUpToDate keeps the end date chooser disabled even when stay up to
        /// date is off.
        /// </summary>
        private bool autoUpdate;
        private bool initializing;
        private List<int> highLightIds = new List<int>();
        private List<string> highLightSources = new List<string>();
        private List<MachineLogEntry> highLightMachineLogs = new List<MachineLogEntry>();
        private Color highLightColor = Color.Yellow;
        private int filterExpandedSize;
        private int filterCollapsedSize;
        private double minPieRestPerc = 2.0;
        /// <summary>
        /// The file that FormClosing writes the previous session's view to.
        /// </summary>
        private string initialViewOnStartUp;
        /// <summary>
        /// Kept between Find dialogs so the box opens with the last text searched; it starts empty.
        /// </summary>
        private string findText = "";

        public MainForm()
        {
            // Handlers that check initializing ignore the changes made while the form is set up;
            // RefreshEventTimer does the first listing once the window runs.
            initializing = true;
            InitializeComponent();
            // The panel's heights as laid out (and scaled to the font): collapsed, only its top row shows.
            filterExpandedSize = panFilters.Height;
            filterCollapsedSize = panFilterDetails.Top;
            // These selections fire their changed handlers while initializing is still true, so no
            // refresh runs for them.
            cboTypeFilter.SelectedIndex = 0;
            cboMaxEntriesFilter.SelectedIndex = 2;
            rateToolStripComboBox.SelectedIndex = 1;
            // The earliest date a DateTimePicker accepts, so the range starts open at its lower
            // end.
            fromDateTimeChooser.SelectedDateTime = DateTimePicker.MinimumDateTime;
            listTextBoxMLE.ListTextBoxFormatter = FormatMLE;
            listTextBoxSource.ListTextBoxFormatter = FormatSource;
            listTextBoxEventID.ListTextBoxFormatter = FormatEventID;
            sqlEventSource = new EventScavengerDAL { Server = Settings.Default.SqlServer, Database = Settings.Default.Database };
            sqlEventSource.SetConnection();
            LoadViews();
            // Selecting the first view here does not apply it, because
            // cboViews_SelectedIndexChanged skips while initializing.
            cboViews.SelectedIndex = 0;
            // The profiles list offers the same views; "No filter" carries an empty profile path.
            foreach (object view in cboViews.Items)
                lvwProfiles.Items.Add(new ListViewItem(view.ToString()) { Tag = view is EventLogView ? view : "" });
            // The stored integer is cast straight to ItemsGroupBy to check the matching group by
            // menu item.
            SetGroupByToolStripChecks((ItemsGroupBy)Settings.Default.ItemsGroupBy);
            initializing = false;
        }

        private bool TestConnection()
        {
            return sqlEventSource.TestConnection();
        }

        /// <summary>
        /// With stay up to date on, every call moves the end of the range to now; the end date can
        /// be edited only when neither that nor autoUpdate is on.
        /// </summary>
        private void CheckStayUpToDate()
        {
            if (chkStayUpToDate.Checked)
                toDateTimeChooser.SelectedDateTime = DateTime.Now;
            toDateTimeChooser.Enabled = !chkStayUpToDate.Checked && !autoUpdate;
        }

        /// <summary>
        /// If ApplyFilters returns false, the method returns before the wait cursor is set, and the
        /// old list and items stay shown.
        /// </summary>
        private void RefreshList()
        {
            CheckStayUpToDate();
            if (!ApplyFilters())
                return;
            Cursor.Current = Cursors.WaitCursor;
            list = sqlEventSource.GetEventEntries();
            // Redrawing stays off until EndUpdate, and clearing the groups as well as the items
            // drops the groups of the previous grouping.
            lvwEvents.BeginUpdate();
            lvwEvents.Items.Clear();
            lvwEvents.Groups.Clear();
            // Groups show unless the group by none item is checked.
            lvwEvents.ShowGroups = !groupByNoneToolStripMenuItem.Checked;
            lvwEvents.GroupDescription = GetListViewGroupDescription();
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (EventEntry entry in list)
            {
                // The summary is the message's first line.
                ListViewItem lvi = new ListViewItem(new string[] { entry.MachineName, entry.LogName, entry.EventTypeName,
                    entry.TimeGenerated.ToString("yyyy-MM-dd"), entry.TimeGenerated.ToString("HH:mm:ss"), entry.SourceName,
                    entry.EventID.ToString(), entry.Message.Split('\r', '\n')[0] });
                lvi.Tag = entry;
                lvi.Group = GetListViewGroupBySelectedGroup(lvi);
                items.Add(lvi);
            }
            lvwEvents.BulkLoadListViewItems(items);
            // The footers that hold the counts are native only, so the headers show them too.
            foreach (ListViewGroup group in lvwEvents.Groups)
                group.Header = string.Format("{0} ({1})", group.Header, group.Items.Count);
            lvwEvents.EndUpdate();
            if (lvwEvents.ShowGroups)
                DelayExecute.Execute(this, 200, new DelayExecuteDelegate(SetListViewGroupStateDefault));
            ApplyHighLights();
            lblDetailSummary.Text = string.Format("{0} entry(s) listed", list.Count);
            ShowCurrentFilterSummary();
            Cursor.Current = Cursors.Default;
        }

        private void filterControl_Changed(object sender, EventArgs e)
        {
            if (!initializing)
                RefreshList();
        }

        /// <summary>
        /// The text search is applied only when Enter is pressed.
        /// </summary>
        private void txtTextSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                RefreshList();
        }

        private void lvwEvents_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selection made of many changes shows its details once, after the last change.
            timerSelectItem.Enabled = false;
            timerSelectItem.Enabled = true;
        }

        private void cboViews_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!initializing)
                ApplyEventLogView(cboViews.SelectedItem as EventLogView ?? new EventLogView());
        }

        private void exportAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportEntries(true);
        }

        private void exportSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportEntries(false);
        }

        private void findToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The prompt is built in code, and the using block disposes it and its controls once
            // it closes.
            using (Form prompt = new Form())
            {
                TextBox txtFind = new TextBox { Location = new Point(8, 8), Width = 284, Text = findText };
                Button cmdFind = new Button { Location = new Point(136, 36), Text = "Find", DialogResult = DialogResult.OK };
                Button cmdCancel = new Button { Location = new Point(217, 36), Text = "Cancel", DialogResult = DialogResult.Cancel };
                prompt.Controls.AddRange(new Control[] { txtFind, cmdFind, cmdCancel });
                // Enter presses Find and Escape presses Cancel.
                prompt.AcceptButton = cmdFind;
                prompt.CancelButton = cmdCancel;
                prompt.ClientSize = new Size(300, 67);
                prompt.FormBorderStyle = FormBorderStyle.FixedDialog;
                prompt.StartPosition = FormStartPosition.CenterParent;
                prompt.Text = "Find";
                if (prompt.ShowDialog(this) == DialogResult.OK)
                {
                    // The text is kept only on OK, so a cancelled prompt leaves the last search
                    // text in place.
                    findText = txtFind.Text;
                    SearchForMessageText(findText);
                }
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            new EventLogView
            {
                Name = "Previous Session",
                MachineLogs = sqlEventSource.MachineLogFilters,
                ShowAllLogs = sqlEventSource.ShowAllMachineLogs,
                EventIds = sqlEventSource.EventIdsVisible,
                ShowAllEventIDs = sqlEventSource.ViewAllEventIDs,
                Sources = sqlEventSource.SourceFilters,
                ShowAllSources = sqlEventSource.ShowAllSources,
                EventLogEntryType = cboTypeFilter.SelectedIndex,
                FilterText = txtTextSearch.Text
            }.SaveViewToFile(initialViewOnStartUp);
            // The settings are saved after the view file is written.
            Settings.Default.Save();
        }
    }
}

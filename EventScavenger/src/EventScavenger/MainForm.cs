/*
 * Drives the main event viewer form. Filter controls, saved views and profiles all write their
 * values into the shared sqlEventSource object, and RefreshList then reloads the lvwEvents list
 * from it. Once loaded, rows are highlighted, grouped by a column's text, previewed as rich text,
 * searched and exported to CSV. The per-list filters are built in a fixed order: a PrepareInput
 * handler empties the list, Format* calls add each matching entry, and ParseOutput sets the "all"
 * flag and refreshes. Three timers are involved: eventTimer repeats while auto-update is on, while
 * RefreshEventTimer and timerSelectItem each switch themselves off on their first tick. The
 * initializing flag is held true while a view or profile is being pushed into the controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using ZalsaVel.RTF;
using System.IO;
using EventReader;
using EventReader.Controls;


namespace EventScavenger
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Copies the filter panel into sqlEventSource before a query. It returns false only when
        /// the user declines the "All" confirmation, and in that case none of the other filter
        /// values are copied. Any entry other than "All" must be numeric text, because int.Parse
        /// throws on anything else.
        /// </summary>
        private bool ApplyFilters()
        {
            if (cboMaxEntriesFilter.Text != "All")
                sqlEventSource.MaxCount = int.Parse(cboMaxEntriesFilter.Text);
            else
            {
                if (MessageBox.Show("Are you sure you want to select [top] all entries?",
                   "All", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                   DialogResult.No)
                    return false;
                // An unlimited query also switches auto-update off and stops eventTimer, so the
                // timer does not rerun it on every tick.
                toolStripButtonAutoUpdate.Image = global::EventScavenger.Properties.Resources.Stop2;
                autoUpdate = false;
                eventTimer.Enabled = false;
                // MaxCount is set to 0 only for the "All" choice; every other choice gives the
                // parsed positive limit.
                sqlEventSource.MaxCount = 0;
            }
            sqlEventSource.UntilDate = toDateTimeChooser.SelectedDateTime;
            sqlEventSource.FromDate = fromDateTimeChooser.SelectedDateTime;
            // The combo's item order must match the EventLogEntryTypes values, because the
            // selected position is cast straight to the enum.
            sqlEventSource.EventLogEntryType = (EventLogEntryTypes)cboTypeFilter.SelectedIndex;
            sqlEventSource.MessageFilter = txtTextSearch.Text;
            sqlEventSource.ViewDisabledMachineLogs = EventScavenger.Properties.Settings.Default.ViewDisabledLogs;
            return true;
        }

        /// <summary>
        /// Colors every row by priority: a highlighted event ID (column 6) wins, then a highlighted
        /// source (column 5), then a highlighted machine and log pair (columns 0 and 1). Column 6
        /// must hold integer text or int.Parse throws.
        /// </summary>
        private void ApplyHighLights()
        {
            foreach (ListViewItem lvi in lvwEvents.Items)
            {
                if (this.highLightIds.Contains(int.Parse(lvi.SubItems[6].Text)))
                    lvi.BackColor = this.highLightColor;
                else if (this.highLightSources.Contains(lvi.SubItems[5].Text))
                    lvi.BackColor = this.highLightColor;
                else
                {
                    // The row is reset to the normal color first, so a row that no longer matches
                    // loses its old highlight; the machine-log loop below may then color it again.
                    lvi.BackColor = SystemColors.Window;
                    foreach(var mle in this.highLightMachineLogs)
                        if (lvi.Text == mle.Machine && lvi.SubItems[1].Text == mle.LogName)
                        {
                            lvi.BackColor = this.highLightColor;
                        }
                }
            }
        }
        #region Event Timer

        /// <summary>
        /// Fires once per enable, because it disables itself before doing anything. When the
        /// connection test fails it only shows LastError and leaves the auto-update state alone.
        /// </summary>
        private void RefreshEventTimer_Tick(object sender, EventArgs e)
        {
            RefreshEventTimer.Enabled = false;
            if (TestConnection())
            {
                this.RefreshList();
            }
            else
            {
                MessageBox.Show(this.sqlEventSource.LastError,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// While auto-update is on, the "until" date is moved to now, so each refresh reaches up to
        /// the current time.
        /// </summary>
        private void eventTimer_Tick(object sender, EventArgs e)
        {
            if (autoUpdate)
                toDateTimeChooser.SelectedDateTime = DateTime.Now;
            if (TestConnection())
            {
                this.RefreshList();
            }
            else
            {
                // Auto-update and the timer are stopped before the modal message box appears. The
                // box still pumps messages, so a running timer would keep ticking and stack more
                // error boxes while it is open.
                autoUpdate = false;
                toolStripButtonAutoUpdate.Image = global::EventScavenger.Properties.Resources.Stop2;
                eventTimer.Enabled = false;
                MessageBox.Show(this.sqlEventSource.LastError,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion /Event Timer

        private void cmdApplyQuickFilter_Click(object sender, EventArgs e)
        {
            RefreshList();
            lvwEvents.Focus();
        }

        /// <summary>
        /// Toggles auto-update and swaps the button image. The combo holds seconds, so "30" gives
        /// 30000 ms. The date choosers are disabled while updating because eventTimer_Tick
        /// overwrites the "until" date on each tick.
        /// </summary>
        private void toolStripButtonAutoUpdate_Click(object sender, EventArgs e)
        {
            autoUpdate = !autoUpdate;
            if (autoUpdate)
            {
                toolStripButtonAutoUpdate.Image = global::EventScavenger.Properties.Resources.PLAY;
            }
            else
            {
                toolStripButtonAutoUpdate.Image = global::EventScavenger.Properties.Resources.Stop2;
            }
            eventTimer.Interval = int.Parse(rateToolStripComboBox.Text) * 1000;
            eventTimer.Enabled = autoUpdate;
            fromDateTimeChooser.Enabled = !autoUpdate;
            toDateTimeChooser.Enabled = !autoUpdate;

        }

        /// <summary>
        /// Sets the interval the same way; it takes effect at once even while the timer is running.
        /// </summary>
        private void rateToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            eventTimer.Interval = int.Parse(rateToolStripComboBox.Text) * 1000;
        }

        /// <summary>
        /// Scans the list from the top and compares each row's Tag with the given entry using
        /// Equals. The first match becomes the only selected row and is scrolled into view. If
        /// nothing matches, the current selection stays as it is.
        /// </summary>
        public void eventLogDetailView_NavigateToItem(EventEntry displayItem)
        {
            for (int index = 0; index < lvwEvents.Items.Count; index++)
            {
                if (displayItem.Equals(lvwEvents.Items[index].Tag))
                {
                    if (lvwEvents.SelectedItems != null)
                    {
                        lvwEvents.SelectedItems.Clear();
                    }
                    lvwEvents.Items[index].Selected = true;
                    lvwEvents.Items[index].EnsureVisible();
                    return;
                }
            }
        }

        /// <summary>
        /// Builds an RTF block for at most maxSelection selected rows, then appends a footer line.
        /// The footer reports truncation when more rows are selected than shown, "No entries
        /// selected" for zero, or otherwise the selected count. The wait cursor is used only when
        /// the selection exceeds MAXPREVIEWDISPLAYCOUNT.
        /// </summary>
        private void DisplaySelectedItemDetails(int maxSelection)
        {
            // The summary label text is saved here and written back at the end, so it reads the
            // same after the preview is rebuilt.
            string summaryText = this.lblDetailSummary.Text;
            RTFBuilder rb = new RTFBuilder();
            if (this.lvwEvents.SelectedItems.Count > MAXPREVIEWDISPLAYCOUNT)
                Cursor.Current = Cursors.WaitCursor;
            // Take caps the rows rendered, so the "show all" menu passes int.MaxValue to render
            // every selected row.
            foreach (ListViewItem item in this.lvwEvents.SelectedItems.Cast<ListViewItem>().Take(maxSelection))
            {
                EventEntry eventEntry = (EventEntry)item.Tag;
                rb.FontStyle(FontStyle.Bold).Append("Date time: ").AppendLine(eventEntry.TimeGenerated.ToShortDateString()
                    + " " + eventEntry.TimeGenerated.ToShortTimeString());
                rb.FontStyle(FontStyle.Bold).Append("Type: ").AppendLine(eventEntry.EventTypeName);
                rb.FontStyle(FontStyle.Bold).Append("Machine\\Log: ").AppendLine(eventEntry.MachineName + "\\" + eventEntry.LogName);
                rb.FontStyle(FontStyle.Bold).Append("Source: ").AppendLine(eventEntry.SourceName);
                rb.FontStyle(FontStyle.Bold).Append("Event ID: ").AppendLine(eventEntry.EventID.ToString());
                rb.FontStyle(FontStyle.Bold).Append("Repeats: ").AppendLine(eventEntry.Repeat.ToString());
                rb.FontStyle(FontStyle.Bold).Append("User: ").AppendLine(eventEntry.UserName);
                rb.FontStyle(FontStyle.Bold).Append("Message:");
                rb.AppendPara().LineIndent(500).AppendLine(eventEntry.Message);
                // A run of 250 underlined spaces draws the separator line between entries.
                rb.FontStyle(FontStyle.Underline).AppendLine(new string(' ', 250));
                rb.AppendLine();
            }
            if (this.lvwEvents.SelectedItems.Count > maxSelection)
                rb.FontStyle(FontStyle.Bold).AppendLine(
                    string.Format("Only first {0} entries shown... Use 'Show details for all selected items' to display all", maxSelection));
            else
            {
                if (this.lvwEvents.SelectedItems.Count == 0)
                    rb.FontStyle(FontStyle.Bold).AppendLine("No entries selected");
                else
                    rb.FontStyle(FontStyle.Bold).AppendLine(string.Format("{0} entry(s)", this.lvwEvents.SelectedItems.Count));
            }

            this.rtxtEntryDetail.Rtf = rb.ToString();
            
            // Collapsing the selection to the start and scrolling to the caret makes the box open
            // at the top, not where the old text was scrolled.
            this.rtxtEntryDetail.SelectionStart = 0;
            this.rtxtEntryDetail.SelectionLength = 0;
            this.rtxtEntryDetail.ScrollToCaret();
            Cursor.Current = Cursors.Default;
            this.lblDetailSummary.Text = summaryText;

        }


        /// <summary>
        /// One-shot: it stops itself and then renders the capped preview of the current selection.
        /// </summary>
        private void timerSelectItem_Tick(object sender, EventArgs e)
        {
            timerSelectItem.Enabled = false;
            DisplaySelectedItemDetails(MAXPREVIEWDISPLAYCOUNT);
        }

        /// <summary>
        /// Only a height exactly equal to filterExpandedSize counts as expanded; any other height,
        /// including one set elsewhere, makes this click expand the panel. Unlike
        /// cmdFilterPanelSizeToggle_Click, it also swaps the arrow image.
        /// </summary>
        private void cmdFilterPanelSizeToggle2_Click(object sender, EventArgs e)
        {
            if (panFilters.Height == this.filterExpandedSize)
            {
                panFilters.Height = this.filterCollapsedSize;
                panFilterDetails.Visible = false;
                viewHideFiltersToolStripMenuItem.Checked = false;
                // When collapsing, focus goes back to the list, and the first selected row is kept
                // visible and focused so the keyboard position survives.
                lvwEvents.Focus();
                if (lvwEvents.SelectedItems.Count > 0)
                {
                    lvwEvents.SelectedItems[0].EnsureVisible();
                    lvwEvents.FocusedItem = lvwEvents.SelectedItems[0];
                }
                cmdFilterPanelSizeToggle2.Image = global::EventScavenger.Properties.Resources.DownBtn;
            }
            else
            {
                panFilters.Height = this.filterExpandedSize;
                panFilterDetails.Visible = true;
                viewHideFiltersToolStripMenuItem.Checked = true;
                if (lvwEvents.SelectedItems.Count > 0)
                {
                    lvwEvents.SelectedItems[0].EnsureVisible();
                    lvwEvents.FocusedItem = lvwEvents.SelectedItems[0];
                }
                // When expanding, focus moves to the type filter so filters can be typed straight
                // away.
                cboTypeFilter.Focus();
                cmdFilterPanelSizeToggle2.Image = global::EventScavenger.Properties.Resources.UpBtn;
            }

        }

        /// <summary>
        /// Does the same toggle as cmdFilterPanelSizeToggle2_Click but leaves the button image
        /// unchanged.
        /// </summary>
        private void cmdFilterPanelSizeToggle_Click(object sender, EventArgs e)
        {
            if (panFilters.Height == this.filterExpandedSize)
            {
                panFilters.Height = this.filterCollapsedSize;
                panFilterDetails.Visible = false;
                viewHideFiltersToolStripMenuItem.Checked = false;
                lvwEvents.Focus();
                if (lvwEvents.SelectedItems.Count > 0)
                {
                    lvwEvents.SelectedItems[0].EnsureVisible();
                    lvwEvents.FocusedItem = lvwEvents.SelectedItems[0];
                }
            }
            else
            {
                panFilters.Height = this.filterExpandedSize;
                panFilterDetails.Visible = true;
                viewHideFiltersToolStripMenuItem.Checked = true;
                if (lvwEvents.SelectedItems.Count > 0)
                {
                    lvwEvents.SelectedItems[0].EnsureVisible();
                    lvwEvents.FocusedItem = lvwEvents.SelectedItems[0];
                }
                cboTypeFilter.Focus();
            }

        }

        #region Views

        /// <summary>
        /// Rebuilds the views combo in this order: "No filter", then the last session's view from
        /// the Documents folder renamed "Previous Session", then each predefined path that exists.
        /// A predefined file that fails to load is skipped quietly. A failure anywhere else stops
        /// the rebuild, shows the exception and leaves the combo partly filled.
        /// </summary>
        private void LoadViews()
        {
            try
            {
                // initialViewOnStartUp is set here, and the predefined loop below compares against
                // it.
                initialViewOnStartUp = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DefaultInitialView.elvw");
                cboViews.Items.Clear();
                cboViews.Items.Add("No filter");
                if (File.Exists(initialViewOnStartUp))
                {
                    EventLogView view = EventLogView.LoadViewFromFile(initialViewOnStartUp);
                    view.Name = "Previous Session";
                    cboViews.Items.Add(view);
                }
                if (EventScavenger.Properties.Settings.Default.PredefineViewPaths != null)
                {

                    foreach (string path in EventScavenger.Properties.Settings.Default.PredefineViewPaths)
                    {
                        // The startup file is skipped only when its path string matches exactly,
                        // so the same file written another way would be added twice.
                        if (File.Exists(path) && path != initialViewOnStartUp)
                        {
                            try
                            {
                                EventLogView view = EventLogView.LoadViewFromFile(path);
                                cboViews.Items.Add(view);
                            }
                            catch { }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Loading Views", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Pushes each list filter and its "show all" flag into sqlEventSource, then redraws the
        /// matching list text box. initializing stays true meanwhile, so handlers that test it skip
        /// their work. The flag is cleared before the single RefreshList at the end, so the list
        /// loads only once.
        /// </summary>
        private void ApplyEventLogView(EventLogView selectedView)
        {
            initializing = true;
            sqlEventSource.MachineLogFilters = selectedView.MachineLogs;
            sqlEventSource.ShowAllMachineLogs = selectedView.ShowAllLogs;
            DisplaySelectedMLEs();

            sqlEventSource.EventIdsVisible = selectedView.EventIds;
            sqlEventSource.ViewAllEventIDs = selectedView.ShowAllEventIDs;
            DisplaySelectedEventIDs();

            sqlEventSource.SourceFilters = selectedView.Sources;
            sqlEventSource.ShowAllSources = selectedView.ShowAllSources;
            DisplaySelectedSources();

            sqlEventSource.EventLogEntryType = (EventLogEntryTypes)selectedView.EventLogEntryType;
            // The enum and the combo index are set from the same number so the two stay in step.
            cboTypeFilter.SelectedIndex = selectedView.EventLogEntryType;

            txtTextSearch.Text = selectedView.FilterText;
            CheckStayUpToDate();
            initializing = false;
            this.RefreshList();

        }

        /// <summary>
        /// A profile row's Tag is either an EventLogView, which is applied in full, or a profile
        /// file path string. An empty path yields a blank PresetProfile. The preset branch leaves
        /// the text search and the stay-up-to-date check unchanged, and the refresh runs after
        /// initializing has been cleared.
        /// </summary>
        private void applyFilterProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lvwProfiles.SelectedItems.Count > 0)
            {
                if (lvwProfiles.SelectedItems[0].Tag is EventLogView)
                {
                    EventLogView selectedView = (EventLogView)lvwProfiles.SelectedItems[0].Tag;
                    ApplyEventLogView(selectedView);
                }
                else
                {
                    PresetProfile newProfile = new PresetProfile("");
                    if (lvwProfiles.SelectedItems[0].Tag.ToString() != "")
                        newProfile = PresetProfile.LoadFilterProfileFromFile(lvwProfiles.SelectedItems[0].Tag.ToString());
                    initializing = true;

                    sqlEventSource.MachineLogFilters = newProfile.MachineLogs;
                    sqlEventSource.ShowAllMachineLogs = newProfile.ShowAllLogs;
                    DisplaySelectedMLEs();

                    sqlEventSource.EventIdsVisible = newProfile.EventIds;
                    sqlEventSource.ViewAllEventIDs = newProfile.ShowAllEventIDs;
                    DisplaySelectedEventIDs();

                    sqlEventSource.SourceFilters = newProfile.Sources;
                    sqlEventSource.ShowAllSources = newProfile.ShowAllSources;
                    DisplaySelectedSources();

                    sqlEventSource.EventLogEntryType = (EventLogEntryTypes)newProfile.EventLogEntryType;
                    cboTypeFilter.SelectedIndex = newProfile.EventLogEntryType;

                    initializing = false;

                }

                RefreshList();
            }
        }


        #endregion Views

        #region Setup Filter and Filter Controls
        /// <summary>
        /// Composes the filter label; for example, a type at index 2 plus text "disk" gives
        /// "[Filters - F6] Type: &lt;type text&gt; Text: 'disk'". Index 0 counts as no type filter.
        /// The list parts appear only when their "all" flag is off and the box is non-empty, and
        /// they are skipped while sqlEventSource is null.
        /// </summary>
        private void ShowCurrentFilterSummary()
        {
            string filters = "[Filters - F6]";
            if (cboTypeFilter.SelectedIndex > 0)
                filters += string.Format(" Type: {0}", cboTypeFilter.Text);
            if (txtTextSearch.Text.Length > 0)
                filters += string.Format(" Text: '{0}'", txtTextSearch.Text);
            if (this.sqlEventSource != null)
            {
                if (!sqlEventSource.ShowAllMachineLogs && listTextBoxMLE.Text.Length > 0)
                    filters += string.Format(" Logs: {0}", listTextBoxMLE.Text);
                if (!sqlEventSource.ShowAllSources && listTextBoxSource.Text.Length > 0)
                    filters += string.Format(" Sources: {0}", listTextBoxSource.Text);
                if (!sqlEventSource.ViewAllEventIDs && listTextBoxEventID.Text.Length > 0)
                    filters += string.Format(" IDs: {0}", listTextBoxEventID.Text);
            }
            if (chkStayUpToDate.Checked)
                filters += " *Current*";
            lblFilterSummary.Text = filters;
        }

        #region Machine Logs Related
        /// <summary>
        /// Shows the machine-log filters as "machine\log" strings, the same form FormatMLE returns.
        /// </summary>
        private void DisplaySelectedMLEs()
        {
            listTextBoxMLE.AllEnabled = sqlEventSource.ShowAllMachineLogs;
            listTextBoxMLE.SetText(sqlEventSource.MachineLogFilters.Select<MachineLogEntry, string>(mle => mle.Machine + "\\" + mle.LogName).ToList());

        }

        /// <summary>
        /// Resolves one typed entry against the available machine logs. Plain input is a
        /// case-insensitive prefix match on "machine\log", so "srv\app" matches "SRV\Application".
        /// A leading "*" turns the rest into a case-insensitive substring match, so "*" alone
        /// matches the first log. The first match is added to the filters, with no duplicate check,
        /// and its canonical text is returned; no match returns "".
        /// </summary>
        private string FormatMLE(string input)
        {
            foreach (MachineLogEntry mle in this.sqlEventSource.AvailableMachineLog)
            {
                if (!input.StartsWith("*") && (mle.Machine + "\\" + mle.LogName).StartsWith(input, StringComparison.CurrentCultureIgnoreCase))
                {
                    this.sqlEventSource.MachineLogFilters.Add(mle);
                    return mle.Machine + "\\" + mle.LogName;
                }
                else
                    if (input.StartsWith("*") && (mle.Machine + "\\" + mle.LogName).ToLower().Contains(input.Substring(1).ToLower()))
                    {
                        this.sqlEventSource.MachineLogFilters.Add(mle);
                        return mle.Machine + "\\" + mle.LogName;
                    }
            }

            return "";
        }

        /// <summary>
        /// Replaces the filter list with a new empty one, so the Format calls that follow build it
        /// only from the current text.
        /// </summary>
        private void listTextBoxMLE_PrepareInput()
        {
            sqlEventSource.MachineLogFilters = new List<MachineLogEntry>();
        }

        /// <summary>
        /// Copies the box's "all" state into the query and reloads the list.
        /// </summary>
        private void listTextBoxMLE_ParseOutput()
        {
            sqlEventSource.ShowAllMachineLogs = listTextBoxMLE.AllEnabled;
            RefreshList();
        }
        #endregion

        #region Source Related
        /// <summary>
        /// Shows the source filters in their box along with the "all" state.
        /// </summary>
        private void DisplaySelectedSources()
        {
            listTextBoxSource.AllEnabled = sqlEventSource.ShowAllSources;
            listTextBoxSource.SetText(sqlEventSource.SourceFilters);
        }

        /// <summary>
        /// Matches sources the same way as FormatMLE, prefix or "*" substring. Unlike FormatMLE, it
        /// adds a source only when it is not already present, so a repeated entry appears once in
        /// the filter list.
        /// </summary>
        private string FormatSource(string input)
        {
            foreach (string source in this.sqlEventSource.AvailableSources)
            {
                if (!input.StartsWith("*") && source.StartsWith(input, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (!this.sqlEventSource.SourceFilters.Contains(source))
                        this.sqlEventSource.SourceFilters.Add(source);
                    return source;
                }
                else
                    if (input.StartsWith("*") && source.ToLower().Contains(input.Substring(1).ToLower()))
                    {
                        if (!this.sqlEventSource.SourceFilters.Contains(source))
                            this.sqlEventSource.SourceFilters.Add(source);
                        return source;
                    }

            }
            return "";
        }

        /// <summary>
        /// Empties the source filter list before the box's entries are resolved again.
        /// </summary>
        private void listTextBoxSource_PrepareInput()
        {
            sqlEventSource.SourceFilters = new List<string>();
        }

        private void listTextBoxSource_ParseOutput()
        {
            sqlEventSource.ShowAllSources = listTextBoxSource.AllEnabled;
            RefreshList();
        }
        #endregion

        #region EventID Related
        /// <summary>
        /// Shows the event ID filters in their box as decimal strings.
        /// </summary>
        private void DisplaySelectedEventIDs()
        {
            listTextBoxEventID.AllEnabled = sqlEventSource.ViewAllEventIDs;
            listTextBoxEventID.SetText(sqlEventSource.EventIdsVisible.Select<int, string>(eventId => eventId.ToString()).ToList());
        }

        /// <summary>
        /// Accepts only integer text that exactly equals an available ID; "*" patterns and text
        /// that is not a number return "". A matching ID is added without a duplicate check.
        /// </summary>
        private string FormatEventID(string input)
        {
            int eventId = 0;
            if (int.TryParse(input, out eventId))
            {
                foreach (int id in sqlEventSource.AvailableEventIDs)
                {
                    if (id == eventId)
                    {
                        this.sqlEventSource.EventIdsVisible.Add(id);
                        return id.ToString();
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Empties the event ID filter list before the box's entries are resolved again.
        /// </summary>
        private void listTextBoxEventID_PrepareInput()
        {
            sqlEventSource.EventIdsVisible = new List<int>();
        }

        private void listTextBoxEventID_ParseOutput()
        {
            sqlEventSource.ViewAllEventIDs = listTextBoxEventID.AllEnabled;
            RefreshList();
        }

        #endregion

        #endregion

        #region Export and Search for message text

        /// <summary>
        /// Writes the header with WriteAllText, which overwrites any existing file. Matching rows
        /// are then appended in batches of MAXPREVIEWDISPLAYCOUNT, so the buffer never holds more
        /// than one batch, and any partial last batch is flushed after the loop. With all false,
        /// only selected rows are written.
        /// </summary>
        private void ExportEntries(bool all)
        {
            int filledBufferCount = 0;
            saveTXTFileDialog.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "EventLog.csv");
            if (saveTXTFileDialog.ShowDialog() == DialogResult.OK)
            {
                StringBuilder buffer = new StringBuilder();
                File.WriteAllText(saveTXTFileDialog.FileName, "MachineName, Log, Type, DateTime, Source, EventID, Message\r\n", Encoding.UTF8);
                for (int i = 0; i < lvwEvents.Items.Count; i++)
                {
                    ListViewItem lvi = lvwEvents.Items[i];
                    if ((all || lvi.Selected))
                    {
                        EventEntry eventEntry = (EventEntry)lvi.Tag;
                        buffer.Append(eventEntry.MachineName + ",");
                        buffer.Append(eventEntry.LogName + ",");
                        buffer.Append(eventEntry.EventTypeName + ",");
                        buffer.Append(eventEntry.TimeGenerated.ToString("yyyy-MM-dd HH:mm:ss") + ",");
                        buffer.Append(eventEntry.SourceName + ",");
                        buffer.Append(eventEntry.EventID.ToString() + ",");
                        string message = eventEntry.Message;
                        // Only the message is escaped. Commas become "_" and line breaks become
                        // "->", so each entry stays on one CSV line; for example "a,b\r\nc"
                        // becomes "a_b->c". The other fields are written unchanged.
                        message = message.Replace(',', '_');
                        // "\r\n" must be replaced before the lone "\r" and "\n"; otherwise one
                        // Windows line break would turn into "->->".
                        message = message.Replace("\r\n", "->");
                        message = message.Replace("\r", "->");
                        message = message.Replace("\n", "->");
                        buffer.Append(message);
                        buffer.AppendLine();
                        filledBufferCount++;
                        if (filledBufferCount >= MAXPREVIEWDISPLAYCOUNT)
                        {
                            File.AppendAllText(saveTXTFileDialog.FileName, buffer.ToString(), Encoding.UTF8);
                            buffer = new StringBuilder();
                            filledBufferCount = 0;
                        }
                    }
                }
                if (filledBufferCount > 0)
                    File.AppendAllText(saveTXTFileDialog.FileName, buffer.ToString(), Encoding.UTF8);
            }
        }
        /// <summary>
        /// Finds the next row containing the text, ignoring case. The search starts after the first
        /// selected row, then wraps from the top up to just before it. For example, with 10 rows
        /// and index 4 selected, it checks 5 to 9 and then 0 to 3; the selected row itself is never
        /// checked.
        /// </summary>
        private void SearchForMessageText(string textToSearch)
        {
            // With no selection this stays -1, so the first loop covers every row and the
            // wrap-around loop is skipped.
            int startSearchIndex = -1;
            bool fullTextSearch = this.searchFullTextToolStripMenuItem.Checked;
            if (textToSearch.Length > 0)
            {
                if (lvwEvents.SelectedItems.Count > 0)
                    startSearchIndex = lvwEvents.SelectedItems[0].Index;

                for (int i = startSearchIndex + 1; i < lvwEvents.Items.Count; i++)
                {
                    string itemText = "";
                    // Normally only the summary column (7) is searched; the full-text option
                    // searches the entry's whole Message instead, and a row whose Tag is not an
                    // EventEntry yields "" and cannot match.
                    if (!fullTextSearch)
                        itemText = lvwEvents.Items[i].SubItems[7].Text.ToUpper();
                    else
                        if (lvwEvents.Items[i].Tag is EventEntry)
                        {
                            EventEntry eventEntry = (EventEntry)lvwEvents.Items[i].Tag;
                            itemText = eventEntry.Message.ToUpper();
                        }

                    if (itemText.Contains(textToSearch.ToUpper()))
                    {
                        lvwEvents.SelectedItems.Clear();
                        lvwEvents.Items[i].Selected = true;
                        lvwEvents.Items[i].EnsureVisible();
                        return;
                    }
                }
                if (startSearchIndex >= 0)
                {
                    for (int i = 0; i < startSearchIndex; i++)
                    {
                        string itemText = "";
                        if (!fullTextSearch)
                            itemText = lvwEvents.Items[i].SubItems[7].Text.ToUpper();
                        else
                            if (lvwEvents.Items[i].Tag is EventEntry)
                            {
                                EventEntry eventEntry = (EventEntry)lvwEvents.Items[i].Tag;
                                itemText = eventEntry.Message.ToUpper();
                            }

                        if (itemText.Contains(textToSearch.ToUpper()))
                        {
                            lvwEvents.SelectedItems.Clear();
                            lvwEvents.Items[i].Selected = true;
                            lvwEvents.Items[i].EnsureVisible();
                            return;
                        }
                    }
                }
                MessageBox.Show("Specified text was not found!", "No Found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
                findToolStripMenuItem_Click(null, new EventArgs());
        }


        #endregion



        /// <summary>
        /// Replaces the caller's array with a new snapshot array built from the loaded list.
        /// </summary>
        private void eventAnalizer_UpdateAnalizerData(ref EventEntry[] eventEntries)
        {
            eventEntries = this.list.ToArray();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.rtxtEntryDetail.Copy();
        }

        private void selectAllToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.rtxtEntryDetail.SelectAll();
        }

        private void showDetailsForAllSelectedItemsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DisplaySelectedItemDetails(int.MaxValue);
        }

        /// <summary>
        /// Opens the machine-log picker preloaded with the current highlights. AllowNone lets every
        /// choice be cleared, and the highlights are replaced and reapplied only when the dialog
        /// returns OK.
        /// </summary>
        private void toolStripButtonHighLightMachineLogs_Click(object sender, EventArgs e)
        {
            MachineLogFilter logFilter = new MachineLogFilter();
            logFilter.AllEnabled = false;
            logFilter.AllowNone = true;
            logFilter.SelectedMachineLogs = highLightMachineLogs;
            if (logFilter.Show(sqlEventSource) == DialogResult.OK)
            {
                this.highLightMachineLogs = logFilter.SelectedMachineLogs;
                this.ApplyHighLights();
            }
        }

        /// <summary>
        /// Works like the machine-log highlight picker, but for event IDs.
        /// </summary>
        private void toolStripButtonHighLightEventIDs_Click(object sender, EventArgs e)
        {
            EventIDFilter eventIdFilter = new EventIDFilter();
            eventIdFilter.SelectedIds = highLightIds;
            eventIdFilter.AllowNone = true;
            if (eventIdFilter.Show(sqlEventSource) == DialogResult.OK)
            {
                this.highLightIds = eventIdFilter.SelectedIds;
                this.ApplyHighLights();
            }
        }

        /// <summary>
        /// Works like the machine-log highlight picker, but for sources.
        /// </summary>
        private void toolStripButtonHighLightSources_Click(object sender, EventArgs e)
        {

            EventSourceFilter eventSourceFilter = new EventSourceFilter();
            eventSourceFilter.SelectedSources = highLightSources;
            eventSourceFilter.AllowNone = true;
            if (eventSourceFilter.Show(sqlEventSource) == DialogResult.OK)
            {
                this.highLightSources = eventSourceFilter.SelectedSources;
                this.ApplyHighLights();
            }
        }


        /// <summary>
        /// Tests the group-by menu items in a fixed order and returns the first checked one's
        /// label. When none is checked, it returns "", the same as the None choice.
        /// </summary>
        private string GetListViewGroupDescription()
        {
            if (groupByNoneToolStripMenuItem.Checked)
            {
                return "";
            }
            else if (groupByMachineToolStripMenuItem.Checked)
            {
                return "Machine";
            }
            else if (groupByLogToolStripMenuItem.Checked)
            {
                return "Log";
            }
            else if (groupByTypeToolStripMenuItem.Checked)
            {
                return "Type";
            }
            else if (groupBySourceToolStripMenuItem.Checked)
            {
                return "Source";
            }
            else if (groupByEventIDToolStripMenuItem.Checked)
            {
                return "Event ID";
            }
            else if (groupByDateToolStripMenuItem.Checked)
            {
                return "Date";
            }
            else if (groupByHourToolStripMenuItem.Checked)
            {
                return "Hour";
            }
            else if (groupByMonthToolStripMenuItem.Checked)
            {
                return "Month";
            }
            else if (groupBySummaryToolStripMenuItem.Checked)
            {
                return "Summary";
            }
            return "";

        }


        /// <summary>
        /// Returns the group for a row, keyed by the text of the column tied to the checked mode: 0
        /// machine, 1 log, 2 type, 3 date, 5 source, 6 event ID, 7 summary. It returns null for
        /// None or when nothing is checked.
        /// </summary>
        private ListViewGroup GetListViewGroupBySelectedGroup(ListViewItem lvi)
        {
            if (groupByNoneToolStripMenuItem.Checked)
            {
                return null;
            }
            else if (groupByMachineToolStripMenuItem.Checked)
            {
                return lvwEvents.GetCreateGroup(lvi.SubItems[0].Text);
            }
            else if (groupByLogToolStripMenuItem.Checked)
            {
                return lvwEvents.GetCreateGroup(lvi.SubItems[1].Text);
            }
            else if (groupByTypeToolStripMenuItem.Checked)
            {
                return lvwEvents.GetCreateGroup(lvi.SubItems[2].Text);
            }
            else if (groupBySourceToolStripMenuItem.Checked)
            {
                return lvwEvents.GetCreateGroup(lvi.SubItems[5].Text);
            }
            else if (groupByEventIDToolStripMenuItem.Checked)
            {
                return lvwEvents.GetCreateGroup(lvi.SubItems[6].Text);
            }
            else if (groupByDateToolStripMenuItem.Checked)
            {
                return lvwEvents.GetCreateGroup(lvi.SubItems[3].Text);
            }
            else if (groupByHourToolStripMenuItem.Checked)
            {
                // An hour key is the date text plus the first two characters of the time column
                // and ":00", so rows in the same hour share a group. The time text must be at
                // least two characters long or Substring throws.
                return lvwEvents.GetCreateGroup(string.Format("{0} {1}:00",
                  lvi.SubItems[3].Text, lvi.SubItems[4].Text.Substring(0, 2)));
            }
            else if (groupByMonthToolStripMenuItem.Checked)
            {
                // A month key is the first seven characters of the date column; shorter date text
                // makes Substring throw.
                return lvwEvents.GetCreateGroup(string.Format("{0}", lvi.SubItems[3].Text.Substring(0, 7)));
            }
            else if (groupBySummaryToolStripMenuItem.Checked)
            {
                return lvwEvents.GetCreateGroup(lvi.SubItems[7].Text);
            }
            return null;

        }

        /// <summary>
        /// Checks exactly one group-by item to match the mode. Expand all and collapse all are
        /// enabled only when some grouping is active.
        /// </summary>
        private void SetGroupByToolStripChecks(ItemsGroupBy itemsGroupBy)
        {
            expandAllToolStripMenuItem.Enabled = itemsGroupBy != ItemsGroupBy.None;
            collapseAllToolStripMenuItem.Enabled = itemsGroupBy != ItemsGroupBy.None;

            groupByNoneToolStripMenuItem.Checked = (itemsGroupBy == ItemsGroupBy.None);
            groupByMachineToolStripMenuItem.Checked = (itemsGroupBy == ItemsGroupBy.Machine);
            groupByLogToolStripMenuItem.Checked = (itemsGroupBy == ItemsGroupBy.Log);
            groupByTypeToolStripMenuItem.Checked = (itemsGroupBy == ItemsGroupBy.Type);
            groupBySourceToolStripMenuItem.Checked = (itemsGroupBy == ItemsGroupBy.Source);
            groupByEventIDToolStripMenuItem.Checked = (itemsGroupBy == ItemsGroupBy.EventID);
            groupByDateToolStripMenuItem.Checked = (itemsGroupBy == ItemsGroupBy.Day);
            groupByHourToolStripMenuItem.Checked = (itemsGroupBy == ItemsGroupBy.Hour);
            groupByMonthToolStripMenuItem.Checked = (itemsGroupBy == ItemsGroupBy.Month);
            groupBySummaryToolStripMenuItem.Checked = (itemsGroupBy == ItemsGroupBy.Summary);
        }

        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.lvwEvents.BeginUpdate();
            // BeginUpdate and EndUpdate wrap the change so the list repaints once, not once per
            // group.
            this.lvwEvents.SetGroupState(ListViewGroupState.Collapsible | ListViewGroupState.Expanded);
            this.lvwEvents.EndUpdate();
        }

        private void collapseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.lvwEvents.BeginUpdate();
            this.lvwEvents.SetGroupState(ListViewGroupState.Collapsible | ListViewGroupState.Collapsed);
            this.lvwEvents.EndUpdate();
        }

        /// <summary>
        /// Each group-by handler does nothing while initializing is true. Otherwise it checks its
        /// own item, reloads the list so every row is regrouped, and stores the mode's number in
        /// the settings.
        /// </summary>
        private void groupByNoneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!initializing)
            {
                this.SetGroupByToolStripChecks(ItemsGroupBy.None);
                this.RefreshList();
                Properties.Settings.Default.ItemsGroupBy = (int)ItemsGroupBy.None;
            }
        }

        private void groupByMachineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!initializing)
            {
                this.SetGroupByToolStripChecks(ItemsGroupBy.Machine);
                this.RefreshList();
                Properties.Settings.Default.ItemsGroupBy = (int)ItemsGroupBy.Machine;
            }
        }

        private void groupByLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!initializing)
            {
                this.SetGroupByToolStripChecks(ItemsGroupBy.Log);
                this.RefreshList();
                Properties.Settings.Default.ItemsGroupBy = (int)ItemsGroupBy.Log;
            }
        }

        private void groupByTypeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!initializing)
            {
                this.SetGroupByToolStripChecks(ItemsGroupBy.Type);
                this.RefreshList();
                Properties.Settings.Default.ItemsGroupBy = (int)ItemsGroupBy.Type;
            }
        }

        private void groupBySourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!initializing)
            {
                this.SetGroupByToolStripChecks(ItemsGroupBy.Source);
                this.RefreshList();
                Properties.Settings.Default.ItemsGroupBy = (int)ItemsGroupBy.Source;
            }
        }

        private void groupByEventIDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!initializing)
            {
                this.SetGroupByToolStripChecks(ItemsGroupBy.EventID);
                this.RefreshList();
                Properties.Settings.Default.ItemsGroupBy = (int)ItemsGroupBy.EventID;
            }
        }

        private void groupByDateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!initializing)
            {
                this.SetGroupByToolStripChecks(ItemsGroupBy.Day);
                this.RefreshList();
                Properties.Settings.Default.ItemsGroupBy = (int)ItemsGroupBy.Day;
            }
        }

        private void groupByHourToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!initializing)
            {
                this.SetGroupByToolStripChecks(ItemsGroupBy.Hour);
                this.RefreshList();
                Properties.Settings.Default.ItemsGroupBy = (int)ItemsGroupBy.Hour;
            }
        }

        private void groupByMonthToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!initializing)
            {
                this.SetGroupByToolStripChecks(ItemsGroupBy.Month);
                this.RefreshList();
                Properties.Settings.Default.ItemsGroupBy = (int)ItemsGroupBy.Month;
            }
        }
    }
}

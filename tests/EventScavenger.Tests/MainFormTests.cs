/*
 * Exercises MainForm end to end against a throwaway PostgreSQL database seeded with six events.
 * Each test opens the form through Open, reaches its private controls by field name through
 * Ui.Field, acts on them as a user would, and reads back the list view, labels, timers and
 * Settings. Modal windows the form raises, such as message boxes, filter dialogs, file dialogs and
 * the Find box, are answered through Ui.Run, whose returned captions show which windows appeared
 * and in what order. Settings.Default is shared by every test, so each test sets what it relies on
 * before the form reads it.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EventReader.Controls;
using EventReader.Forms;
using EventScavenger.Properties;
using Xunit;
using ZalsaVel.Controls;

namespace EventScavenger.Tests
{
    /// <summary>
    /// MainForm on the seeded database (see TestDatabase), driven through its own controls.
    /// Rows are newest first: 0 HOST2 Security 4624, 1 HOST2 Service Control Manager 7036,
    /// 2 HOST2 Disk 7, 3 HOST1 Updater 2000, 4 HOST1 AppSource 1001, 5 HOST1 AppSource 1000.
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// Column list for event_entries, which tests complete with VALUES or SELECT. repeat and
        /// user_name are not named, so the schema decides their values for the added rows.
        /// </summary>
        private const string Insert = "INSERT INTO event_entries (machine_log_id, event_type, time_generated, source_name, event_id, message) ";

        static MainFormTests()
        {
            // Runs once, before any test in the class creates a control, because visual styles
            // must be enabled before the first control exists.
            Application.EnableVisualStyles();
        }

        /// <summary>
        /// Needs a created TestDatabase, since the form connects to whatever Settings.Default
        /// names. viewPaths stays null when a test needs no predefined views.
        /// </summary>
        private static MainForm Open(TestDatabase db, StringCollection viewPaths = null)
        {
            db.UseInSettings();
            // Resets grouping because the group-by test stores its last choice in
            // Settings.Default.ItemsGroupBy, and a later form would otherwise open grouped.
            Settings.Default.ItemsGroupBy = 0;
            Settings.Default.PredefineViewPaths = viewPaths;
            MainForm form = new MainForm();
            form.Show();
            // The list fills while messages are pumped, so Show alone leaves it empty. Ui.Wait
            // pumps for up to 10 seconds, and the assert fails if no row arrives, for example on
            // an empty database.
            Assert.True(Ui.Wait(() => Rows(form).Length > 0));
            return form;
        }

        /// <summary>
        /// A misspelt name gives null for a reference type rather than an error here, so the
        /// failure surfaces where the result is first used.
        /// </summary>
        private static T F<T>(Form form, string name)
        {
            return Ui.Field<T>(form, name);
        }

        private static void Click(Form form, string name)
        {
            // Menu and tool strip entries are ToolStripItems. Anything else is cast to Button, so
            // naming another kind of control throws on the cast.
            object control = Ui.Field(form, name);
            if (control is ToolStripItem)
                ((ToolStripItem)control).PerformClick();
            else
                ((Button)control).PerformClick();
        }

        private static string[] Rows(Form form)
        {
            // One string per row, with the sub-item texts joined by '|' in column order, e.g.
            // "HOST2|System|SuccessAudit|2024-01-03|09:00:00|Security|4624|An account was logged
            // on". Index 6 is the event ID and index 7 the message.
            return F<ListViewEx>(form, "lvwEvents").Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        private static string Column(Form form, int column)
        {
            // One column down all rows, comma-joined. For column 6 on the full seed this gives
            // "4624,7036,7,2000,1001,1000".
            return string.Join(",", F<ListViewEx>(form, "lvwEvents").Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text));
        }

        private static void Select(Form form, params int[] rows)
        {
            ListViewEx list = F<ListViewEx>(form, "lvwEvents");
            // Cleared first so the selection is exactly the given row indexes, which count from
            // the top of the list.
            list.SelectedItems.Clear();
            foreach (int row in rows)
                list.Items[row].Selected = true;
        }

        /// <summary>
        /// Types into a list box and presses Enter.
        /// </summary>
        private static string Enter(Form form, string box, string text)
        {
            ListTextBox listTextBox = F<ListTextBox>(form, box);
            listTextBox.Text = text;
            // OnKeyUp is protected, so reflection raises the Return key directly; that is where
            // the control parses and completes the typed text.
            typeof(ListTextBox).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(listTextBox, new object[] { new KeyEventArgs(Keys.Return) });
            // Returns the text the control wrote back, e.g. "host2" comes back as
            // "[HOST2\System]".
            return listTextBox.Text;
        }

        [Fact]
        public void StartListsTheSeededEntriesOneRowEach()
        {
            using (TestDatabase db = new TestDatabase())
            using (MainForm form = Open(db))
            {
                // Eight fields per row: machine, log, type, date, time, source, event ID and
                // message, ordered newest first.
                Assert.Equal(new[] {
                    "HOST2|System|SuccessAudit|2024-01-03|09:00:00|Security|4624|An account was logged on",
                    "HOST2|System|Information|2024-01-03|08:00:00|Service Control Manager|7036|The service entered the running state",
                    "HOST2|System|Error|2024-01-02|12:00:00|Disk|7|The device has a bad block",
                    "HOST1|Application|Information|2024-01-02|09:30:00|Updater|2000|Update installed",
                    "HOST1|Application|Warning|2024-01-01|11:00:00|AppSource|1001|Low memory warning",
                    "HOST1|Application|Error|2024-01-01|10:00:00|AppSource|1000|Disk failure on drive C" }, Rows(form));
                // The user name is not a column, so it is read from the EventEntry in the row's
                // Tag. Row 4 is the seeded AppSource 1001 entry, whose user is bob.
                Assert.Equal("bob", ((EventEntry)F<ListViewEx>(form, "lvwEvents").Items[4].Tag).UserName);
                Assert.Equal("6 entry(s) listed", F<Label>(form, "lblDetailSummary").Text);
            }
        }

        [Fact]
        public void StartOnAnUnreachableDatabaseShowsTheError()
        {
            // Points at a database name that is never created, and no TestDatabase is made.
            Settings.Default.SqlServer = TestDatabase.Server;
            Settings.Default.Database = "es_test_missing";
            bool answered = false;
            using (MainForm form = new MainForm())
            {
                form.Show();
                // The error box opens while the form loads, so the action only pumps messages
                // until the answer has run. Without that wait, Run would return before the box
                // ever appeared.
                var seen = Ui.Run(() => Ui.Wait(() => answered), f => { answered = true; Ui.Click("OK")(f); });
                // Exactly one window appears, captioned "Error", and its message is the DAL's
                // LastError.
                Assert.Equal("Error: " + Ui.Field<EventScavengerDAL>(form, "sqlEventSource").LastError, Assert.Single(seen));
                Assert.Contains("es_test_missing", seen[0]);
                Assert.Empty(Rows(form));
            }
        }

        [Fact]
        public void FiltersNarrowTheListAndTheSummarySaysSo()
        {
            using (TestDatabase db = new TestDatabase())
            using (MainForm form = Open(db))
            {
                // Index 1 keeps only Error entries, and setting the index alone already requeries
                // the list.
                F<ComboBox>(form, "cboTypeFilter").SelectedIndex = 1;
                Assert.Equal("7,1000", Column(form, 6));
                F<TextBox>(form, "txtTextSearch").Text = "DISK";
                Click(form, "cmdApplyQuickFilter");
                // "DISK" keeps 1000 ("Disk failure on drive C") and drops 7, whose source is Disk
                // but whose message is not. The search therefore ignores case and looks at the
                // message rather than the source.
                Assert.Equal("1000", Column(form, 6));
                Assert.Equal("[Filters - F6] Type: Error Text: 'DISK' *Current*", F<Label>(form, "lblFilterSummary").Text);

                F<ComboBox>(form, "cboTypeFilter").SelectedIndex = 0;
                F<TextBox>(form, "txtTextSearch").Text = "";
                // Stay up to date is cleared first so the chosen end date is not moved on to now.
                F<CheckBox>(form, "chkStayUpToDate").Checked = false;
                F<DateTimeChooser>(form, "fromDateTimeChooser").SelectedDateTime = new DateTime(2024, 1, 1, 10, 30, 0);
                F<DateTimeChooser>(form, "toDateTimeChooser").SelectedDateTime = new DateTime(2024, 1, 2, 12, 0, 0);
                Click(form, "cmdApplyQuickFilter");
                // Of the seed, 10:00 on 2024-01-01 falls before the start, while 11:00, 09:30 and
                // 12:00 fall in the range, so the end time 12:00 is included. Newest first, this
                // gives 7, 2000 and 1001.
                Assert.Equal("7,2000,1001", Column(form, 6));
                // Reopens the date range so the later steps see every date again.
                F<DateTimeChooser>(form, "fromDateTimeChooser").SelectedDateTime = DateTimePicker.MinimumDateTime;
                F<CheckBox>(form, "chkStayUpToDate").Checked = true;

                // Typed names are completed, unknown ones kept unbracketed, ',' and ';' both split.
                Assert.Equal("[HOST2\\System]", Enter(form, "listTextBoxMLE", "host2"));
                // "*control" completes to Service Control Manager and "di" to Disk. The result
                // lists both bracketed, in name order.
                Assert.Equal("[Disk], [Service Control Manager]", Enter(form, "listTextBoxSource", "*control;di"));
                // The repeated 7 collapses to one entry, known IDs are bracketed and listed first,
                // and the unknown "x1" stays last as typed.
                Assert.Equal("[4624], [7], x1", Enter(form, "listTextBoxEventID", "7; 4624,x1, 7"));
                // All three filters combine: HOST2\System, Disk or Service Control Manager, and ID
                // 4624 or 7. That leaves only 7, since 4624 comes from Security.
                Assert.Equal("7", Column(form, 6));
                Assert.Equal("[Filters - F6] Logs: [HOST2\\System] Sources: [Disk], [Service Control Manager] IDs: [4624], [7], x1 *Current*",
                    F<Label>(form, "lblFilterSummary").Text);
                // "all" resets the ID box, leaving the HOST2 entries from the two chosen sources.
                Assert.Equal("[All]", Enter(form, "listTextBoxEventID", "all"));
                Assert.Equal("7036,7", Column(form, 6));
                // Text made only of separators also resets to [All], so every HOST2 entry shows.
                Assert.Equal("[All]", Enter(form, "listTextBoxSource", ",;"));
                Assert.Equal("4624,7036,7", Column(form, 6));

                // "All" asks first: No leaves the query as it was, Yes lists all and stops auto update.
                Click(form, "toolStripButtonAutoUpdate");
                // Index 5 is the "All" entry that the confirmation text below refers to.
                ComboBox max = F<ComboBox>(form, "cboMaxEntriesFilter");
                var seen = Ui.Run(() => max.SelectedIndex = 5, Ui.Click("No"));
                // Answering No keeps the earlier limit of 1000 and leaves auto update running.
                Assert.Equal(1000, Ui.Field<EventScavengerDAL>(form, "sqlEventSource").MaxCount);
                Assert.True(F<System.Windows.Forms.Timer>(form, "eventTimer").Enabled);
                // Applying the filter asks the same question again. Answering Yes sets the limit
                // to 0 and stops the timer, so each answer is checked in turn.
                seen.AddRange(Ui.Run(() => Click(form, "cmdApplyQuickFilter"), Ui.Click("Yes")));
                Assert.Equal(new[] { "All: Are you sure you want to select [top] all entries?", "All: Are you sure you want to select [top] all entries?" }, seen);
                Assert.Equal(0, Ui.Field<EventScavengerDAL>(form, "sqlEventSource").MaxCount);
                Assert.False(F<System.Windows.Forms.Timer>(form, "eventTimer").Enabled);
            }
        }

        [Fact]
        public void AutoUpdateRefreshesAtTheRateAndMovesTheEndDateToNow()
        {
            using (TestDatabase db = new TestDatabase())
            using (MainForm form = Open(db))
            {
                F<CheckBox>(form, "chkStayUpToDate").Checked = false;
                // An end date in the past makes it visible when auto update moves it on to now.
                F<DateTimeChooser>(form, "toDateTimeChooser").SelectedDateTime = new DateTime(2024, 1, 2);
                ToolStripComboBox rate = F<ToolStripComboBox>(form, "rateToolStripComboBox");
                rate.SelectedIndex = 0;
                Click(form, "toolStripButtonAutoUpdate");
                System.Windows.Forms.Timer timer = F<System.Windows.Forms.Timer>(form, "eventTimer");
                Assert.True(timer.Enabled);
                // Rate index 0 sets the timer interval to 5000 ms.
                Assert.Equal(5000, timer.Interval);
                // While auto update runs, the end date cannot be edited.
                Assert.False(F<DateTimeChooser>(form, "toDateTimeChooser").Enabled);
                // The new row is one second old, far past the 2024-01-02 end date, so it can only
                // be listed once the end date has moved.
                db.Scalar(Insert + "VALUES (1, 'Error', now() - interval '1 second', 'New', 1, 'fresh')");
                // Waits 15 seconds, which covers at least two 5-second ticks.
                Assert.True(Ui.Wait(() => Rows(form).Length == 7, 15));
                // Newest first, so the new entry is row 0, and field 7 of the row is its message.
                Assert.Equal("fresh", Rows(form)[0].Split('|')[7]);
                Assert.True(DateTime.Now - F<DateTimeChooser>(form, "toDateTimeChooser").SelectedDateTime < TimeSpan.FromSeconds(10));
                // A second click toggles auto update off and makes the end date editable again.
                Click(form, "toolStripButtonAutoUpdate");
                Assert.False(timer.Enabled);
                Assert.True(F<DateTimeChooser>(form, "toDateTimeChooser").Enabled);
            }
        }

        [Fact]
        public void GroupByEachChoiceHeadsTheGroupsWithTheirCounts()
        {
            using (TestDatabase db = new TestDatabase())
            using (MainForm form = Open(db))
            {
                // Each entry holds the menu item's middle name, then the group headers in order of
                // first appearance in the newest-first list. Headers read "label : key (count)",
                // e.g. Type gives SuccessAudit, Information, Error and Warning. Hour keys cut
                // 09:30 down to 09:00, and "None" expects no groups.
                string[][] choices = {
                    new[] { "Machine", "Machine : HOST2 (3)", "Machine : HOST1 (3)" },
                    new[] { "Log", "Log : System (3)", "Log : Application (3)" },
                    new[] { "Type", "Type : SuccessAudit (1)", "Type : Information (2)", "Type : Error (2)", "Type : Warning (1)" },
                    new[] { "Source", "Source : Security (1)", "Source : Service Control Manager (1)", "Source : Disk (1)", "Source : Updater (1)", "Source : AppSource (2)" },
                    new[] { "EventID", "Event ID : 4624 (1)", "Event ID : 7036 (1)", "Event ID : 7 (1)", "Event ID : 2000 (1)", "Event ID : 1001 (1)", "Event ID : 1000 (1)" },
                    new[] { "Date", "Date : 2024-01-03 (2)", "Date : 2024-01-02 (2)", "Date : 2024-01-01 (2)" },
                    new[] { "Hour", "Hour : 2024-01-03 09:00 (1)", "Hour : 2024-01-03 08:00 (1)", "Hour : 2024-01-02 12:00 (1)", "Hour : 2024-01-02 09:00 (1)", "Hour : 2024-01-01 11:00 (1)", "Hour : 2024-01-01 10:00 (1)" },
                    new[] { "Month", "Month : 2024-01 (6)" },
                    new[] { "Summary", "Summary : An account was logged on (1)", "Summary : The service entered the running state (1)", "Summary : The device has a bad block (1)", "Summary : Update installed (1)", "Summary : Low memory warning (1)", "Summary : Disk failure on drive C (1)" },
                    new[] { "None" } };
                ListViewEx list = F<ListViewEx>(form, "lvwEvents");
                foreach (string[] choice in choices)
                {
                    Click(form, "groupBy" + choice[0] + "ToolStripMenuItem");
                    Assert.Equal(choice.Skip(1), list.Groups.Cast<ListViewGroup>().Select(g => g.Header));
                    Assert.Equal(choice[0] != "None", list.ShowGroups);
                    Assert.Equal(choice[0] != "None", F<ToolStripMenuItem>(form, "collapseAllToolStripMenuItem").Enabled);
                    // The stored setting is the ItemsGroupBy value of the same name, except that
                    // the Date item stores Day.
                    Assert.Equal((int)Enum.Parse(typeof(ItemsGroupBy), choice[0] == "Date" ? "Day" : choice[0]), Settings.Default.ItemsGroupBy);
                    // Grouping never adds or drops rows.
                    Assert.Equal(6, Rows(form).Length);
                }
                Click(form, "groupByLogToolStripMenuItem");
                Click(form, "collapseAllToolStripMenuItem");
                Click(form, "expandAllToolStripMenuItem");
                // Collapse and expand keep the two Log groups.
                Assert.Equal(2, list.Groups.Count);
            }
        }

        [Fact]
        public void HighlightsColorTheRowsPickedInEachDialog()
        {
            using (TestDatabase db = new TestDatabase())
            using (MainForm form = Open(db))
            {
                // One mark per row, "Y" for a yellow background, in list order.
                Func<string> colored = () => string.Join(",", F<ListViewEx>(form, "lvwEvents").Items.Cast<ListViewItem>()
                    .Select(i => i.BackColor == Color.Yellow ? "Y" : "-"));
                // The Event ID dialog lists the IDs as integers, so the boxed 7 finds its item. OK
                // highlights row 2.
                var seen = Ui.Run(() => Click(form, "toolStripButtonHighLightEventIDs"),
                    Ui.Fill(f => { CheckedListBox ids = Ui.All<CheckedListBox>(f).First(); ids.SetItemChecked(ids.Items.IndexOf(7), true); }, "OK"));
                Assert.Equal("-,-,Y,-,-,-", colored());
                // Highlights add up across dialogs: Updater marks row 3 as well as row 2.
                seen.AddRange(Ui.Run(() => Click(form, "toolStripButtonHighLightSources"),
                    Ui.Fill(f => { CheckedListBox sources = Ui.All<CheckedListBox>(f).First(); sources.SetItemChecked(sources.Items.IndexOf("Updater"), true); }, "OK")));
                Assert.Equal("-,-,Y,Y,-,-", colored());
                // The dialog lists a disabled log (greyed) only while View disabled is ticked, and
                // Reload lists a log added meanwhile.
                string addLog = "INSERT INTO machine_logs (machine, log_name, collector_id, last_poll_time, poll_frequency, max_entry_count, enabled, db_import_enabled) VALUES ";
                // A disabled log with no events, which the dialog hides unless disabled logs are
                // shown.
                db.Scalar(addLog + "('HOST3', 'Setup', 1, now(), 15, 1000, false, false)");
                var listed = new System.Collections.Generic.List<string>();
                // The dialog fills its list while pumping messages, so Ui.When holds the answer
                // until it shows 3 items: All and the two enabled logs.
                seen.AddRange(Ui.Run(() => Click(form, "toolStripButtonHighLightMachineLogs"),
                    Ui.When(f => Ui.All<ListView>(f).First().Items.Count == 3, Ui.Fill(f =>
                    {
                        ListView logs = Ui.All<ListView>(f).First();
                        Action list = () => listed.Add(string.Join(",", logs.Items.Cast<ListViewItem>()
                            .Select(i => i.Text + (i.ForeColor == Color.Gray ? " (grey)" : ""))));
                        Ui.All<CheckBox>(f).First().Checked = true;
                        list();
                        Ui.All<CheckBox>(f).First().Checked = false;
                        list();
                        db.Scalar(addLog + "('HOST4', 'Security', 1, now(), 15, 1000, true, false)");
                        Ui.Click("Reload")(f);
                        list();
                        // Checking HOST1\Application highlights its three rows, 3 to 5, on top of
                        // the earlier marks.
                        logs.Items.Cast<ListViewItem>().First(i => i.Text == "HOST1\\Application").Checked = true;
                    }, "OK"))));
                Assert.Equal(new[] { "All,HOST1\\Application,HOST2\\System,HOST3\\Setup (grey)", "All,HOST1\\Application,HOST2\\System",
                    "All,HOST1\\Application,HOST2\\System,HOST4\\Security" }, listed);
                Assert.Equal("-,-,Y,Y,Y,Y", colored());
                // The three dialog captions, in the order the buttons opened them.
                Assert.Equal(new[] { "Event ID filter", "Event source filter", "Machine-Log filter" }, seen);
            }
        }

        [Fact]
        public void DetailsShowTheSelectedRows()
        {
            using (TestDatabase db = new TestDatabase())
            {
                // An entry on HOST2\System older than every seeded one, so it becomes row 6. Its
                // message holds a backslash path, braces, an accented letter and a line break, all
                // of which must reach the detail text unchanged.
                db.Scalar(Insert + "VALUES (2, 'Error', '2023-12-31 23:00:00', 'Odd', 5, 'C:\\temp {x} caf\u00e9\nline two')");
                using (MainForm form = Open(db))
                {
                    RichTextBox details = F<RichTextBox>(form, "rtxtEntryDetail");
                    Select(form, 2, 6);
                    // The details pane updates while messages are pumped, so the test waits for
                    // its two-entry header.
                    Assert.True(Ui.Wait(() => details.Text.Contains("2 entry(s)")));
                    Assert.Contains("Machine\\Log: HOST2\\System", details.Text);
                    Assert.Contains("Source: Odd", details.Text);
                    Assert.Contains("C:\\temp {x} caf\u00e9\nline two", details.Text);
                    Assert.Contains("Repeats: 1", details.Text);
                    // Selects every row, including the added seventh one.
                    Select(form, 0, 1, 2, 3, 4, 5, 6);
                    Click(form, "showDetailsForAllSelectedItemsToolStripMenuItem");
                    Assert.Contains("7 entry(s)", details.Text);
                    Click(form, "selectAllToolStripMenuItem1");
                    // Select all in the details pane selects the whole text.
                    Assert.Equal(details.Text, details.SelectedText);
                    Click(form, "copyToolStripMenuItem");
                    // Copy puts the details on the clipboard, and they begin with the row 0
                    // Security entry.
                    Assert.Contains("Source: Security", Clipboard.GetText());
                    Assert.Equal("7 entry(s) listed", F<Label>(form, "lblDetailSummary").Text);
                }
            }
        }

        [Fact]
        public void ExportWritesAllOrTheSelectedEntriesAsCsv()
        {
            // A fresh folder under the temp path, so the files of separate runs cannot collide.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (TestDatabase db = new TestDatabase())
            {
                // Commas in the message become '_' and each line break "->".
                db.Scalar(Insert + "VALUES (1, 'Warning', '2023-12-31 23:00:00', 'Csv', 3, E'a,b\\r\\nc\\rd\\ne')");
                using (MainForm form = Open(db))
                {
                    Ui.Run(() => Click(form, "exportAllToolStripMenuItem"), Ui.SaveAs(Path.Combine(folder, "all.csv")));
                    string[] all = File.ReadAllLines(Path.Combine(folder, "all.csv"));
                    // The header line plus seven entries.
                    Assert.Equal(8, all.Length);
                    Assert.Equal("MachineName, Log, Type, DateTime, Source, EventID, Message", all[0]);
                    // Date and time are written as one field, joined by a space.
                    Assert.Equal("HOST2,System,SuccessAudit,2024-01-03 09:00:00,Security,4624,An account was logged on", all[1]);
                    // The added entry is the oldest, so it comes last. CRLF, CR and LF each become
                    // one "->", and the comma becomes '_'.
                    Assert.Equal("HOST1,Application,Warning,2023-12-31 23:00:00,Csv,3,a_b->c->d->e", all[7]);
                    // Rows are selected out of order, yet the expected file lists Disk before
                    // AppSource, as in the list.
                    Select(form, 4, 2);
                    Ui.Run(() => Click(form, "exportSelectedToolStripMenuItem"), Ui.SaveAs(Path.Combine(folder, "selected.csv")));
                    // Fields 4 and 5 of each line are the source and the event ID.
                    Assert.Equal(new[] { "Disk,7", "AppSource,1001" },
                        File.ReadAllLines(Path.Combine(folder, "selected.csv")).Skip(1).Select(l => string.Join(",", l.Split(',').Skip(4).Take(2))));
                }
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void FindSelectsTheNextMatchAndWrapsAround()
        {
            using (TestDatabase db = new TestDatabase())
            {
                // The added entry's second line stays out of the list's message column; the entry
                // becomes row 6.
                db.Scalar(Insert + "VALUES (1, 'Information', '2023-12-31 23:00:00', 'Long', 9, E'first line\\nhidden detail')");
                using (MainForm form = Open(db))
                {
                    ListViewEx list = F<ListViewEx>(form, "lvwEvents");
                    // Types into the Find dialog's first text box and clicks its Find button.
                    Func<string, Action<Form>> find = text => Ui.Fill(f => Ui.All<TextBox>(f).First().Text = text, "Find");
                    Func<string, int> next = text =>
                    {
                        // Each search must open exactly one window, the Find dialog, and leave
                        // exactly one row selected.
                        Assert.Equal(new[] { "Find" }, Ui.Run(() => Click(form, "findToolStripMenuItem"), find(text)));
                        return list.SelectedItems.Cast<ListViewItem>().Single().Index;
                    };
                    // Row 1 is the first message containing "the". The next search with "THE"
                    // matches row 2 regardless of case. After that, no later row matches, so the
                    // search wraps back to row 1.
                    Assert.Equal(1, next("the"));
                    Assert.Equal(2, next("THE"));
                    Assert.Equal(1, next("the"));
                    // "hidden" sits only in the message's second line, so the plain search fails
                    // and shows the not-found box, which is answered OK.
                    Assert.Equal(new[] { "Find", "No Found: Specified text was not found!" },
                        Ui.Run(() => Click(form, "findToolStripMenuItem"), find("hidden"), Ui.Click("OK")));
                    Click(form, "searchFullTextToolStripMenuItem");
                    // With full-text search on, the same word finds row 6.
                    Assert.Equal(6, next("hidden"));
                    // An empty search brings up a second window captioned Find, which Cancel
                    // dismisses.
                    Assert.Equal(new[] { "Find", "Find" }, Ui.Run(() => Click(form, "findToolStripMenuItem"), find(""), Ui.Click("Cancel")));
                }
            }
        }

        [Fact]
        public void PieChartsShowTheSlicesWithSmallOnesAsOther()
        {
            using (TestDatabase db = new TestDatabase())
            {
                // 50 entries: one entry is 2.0%, which goes to Other.
                db.Scalar(Insert + "SELECT 1, 'Error', '2024-01-01 10:00:00', 'Bulk', 1, 'bulk' FROM generate_series(1, 44)");
                using (MainForm form = Open(db))
                {
                    string[][] charts = {
                        new[] { "perMachine", "Machines", "HOST1 (94.0%)", "HOST2 (6.0%)" },
                        new[] { "perEventlog", "Eventlog", "Application (94.0%)", "System (6.0%)" },
                        new[] { "perType", "Type", "Error (92.0%)", "Information (4.0%)", "Other (4.0%)" },
                        new[] { "perDate", "Date", "2024-01-01 (92.0%)", "2024-01-02 (4.0%)", "2024-01-03 (4.0%)" },
                        new[] { "perHour", "Hour", "09:00 (4.0%)", "10:00 (90.0%)", "Other (6.0%)" },
                        new[] { "perDateHour", "Date + Hour", "2024-01-01 10:00 (90.0%)", "Other (10.0%)" },
                        new[] { "perSource", "Source", "AppSource (4.0%)", "Bulk (88.0%)", "Other (8.0%)" },
                        new[] { "perEventID", "Event ID", "1 (88.0%)", "Other (12.0%)" } };
                    foreach (string[] chart in charts)
                    {
                        Click(form, chart[0] + "ToolStripMenuItem");
                        // Each chart opens a new PieGraphView, and the last open one is the chart
                        // just opened.
                        PieGraphView pie = Application.OpenForms.OfType<PieGraphView>().Last();
                        Assert.Equal(chart[1], pie.Text);
                        Assert.Equal(chart.Skip(2), Ui.Field<string[]>(pie, "labels"));
                        Assert.Equal(chart.Skip(2), Ui.Field<string[]>(pie, "legend"));
                        // The slice values together count all 50 entries.
                        Assert.Equal(50m, Ui.Field<decimal[]>(pie, "values").Sum());
                        using (Bitmap image = new Bitmap(pie.Width, pie.Height))
                        {
                            pie.DrawToBitmap(image, new Rectangle(Point.Empty, image.Size));
                            // Samples every third pixel in both directions, enough to find the two
                            // colours without reading every pixel.
                            int[] pixels = (from x in Enumerable.Range(0, image.Width / 3) from y in Enumerable.Range(0, image.Height / 3)
                                            select image.GetPixel(x * 3, y * 3).ToArgb()).ToArray();
                            Assert.Contains(Color.SteelBlue.ToArgb(), pixels);
                            Assert.Contains(Color.Orange.ToArgb(), pixels);
                        }
                        // Closed before the next menu item opens another chart.
                        pie.Close();
                    }
                }
            }
        }

        [Fact]
        public void ViewsSetEveryFilterAndClosingSavesThePreviousSession()
        {
            // The file in the Personal folder that the second form offers as "Previous Session"
            // after the first form closes.
            string session = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DefaultInitialView.elvw");
            // Any existing session file is kept so the finally block can put it back.
            string kept = File.Exists(session) ? File.ReadAllText(session) : null;
            string path = Path.GetTempFileName();
            // Type 1 shows as "Error" once the view is chosen.
            new EventLogView { Name = "Disk errors", Sources = { "Disk" }, ShowAllSources = false, EventLogEntryType = 1 }.SaveViewToFile(path);
            try
            {
                // Removed so the first form starts without a Previous Session entry.
                File.Delete(session);
                using (TestDatabase db = new TestDatabase())
                {
                    using (MainForm form = Open(db, new StringCollection { path }))
                    {
                        ComboBox views = F<ComboBox>(form, "cboViews");
                        Assert.Equal(new[] { "No filter", "Disk errors" }, views.Items.Cast<object>().Select(v => v.ToString()));
                        views.SelectedIndex = 1;
                        Assert.Equal("7", Column(form, 6));
                        Assert.Equal("[Disk]", F<ListTextBox>(form, "listTextBoxSource").Text);
                        Assert.Equal("Error", F<ComboBox>(form, "cboTypeFilter").Text);
                        // Applying the first profile clears the view's filters, so all six rows
                        // return.
                        F<ListView>(form, "lvwProfiles").Items[0].Selected = true;
                        Click(form, "applyFilterProfileToolStripMenuItem");
                        Assert.Equal(6, Rows(form).Length);
                        Enter(form, "listTextBoxMLE", "host1");
                        // Closing saves the current filters, including the HOST1 log filter, as
                        // the session.
                        form.Close();
                    }
                    using (MainForm form = Open(db, new StringCollection { path }))
                    {
                        ComboBox views = F<ComboBox>(form, "cboViews");
                        // Previous Session sits between No filter and the predefined views.
                        Assert.Equal(new[] { "No filter", "Previous Session", "Disk errors" }, views.Items.Cast<object>().Select(v => v.ToString()));
                        views.SelectedIndex = 1;
                        Assert.Equal("[HOST1\\Application]", F<ListTextBox>(form, "listTextBoxMLE").Text);
                        // Restoring the session reapplies the HOST1 filter, which leaves its three
                        // entries.
                        Assert.Equal("2000,1001,1000", Column(form, 6));
                    }
                }
            }
            finally
            {
                // Restores the user's session file, or deletes the one the test created.
                File.Delete(path);
                if (kept != null)
                    File.WriteAllText(session, kept);
                else
                    File.Delete(session);
            }
        }

        [Fact]
        public void FilterPanelHidesAndShowsFromItsButtonsAndTheViewMenu()
        {
            using (TestDatabase db = new TestDatabase())
            using (MainForm form = Open(db))
            {
                Panel panel = F<Panel>(form, "panFilters");
                Panel details = F<Panel>(form, "panFilterDetails");
                ToolStripMenuItem menu = F<ToolStripMenuItem>(form, "viewHideFiltersToolStripMenuItem");
                // The height with the filter details shown, which is restored after each second
                // click.
                int expanded = panel.Height;
                foreach (string control in new[] { "cmdFilterPanelSizeToggle", "cmdFilterPanelSizeToggle2", "viewHideFiltersToolStripMenuItem" })
                {
                    Click(form, control);
                    // Collapsed, the panel shrinks to the top edge of the details panel, the
                    // details are hidden and the menu item is unchecked.
                    Assert.Equal(new object[] { details.Top, false, false }, new object[] { panel.Height, details.Visible, menu.Checked });
                    Click(form, control);
                    Assert.Equal(new object[] { expanded, true, true }, new object[] { panel.Height, details.Visible, menu.Checked });
                }
            }
        }

        [Fact]
        public void SavingSettingsKeepsTheOnesNotChangedInThisRun()
        {
            // Only ViewDisabledLogs is set here, as when MachineLogFilter closes.
            new Settings { ViewDisabledLogs = false }.Save();
            // A new Settings reads back what was saved. Database and SqlServer must still hold
            // values, so saving one changed setting must not blank the others.
            Settings after = new Settings();
            Assert.NotEqual("", after.Database);
            Assert.NotEqual("", after.SqlServer);
        }
    }
}

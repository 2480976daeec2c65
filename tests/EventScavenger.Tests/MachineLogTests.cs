/*
 * Drives the machine log commands of MainForm's menu, with a new TestDatabase for each test. It
 * checks two things: the dialog titles and message-box texts collected in seen, and the
 * machine_logs rows read back through the Logs query. Menu builds the action that opens a command,
 * and each test then supplies one handler per window it expects, in order. Then lets a handler
 * answer a message box and go on with the dialog behind it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EventReader.Controls;
using EventScavenger.Properties;
using Xunit;

namespace EventScavenger.Tests
{
    /// <summary>
    /// The Machine logs menu of MainForm on the seeded database (see TestDatabase), answered
    /// through the dialogs' own controls.
    /// </summary>
    public class MachineLogTests
    {
        /// <summary>
        /// Flattens the whole table into one string. Each row's nine columns are joined by commas,
        /// and rows are joined by " | " in machine_log_id order, with no poll filter shown as 0 and
        /// flags as t or f. For example, HOST1,Application,1,0,15,t,f,, is HOST1's Application log:
        /// collector 1, no filter, frequency 15, enabled, not imported, and empty import server and
        /// database.
        /// </summary>
        private const string Logs = "SELECT string_agg(concat_ws(',', machine, log_name, collector_id, coalesce(poll_filter_id, 0), poll_frequency, " +
            "enabled, db_import_enabled, db_import_server, db_import_database), ' | ' ORDER BY machine_log_id) FROM machine_logs";

        /// <summary>
        /// A static constructor runs once before the class is first used, so the variable is set
        /// before any test opens a dialog that lists a machine's logs.
        /// </summary>
        static MachineLogTests()
        {
            // Mono's EventLog reads local logs from folders there: '>>' lists Application.
            string eventLogs = Path.Combine(Path.GetTempPath(), "es-test-eventlogs");
            Directory.CreateDirectory(Path.Combine(eventLogs, "Application"));
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + eventLogs);
        }

        private static MainForm Open(TestDatabase db)
        {
            // Settings.Default is shared by every test, so grouping and predefined view paths are
            // reset before each form is built. The form is returned only once lvwEvents shows
            // entries.
            db.UseInSettings();
            Settings.Default.ItemsGroupBy = 0;
            Settings.Default.PredefineViewPaths = null;
            MainForm form = new MainForm();
            form.Show();
            Assert.True(Ui.Wait(() => Ui.Field<ListViewEx>(form, "lvwEvents").Items.Count > 0));
            return form;
        }

        private static Action Menu(Form form, string item, int selectRow = -1)
        {
            // The row is selected inside the action, just before the click, so edit commands act
            // on that row's entry. The default of -1 leaves the selection as it is.
            return () =>
            {
                if (selectRow >= 0)
                    Ui.Field<ListViewEx>(form, "lvwEvents").Items[selectRow].Selected = true;
                Ui.Field<ToolStripItem>(form, item).PerformClick();
            };
        }

        private static T C<T>(Form form, string name)
        {
            return Ui.Field<T>(form, name);
        }

        /// <summary>
        /// Answers a message box with button, then, once it has closed, does next on dialog.
        /// </summary>
        private static Action<Form> Then(string button, Func<Form> dialog, Action<Form> next)
        {
            return box =>
            {
                Ui.Click(button)(box);
                // The dialog comes through a function because it is known only after the test's
                // first handler has stored it. BeginInvoke queues next on the dialog's thread, so
                // it runs after the box has closed.
                dialog().BeginInvoke((Action)(() => next(dialog())));
            };
        }

        [Fact]
        public void AddSavesANewPolledLogWithTheLogListedByTheMachine()
        {
            using (TestDatabase db = new TestDatabase())
            using (MainForm form = Open(db))
            {
                var seen = Ui.Run(Menu(form, "addMachineLogToolStripMenuItem"), Ui.Fill(f =>
                {
                    C<ComboBox>(f, "cboCollector").SelectedIndex = 0;
                    C<TextBox>(f, "txtMachine").Text = "localhost";
                    Ui.Click(">>")(f);
                    C<ComboBox>(f, "cboLog").SelectedItem = "Application";
                    C<RadioButton>(f, "optEnabled").Checked = true;
                    C<NumericUpDown>(f, "frequencyNumericUpDown").Value = 30;
                    C<ComboBox>(f, "cboPollingFilter").SelectedIndex = 1;
                }, "OK"));
                Assert.Equal(new[] { "Machine Event Log" }, seen);
                // The new row sorts last by machine_log_id. Collector index 0 and filter index 1
                // are saved as ids 1 and 1, optEnabled gives t,f, and no import server or database
                // is stored.
                Assert.EndsWith(" | localhost,Application,1,1,30,t,f,,", (string)db.Scalar(Logs));
            }
        }

        [Fact]
        public void EditShowsTheSelectedEntrysLogAndSavesItToImport()
        {
            using (TestDatabase db = new TestDatabase())
            using (MainForm form = Open(db))
            {
                string shown = null;
                Ui.Run(Menu(form, "editMachineLogToolStripMenuItem", 0), Ui.Fill(f =>
                {
                    shown = string.Join("|", C<TextBox>(f, "txtMachine").Text, C<TextBox>(f, "txtMachine").ReadOnly,
                        C<ComboBox>(f, "cboLog").Text, C<ComboBox>(f, "cboCollector").Text, C<ComboBox>(f, "cboPollingFilter").Text,
                        C<TextBox>(f, "txtLastPollTime").Text, string.Join(",", C<ComboBox>(f, "cboServer").Items.Cast<object>()));
                    C<RadioButton>(f, "optImport").Checked = true;
                    C<ComboBox>(f, "cboServer").Text = "server2";
                }, "OK"));
                // Row 0 of the event list belongs to HOST2's System log. Its machine name is
                // read-only, and its server list holds the saved import server.
                Assert.Equal("HOST2|True|System|Collector1|ErrorsOnly|2024-01-03 10:00|oldserver", shown);
                // Choosing optImport turns enabled to f and db_import_enabled to t. The new server
                // is saved, and the database name olddb is kept.
                Assert.Equal("HOST1,Application,1,0,15,t,f,, | HOST2,System,1,1,5,f,t,server2,olddb", db.Scalar(Logs));
            }
        }

        [Fact]
        public void ClearEmptiesTheLogAndDeleteRemovesItWithItsEntries()
        {
            using (TestDatabase db = new TestDatabase())
            using (MainForm form = Open(db))
            {
                Form edit = null;
                var seen = Ui.Run(Menu(form, "editMachineLogToolStripMenuItem", 3),
                    f => { edit = f; Ui.Click("Clear")(f); }, Then("Yes", () => edit, Ui.Click("Cancel")));
                seen.AddRange(Ui.Run(Menu(form, "editMachineLogToolStripMenuItem", 0), Ui.Click("Delete"), Ui.Click("Yes")));
                Assert.Equal(new[] { "Machine Event Log",
                    "Clear: Are you sure you want to clear all event log entries in the database for this machine event log?",
                    "Machine Event Log", "Delete: Are you absolutely sure you want to delete this event log and all its data?" }, seen);
                // Only HOST1's log remains and no entries are left, so row 3's entries and those
                // of HOST2's log, deleted with it, were all the entries.
                Assert.Equal("HOST1,Application,1,0,15,t,f,,", db.Scalar(Logs));
                Assert.Equal(0L, db.Scalar("SELECT count(*) FROM event_entries"));
                Assert.Empty(Ui.Field<ListViewEx>(form, "lvwEvents").Items);
            }
        }

        [Fact]
        public void SetImportSavesThePickedLogsWithTheCheckedOrAcceptedDatabase()
        {
            using (TestDatabase db = new TestDatabase())
            using (MainForm form = Open(db))
            {
                Form import = null;
                // pick checks one row of lvwEventMachineLogs once it lists three items. The final
                // state shows that row 1 is HOST1's log and row 2 is HOST2's.
                Func<int, Action<Form>> pick = row => Ui.When(f => C<ListViewEx>(f, "lvwEventMachineLogs").Items.Count == 3,
                    Ui.Fill(f => C<ListViewEx>(f, "lvwEventMachineLogs").Items[row].Checked = true, "OK"));
                Func<string, Action<Form>> choose = database => Ui.Fill(f =>
                {
                    import = f;
                    C<ComboBox>(f, "cboServer").Text = TestDatabase.Server;
                    C<ComboBox>(f, "cboDatabase").Text = database;
                }, "OK");
                string fail = "Fail: Connection could not be verified!\r\nAccept anyway?";

                // The check fails: Cancel keeps the dialog open, No cancels, Yes accepts.
                var seen = Ui.Run(Menu(form, "setImportDatabaseToolStripMenuItem"), pick(1), choose("es_missing"),
                    Then("Cancel", () => import, Ui.Click("OK")), Ui.Click("No"));
                // Cancel on the warning keeps the dialog open, so OK raises the warning again, and
                // No then ends without saving, as the unchanged rows show.
                Assert.Equal(new[] { "Machine-Log filter", "Set Import Database", fail, fail }, seen);
                Assert.Equal("HOST1,Application,1,0,15,t,f,, | HOST2,System,1,1,5,t,f,oldserver,olddb", db.Scalar(Logs));
                seen = Ui.Run(Menu(form, "setImportDatabaseToolStripMenuItem"), pick(1), choose("es_missing"), Ui.Click("Yes"));
                Assert.Equal(fail, seen[2]);
                // The check passes: saved with no question.
                seen = Ui.Run(Menu(form, "setImportDatabaseToolStripMenuItem"), pick(2), choose(db.Database));
                // Only the two dialog titles appear, because a database that connects raises no
                // warning. Both picked logs are now import-only (f,t), and HOST1 keeps es_missing
                // from the accepted run.
                Assert.Equal(2, seen.Count);
                Assert.Equal("HOST1,Application,1,0,15,f,t," + TestDatabase.Server + ",es_missing | HOST2,System,1,1,5,f,t,"
                    + TestDatabase.Server + "," + db.Database, db.Scalar(Logs));
            }
        }

        [Fact]
        public void SaveIsRefusedWithoutCollectorMachineLogImportNamesOrAValidDate()
        {
            using (TestDatabase db = new TestDatabase())
            using (MainForm form = Open(db))
            {
                Form edit = null;
                Func<Form> dialog = () => edit;
                // Each OK on an incomplete form raises one message, answered with OK before the
                // next field is filled. The messages come in order: collector, machine, log,
                // import names, last poll time.
                var seen = Ui.Run(Menu(form, "addMachineLogToolStripMenuItem"),
                    f => { edit = f; Ui.Click("OK")(f); },
                    Then("OK", dialog, Ui.Fill(f => C<ComboBox>(f, "cboCollector").SelectedIndex = 0, "OK")),
                    Then("OK", dialog, Ui.Fill(f => C<TextBox>(f, "txtMachine").Text = "localhost", "OK")),
                    Then("OK", dialog, Ui.Fill(f =>
                    {
                        Ui.Click(">>")(f);
                        C<ComboBox>(f, "cboLog").SelectedItem = "Application";
                        C<RadioButton>(f, "optImport").Checked = true;
                        C<ComboBox>(f, "cboServer").Text = "server2";
                    }, "OK")),
                    Then("OK", dialog, Ui.Fill(f =>
                    {
                        C<ComboBox>(f, "cboDatabase").Text = "db2";
                        // Month 13 makes this text an invalid date/time.
                        C<TextBox>(f, "txtLastPollTime").Text = "2024-13-45";
                    }, "OK")),
                    Then("OK", dialog, Ui.Click("Cancel")));
                Assert.Equal(new[] { "Machine Event Log", "Collector: You must specify a collector!",
                    "Machine: You must specify a machine name!", "Log: You must specify a log name!",
                    "Imports: You must specify a server and database name for imports!",
                    "Last poll time: You must specify a valid date/time for last poll time!" }, seen);
                // Cancelling after the last message leaves only the two seeded logs.
                Assert.Equal(2L, db.Scalar("SELECT count(*) FROM machine_logs"));
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Text;
using Npgsql;

namespace EventScavenger
{
    /// <summary>
    /// Reads events and reads and writes machine logs in the EventScavenger database, a
    /// PostgreSQL database made from EventScavenger.sql. Server is a host name or the folder of
    /// the server's Unix socket; there is no password: over the socket the OS user logs in (peer
    /// authentication), as integrated security does on SQL Server.
    /// </summary>
    public class EventScavengerDAL
    {
        private const string MachineLogSelect = "SELECT m.machine_log_id, m.machine, m.log_name, m.collector_id, c.name, " +
            "COALESCE(m.poll_filter_id, 0), COALESCE(f.name, ''), m.last_poll_time, m.poll_frequency, m.max_entry_count, " +
            "m.enabled, m.db_import_enabled, m.db_import_server, m.db_import_database " +
            "FROM machine_logs m JOIN collectors c ON c.collector_id = m.collector_id " +
            "LEFT JOIN poll_filters f ON f.poll_filter_id = m.poll_filter_id";

        private string connectionString;

        public string Server { get; set; }
        public string Database { get; set; }
        public string LastError { get; set; }

        #region Event query
        /// <summary>
        /// The most entries GetEventEntries returns, the newest ones; 0 returns all.
        /// </summary>
        public int MaxCount { get; set; }
        public DateTime FromDate { get; set; } = DateTime.MinValue;
        public DateTime UntilDate { get; set; } = DateTime.MaxValue;
        public EventLogEntryTypes EventLogEntryType { get; set; }
        /// <summary>
        /// Text the message must hold, ignoring case; empty matches all.
        /// </summary>
        public string MessageFilter { get; set; } = "";
        /// <summary>
        /// Whether entries of logs that are neither polled nor imported are listed.
        /// </summary>
        public bool ViewDisabledMachineLogs { get; set; }
        /// <summary>
        /// Matched by machine and log name. Used only when ShowAllMachineLogs is false, and the
        /// same for the source and event ID lists below.
        /// </summary>
        public List<MachineLogEntry> MachineLogFilters { get; set; } = new List<MachineLogEntry>();
        public bool ShowAllMachineLogs { get; set; } = true;
        public List<string> SourceFilters { get; set; } = new List<string>();
        public bool ShowAllSources { get; set; } = true;
        public List<int> EventIdsVisible { get; set; } = new List<int>();
        public bool ViewAllEventIDs { get; set; } = true;
        #endregion

        #region Filter choices, read by each GetEventEntries (and GetMachineLogList)
        public List<MachineLogEntry> AvailableMachineLog { get; private set; } = new List<MachineLogEntry>();
        public List<string> AvailableSources { get; private set; } = new List<string>();
        public List<int> AvailableEventIDs { get; private set; } = new List<int>();
        #endregion

        public void SetConnection()
        {
            this.connectionString = new NpgsqlConnectionStringBuilder { Host = this.Server, Database = this.Database }.ConnectionString;
        }

        public bool TestConnection()
        {
            try
            {
                using (this.Open())
                {
                }
                return true;
            }
            catch (Exception ex)
            {
                this.LastError = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The entries that match the query, newest first.
        /// </summary>
        public List<EventEntry> GetEventEntries()
        {
            // Every value is passed; the conditions added use only those that apply.
            StringBuilder sql = new StringBuilder("SELECT m.machine, m.log_name, e.event_type, e.time_generated, e.source_name, " +
                "e.event_id, e.repeat, e.user_name, e.message FROM event_entries e " +
                "JOIN machine_logs m ON m.machine_log_id = e.machine_log_id WHERE e.time_generated BETWEEN @p0 AND @p1");
            if (this.EventLogEntryType != EventLogEntryTypes.All)
                sql.Append(" AND e.event_type = @p2");
            if (!string.IsNullOrEmpty(this.MessageFilter))
                sql.Append(" AND strpos(lower(e.message), lower(@p3)) > 0");
            if (!this.ViewDisabledMachineLogs)
                sql.Append(" AND (m.enabled OR m.db_import_enabled)");
            if (!this.ShowAllMachineLogs)
                sql.Append(" AND m.machine || '\\' || m.log_name = ANY(@p4)");
            if (!this.ShowAllSources)
                sql.Append(" AND e.source_name = ANY(@p5)");
            if (!this.ViewAllEventIDs)
                sql.Append(" AND e.event_id = ANY(@p6)");
            sql.Append(" ORDER BY e.time_generated DESC, e.event_entry_id DESC");
            if (this.MaxCount > 0)
                sql.Append(" LIMIT @p7");

            List<string> machineLogs = new List<string>();
            foreach (MachineLogEntry machineLog in this.MachineLogFilters)
            {
                machineLogs.Add(machineLog.Machine + "\\" + machineLog.LogName);
            }

            List<EventEntry> entries = this.Query(sql.ToString(), r => new EventEntry
            {
                MachineName = r.GetString(0),
                LogName = r.GetString(1),
                EventTypeName = r.GetString(2),
                TimeGenerated = r.GetDateTime(3),
                SourceName = r.GetString(4),
                EventID = r.GetInt32(5),
                Repeat = r.GetInt32(6),
                UserName = r.GetString(7),
                Message = r.GetString(8)
            }, this.FromDate, this.UntilDate, this.EventLogEntryType.ToString(), this.MessageFilter,
                machineLogs.ToArray(), this.SourceFilters.ToArray(), this.EventIdsVisible.ToArray(), this.MaxCount);

            this.GetMachineLogList(this.ViewDisabledMachineLogs);
            this.AvailableSources = this.Query("SELECT DISTINCT source_name FROM event_entries ORDER BY 1", r => r.GetString(0));
            this.AvailableEventIDs = this.Query("SELECT DISTINCT event_id FROM event_entries ORDER BY 1", r => r.GetInt32(0));
            return entries;
        }

        #region Machine logs
        /// <summary>
        /// Disabled logs (neither polled nor imported) are left out unless viewDisabled. The list
        /// is kept as AvailableMachineLog, which MachineLogFilter reads after asking for it.
        /// </summary>
        public List<MachineLogEntry> GetMachineLogList(bool viewDisabled)
        {
            return this.AvailableMachineLog = this.Query(MachineLogSelect + (viewDisabled ? "" : " WHERE m.enabled OR m.db_import_enabled") +
                " ORDER BY m.machine, m.log_name", ReadMachineLog);
        }

        /// <summary>
        /// The stored entry, or a new one (MachineLogID 0, empty names) when there is none.
        /// </summary>
        public MachineLogEntry GetMachineLogEntry(string machine, string logName)
        {
            List<MachineLogEntry> entries = this.Query(MachineLogSelect + " WHERE m.machine = @p0 AND m.log_name = @p1",
                ReadMachineLog, machine, logName);
            if (entries.Count > 0)
                return entries[0];
            return new MachineLogEntry { PollFrequency = 15, MaxEntryCount = 300000, LastPollTime = DateTime.Now };
        }

        /// <summary>
        /// Inserts the entry, or updates the stored one of the same machine and log, and sets
        /// its MachineLogID. A PollFilterID of 0 or below stores no filter. keepLastPollTime
        /// leaves a stored last poll time as it is (the collector keeps it).
        /// </summary>
        public void UpdateMachineLogEntry(MachineLogEntry entry, bool keepLastPollTime)
        {
            entry.MachineLogID = this.Query("INSERT INTO machine_logs (machine, log_name, collector_id, poll_filter_id, " +
                "last_poll_time, poll_frequency, max_entry_count, enabled, db_import_enabled, db_import_server, db_import_database) " +
                "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10) ON CONFLICT (machine, log_name) DO UPDATE SET " +
                "collector_id = EXCLUDED.collector_id, poll_filter_id = EXCLUDED.poll_filter_id, " +
                "last_poll_time = CASE WHEN @p11 THEN machine_logs.last_poll_time ELSE EXCLUDED.last_poll_time END, " +
                "poll_frequency = EXCLUDED.poll_frequency, max_entry_count = EXCLUDED.max_entry_count, enabled = EXCLUDED.enabled, " +
                "db_import_enabled = EXCLUDED.db_import_enabled, db_import_server = EXCLUDED.db_import_server, " +
                "db_import_database = EXCLUDED.db_import_database RETURNING machine_log_id", r => r.GetInt32(0),
                entry.Machine, entry.LogName, entry.CollectorId, entry.PollFilterID > 0 ? (object)entry.PollFilterID : null,
                entry.LastPollTime, entry.PollFrequency, entry.MaxEntryCount, entry.Enabled, entry.DBImportEnabled,
                entry.DBImportServer, entry.DBImportDatabase, keepLastPollTime)[0];
        }

        /// <summary>
        /// Deletes the machine log and its entries (one batch, so both or neither).
        /// </summary>
        public void DeleteMachineLog(int machineLogID)
        {
            this.Execute("DELETE FROM event_entries WHERE machine_log_id = @p0; DELETE FROM machine_logs WHERE machine_log_id = @p0", machineLogID);
        }

        public void ClearAllEntriesForMachineLog(int machineLogID)
        {
            this.Execute("DELETE FROM event_entries WHERE machine_log_id = @p0", machineLogID);
        }

        public List<Collector> GetCollectorList()
        {
            return this.Query("SELECT collector_id, name FROM collectors ORDER BY name",
                r => new Collector { Id = r.GetInt32(0), Name = r.GetString(1) });
        }

        public List<PollFilter> GetPollingFilterList()
        {
            return this.Query("SELECT poll_filter_id, name FROM poll_filters ORDER BY name",
                r => new PollFilter { PollFilterID = r.GetInt32(0), Name = r.GetString(1) });
        }

        /// <summary>
        /// The distinct (server, database) pairs that machine logs hold for imports, empty ones too.
        /// </summary>
        public List<Tuple<string, string>> GetExistingDBImportNames()
        {
            return this.Query("SELECT DISTINCT db_import_server, db_import_database FROM machine_logs ORDER BY 1, 2",
                r => Tuple.Create(r.GetString(0), r.GetString(1)));
        }

        private static MachineLogEntry ReadMachineLog(NpgsqlDataReader r)
        {
            return new MachineLogEntry
            {
                MachineLogID = r.GetInt32(0),
                Machine = r.GetString(1),
                LogName = r.GetString(2),
                CollectorId = r.GetInt32(3),
                Collector = r.GetString(4),
                PollFilterID = r.GetInt32(5),
                PollingFilterName = r.GetString(6),
                LastPollTime = r.GetDateTime(7),
                PollFrequency = r.GetInt32(8),
                MaxEntryCount = r.GetInt32(9),
                Enabled = r.GetBoolean(10),
                DBImportEnabled = r.GetBoolean(11),
                DBImportServer = r.GetString(12),
                DBImportDatabase = r.GetString(13)
            };
        }
        #endregion

        #region Helpers
        private NpgsqlConnection Open()
        {
            NpgsqlConnection connection = new NpgsqlConnection(this.connectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// The values become the parameters @p0, @p1, ... (null is SQL NULL).
        /// </summary>
        private NpgsqlCommand Command(NpgsqlConnection connection, string sql, object[] values)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.Add(new NpgsqlParameter("p" + i, values[i] ?? DBNull.Value));
            }
            return command;
        }

        private void Execute(string sql, params object[] values)
        {
            using (NpgsqlConnection connection = this.Open())
            using (NpgsqlCommand command = this.Command(connection, sql, values))
            {
                command.ExecuteNonQuery();
            }
        }

        private List<T> Query<T>(string sql, Func<NpgsqlDataReader, T> read, params object[] values)
        {
            List<T> results = new List<T>();
            using (NpgsqlConnection connection = this.Open())
            using (NpgsqlCommand command = this.Command(connection, sql, values))
            using (NpgsqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    results.Add(read(reader));
                }
            }
            return results;
        }
        #endregion
    }
}

using System;
using System.IO;
using EventScavenger;
using EventScavenger.Properties;
using Npgsql;

namespace EventScavenger.Tests
{
    /// <summary>
    /// A fresh PostgreSQL database made from the shipped EventScavenger.sql and seeded; dropped on
    /// Dispose. The local server is reached over its Unix socket as the OS user, who must be
    /// allowed to create databases.
    /// Seed: collector 1 "Collector1"; poll filter 1 "ErrorsOnly";
    /// machine log 1 HOST1\Application (polled, no filter), machine log 2 HOST2\System (polled,
    /// filter 1, import names oldserver/olddb, import off); their events in 2024-01 (see Seed).
    /// </summary>
    public sealed class TestDatabase : IDisposable
    {
        public const string Server = "/var/run/postgresql";

        private const string Seed = @"
INSERT INTO collectors (name) VALUES ('Collector1');
INSERT INTO poll_filters (name) VALUES ('ErrorsOnly');
INSERT INTO machine_logs (machine, log_name, collector_id, poll_filter_id, last_poll_time, poll_frequency, max_entry_count,
    enabled, db_import_enabled, db_import_server, db_import_database) VALUES
    ('HOST1', 'Application', 1, NULL, '2024-01-03 10:00:00', 15, 300000, true, false, '', ''),
    ('HOST2', 'System', 1, 1, '2024-01-03 10:00:00', 5, 1000, true, false, 'oldserver', 'olddb');
INSERT INTO event_entries (machine_log_id, event_type, time_generated, source_name, event_id, repeat, user_name, message) VALUES
    (1, 'Error', '2024-01-01 10:00:00', 'AppSource', 1000, 1, 'alice', 'Disk failure on drive C'),
    (1, 'Warning', '2024-01-01 11:00:00', 'AppSource', 1001, 3, 'bob', 'Low memory warning'),
    (1, 'Information', '2024-01-02 09:30:00', 'Updater', 2000, 1, '', 'Update installed'),
    (2, 'Error', '2024-01-02 12:00:00', 'Disk', 7, 1, 'SYSTEM', 'The device has a bad block'),
    (2, 'Information', '2024-01-03 08:00:00', 'Service Control Manager', 7036, 1, 'SYSTEM', 'The service entered the running state'),
    (2, 'SuccessAudit', '2024-01-03 09:00:00', 'Security', 4624, 1, 'carol', 'An account was logged on');";

        public TestDatabase()
        {
            this.Database = "es_test_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Run("postgres", "CREATE DATABASE " + this.Database);
            Run(this.Database, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EventScavenger.sql")) + Seed);
        }

        public string Database { get; private set; }

        /// <summary>
        /// A DAL on this database, connection set.
        /// </summary>
        public EventScavengerDAL NewDAL()
        {
            EventScavengerDAL dal = new EventScavengerDAL { Server = Server, Database = this.Database };
            dal.SetConnection();
            return dal;
        }

        /// <summary>
        /// Points Settings.Default (what MainForm connects to) at this database, not saved.
        /// </summary>
        public void UseInSettings()
        {
            Settings.Default.SqlServer = Server;
            Settings.Default.Database = this.Database;
        }

        /// <summary>
        /// The first column of the first row, e.g. a count(*) for a check.
        /// </summary>
        public object Scalar(string sql)
        {
            using (NpgsqlConnection connection = Connect(this.Database))
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
            {
                return command.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            NpgsqlConnection.ClearAllPools();
            Run("postgres", "DROP DATABASE IF EXISTS " + this.Database + " WITH (FORCE)");
        }

        private static NpgsqlConnection Connect(string database)
        {
            NpgsqlConnection connection = new NpgsqlConnection("Host=" + Server + ";Database=" + database + ";Pooling=false");
            connection.Open();
            return connection;
        }

        private static void Run(string database, string sql)
        {
            using (NpgsqlConnection connection = Connect(database))
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
            {
                command.ExecuteNonQuery();
            }
        }
    }
}

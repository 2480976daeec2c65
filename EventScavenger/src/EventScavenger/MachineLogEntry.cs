using System;

namespace EventScavenger
{
    /// <summary>
    /// A machine and event log pair with its collecting settings. Enabled means polled by its
    /// collector, DBImportEnabled imported from another database; neither means disabled.
    /// </summary>
    public class MachineLogEntry
    {
        public int MachineLogID { get; set; }
        public string Machine { get; set; } = "";
        public string LogName { get; set; } = "";
        public int CollectorId { get; set; }
        public string Collector { get; set; } = "";
        public int PollFilterID { get; set; }
        public string PollingFilterName { get; set; } = "";
        public DateTime LastPollTime { get; set; }
        public int PollFrequency { get; set; }
        public int MaxEntryCount { get; set; }
        public bool Enabled { get; set; }
        public bool DBImportEnabled { get; set; }
        public string DBImportServer { get; set; } = "";
        public string DBImportDatabase { get; set; } = "";
    }
}

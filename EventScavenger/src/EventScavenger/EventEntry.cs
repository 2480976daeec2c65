/*
 * Holds one event log entry as read from the database, and compares entries by the value of every
 * field.
 */
using System;

namespace EventScavenger
{
    public class EventEntry
    {
        public string MachineName { get; set; }
        public string LogName { get; set; }
        /// <summary>
        /// One of the EventLogEntryTypes names other than All.
        /// </summary>
        public string EventTypeName { get; set; }
        public DateTime TimeGenerated { get; set; }
        public string SourceName { get; set; }
        public int EventID { get; set; }
        public int Repeat { get; set; }
        public string UserName { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Two entries are equal only when all nine properties match; strings compare by value, and
        /// two nulls count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            EventEntry other = obj as EventEntry;
            return other != null && this.MachineName == other.MachineName && this.LogName == other.LogName
                && this.EventTypeName == other.EventTypeName && this.TimeGenerated == other.TimeGenerated
                && this.SourceName == other.SourceName && this.EventID == other.EventID
                && this.Repeat == other.Repeat && this.UserName == other.UserName && this.Message == other.Message;
        }

        public override int GetHashCode()
        {
            // Uses only the time and the event ID, which equal entries share, so equal entries
            // always hash alike, while entries differing elsewhere may collide.
            return this.TimeGenerated.GetHashCode() ^ this.EventID;
        }
    }
}

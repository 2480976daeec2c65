using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace EventScavenger
{
    /// <summary>
    /// A named set of filters, kept as XML in a .elvw file and listed in the views box by name.
    /// Every "show all" flag starts set, so a new view filters nothing.
    /// </summary>
    public class EventLogView
    {
        public string Name { get; set; } = "";
        public List<MachineLogEntry> MachineLogs { get; set; } = new List<MachineLogEntry>();
        public bool ShowAllLogs { get; set; } = true;
        public List<int> EventIds { get; set; } = new List<int>();
        public bool ShowAllEventIDs { get; set; } = true;
        public List<string> Sources { get; set; } = new List<string>();
        public bool ShowAllSources { get; set; } = true;
        public int EventLogEntryType { get; set; }
        public string FilterText { get; set; } = "";

        public static EventLogView LoadViewFromFile(string path)
        {
            using (FileStream stream = File.OpenRead(path))
                return (EventLogView)new XmlSerializer(typeof(EventLogView)).Deserialize(stream);
        }

        public void SaveViewToFile(string path)
        {
            using (FileStream stream = File.Create(path))
                new XmlSerializer(typeof(EventLogView)).Serialize(stream, this);
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}

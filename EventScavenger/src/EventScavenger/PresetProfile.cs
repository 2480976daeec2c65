/*
 * Turns a saved view file into a profile for the profiles list. The file is read as an
 * EventLogView, and its fields are copied one by one into a new PresetProfile.
 */
namespace EventScavenger
{
    /// <summary>
    /// A filter profile of the profiles list. Its file is a saved view.
    /// </summary>
    public class PresetProfile : EventLogView
    {
        public PresetProfile(string name)
        {
            this.Name = name;
        }

        public static PresetProfile LoadFilterProfileFromFile(string path)
        {
            // The profile's name comes from the view stored in the file, not from the path.
            EventLogView view = LoadViewFromFile(path);
            // LoadViewFromFile returns an EventLogView rather than a PresetProfile, so its values
            // are copied into a new object.
            return new PresetProfile(view.Name)
            {
                MachineLogs = view.MachineLogs,
                ShowAllLogs = view.ShowAllLogs,
                EventIds = view.EventIds,
                ShowAllEventIDs = view.ShowAllEventIDs,
                Sources = view.Sources,
                ShowAllSources = view.ShowAllSources,
                EventLogEntryType = view.EventLogEntryType,
                FilterText = view.FilterText
            };
        }
    }
}

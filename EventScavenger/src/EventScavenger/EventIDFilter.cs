/*
 * Fills the dialog with AvailableEventIDs, checking those in SelectedIds. On OK it replaces
 * SelectedIds with the checked IDs, and Cancel leaves them as they were.
 */
namespace EventScavenger
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Picks event IDs from those the data access object has seen.
    /// </summary>
    public class EventIDFilter : CheckedListFilter
    {
        public EventIDFilter()
            : base("EventIDFilter", "Event ID filter", 227)
        {
        }

        public List<int> SelectedIds { get; set; } = new List<int>();

        public DialogResult Show(EventScavengerDAL sqlEventSource)
        {
            // AvailableEventIDs holds what the last GetEventEntries read, so this list is empty
            // before the first query.
            DialogResult result = this.ShowItems(sqlEventSource.AvailableEventIDs, this.SelectedIds);
            if (result == DialogResult.OK)
                this.SelectedIds = this.CheckedItems.Cast<int>().ToList();
            return result;
        }
    }
}

/*
 * Fills the dialog with AvailableSources, checking those in SelectedSources. On OK it replaces
 * SelectedSources with the checked names, and Cancel keeps the old selection.
 */
namespace EventScavenger
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Picks event sources from those the data access object has seen.
    /// </summary>
    public class EventSourceFilter : CheckedListFilter
    {
        public EventSourceFilter()
            : base("EventSourceFilter", "Event source filter", 300)
        {
        }

        public List<string> SelectedSources { get; set; } = new List<string>();

        public DialogResult Show(EventScavengerDAL sqlEventSource)
        {
            DialogResult result = this.ShowItems(sqlEventSource.AvailableSources, this.SelectedSources);
            // The cast holds because every listed item came from AvailableSources, a list of
            // strings.
            if (result == DialogResult.OK)
                this.SelectedSources = this.CheckedItems.Cast<string>().ToList();
            return result;
        }
    }
}

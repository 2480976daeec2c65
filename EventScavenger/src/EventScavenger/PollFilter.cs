/*
 * Pairs a poll filter's ID with a name, which ToString returns.
 */
namespace EventScavenger
{
    public class PollFilter
    {
        public int PollFilterID { get; set; }
        public string Name { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}

/*
 * Holds a collector's ID and name, and ToString returns the name.
 */
namespace EventScavenger
{
    public class Collector
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}

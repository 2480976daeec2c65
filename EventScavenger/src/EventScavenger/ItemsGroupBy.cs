/*
 * Ten grouping choices, with None first as the default value 0.
 */
namespace EventScavenger
{
    public enum ItemsGroupBy
    {
        None,
        Machine,
        Log,
        Type,
        Source,
        EventID,
        Day,
        Hour,
        Month,
        Summary
    }
}

namespace EventScavenger
{
    /// <summary>
    /// The order matches cboTypeFilter's items, so its SelectedIndex casts straight to this; 0 is every type.
    /// </summary>
    public enum EventLogEntryTypes
    {
        All,
        Error,
        Warning,
        Information,
        SuccessAudit,
        FailureAudit
    }
}

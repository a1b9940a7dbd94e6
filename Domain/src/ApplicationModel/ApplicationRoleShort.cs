namespace Domain.ApplicationModel
{
    /// <summary>
    /// A role reduced to its id and shortcut.
    /// </summary>
    public class ApplicationRoleShort
    {
        public int Id { get; set; }
        public string Shortcut { get; set; }
    }
}

namespace Domain.ApplicationModel
{
    /// <summary>
    /// Parent ids of a role's link to an HR component: 0 grants the role the component itself, a
    /// positive id grants it under that parent element, and NoRights names no parent, so the link
    /// grants nothing.
    /// </summary>
    public static class ApplicationRoleHrAccess
    {
        public const int NoRights = -1;
    }
}

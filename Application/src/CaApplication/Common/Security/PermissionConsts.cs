namespace Application.CaApplication.Common.Security;

public static class PermissionConsts
{
    public static class Ca
    {
        /// <summary>
        /// The permission that lets a user view resources.
        /// </summary>
        public const string ResourceListRead = "149";
    }
}

namespace Domain;

/// <summary>
/// Names of the roles that role-based authorization checks.
/// </summary>
public static class Consts
{
    public static class Role
    {
        public const string Admin = "Admin";
        public const string UserHrComponentsAdmin = "UserHrComponentsAdmin";
        public const string managerHR = "managerHR";
    }
}

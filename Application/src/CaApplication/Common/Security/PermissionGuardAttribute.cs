namespace Application.CaApplication.Common.Security;

/// <summary>
/// The request is sent only for a caller who holds the named permission.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public sealed class PermissionGuardAttribute : Attribute
{
    public string PermissionQueryName { get; set; }
}

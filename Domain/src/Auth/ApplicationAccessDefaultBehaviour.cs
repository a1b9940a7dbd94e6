/*
 * Default access behaviours numbered in declaration order from Public at 0 to Allow at 13. None is
 * 6, so default(T) is Public.
 */
namespace Domain.Auth;

public enum ApplicationAccessDefaultBehaviour
{
    Public,
    Private,
    Structure,
    Group,
    User,
    Locked,
    None,
    RequireExplicitAccess,
    OwnerRules,
    MarkedNegativeOrPositiveRules,
    OwnerOnly,
    JustRules,
    Deny,
    Allow,
}

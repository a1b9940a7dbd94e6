/*
 * Visibility modes: None is 4, so default(T) is FullSecure.
 */
namespace Domain.Enums;

public enum ApplicationVisibilityType
{
    FullSecure,
    CreationRestrict,
    View,
    Execute,
    None,
    Create,
}

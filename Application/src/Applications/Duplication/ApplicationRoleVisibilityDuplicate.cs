/*
 * Record pairing a role name with an ApplicationVisibilityType value from Domain.Enums.
 */
using Domain.Enums;

namespace Application.Applications.Duplication
{
    public record ApplicationRoleVisibilityDuplicate
    {
        public string RoleName { get; init; }
        public ApplicationVisibilityType Type { get; init; }
    }
}

/*
 * Record pairing a role name with an AllowWithoutLimitations flag, both set at initialization.
 */
namespace Application.Applications.Duplication
{
    public record CancelApplicationRoleDuplicate
    {
        public bool AllowWithoutLimitations { get; init; }
        public string RoleName { get; init; }
    }
}

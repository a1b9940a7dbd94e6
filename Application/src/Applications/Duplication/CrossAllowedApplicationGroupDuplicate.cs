/*
 * Record holding a single group name string that can only be set at initialization.
 */
namespace Application.Applications.Duplication
{
    public record CrossAllowedApplicationGroupDuplicate
    {
        public string GroupName { get; init; }
    }
}

/*
 * Abstract base record that holds one role name string and can only be instantiated through
 * derived records.
 */
namespace Application.Applications.Duplication.Abstractions
{
    public abstract record ApplicationRoleRelationDuplicate
    {
        public string RoleName { get; init; }
    }
}

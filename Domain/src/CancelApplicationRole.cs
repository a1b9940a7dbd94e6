/*
 * Links a role to an application with an AllowWithoutLimitations flag, on top of BaseEntity.
 */
using Domain.Abstractions;

namespace Domain
{
    public class CancelApplicationRole : BaseEntity
    {
        public bool AllowWithoutLimitations { get; set; }
        public ApplicationRole Role { get; set; }
        public int RoleId { get; set; }
        public Application Application { get; set; }
        public int ApplicationId { get; set; }
    }
}

/*
 * A rounding rule for a company that can also be tied to a user: a direction, a rounding type and
 * a step, with a SortOrder value. UserId is nullable, so a row may name no user.
 */
using Domain.Enums;
using Domain.WorkTimes;

namespace Domain
{
    public class ApplicationUserRcpSettings
    {
        public int Id { get; set; }

        public Guid CompanyId { get; set; }
        public Company Company { get; set; }

        public string? UserId { get; set; }
        public ApplicationUser? User { get; set; }

        public ScheduleRoundingType Direction { get; set; }

        public int SortOrder { get; set; }
        public WorkTimeRounding RoundingType { get; set; }
        public int RoundingStep { get; set; }
    }
}

/*
 * Per-user, per-company working-time settings: billing period length and its start date, daily and
 * weekly norms and limits, a yearly overtime limit, and switches for scheduling rules and alerts.
 * GetBillingPeriod falls back to Month1 when the stored value is not a defined BillingPeriod
 * member. GetStartDateOfWorkSchemePeriod uses that length to step from BillingPeriodStartDate to
 * the period that contains a given month.
 */
using Domain.Enums;
using Domain.Helpers;
using System.ComponentModel.DataAnnotations;

namespace Domain
{
    public class ApplicationUserWorkScheme
    {
        public int Id { get; set; }

        public Company Company { get; set; }
        public Guid CompanyId { get; set; }

        public string? LastModifiedUserId { get; set; }

        [Required]
        public string UserId { get; set; }
        public ApplicationUser User { get; set; }

        public BillingPeriod BillingPeriod { get; set; }
        public DateTime BillingPeriodStartDate { get; set; }

        public short DailyNorm { get; set; }
        public short DailyLimit { get; set; }

        public short WeeklyNorm { get; set; }
        public short WeeklyLimit { get; set; }

        public short OvertimeYearLimit { get; set; }

        public bool AllowChangeScheduleOverLimit { get; set; } = false;
        public bool BlockSchedulingOverNormInBillingPeriod { get; set; } = false;

        // Alerty
        public bool DisableFreeDaysNotPlannedAlert { get; set; } = false;
        public bool DisableSameDayWorkAlert { get; set; } = false;
        public bool DisableDailyRestInterruptedAlert { get; set; } = false;
        public bool DisableWeeklyNormExceededAlert { get; set; } = false;

        public ApplicationUserWorkScheme() { }

        public ApplicationUserWorkScheme(Guid companyId, string userId)
        {
            CompanyId = companyId;
            UserId = userId;
        }

        /// <summary>
        /// A stored integer that is not a defined BillingPeriod member is replaced by Month1. That
        /// keeps the month arithmetic in GetStartDateOfWorkSchemePeriod on a known value.
        /// </summary>
        public BillingPeriod GetBillingPeriod()
        {
            BillingPeriod AllowedBillingPeriod = this.BillingPeriod;
            if (Enum.IsDefined(typeof(BillingPeriod), this.BillingPeriod) == false)
            {
                AllowedBillingPeriod = BillingPeriod.Month1;
            }
            return AllowedBillingPeriod;
        }

        /// <summary>
        /// Moves the date to the first of its month, then steps forward from BillingPeriodStartDate
        /// by the enum's integer value in months until it reaches or passes that date. On overshoot
        /// it steps back one period. Example: start in January, length 3, any day in May gives May
        /// 1. The steps go to April, then July; July overshoots, so April 1 is returned. Months
        /// before the start date give null. An exact match needs BillingPeriodStartDate on a first
        /// of month with no time part.
        /// </summary>
        public DateTime? GetStartDateOfWorkSchemePeriod(DateTime dateToFetch)
        {
            dateToFetch = dateToFetch.GetFirstDayOfMonth();
            if (dateToFetch < BillingPeriodStartDate)
            {
                return null;
            }
            BillingPeriod billingPeriod = GetBillingPeriod();
            var dateEdited = this.BillingPeriodStartDate;           
            while(dateEdited < dateToFetch)
            {
                dateEdited = dateEdited.AddMonths((int)billingPeriod);
            }
            if(dateEdited == dateToFetch)
            {
                return dateEdited;
            }
            return dateEdited.AddMonths((int)billingPeriod * -1);
        }

        public int WeeklyRestDaySize { get; set; }
    }
}

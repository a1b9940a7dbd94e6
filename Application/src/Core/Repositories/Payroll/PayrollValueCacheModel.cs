/*
 * Plain data record of one numeric payroll value for a user and company, linked by integer ids to
 * a component, a period, a period name entry and three period dates.
 */
using System;

namespace Application.Core.Repositories.Payroll
{
    public class PayrollValueCacheModel
    {
        public int Id { get; set; }
        public string UserId { get; set; }
        public int ComponentModelId { get; set; }
        public Guid CompanyId { get; set; }
        public double Value { get; set; }
        public int PeriodId { get; set; }
        public int PeriodNameDictionaryId { get; set; }
        public int BasePeriodDateId { get; set; }
        public int TaxPeriodDateId { get; set; }
        public int ZusPeriodDateId { get; set; }
    }
}

/*
 * Holds one company's overtime settings: a calculation type, optional links to three Application
 * records for day, hour and holiday-hour collection, a start date, a closure period, billing
 * period ids and a tolerance.
 */
using Domain.Enums;
using System.ComponentModel.DataAnnotations.Schema;

namespace Domain;

public class CompanyOvertimeConfiguration
{
  public int Id { get; set; }
  public OvertimeCalculationType CalculationType { get; set; }
  public bool AlwaysAsOwner { get; set; }

  /// <summary>
  /// Each ForeignKey attribute binds its navigation to the nullable id beneath it, so any of the
  /// three applications may be absent.
  /// </summary>
  [ForeignKey(nameof(DayCollectApplicationId))]
  public Application DayCollectApplication { get; set; }
  public int? DayCollectApplicationId { get; set; }

  [ForeignKey(nameof(HourCollectApplicationId))]
  public Application HourCollectApplication { get; set; }
  public int? HourCollectApplicationId { get; set; }

  [ForeignKey(nameof(HolidayHourCollectApplicationId))]
  public Application HolidayHourCollectApplication { get; set; }
  public int? HolidayHourCollectApplicationId { get; set; }
  public DateTime? StartDate { get; set; }

  public OvertimeClosurePeriod ClosurePeriod { get; set; }

  public int? TypeOfBillingPeriodElementId { get; set; }
  public int? TypeOfBillingPeriodParentId { get; set; }
  public int? OvertimeTolerance { get; set; }
  public Company Company { get; set; }
  public Guid CompanyId { get; set; }

  public CompanyOvertimeConfiguration() : base() { }
  /// <summary>
  /// Sets only the owning company id; every other setting keeps its default value.
  /// </summary>
  public CompanyOvertimeConfiguration(Guid companyId) : this()
  {
    CompanyId = companyId;
  }
}

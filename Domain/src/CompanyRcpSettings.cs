/*
 * Stores one rounding rule for a company: a direction, a work time rounding type and a step, plus
 * a SortOrder number.
 */
using Domain.Enums;
using Domain.WorkTimes;

namespace Domain;

public class CompanyRcpSettings
{
  public int Id { get; set; }
  public Guid CompanyId { get; set; }
  public Company Company { get; set; }
  public ScheduleRoundingType Direction { get; set; }
  public int SortOrder { get; set; }
  public WorkTimeRounding RoundingType { get; set; }
  public int RoundingStep { get; set; }
}

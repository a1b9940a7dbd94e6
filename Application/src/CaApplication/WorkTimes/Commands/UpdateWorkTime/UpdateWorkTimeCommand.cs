/*
 * A MediatR request with no response value, carrying an entry's Id, owner, company, day, optional
 * times and coordinates, type and origin.
 */
using MediatR;

namespace Application.CaApplication.WorkTimes.Commands.UpdateWorkTime;

public class UpdateWorkTimeCommand : IRequest
{
  public int Id { get; set; }
  public Guid CompanyId { get; set; }
  /// <summary>
  /// null! only silences the nullable warning; a sender must set it.
  /// </summary>
  public string UserId { get; set; } = null!;
  public DateTime Day { get; set; }
  public DateTime? StartDate { get; set; }
  public DateTime? EndDate { get; set; }
  public double? StartLatitude { get; set; }
  public double? StartLongitude { get; set; }
  public double? EndLatitude { get; set; }
  public double? EndLongitude { get; set; }
  public Domain.WorkTimeType TimeType { get; set; }
  public Domain.WorkTimes.WorkTimeOrigin Origin { get; set; }
}

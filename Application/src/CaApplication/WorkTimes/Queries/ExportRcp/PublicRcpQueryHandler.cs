/*
 * Builds a per-employee export of work times entirely from caches. It takes the company's users,
 * each with its external id for that company, and their cached work times on or after an optional
 * start date, each written as a date with entrance and exit times of day, last modification and
 * type.
 */
using Application.Core.Container;
using Application.Core.Models.Dto;
using Application.Core.Solid.Cache;
using MediatR;

namespace Application.CaApplication.WorkTimes.Queries.ExportRcp;

public sealed class PublicRcpQueryHandler(ICacheManager cacheManager, ICache cache) : IRequestHandler<PublicRcpQuery, List<PublicTransportRcpModel>>
{
  public Task<List<PublicTransportRcpModel>> Handle(PublicRcpQuery request, CancellationToken cancellationToken)
  {
    var users = cache.GetUsersByCompany(request.CompanyId, true);
    var workTimes = cacheManager.WorkTimeCache.GetCache().AsEnumerable();
    
    if (request.StartDate is not null)
      workTimes = workTimes.Where(x => x.Date >= request.StartDate.Value);

    // Materialised once so the per-user filter below does not re-run the date filter for every
    // user.
    workTimes = workTimes.ToList();
    
    var result = new List<PublicTransportRcpModel>();
    
    foreach (var user in users)
    {
      // Users without a foreign id for this company are left out.
      var foreignId = user.ForeignIds.FirstOrDefault(x => x.CompanyId == request.CompanyId);
      if (foreignId is null)
        continue;

      var employeeRcp = new PublicTransportRcpModel
      {
        UserId = user.Id,
        EmployeeErpId = foreignId.ForeignId,
        WorkingHours = []
      };

      foreach (var workTimeModel in workTimes.Where(x => x.UserId == user.Id))
      {
        // Date is formatted year-month-day with dashes; LastModified falls back to Created when
        // the entry was never modified.
        employeeRcp.WorkingHours.Add(new PublicTransportWorkingHoursModel
        {
          Date = workTimeModel.Date.ToString("yyyy-MM-dd"),
          From = workTimeModel.Entrance?.TimeOfDay,
          To = workTimeModel.Exit?.TimeOfDay,
          LastModified = workTimeModel.LastModified ?? workTimeModel.Created,
          TypeOfWork = workTimeModel.TimeType.ToString()
        });
      }

      // Employees with no matching work times are left out of the result.
      if (employeeRcp.WorkingHours.Count > 0)
        result.Add(employeeRcp);
    }
    
    return Task.FromResult(result);
  }
}

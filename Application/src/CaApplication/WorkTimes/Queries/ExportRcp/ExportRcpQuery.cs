/*
 * Builds an export of recorded working hours for one company, grouped per employee under that
 * employee's external identifier for the company. The handler reads the company's users from one
 * cache and every work time entry from the work-time cache. It drops entries of the excluded types
 * and, when a start date is given, entries before it. Each user with a matching foreign id gets
 * one model holding their remaining entries, and users without a foreign id or without entries are
 * left out. The work runs synchronously over cached data and is returned as a completed task.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Application.Core.Container;
using Application.Core.Models.Dto;
using Application.Core.Solid.Cache;
using Domain;
using Domain.Helpers;
using MediatR;

namespace Application.CaApplication.WorkTimes.Queries.ExportRcp
{
    public class ExportRcpQuery : IRequest<List<TransportRcpModel>>
    {
        [Required]
        public Guid CompanyId { get; init; }
        
        /// <summary>
        /// Optional inclusive lower bound on entry dates; when null, entries of every date are
        /// exported.
        /// </summary>
        public DateTime? StartDate { get; init; }
    }

    public class ExportRcpQueryHandler : IRequestHandler<ExportRcpQuery, List<TransportRcpModel>>
    {
        private ICacheManager _cacheManager;
        private ICache _cache;

        public ExportRcpQueryHandler(ICacheManager cacheManager, ICache cache)
        {
            _cacheManager = cacheManager;
            _cache = cache;
        }

        public Task<List<TransportRcpModel>> Handle(ExportRcpQuery request, CancellationToken cancellationToken)
        {
            var users = _cache.GetUsersByCompany(request.CompanyId, true);
            // Entries are not filtered by company here; they are tied to the company only through
            // the user Ids matched in the loop below.
            var workTimes = _cacheManager.WorkTimeCache.GetCache().Where(x => x.TimeType != WorkTimeType.Wolne && x.TimeType != WorkTimeType.Wypadek && x.TimeType != WorkTimeType.Przesunięty);
            if (request.StartDate != null)
            {
                workTimes = workTimes.Where(x => x.Date >= request.StartDate.Value);
            }
            // Materialised once so the per-user filter below scans a fixed array instead of
            // re-running the cache query for every user.
            workTimes = workTimes.ToArray();
            
            var transportRcpModels = new List<TransportRcpModel>();

            foreach (var user in users)
            {
                var foreignId = user.ForeignIds.FirstOrDefault(x => x.CompanyId == request.CompanyId);
                
                if (foreignId == null) continue;

                var transportRcp = new TransportRcpModel
                {
                    EmployeeId = foreignId.ForeignId,
                    WorkingHours = new List<TransportWorkingHoursModel>()
                };
                
                foreach (var workTime in workTimes.Where(x => x.UserId == user.Id))
                {
                    transportRcp.WorkingHours.Add(new TransportWorkingHoursModel
                    {
                        Date = workTime.Date.ToDateOnly(),
                        From = workTime.Entrance?.TimeOfDay,
                        To = workTime.Exit?.TimeOfDay,
                        LastModified = workTime.LastModified ?? workTime.Created
                    });
                }

                if (transportRcp.WorkingHours.Count > 0)
                {
                    transportRcpModels.Add(transportRcp);
                }
            }
            
            return Task.FromResult(transportRcpModels);
        }
    }
}

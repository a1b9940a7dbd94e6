/*
 * Finds work times that could be merged with an open work time, meaning one with only a start or
 * only an end. Handle loads the work time and returns nothing for a closed one. Otherwise it
 * builds a window of 16 hours either side of its one timestamp. It lists the same user's other
 * open work times in the same company whose timestamp falls strictly inside that window.
 */
using Domain;
using Domain.Abstractions;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Application.Abstractions;
using Microsoft.Extensions.Logging;
using System.Text.Json;
using Application.CaApplication.Common.Exceptions;

namespace Application.CaApplication.WorkTimes.Queries.GetWorkTimesToMerge
{
    public class GetWorkTimesToMergeQueryHandler : IRequestHandler<GetWorkTimesToMergeQuery, IList<WorkTimeMergeDto>>
    {
        private readonly IAppDbContext _context;
        private readonly IMapper _mapper;

        public GetWorkTimesToMergeQueryHandler(IAppDbContext context, IMapper mapper)
        {
            _context = context;
            _mapper = mapper;
        }

        public async Task<IList<WorkTimeMergeDto>> Handle(GetWorkTimesToMergeQuery request, CancellationToken cancellationToken)
        {
            var workTimeFromDb = await _context.WorkTimes
                .Select(c => new
                {
                    c.Id,
                    c.UserId,
                    c.StartDate,
                    c.EndDate,
                    c.CompanyId
                })
                .FirstOrDefaultAsync(c => c.Id == request.Id, cancellationToken);

            if (workTimeFromDb == null)
            {
                throw new NotFoundException(nameof(workTimeFromDb), request.Id);
            }

            // A work time with both ends set has nothing to merge.
            if (workTimeFromDb.StartDate != null && workTimeFromDb.EndDate != null)
            {
                return new List<WorkTimeMergeDto>();
            }

            DateTime startDate;
            DateTime endDate;

            // Example: a start at 08:00 gives a window from 16:00 the day before to 00:00 the day
            // after, with both bounds excluded.
            if (workTimeFromDb.StartDate != null)
            {
                startDate = workTimeFromDb.StartDate.Value.AddHours(-16);
                endDate = workTimeFromDb.StartDate.Value.AddHours(16);
            }
            else
            {
                startDate = workTimeFromDb.EndDate.Value.AddHours(-16);
                endDate = workTimeFromDb.EndDate.Value.AddHours(16);
            }
            // Candidates may be open on either side, and the request's own row is excluded.
            // ProjectTo maps the rows to WorkTimeMergeDto within the query.
            return await _context.WorkTimes
                 .Where(c => c.CompanyId == workTimeFromDb.CompanyId)
                 .Where(c => c.UserId == workTimeFromDb.UserId)
                 .Where(c => c.Id != request.Id)
                 .Where(c =>
                 (c.StartDate == null
                 &&
                 ((c.EndDate != null &&
                 c.EndDate > startDate
                 && c.EndDate < endDate)))
                 ||
                 ((c.EndDate == null
                 && c.StartDate != null
                 && c.StartDate > startDate
                 && c.StartDate < endDate)))
                 .ProjectTo<WorkTimeMergeDto>(_mapper.ConfigurationProvider)
                 .ToListAsync(cancellationToken);
        }
    }
}

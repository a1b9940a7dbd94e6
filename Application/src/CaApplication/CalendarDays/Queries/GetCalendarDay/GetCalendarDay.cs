/*
 * Answers a request for one user's calendar day with that day's schedule details. The validator
 * checks that Day is a valid date and that UserId is set. The handler scopes the search to the
 * caller's company and finds the row for that user and date. It then maps the row to a
 * CalendarDayBrief or throws NotFoundException when there is none.
 */
using System.Linq.Expressions;
using Application.Abstractions;
using Application.Core.Exceptions;
using Application.CaApplication.Common.Exceptions;
using Application.CaApplication.Common.Interfaces;
using Application.CaApplication.Common.Models;
using Domain.Helpers;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.CalendarDays.Queries.GetCalendarDay;

/// <summary>
/// The company is not part of the query; it always comes from the current user.
/// </summary>
public record GetCalendarDayQuery : IRequest<CalendarDayBrief>
{
    public string UserId { get; set; }
    
    /// <summary>
    /// Expects date in string yyyy-MM-dd format
    /// </summary>
    public string Day { get; set; } = string.Empty;
}

public class GetCalendarDayQueryValidator : BaseAbstractValidator<GetCalendarDayQuery>
{
    public GetCalendarDayQueryValidator()
    {
        RuleFor(x => x.Day).Must(BeAValidDate).WithMessage("Day must be a valid date");
        RuleFor(x => x.UserId).NotEmpty().WithMessage("UserId cannot be empty");
    }
}

public class GetCalendarDayQueryHandler : IRequestHandler<GetCalendarDayQuery, CalendarDayBrief>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public GetCalendarDayQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }
    
    public async Task<CalendarDayBrief> Handle(GetCalendarDayQuery request, CancellationToken cancellationToken)
    {
        // A caller without a company gets an exception before the database is touched.
        var companyId = _currentUserService.CompanyId ?? throw new SepException("CompanyId cannot be null.");

        // Day is parsed with the same yyyy-MM-dd pattern the query documents, and the validator is
        // expected to have rejected other input first. Only the five schedule columns are read,
        // and if several rows match, the first is taken.
        var item = await _context.CalendarDays.Where(x => x.UserId == request.UserId &&
                                                          x.CompanyId == companyId &&
                                                          x.Day == request.Day.ToDateTime("yyyy-MM-dd"))
            .Select(x => new
            {
                x.ScheduleEventName,
                x.ScheduleDayName,
                x.ScheduleStart,
                x.ScheduleEnd,
                x.ScheduleWorkHoursTicks
            })
            .FirstOrDefaultAsync(cancellationToken);

        // A missing day is an error here rather than an empty result.
        if (item == null)
        {
            throw new NotFoundException("CalendarDay not found", request);
        }

        // IsDayOff is true only for exactly zero scheduled ticks. For example, 0 gives true, while
        // 288000000000 ticks (eight hours) gives false.
        return new CalendarDayBrief
        {
            ScheduleDayName = item.ScheduleDayName,
            ScheduleEventName = item.ScheduleEventName,
            ScheduleStart = item.ScheduleStart.ToShortTime(),
            ScheduleEnd = item.ScheduleEnd.ToShortTime(),
            IsDayOff = item.ScheduleWorkHoursTicks == 0,
        };
    }
}

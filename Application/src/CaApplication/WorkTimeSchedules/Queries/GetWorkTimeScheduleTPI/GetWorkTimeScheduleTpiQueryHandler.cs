/*
 * Builds a per-user, per-day list of timed entries from the current company's work-time schedules
 * for the last two months. It first asks the mediator for the schedule configuration and takes the
 * first element flagged TimeValidate. If there is no such element, it returns an empty list.
 * Otherwise it loads the schedule rows and their values in one query and groups them in memory by
 * user and day. An entry is added for a schedule only when both its time value and a description
 * value are non-empty.
 */
using Application.Abstractions;
using Application.CaApplication.WorkTimeScheduleConfigurations.Queries.GetWorkTimeScheduleConfiguration;
using Application.Core.Exceptions;
using Domain.Helpers;
using Domain.WorkTimes;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaApplication.WorkTimeSchedules.Queries.GetWorkTimeScheduleTPI;

public class GetWorkTimeScheduleTpiQueryHandler : IRequestHandler<GetWorkTimeScheduleTpiQuery, ICollection<WorkTimeScheduleTpiBrief>>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly ISender _mediator;

    public GetWorkTimeScheduleTpiQueryHandler(
        IAppDbContext context, ICurrentUserService currentUserService, ISender mediator)
    {
        _context = context;
        _currentUserService = currentUserService;
        _mediator = mediator;
    }

    public async Task<ICollection<WorkTimeScheduleTpiBrief>> Handle(GetWorkTimeScheduleTpiQuery request, CancellationToken cancellationToken)
    {
        // Throws when the current user has no company, before any data is read.
        var companyId = _currentUserService.CompanyId ?? throw new SepException("Company not found");

        //Получить сущность Шаблон рабочего времени 
        var timeSchedule = await _mediator.Send(new GetWorkTimeScheduleConfigurationQuery(), cancellationToken);
        // Only the first element flagged TimeValidate counts; its ElementId later selects the time
        // value inside every schedule.
        var timeValidateElem = timeSchedule?.Elements.FirstOrDefault(x => x.TimeValidate);

        // A missing configuration or time element gives an empty result rather than an error.
        if (timeSchedule == null || timeSchedule.Elements.Count == 0 || timeValidateElem == null)
        {
            return new List<WorkTimeScheduleTpiBrief>();
        }

        // The window starts at local midnight two calendar months back; on 15 May, days from 15
        // March onward are included.
        var startDate = DateTime.Today.AddMonths(-2);

        // Dictionary-backed values are projected to the dictionary entry's text, and other values
        // keep their raw Value.
        var acc = await _context.WorkTimeSchedules
            .Where(x => x.WorkTime.CompanyId == companyId)
            .Where(x => x.WorkTime.Day >= startDate)
            .Select(x => new
            {
                x.Id,
                x.WorkTimeId,
                x.WorkTime.Day,
                x.WorkTime.User.DisplayName,
                x.WorkTime.UserId,
                Values = x.Values.Select(v => new { Value = v.HrComponentDictionaryValueId == null ? v.Value : v.HrComponentDictionaryValue.Value, v.HrComponentModelId }).ToList()
            })
            .ToListAsync(cancellationToken);

        var result = new List<WorkTimeScheduleTpiBrief>();

        // Every user and day group yields one item, even when none of its schedules pass the
        // checks, so the Timesheet can be empty.
        foreach (var row in acc.ToLookup(i => new { i.UserId, i.DisplayName, i.Day }))
        {
            var item = new WorkTimeScheduleTpiBrief()
            {
                User = row.Key.DisplayName,
                Day = row.Key.Day.ToString("yyyy-MM-dd"),
                Id = System.Guid.NewGuid()
            };

            foreach (var app in row)
            {
                var appElement = app.Values.FirstOrDefault(val => val.HrComponentModelId == timeValidateElem.ElementId);
                // The description is the first non-null value from any other element, so the
                // element order decides which text is used. The value without a component holds
                // the entry's time again (POST api/Timesheet), not a description.
                var descElement = app.Values.Where(x => x.Value != null && x.HrComponentModelId != null).FirstOrDefault(val => val.HrComponentModelId != timeValidateElem.ElementId);

                if (string.IsNullOrEmpty(appElement?.Value))
                {
                    continue;
                }

                if (string.IsNullOrEmpty(descElement?.Value))
                {
                    continue;
                }

                item.Timesheet.Add(new WorkTimeScheduleTpiTimeSheetBrief
                {
                    Time = WorkTimeScheduleValue.TryGetTime(appElement.Value).ToShortTime(),
                    Name = descElement.Value
                });
            }

            result.Add(item);
        }

        return result;
    }
}

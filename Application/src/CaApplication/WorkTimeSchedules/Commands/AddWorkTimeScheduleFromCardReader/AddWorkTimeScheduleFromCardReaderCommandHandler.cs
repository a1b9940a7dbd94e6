/*
 * Handles a card-reader event by updating the work-time schedules of a work time that belongs to
 * the current user's company. Nothing is saved unless at least one card reader exists and the
 * schedule configuration has elements, one of which is flagged TimeValidate. When a work time id
 * is given, the handler either settles leftover time on that work time or appends a new schedule.
 * Without an id, it takes the user's latest work time for the day, settles leftover time if that
 * work time is closed, and appends a new schedule unless the event is an exit.
 */
using System.Data;
using Application.Abstractions;
using Application.CaApplication.WorkTimeScheduleConfigurationCardReaders.Queries.GetWorkTimeCardReaders;
using Application.CaApplication.WorkTimeScheduleConfigurations.Queries.GetWorkTimeScheduleConfiguration;
using Application.Core.Container;
using Application.DomainExtensions;
using Domain.Helpers;
using Domain.WorkTimes;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.WorkTimeSchedules.Commands.AddWorkTimeScheduleFromCardReader;

public class AddWorkTimeScheduleFromCardReaderCommandHandler : IRequestHandler<AddWorkTimeScheduleFromCardReaderCommand>
{
    private readonly IAppDbContext _context;
    private readonly ISender _mediator;
    private readonly ICache _userCache;
    private readonly ICurrentUserService _currentUserService;

    public AddWorkTimeScheduleFromCardReaderCommandHandler(
        IAppDbContext context,
        ISender mediator,
        ICache userCache,
        ICurrentUserService currentUserService)
    {
        _context = context;
        _mediator = mediator;
        _userCache = userCache;
        _currentUserService = currentUserService;
    }

    public async Task Handle(AddWorkTimeScheduleFromCardReaderCommand request, CancellationToken cancellationToken)
    {
        // The company id scopes every work-time lookup below, so a missing id fails the whole
        // command instead of matching across companies.
        var companyId = _currentUserService.CompanyId ??
                        throw new NoNullAllowedException("CompanyId is null");

        var readers = await _mediator.Send(new GetWorkTimeCardReadersQuery(), cancellationToken);
        if (!readers.Any())
            return;

        var config = await _mediator.Send(
            new GetWorkTimeScheduleConfigurationQuery(), cancellationToken);

        // Only the first element flagged TimeValidate is used; its schedule values hold durations
        // that are summed when settling time.
        var timeValidateElem = config?.Elements
            .FirstOrDefault(x => x.TimeValidate);

        if (config == null || config.Elements.Count == 0 || timeValidateElem == null)
            return;

        // A WorkTimeId of 0 is handled the same as no id and falls through to the user-and-day
        // lookup.
        if (request.WorkTimeId is not null && request.WorkTimeId != 0)
        {
            // A work time from another company ends the command silently, with nothing saved.
            var workTimeInCompany = await _context.WorkTimes
                .AnyAsync(x => x.Id == request.WorkTimeId && x.CompanyId == companyId, cancellationToken);
            if (!workTimeInCompany)
                return;

            // AutoClose and Exit do the same thing here: they only settle leftover time and never
            // add a new schedule.
            if (request.AutoClose)
            {
                await AutoCloseWorkTime(request.WorkTimeId.Value);
            }
            else if (request.Exit)
            {
                await AutoCloseWorkTime(request.WorkTimeId.Value);
            }
            else
            {
                // A reader matching ReaderId supplies the project name and id. Otherwise the
                // user's cached default element is used when configured. If neither applies, val
                // and parentId stay null.
                var reader = readers.FirstOrDefault(x => x.CardReaderId == request.ReaderId);
                string? val = null;
                int? parentId = default;
                if (reader != null)
                {
                    val = reader.ProjectName;
                    parentId = reader.ProjectId;
                }
                else if (config.CardReaderDefaultValueId is not null)
                {
                    // This reload only fetches the UserId; the AnyAsync check above has already
                    // confirmed that this id exists in the company.
                    var cfg = await _context.WorkTimes
                        .Select(x => new { x.UserId, x.Id, x.CompanyId })
                        .FirstAsync(x => x.Id == request.WorkTimeId && x.CompanyId == companyId, cancellationToken);
                    val = _userCache.FindUser(cfg.UserId)
                        .GetElementValue(config.CardReaderDefaultValueId, config.CardReaderDefaultValueParentId,
                            out parentId);
                }

                var schedule = new WorkTimeSchedule { WorkTimeId = request.WorkTimeId.Value };

                // One value is created per configured element, in configuration order, and only
                // the first value receives the project value; the rest stay empty.
                for (var i = 0; i < config.Elements.Count; i++)
                {
                    var elem = config.Elements[i];
                    var value = new WorkTimeScheduleValue { HrComponentModelId = elem.ElementId };

                    if (i == 0)
                        value.SetValue(val, parentId);

                    schedule.Values.Add(value);
                }

                // The schedule is linked by WorkTimeId because this branch never loads the work
                // time entity.
                _context.WorkTimeSchedules.Add(schedule);
            }
        }
        else
        {
            // When several work times match the user and day, the one with the highest Id wins.
            // Schedules and values are included so that existing durations can be summed.
            var workTime = await _context.WorkTimes
                .Where(x =>
                    x.UserId == request.UserId
                    && x.CompanyId == companyId
                    && x.Day == request.Day)
                .Include(x => x.WorkTimeSchedules)
                .ThenInclude(x => x.Values)
                .OrderByDescending(x => x.Id)
                .FirstOrDefaultAsync(cancellationToken);

            if (workTime is null)
                return;

            // Example: GetTime gives 8:00 and the time-validate values are 4:00 plus 2:30 on the
            // newest schedule. The sum is 6:30, so the newest schedule's value becomes 1:30. The
            // sum includes that schedule's own earlier value.
            if (workTime.WorkTimeSchedules.Any() && workTime.Closed())
            {
                var timeSpent = TimeSpan.Zero;
                foreach (var workTimeSchedule in workTime.WorkTimeSchedules)
                foreach (var val in workTimeSchedule.Values.Where(val =>
                             val.HrComponentModelId == timeValidateElem.ElementId))
                {
                    timeSpent += WorkTimeScheduleValue.TryGetTime(val.Value);
                }

                var workTimeLeft = workTime.GetTime() - timeSpent;
                var lastWorkTimeSchedule = workTime.WorkTimeSchedules.MaxBy(x => x.Id);
                // If the newest schedule has no time-validate value, nothing is assigned, but
                // LastUpdateDate is still refreshed.
                lastWorkTimeSchedule.Values.FirstOrDefault(x => x.HrComponentModelId == timeValidateElem.ElementId)
                    ?.SetValue(workTimeLeft.ToShortTime());
                lastWorkTimeSchedule.LastUpdateDate = DateTime.Now;
            }

            // An exit only settles time; any other event opens a new schedule on this work time.
            if (!request.Exit)
            {
                var reader = readers.FirstOrDefault(x => x.CardReaderId == request.ReaderId);
                string? val = null;
                int? parentId = default;
                if (reader != null)
                {
                    val = reader.ProjectName;
                    parentId = reader.ProjectId;
                }
                else if (config.CardReaderDefaultValueId is not null)
                {
                    var workTimeId = workTime.Id;
                    var cfg = await _context.WorkTimes
                        .Select(x => new { x.UserId, x.Id, x.CompanyId })
                        .FirstAsync(x => x.Id == workTimeId, cancellationToken);
                    val = _userCache.FindUser(cfg.UserId).GetElementValue(config.CardReaderDefaultValueId,
                        config.CardReaderDefaultValueParentId, out parentId);
                }

                var schedule = new WorkTimeSchedule();

                for (var i = 0; i < config.Elements.Count; i++)
                {
                    var elem = config.Elements[i];
                    var value = new WorkTimeScheduleValue { HrComponentModelId = elem.ElementId };

                    if (i == 0)
                        value.SetValue(val, parentId);

                    schedule.Values.Add(value);
                }

                // The schedule is added through the navigation collection, so no WorkTimeId needs
                // to be set.
                workTime.WorkTimeSchedules.Add(schedule);
            }
        }

        // A single save at the end commits the settled time and any new schedule together; every
        // early return above leaves the context unsaved.
        await _context.SaveChangesAsync(cancellationToken);

        // Settles leftover time the same way as the no-id branch, reusing companyId,
        // timeValidateElem and the cancellation token from Handle. It makes no change when the
        // work time has no schedules or is not closed.
        async Task AutoCloseWorkTime(int workTimeId)
        {
            var workTime = await _context.WorkTimes
                .Include(x => x.WorkTimeSchedules)
                .ThenInclude(x => x.Values)
                .FirstAsync(x => x.Id == workTimeId && x.CompanyId == companyId, cancellationToken);

            if (!workTime.WorkTimeSchedules.Any() || !workTime.Closed())
                return;

            var timeSpent = TimeSpan.Zero;
            foreach (var workTimeSchedule in workTime.WorkTimeSchedules)
            foreach (var val in workTimeSchedule.Values.Where(val =>
                         val.HrComponentModelId == timeValidateElem.ElementId))
            {
                timeSpent += WorkTimeScheduleValue.TryGetTime(val.Value);
            }

            var workTimeLeft = workTime.GetTime() - timeSpent;
            var lastWorkTimeSchedule = workTime.WorkTimeSchedules.MaxBy(x => x.Id);
            lastWorkTimeSchedule.Values.FirstOrDefault(x => x.HrComponentModelId == timeValidateElem.ElementId)
                ?.SetValue(workTimeLeft.ToShortTime());
            lastWorkTimeSchedule.LastUpdateDate = DateTime.Now;
        }
    }
}

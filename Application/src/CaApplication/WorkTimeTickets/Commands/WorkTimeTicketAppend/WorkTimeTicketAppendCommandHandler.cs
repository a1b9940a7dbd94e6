/*
 * Builds a single background work-time record from an append request and passes it, with the
 * caller's company, to the repository. The record's flags come from the ticket type, and its
 * timestamp joins the day and time.
 */
using Application.Abstractions;
using Application.Core.BackgroundTasks;
using Application.Core.Repositories.Calendar;
using Domain.Enums;
using Domain.Helpers;
using MediatR;

namespace Application.CaApplication.WorkTimeTickets.Commands.WorkTimeTicketAppend;

/// <summary>
/// Hands one punch to the work-time repository as a background job instead of storing it directly.
/// </summary>
public class WorkTimeTicketAppendCommandHandler : IRequestHandler<WorkTimeTicketAppendCommand>
{
    private readonly IWorkTimeRepository _workTimeRepository;
    private readonly ICurrentUserService _currentUserService;

    public WorkTimeTicketAppendCommandHandler(IWorkTimeRepository workTimeRepository,
        ICurrentUserService currentUserService)
    {
        _workTimeRepository = workTimeRepository;
        _currentUserService = currentUserService;
    }

    public async Task Handle(WorkTimeTicketAppendCommand request, CancellationToken cancellationToken)
    {
        // The company comes from the current user, and the Value access throws if none is set.
        await _workTimeRepository.RunBackgroundTask(
            new List<IBackgroundWorkTimeModel>(1)
            {
                new BackgroundWorkTimeModel
                {
                    // Break counts as an exit, so Exit is true for Break and all four exit types,
                    // while only the matching specific flag is set; BusinessExit, for example,
                    // gives Exit and BusinessExit true and BreakHour false. Day must parse as
                    // yyyy-MM-dd or Value throws; Time is added to that midnight.
                    CardId = request.CardId.Trim(),
                    Exit = request.Type is WorkTimeTicketType.Exit or WorkTimeTicketType.BusinessExit
                        or WorkTimeTicketType.PrivateExit or WorkTimeTicketType.SpecialExit or WorkTimeTicketType.Break,
                    BreakHour = request.Type == WorkTimeTicketType.Break,
                    BusinessExit = request.Type == WorkTimeTicketType.BusinessExit,
                    PrivateExit = request.Type == WorkTimeTicketType.PrivateExit,
                    SpecialExit = request.Type == WorkTimeTicketType.SpecialExit,
                    DateTime = request.Day.ToDateTime("yyyy-MM-dd")!.Value.Add(request.Time.ToTimeSpan()),
                    DeviceId = request.DeviceId?.Trim(),
                    DeviceName = request.DeviceName?.Trim()
                }
            },
            _currentUserService.CompanyId!.Value
        );
    }
}

/*
 * Replaces the schedule of one work time that belongs to the current user's company. The MediatR
 * handler loads the work time with its schedules and their values, and throws NotFoundException
 * when there is no match. It then asks the schedule manager for the company's time-validating
 * component id. If there is none, it stops without saving. Otherwise the repository assigns the
 * new elements and the context saves them.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.Core.Solid.WorkTimeSchedule;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.WorkTimeSchedules.Commands.UpdateWorkTimeSchedule;

public class UpdateWorkTimeScheduleCommand : IRequest
{
    public int WorkTimeId { get; set; }
    /// <summary>
    /// Passed unchanged to the repository; the validator does not check it.
    /// </summary>
    public IList<WorkTimeScheduleCreateModel> WorkTimeScheduleElements { get; set; }
}

public class UpdateWorkTimeScheduleCommandHandler : IRequestHandler<UpdateWorkTimeScheduleCommand>
{
    private readonly IWorkTimeScheduleRepository _workTimeScheduleRepository;
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly IWorkTimeScheduleDxManager _scheduleDxManager;

    public UpdateWorkTimeScheduleCommandHandler(
        IWorkTimeScheduleRepository workTimeScheduleRepository,
        IAppDbContext context,
        ICurrentUserService currentUserService,
        IWorkTimeScheduleDxManager scheduleDxManager)
    {
        _workTimeScheduleRepository = workTimeScheduleRepository;
        _context = context;
        _currentUserService = currentUserService;
        _scheduleDxManager = scheduleDxManager;
    }

    public async Task Handle(UpdateWorkTimeScheduleCommand request, CancellationToken cancellationToken)
    {
        // A work time of another company is filtered out here and reported as not found, just like
        // a missing id.
        var workTime = await _context.WorkTimes
            .Include(c => c.WorkTimeSchedules)
            .ThenInclude(c => c.Values)
            .FirstOrDefaultAsync(c => c.Id == request.WorkTimeId && c.CompanyId == _currentUserService.GetCompanyIdOrThrow(), cancellationToken);

        if (workTime is null)
        {
            throw new NotFoundException(nameof(workTime), request.WorkTimeId);
        }

        var timeValidationComponentId = await _scheduleDxManager.GetTimeValidatingComponentId(_currentUserService.GetCompanyIdOrThrow());
        // bez walidacji
        if (timeValidationComponentId is null)
        {
            // Returns with nothing saved, so the request's elements are dropped without an error
            // to the caller.
            return;
        }

        _workTimeScheduleRepository.AssignScheduleToWorkTime(workTime, request.WorkTimeScheduleElements, timeValidationComponentId.Value);
        // Persists whatever the repository changed on the tracked work time.
        await _context.SaveChangesAsync(cancellationToken);
    }
}

public class UpdateWorkTimeScheduleCommandValidator : AbstractValidator<UpdateWorkTimeScheduleCommand>
{
    public UpdateWorkTimeScheduleCommandValidator()
    {
        // This is the only rule, so an id of 0 or -3 is rejected before the handler runs.
        RuleFor(x => x.WorkTimeId)
            .GreaterThan(0)
            .WithMessage("Invalid workTime Id.");
    }
}

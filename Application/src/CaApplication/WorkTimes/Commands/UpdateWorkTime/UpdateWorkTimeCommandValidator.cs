/*
 * Checks an update command before it reaches the handler. It rejects default dates, empty company
 * and user ids, non-positive record ids and a missing start. For time types that need a
 * remote-work application, it asks the repository whether an accepted application covers the
 * period.
 */
using Application.Abstractions;
using Application.Core.Repositories.Calendar;
using Domain;
using FluentValidation;

namespace Application.CaApplication.WorkTimes.Commands.UpdateWorkTime;

public class UpdateWorkTimeCommandValidator : AbstractValidator<UpdateWorkTimeCommand>
{
    private readonly ICurrentUserService _currentUserService;
    private readonly IWorkTimeRepository _workTimeRepository;
    public UpdateWorkTimeCommandValidator(ICurrentUserService currentUserService, IWorkTimeRepository workTimeRepository)
    {
        _currentUserService = currentUserService;
        _workTimeRepository = workTimeRepository;

        // new DateTime() is DateTime.MinValue, so an unset Day fails here.
        RuleFor(x => x.Day).NotEqual(new DateTime());
        // new Guid() equals Guid.Empty, so only an unset company id is rejected.
        RuleFor(x => x.CompanyId).NotEqual(new Guid());
        RuleFor(x => x.UserId).NotEmpty();
        RuleFor(x => x.Id).GreaterThan(0).WithMessage("Invalid Id");
        RuleFor(x => x.StartDate).NotNull().WithMessage("Can't add WorkTime with empty start");
        RuleFor(x => x.EndDate).NotNull().When(wt => wt.StartDate is null).WithMessage("Can't add WorkTime with empty dates");
        RuleFor(x => x).MustAsync(IsWorkTimeRemoteAllowed).When(x => x.TimeType.RequiresRemoteWorkApplication()).WithMessage("Can't add remote work time without accepted application");
    }

    private async Task<bool> IsWorkTimeRemoteAllowed(UpdateWorkTimeCommand command, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        // The company id comes from the current user, not from the command's CompanyId, and
        // EndDate may be passed as null.
        return await _workTimeRepository.CanCreateRemoteWorkTimeAsync(companyId, command.UserId, command.StartDate!.Value, command.EndDate, command.TimeType, cancellationToken);
    }
}

/*
 * Sets the card reader default value and its parent value on one work time schedule configuration.
 * The handler looks up the configuration by Id, limited to the current user's company. It then
 * overwrites both fields and saves. The validator checks only that Id is non-zero before the
 * handler runs.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.WorkTimeScheduleConfigurations.Commands.UpdateWorkTimeScheduleConfiguration;

public record UpdateWorkTimeScheduleConfigurationCommand : IRequest
{
    public int Id { get; set; }
    public int? CardReaderDefaultValueId { get; set; }
    public int? CardReaderDefaultValueParentId { get; set; }
}

public class UpdateWorkTimeScheduleConfigurationCommandHandler(IAppDbContext context, ICurrentUserService currentUserService) : IRequestHandler<UpdateWorkTimeScheduleConfigurationCommand>
{
    private readonly IAppDbContext _context = context;
    private readonly ICurrentUserService _currentUserService = currentUserService;

    public async Task Handle(UpdateWorkTimeScheduleConfigurationCommand request, CancellationToken cancellationToken)
    {
        // A missing or other company's configuration ends in NotFoundException, not a silent no-op.
        var entity = await _context.WorkTimeScheduleConfigurations.FirstOrDefaultAsync(x => x.Id == request.Id && x.CompanyId == _currentUserService.CompanyId, cancellationToken);

        if (entity == null)
            throw new NotFoundException("entity", request.Id);

        // Both fields take the request's values as they are, so a null in the request clears the
        // stored value rather than keeping it.
        entity.CardReaderDefaultValueId = request.CardReaderDefaultValueId;
        entity.CardReaderDefaultValueParentId = request.CardReaderDefaultValueParentId;

        await _context.SaveChangesAsync(cancellationToken);
    }
}

public class UpdateWorkTimeScheduleConfigurationCommandValidator : AbstractValidator<UpdateWorkTimeScheduleConfigurationCommand>
{
    public UpdateWorkTimeScheduleConfigurationCommandValidator()
    {
        // For an int, NotEmpty fails only on 0. A negative or unknown id still passes here and
        // then reaches the handler's NotFoundException.
        RuleFor(x => x.Id)
            .NotEmpty().WithMessage("Invalid id");

    }
}

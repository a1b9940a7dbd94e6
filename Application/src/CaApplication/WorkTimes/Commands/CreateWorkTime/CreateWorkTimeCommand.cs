/*
 * Creates one work-time record for a user in the current user's company and validates the request
 * before it is handled. The handler builds the entity, attaches domain events and saves twice, so
 * the commit event is attached only after the first save. The validator requires a day, a user and
 * a start time. For time types that need a remote-work application, it asks the work-time
 * repository whether the entry is allowed.
 */
using System.Data;
using FluentValidation;
using Application.Abstractions;
using Application.Core.Repositories.Calendar;
using Domain;
using Domain.WorkTimes;
using MediatR;

namespace Application.CaApplication.WorkTimes.Commands.CreateWorkTime;

public class CreateWorkTimeCommand : IRequest<int>
{
    public string UserId { get; set; } = null!;
    public DateTime Day { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    /// <summary>
    /// Latitude and Longitude form a single position. The handler stores it as the start point and,
    /// when EndDate is given, also as the end point.
    /// </summary>
    public double? Latitude { get; set; }
    public double? Longitude { get; set; }
    public WorkTimeType TimeType { get; set; }
    public WorkTimeOrigin Origin { get; set; }
    public bool BusinessExit { get; set; }
}

public class CreateWorkTimeCommandHandler : IRequestHandler<CreateWorkTimeCommand, int>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;


    public CreateWorkTimeCommandHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<int> Handle(CreateWorkTimeCommand request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.CompanyId;
        if (!companyId.HasValue)
        {
            throw new NoNullAllowedException("CompanyId is null. [Create workTime]");
        }

        // Day keeps only the date part of the request, so a value of 14:30 on some day is stored
        // as midnight of that day.
        var entity = new WorkTime
        {
            CompanyId = companyId.Value,
            UserId = request.UserId,
            Day = request.Day.Date,
            StartDate = request.StartDate,
            EndDate = request.EndDate,
            StartLatitude = request.Latitude,
            StartLongitude = request.Longitude,
            TimeType = request.TimeType,
            Origin = request.Origin
        };

        // When an end time is supplied, the same request position is also written to the end
        // coordinates.
        if (request.EndDate.HasValue)
        {
            entity.EndLatitude = request.Latitude;
            entity.EndLongitude = request.Longitude;
        }

        _context.WorkTimes.Add(entity);
        entity.AddDomainEvent(new WorkTimeCreatedEvent(entity));

        // The business-entrance event is added only when the entry is marked BusinessExit and also
        // has an end time.
        if (request.BusinessExit && request.EndDate.HasValue)
        {
            entity.AddDomainEvent(new WorkTimeOnBusinessEntranceEvent(entity));
        }

        await _context.SaveChangesAsync(cancellationToken);

        // This event is attached after the first save, and a second save follows it. The returned
        // Id is read after both saves.
        entity.AddDomainEvent(new WorkTimeCommittedEvent(entity));
        await _context.SaveChangesAsync(cancellationToken);

        return entity.Id;
    }
}

public class CreateWorkTimeCommandValidator : AbstractValidator<CreateWorkTimeCommand>
{
    private readonly IWorkTimeRepository _workTimeRepository;
    private readonly ICurrentUserService _currentUserService;

    public CreateWorkTimeCommandValidator(IWorkTimeRepository workTimeRepository, ICurrentUserService currentUserService)
    {
        _workTimeRepository = workTimeRepository;
        _currentUserService = currentUserService;

        RuleFor(x => x.Day)
            .NotEqual(default(DateTime));

        RuleFor(x => x.UserId)
            .NotEmpty();

        RuleFor(x => x.StartDate)
            .NotNull().WithMessage("Can't add WorkTime with empty start");

        // This rule runs only when StartDate is missing, which the rule above already rejects, so
        // such a request reports both messages.
        RuleFor(x => x.EndDate)
            .NotNull()
            .When(wt => !wt.StartDate.HasValue)
            .WithMessage("Can't add WorkTime with empty dates");

        RuleFor(x => x)
            .MustAsync(IsWorkTimeRemoteAllowed)
            .When(x => x.TimeType.RequiresRemoteWorkApplication())
            .WithMessage("Can't add remote work time without accepted application");
    }

    /// <summary>
    /// Reads the company through GetCompanyIdOrThrow and passes it, with the user, start, optional
    /// end and time type, to the repository, whose answer decides the rule.
    /// </summary>
    private async Task<bool> IsWorkTimeRemoteAllowed(CreateWorkTimeCommand command, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        
        return await _workTimeRepository.CanCreateRemoteWorkTimeAsync(
            companyId,
            command.UserId,
            command.StartDate!.Value,
            command.EndDate,
            command.TimeType,
            cancellationToken);
    }
}

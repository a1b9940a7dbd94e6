/*
 * Reads one notification setting by type and company and maps it to a view model. A missing
 * setting becomes a failed result with a NotFound status instead of an exception.
 */
using Application.Abstractions;
using Application.Controllers.ViewModels;
using AutoMapper;
using Domain.Common;
using Domain.Enums;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.EventNotifications.Queries;

public sealed class EventNotificationConfigQueryHandler : IQueryHandler<EventNotificationConfigQuery, EventNotificationContentViewModel>
{
    private readonly IAppDbContext _context;
    private readonly IMapper _mapper;

    public EventNotificationConfigQueryHandler(IAppDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<Result<EventNotificationContentViewModel>> Handle(EventNotificationConfigQuery request, CancellationToken cancellationToken)
    {
        // Tracking is off because nothing is saved. The company comes from the query itself, not
        // from the current user service as in the command handlers.
        var eventNotificationConfig = await _context.EventNotificationContents.AsNoTracking()
            .FirstOrDefaultAsync(x => x.Type == request.Type && x.CompanyId == request.CompanyId, cancellationToken);

        if (eventNotificationConfig == null)
        {
            return (Result<EventNotificationContentViewModel>)Result.Failure("Event notification config not found.", System.Net.HttpStatusCode.NotFound);
        }

        return Result.Success(_mapper.Map<EventNotificationContentViewModel>(eventNotificationConfig));
    }
}

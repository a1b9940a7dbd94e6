/*
 * Stores a new notification. The handler fills a fresh entity from the command using the mapping
 * the command declares, adds it to the notifications set, saves, and returns the new row's Id.
 */
using Application.Abstractions;
using AutoMapper;
using Domain;
using MediatR;


namespace Application.CaApplication.ApplicationNotifications.Commands.CreateApplicationNotification;

public class CreateApplicationNotificationCommandHandler : IRequestHandler<CreateApplicationNotificationCommand, int>
{
    #region Fields

    private readonly IAppDbContext _context;
    private readonly IMapper _mapper;

    #endregion

    #region Constructors

    public CreateApplicationNotificationCommandHandler(IAppDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    #endregion

    #region Public Handlers

    public async Task<int> Handle(CreateApplicationNotificationCommand request, CancellationToken cancellationToken)
    {
        var entity = new ApplicationNotification();

        _mapper.Map(request, entity);
       

        _context.ApplicationNotifications.Add(entity);

        await _context.SaveChangesAsync(cancellationToken);



        // Id is read only after SaveChangesAsync, so a key generated by the store has already been
        // set on the entity.
        return entity.Id;
    }

    #endregion
}

/*
 * Updates a notification in place. It loads the entity with its Content object and throws
 * NotFoundException for an unknown Id. It then copies the scalar fields through AutoMapper and the
 * three text fields by hand, and saves. Every change lands on loaded objects, so one
 * SaveChangesAsync writes them all.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using AutoMapper;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;


namespace Application.CaApplication.ApplicationNotifications.Commands.UpdateApplicationNotification;

public class UpdateApplicationNotificationCommandHandler : IRequestHandler<UpdateApplicationNotificationCommand>
{
    #region Fields

    private readonly IAppDbContext _context;
    private readonly IMapper _mapper;

    #endregion

    #region Constructors

    public UpdateApplicationNotificationCommandHandler(IAppDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    #endregion

    #region Public Handlers

    public async Task Handle(UpdateApplicationNotificationCommand request, CancellationToken cancellationToken)
    {
        // Include loads the related Content object, so the text fields below can be written onto
        // it.
        var entity = await _context.ApplicationNotifications.Include(x => x.Content)
            .FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);

        if (entity == null)
        {
            throw new NotFoundException(nameof(entity), request.Id);
        }

        
        _mapper.Map(request, entity);
        entity.Content.Content = request.Content;
        entity.Content.Title = request.Title;
        entity.Content.SubTitle = request.SubTitle;

        await _context.SaveChangesAsync(cancellationToken);
    }

    #endregion
}

/*
 * A MediatR request carrying a company id and a name is handled by adding a new ApplicationRole
 * with just those two values and saving it.
 */
using Application.Abstractions;
using MediatR;

namespace Application.CaApplication.ApplicationRoles.Commands.CreateApplicationRoleCommand;

public class CreateApplicationRoleCommand : IRequest<int>
{
    public Guid CompanyId { get; init; }
    
    public string Name { get; init; }
}

public class CreateApplicationRoleCommandHandler : IRequestHandler<CreateApplicationRoleCommand, int>
{
        private readonly IAppDbContext _context;

    public CreateApplicationRoleCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<int> Handle(CreateApplicationRoleCommand request, CancellationToken cancellationToken)
    {
        var entity = new Domain.ApplicationRole
        {
            CompanyId = request.CompanyId,
            Name = request.Name,
        };
            

        _context.ApplicationRoles.Add(entity);

        await _context.SaveChangesAsync(cancellationToken);

        // Id is read only after SaveChangesAsync, once the saved entity carries its stored key, so
        // the caller receives the new role's id.
        return entity.Id;
    }
}

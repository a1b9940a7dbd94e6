/*
 * Creates a company from a MediatR command. The handler trims the name and shortcut, adds the
 * entity, saves, and returns the entity's Id.
 */
using Application.Abstractions;
using MediatR;

namespace Application.CaApplication.Companies.Commands.CreateCompanyCommand;

public class CreateCompanyCommand : IRequest<Guid>
{
    public string Name { get; set; }
    public string Shortcut { get; set; }
}

public class CreateCompanyCommandHandler : IRequestHandler<CreateCompanyCommand, Guid>
{
    private readonly IAppDbContext _context;

    public CreateCompanyCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<Guid> Handle(CreateCompanyCommand request, CancellationToken cancellationToken)
    {
        // Trimming happens before saving, so surrounding whitespace never reaches the stored
        // values.
        Domain.Company entity = new()
        {
            Name = request.Name.Trim(),
            Shortcut = request.Shortcut.Trim(),
        };

        _context.Companies.Add(entity);

        await _context.SaveChangesAsync(cancellationToken);

        return entity.Id;
    }
}

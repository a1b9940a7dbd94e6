/*
 * Renames one country by id: the handler loads the country, throws NotFoundException when no row
 * has that id, and saves the trimmed name.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaApplication.Countries.Commands.UpdateCountry;

public class UpdateCountryCommand : IRequest
{
    public int Id { get; set; }
    public string? Name { get; set; }
}

public class UpdateCountryCommandHandler : IRequestHandler<UpdateCountryCommand>
{
    private readonly IAppDbContext _context;

    public UpdateCountryCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task Handle(UpdateCountryCommand request, CancellationToken cancellationToken)
    {
        var country = await _context.Countries.FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);

        if (country == null)
        {
            throw new NotFoundException("country", request.Id);
        }

        // The null-forgiving operator relies on Name being set, which
        // UpdateCountryCommandValidator requires; trimming happens afterwards, so the
        // 250-character limit applies to the untrimmed name.
        country.Name = request.Name!.Trim();

        await _context.SaveChangesAsync(cancellationToken);
    }
}

/*
 * Creates a country delegation option from the command and returns the new id. It parses the start
 * date text with the "yyyy-MM-dd" format, copies both amounts and the country id onto a new
 * entity, then adds the entity and saves it.
 */
using Application.Abstractions;
using Domain;
using Domain.Helpers;
using MediatR;

namespace Application.CaApplication.CountryDelegationOptions.Commands.CreateCountryDelegationOption;

public class CreateCountryDelegationOptionCommandHandler : IRequestHandler<CreateCountryDelegationOptionCommand, int>
{
    private readonly IAppDbContext _context;

    public CreateCountryDelegationOptionCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    /// <summary>
    /// Returns the generated id, which is only available after SaveChangesAsync has completed.
    /// </summary>
    public async Task<int> Handle(CreateCountryDelegationOptionCommand request, CancellationToken cancellationToken)
    {
        // The validator's date rule accepts only text for which ToDateTime with this same format
        // returns non-null, since .Value is read here without a check.
        var entity = new CountryDelegationOption
        {
            DelegationAccommodationLimit = request.DelegationAccommodationLimit,
            DelegationAllowance = request.DelegationAllowance,
            CountryId = request.CountryId,
            StartDate = request.StartDate.ToDateTime("yyyy-MM-dd").Value
        };

        // Add only starts tracking the entity, and its row is written by the save that follows.
        _context.CountryDelegationOptions.Add(entity);
        await _context.SaveChangesAsync(cancellationToken);

        return entity.Id;
    }
}

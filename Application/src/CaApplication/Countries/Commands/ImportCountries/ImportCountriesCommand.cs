/*
 * MediatR request with no response value that carries the country models to import, stored as the
 * given collection.
 */
using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.Countries.Commands.ImportCountries;
public record ImportCountriesCommand : IRequest
{
    public ImportCountriesCommand(ICollection<ImportCountryModel> Countries)
    {
        this.Countries = Countries;
    }

    public ICollection<ImportCountryModel> Countries { get; init; }

    /// <summary>
    /// Lets callers deconstruct positionally, handing back the same collection reference the
    /// command holds.
    /// </summary>
    public void Deconstruct(out ICollection<ImportCountryModel> Countries)
    {
        Countries = this.Countries;
    }
}

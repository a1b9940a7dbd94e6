/*
 * A MediatR request that asks for a collection of ApplicationCountryBrief items for the given
 * application id.
 */
using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.ApplicationCountries.Queries.GetApplicationCountries
{
    public record GetApplicationCountriesQuery(int ApplicationId) : IRequest<ICollection<ApplicationCountryBrief>>;
}

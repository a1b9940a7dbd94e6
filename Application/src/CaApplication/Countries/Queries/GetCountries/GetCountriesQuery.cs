/*
 * MediatR request with no parameters whose handler answers with a collection of CountryBrief.
 */
using System.Collections;
using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.Countries.Queries.GetCountries;
public record GetCountriesQuery : IRequest<ICollection<CountryBrief>>
{

}

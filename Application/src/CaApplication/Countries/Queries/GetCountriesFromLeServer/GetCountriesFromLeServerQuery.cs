/*
 * MediatR request with no parameters, answered with a collection of CountryResource values.
 */
using System.Collections;
using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.Countries.Queries.GetCountriesFromLeServer;
public record GetCountriesFromLeServerQuery : IRequest<ICollection<CountryResource>>
{

}

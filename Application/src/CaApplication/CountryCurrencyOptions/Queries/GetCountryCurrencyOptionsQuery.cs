/*
 * MediatR request that carries a country Id and expects a collection of CountryCurrencyOptionBrief
 * items back.
 */
using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.CountryCurrencyOptions.Queries;

public record GetCountryCurrencyOptionsQuery(int CountryId) : IRequest<ICollection<CountryCurrencyOptionBrief>>;

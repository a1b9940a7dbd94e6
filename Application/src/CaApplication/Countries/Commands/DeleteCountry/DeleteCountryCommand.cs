/*
 * Declares a MediatR command naming a country by integer id, answered with a Result.
 */
using Domain.Common;
using MediatR;

namespace Application.CaApplication.Countries.Commands.DeleteCountry;

public record DeleteCountryCommand(int Id) : IRequest<Result>;

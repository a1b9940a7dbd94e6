/*
 * MediatR request that carries one integer Id and expects no response value from its handler.
 */
using MediatR;

namespace Application.CaApplication.CountryDelegationOptions.Commands.DeleteCountryDelegationOption;

public record DeleteCountryDelegationOptionCommand(int Id) : IRequest;

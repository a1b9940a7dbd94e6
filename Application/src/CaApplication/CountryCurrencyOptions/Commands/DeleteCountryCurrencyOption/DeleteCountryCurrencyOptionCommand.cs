/*
 * MediatR request that carries one integer Id and expects no response value from its handler.
 */
using MediatR;

namespace Application.CaApplication.CountryCurrencyOptions.Commands.DeleteCountryCurrencyOption;

public record DeleteCountryCurrencyOptionCommand(int Id) : IRequest;

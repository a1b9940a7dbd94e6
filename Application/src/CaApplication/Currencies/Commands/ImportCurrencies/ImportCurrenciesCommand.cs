/*
 * MediatR request carrying a day string, expecting no response value.
 */
using MediatR;

namespace Application.CaApplication.Currencies.Commands.ImportCurrencies;

public record ImportCurrenciesCommand(string Day) : IRequest;

/*
 * MediatR request carrying day and code strings, answered with ImportedCurrencyBrief.
 */
using MediatR;

namespace Application.CaApplication.Currencies.Commands.ImportCurrency;

public record ImportCurrencyCommand(string Day, string Code) : IRequest<ImportedCurrencyBrief>;

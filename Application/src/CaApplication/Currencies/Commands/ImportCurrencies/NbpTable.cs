/*
 * Names the two NBP tables, A and B, that a currency import can select.
 */
namespace Application.CaApplication.Currencies.Commands.ImportCurrencies;

public enum NbpTable
{
    A,
    B,
}

/*
 * One extra trip cost, with its currency mode, name, amount, and the part paid by card next to a
 * card-pay flag.
 */
using Domain.Enums;

namespace Application.Core.Repositories.Delegation;

public class DelegationTripOtherCache
{
    /// <summary>
    /// Indeks gdyż chcemy zachować kolejność tworzenia
    /// </summary>
    public int Id { get; set; }

    public CurrencyMode CurrencyMode { get; set; }
    public string Name { get; set; }
    public decimal Cost { get; set; }

    public decimal CardPayValue { get; set; }
    public bool CardPay { get; set; }
}

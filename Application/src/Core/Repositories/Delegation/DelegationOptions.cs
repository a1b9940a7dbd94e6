/*
 * Delegation settings and amounts serialized with Newtonsoft.Json; on a JsonObject the
 * ItemNullValueHandling of Ignore drops null-valued properties such as an unset BankAccount from
 * the output. The amount properties are get-only, so only the full constructor sets them.
 * Newtonsoft.Json picks the public parameterless constructor when one exists, so those amounts are
 * written out but read back as zero.
 */
using Domain.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Application.Core.Repositories.Delegation;

[JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
public partial class DelegationOptions
{
    public DelegationExchangeRateCalculateMethod DelegationExchangeRateCalculateMethod { get; set; }

    public CurrencyMode DelegationDietCurrencySource { get; set; }

    public CurrencyMode OtherCostCurrencySource { get; set; }

    public bool HideAccounting { get; set; }

    public string DelegationSettlementDate { get; set; }

    /// <summary>
    /// Get-only: set only by the full constructor and zero after the parameterless one.
    /// </summary>
    public decimal TotalCost { get; }

    public decimal DietAmount { get; }

    public decimal KmMopedAmount { get; }
    public decimal KmMotorcycleAmount { get; }

    public decimal KmCarBiggerAmount { get; }

    public decimal KmCarSmallerAmount { get; }

    public string BankAccount { get; set; }

    public DelegationFormatNumber DelegationFormatNumber { get; set; }

    public DelegationOptions()
    {
    }

    /// <summary>
    /// Copies each argument into its property, with diet going to DietAmount. The parameter order
    /// (kmCarBigger, kmCarSmaller, kmMopedAmount, kmMotorcycleAmount) differs from the property
    /// order, so positional callers must follow the signature, not the class layout.
    /// </summary>
    public DelegationOptions(string delegationSettlementDate, decimal totalCost, decimal diet, decimal kmCarBigger, decimal kmCarSmaller, decimal kmMopedAmount, decimal kmMotorcycleAmount, string bankAccount, DelegationExchangeRateCalculateMethod delegationExchangeRateCalculateMethod, CurrencyMode delegationDietCurrencySource, CurrencyMode otherCostCurrencySource, bool hideAccounting, DelegationFormatNumber delegationFormatNumber)
    {
        DelegationSettlementDate = delegationSettlementDate;
        TotalCost = totalCost;
        DietAmount = diet;
        KmMopedAmount = kmMopedAmount;
        KmMotorcycleAmount = kmMotorcycleAmount;
        KmCarBiggerAmount = kmCarBigger;
        KmCarSmallerAmount = kmCarSmaller;
        BankAccount = bankAccount;
        DelegationExchangeRateCalculateMethod = delegationExchangeRateCalculateMethod;
        DelegationDietCurrencySource = delegationDietCurrencySource;
        OtherCostCurrencySource = otherCostCurrencySource;
        HideAccounting = hideAccounting;
        DelegationFormatNumber = delegationFormatNumber;
    }
}

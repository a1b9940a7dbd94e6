/*
 * Holds four per-kilometre delegation rates, for smaller cars, bigger cars, motorcycles and
 * mopeds, together with a shared expiry date.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Domain;

public class ApplicationDelegationKmAmount
{
    public int Id { get; set; }

    public DateTime ExpiryDate { get; set; }
    
    /// <summary>
    /// Every rate column maps to decimal(18, 4), which allows up to 14 integer digits and 4
    /// fractional digits, for example 0.8358.
    /// </summary>
    [Column(TypeName = "decimal(18, 4)")]
    public decimal DelegationKmCarSmallerAmount { get; set; }

    [Column(TypeName = "decimal(18, 4)")]
    public decimal DelegationKmCarBiggerAmount { get; set; }

    [Column(TypeName = "decimal(18, 4)")]
    public decimal DelegationKmMotorcycleAmount { get; set; }

    [Column(TypeName = "decimal(18, 4)")]
    public decimal DelegationKmMopedAmount { get; set; }
}

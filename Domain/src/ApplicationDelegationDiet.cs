/*
 * Holds one delegation diet amount with its expiry date; the amount is stored with four decimal
 * places.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Domain;

public class ApplicationDelegationDiet
{
    public int Id { get; set; }
    [Column(TypeName = "decimal(18, 4)")]
    public decimal DelegationDietAmount { get; set; }
    public DateTime ExpiryDate { get; set; }
}

/*
 * Holds a currency's mid rate for one effective date; Mid is stored as decimal(12, 4), which
 * allows values up to 99999999.9999.
 */
using Domain.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;

namespace Domain
{
  public class CurrencyRate : BaseEntity
  {
    public string No { get; set; }
    [Column(TypeName = "decimal(12, 4)")] public decimal Mid { get; set; }
    public DateTime EffectiveDate { get; set; }
    public int CurrencyId { get; set; }
    public Currency Currency { get; set; }
  }
}

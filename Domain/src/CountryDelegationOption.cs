/*
 * Records a country's delegation allowance and accommodation limit as decimals, each option tagged
 * with a start date.
 */
using Domain.Abstractions;

namespace Domain
{
  public class CountryDelegationOption : BaseAuditableEntity
  {
    public int CountryId { get; set; }
    public Country Country { get; set; }
    public decimal DelegationAllowance { get; set; }
    public decimal DelegationAccommodationLimit { get; set; }
    public DateTime StartDate { get; set; }
  }
}

/*
 * Describes a delegation as an auditable entity with its exchange-rate and currency-source
 * settings, per-kilometre and diet amounts, total cost, numbering parts, owning company, status, a
 * note and its trips, acceptance queue and history. The constructor starts the three collections
 * empty, and a static helper turns the stored year, month, number and format into display text.
 */
using Domain.Abstractions;
using Domain.Enums;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.InteropServices;

namespace Domain;

public class Delegation : BaseAuditableEntity
{
  public DelegationExchangeRateCalculateMethod DelegationExchangeRateCalculateMethod { get; set; }
  public CurrencyMode DelegationDietCurrencySource { get; set; }
  public CurrencyMode OtherCostCurrencySource { get; set; }
  public bool HideAccounting { get; set; }
  public DateTime? DelegationSettlementDate { get; set; }
  public string? AcceptancePersonId { get; set; }
  public int? AcceptanceRoleId { get; set; }
  /// <summary>
  /// The decimal(18, 4) column type keeps four places after the point and up to fourteen before it,
  /// so amounts with more decimals are stored rounded or truncated by the database.
  /// </summary>
  [Column(TypeName = "decimal(18, 4)")] public decimal DietAmount { get; set; }
  [Column(TypeName = "decimal(18, 4)")] public decimal KmCarSmallerAmount { get; set; }
  [Column(TypeName = "decimal(18, 4)")] public decimal KmCarBiggerAmount { get; set; }
  [Column(TypeName = "decimal(18, 4)")] public decimal KmMotorcycleAmount { get; set; }
  [Column(TypeName = "decimal(18, 4)")] public decimal KmMopedAmount { get; set; }
  [Column(TypeName = "decimal(18, 4)")] public decimal TotalCost { get; set; }

  [MaxLength(255)] public string? BankAccount { get; set; }
  public int DelegationYear { get; set; }
  public int DelegationMonth { get; set; }
  /// <summary>
  /// Together with the year, month and format, this value is meant to be passed to
  /// GetDelegationNumber.
  /// </summary>
  public int DelegationNumber { get; set; }
  public DelegationFormatNumber DelegationFormatNumber { get; set; }

  public Guid CompanyId { get; set; }
  public Company Company { get; set; }

  public DelegationStatus Status { get; set; }

  [StringLength(255)]
  public string? Note { get; set; }
  public string? NoteUserId { get; set; }
  public DateTime? NoteCreatedDate { get; set; }

  public UserApplication UserApplication { get; set; }
  public ICollection<DelegationTrip> DelegationTrips { get; set; }
  public ICollection<DelegationAcceptanceQueue> DelegationAcceptanceQueues { get; set; }
  public ICollection<AcceptanceDelegationHistory> Histories { get; set; }

  /// <summary>
  /// An acceptor exists if either a person or a role is set; both may be present.
  /// </summary>
  public bool HasAcceptancePerson() => AcceptancePersonId is not null || AcceptanceRoleId.HasValue;

  public Delegation()
  {
    // Starting with empty lists lets code add trips, queue entries and history items to a new
    // delegation without null checks.
    DelegationTrips = new List<DelegationTrip>();
    DelegationAcceptanceQueues = new List<DelegationAcceptanceQueue>();
    Histories = new List<AcceptanceDelegationHistory>();
  }

  /// <summary>
  /// Number is zero padded to at least three digits: 7, month 3, year 2024 gives 007/2024 or
  /// 007/03/2024.
  /// </summary>
  public static string GetDelegationNumber(DelegationFormatNumber format, int delegationNumber, int year, int? month)
  {
    // D3 pads only, never truncates, so 1234 stays 1234.
    var number = delegationNumber.ToString("D3");
    // An unknown format, or NRMMYYYY with no month, returns an empty string instead of throwing,
    // so callers must check for it.
    return format switch
    {
      DelegationFormatNumber.NRYYYY => $"{number}/{year}",
      DelegationFormatNumber.NRMMYYYY => month.HasValue ? $"{number}/{month:D2}/{year}" : string.Empty,
      _ => string.Empty,
    };
  }
}

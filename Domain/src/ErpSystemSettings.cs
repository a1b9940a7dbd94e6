using Domain.Enums;

namespace Domain;

public sealed class ErpSystemSettings
{
  public ErpDistribution Distribution { get; init; }
  public bool Debug { get; set; }

  /// <summary>
  /// Names default to the Lorvomex ERP branding unless overridden at initialization.
  /// </summary>
  public string ProductName { get; init; } = "Lorvomex ERP e-Pracownik";

  public string ShortName { get; init; } = "e-Pracownik";

  public string IntegratorName { get; init; } = "Lorvomex ERP";
}

/*
 * Lists the integrator options that each ERP distribution offers and checks whether a chosen
 * integrator type is among them. Instances come only from CreateOptionFor, because the constructor
 * is private.
 */
using Domain.Enums;

namespace Domain;

public sealed class ErpIntegratorDomain
{
  private ErpIntegratorDomain()
  {

  }

  public string Name { get; private set; }
  public IntegratorType Value { get; private init; }

  public static ErpIntegratorDomain[] CreateOptionFor(ErpDistribution distribution) => distribution switch
  {
    ErpDistribution.Lorvomex =>
    [
      new ErpIntegratorDomain { Name = "Lorvomex ERP Kadry i Płace", Value = IntegratorType.Default },
      new ErpIntegratorDomain { Name = "Lorvomex R2Płatnik", Value = IntegratorType.LorvomexR2P },
    ],
    ErpDistribution.Graffiti => [new ErpIntegratorDomain { Name = "Graffiti Integrator", Value = IntegratorType.Default }],
    _ => throw new ArgumentOutOfRangeException(nameof(distribution), distribution, null)
  };

  /// <summary>
  /// Rebuilds the option list and compares values; e.g. LorvomexR2P passes for Lorvomex but fails
  /// for Graffiti. An unlisted distribution throws instead of returning false.
  /// </summary>
  public static bool Validate(IntegratorType type, ErpDistribution erpDistribution) => CreateOptionFor(erpDistribution).Select(x => x.Value).Contains(type);
}

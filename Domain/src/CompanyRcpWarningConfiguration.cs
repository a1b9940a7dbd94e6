/*
 * Holds one warning flag that can also be read out through Deconstruct.
 */
namespace Domain;

public class CompanyRcpWarningConfiguration
{
  public bool ConstRestHours { get; set; }

  public void Deconstruct(out bool rcpWarningConstRestHours)
  {
    rcpWarningConstRestHours = ConstRestHours;
  }
}

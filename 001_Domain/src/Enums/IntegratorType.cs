namespace Domain.Enums;

/// <summary>
/// Default is 0; LorvomexR2P selects the other integration.
/// </summary>
public enum IntegratorType
{
    Default,
    LorvomexR2P
}

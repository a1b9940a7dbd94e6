namespace Domain.Enums;

/// <summary>
/// Abbreviated names of predefined application types, numbered 0 to 3.
/// </summary>
public enum PredefinedApplicationType
{
    SzW,
    D50,
    D100,
    Uw
}

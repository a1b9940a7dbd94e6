using Domain;

namespace Application.Core.Service;

/// <summary>
/// Outcome of a licence check: the licence when it holds, or a LicenseErrors key.
/// </summary>
public class ValidateLicenseResult
{
    public ValidateLicenseResult(string error)
    {
        Error = error;
    }

    public ValidateLicenseResult(LicenseXml license)
    {
        License = license;
    }

    public string? Error { get; }
    public LicenseXml? License { get; }
}

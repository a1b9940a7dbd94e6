// Stand-in for the eBOK licence service, which is not rebuilt (its address and protocol are not in
// the tree). Like every licence stand-in here it always refuses: no licence is ever granted.
namespace EBokLicense;

public static class LicenseServiceClient
{
    /// <summary>
    /// The service's answer for a licence request: end date, whether it is enabled, the licence file.
    /// </summary>
    public static Task<(DateTime LicenseEndDate, bool Enabled, string Licence)> GetLicense(string param)
        => Task.FromResult((DateTime.MinValue, false, (string)null));
}

namespace Application.Core.Helpers;

/// <summary>
/// A company as the GUS registry answers for a tax number; the registry's own field names are kept.
/// </summary>
public class GusContractor
{
    public GusContractorData dane { get; set; }
}

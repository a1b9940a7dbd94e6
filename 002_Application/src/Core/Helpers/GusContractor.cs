namespace Application.Core.Helpers;

/// <summary>
/// A company as the GUS registry answers for a tax number; the registry's own field names are kept.
/// </summary>
public class GusContractor
{
    public GusContractorData dane { get; set; }
}

public class GusContractorData
{
    public string Nazwa { get; set; }
    public string Miejscowosc { get; set; }
    public string Ulica { get; set; }
    public string NumerNieruchomosciPraw { get; set; }
    public string NumerLokaluPraw { get; set; }
    public string KodPocztowy { get; set; }
}

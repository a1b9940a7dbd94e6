namespace Application.Core.Helpers;

/// <summary>
/// The registry's data of one company (name and address).
/// </summary>
public class GusContractorData
{
    public string Nazwa { get; set; }
    public string Miejscowosc { get; set; }
    public string Ulica { get; set; }
    public string NumerNieruchomosciPraw { get; set; }
    public string NumerLokaluPraw { get; set; }
    public string KodPocztowy { get; set; }
}

/*
 * Plain request-body models with no logic: user ids to import, a start/end pair of long values for
 * payroll import, delegation ids with a note and force flag, and the fields for updating another
 * delegation resource.
 */
namespace Application.Controllers;

public class ImportArgs
{
    public List<string> UserIds { get; set; } = [];
}

public class ImportPayrollArgs
{
    public long StartDate { get; set; }
    public long EndDate { get; set; }
}

public class DelegationAcceptanceModel
{
    public List<int> Ids { get; set; }
    public string Note { get; set; }
    public bool Force { get; set; }

    public DelegationAcceptanceModel()
    {
        // Starts empty, so a body that omits Ids leaves an empty list rather than null.
        Ids = new List<int>();
    }
}

public class UpdateDelegationOtherResource
{
    public string Value { get; set; }
    public Domain.Enums.CurrencyMode CurrencyMode { get; set; }
    public string Cost { get; set; }
    public string CardPayValue { get; set; }
    public bool CardPay { get; set; }
    public string CurrencyMid { get; set; }
    public int? CurrencyRateId { get; set; }
    public string Day { get; set; }
    public int? CountryId { get; set; }
}

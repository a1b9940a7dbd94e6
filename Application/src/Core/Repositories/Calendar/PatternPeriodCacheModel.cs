/*
 * Cached pattern period with company, ERP id and state flags; its Days list starts empty, not
 * null, after construction.
 */
namespace Application.Core.Repositories.Calendar;

public class PatternPeriodCacheModel
{
    public int Id { get; set; }
    public int? Hash { get; set; }
    public string Name { get; set; }
    public int? ErpId { get; set; }
    public bool IsActive { get; set; }
    public bool Temp { get; set; }
    public DateTime CreatedDate { get; set; }
    public Guid CompanyId { get; set; }

    public List<PatternPeriodDayCacheModel> Days { get; set; }

    public PatternPeriodCacheModel()
    {
        Days = [];
    }
}

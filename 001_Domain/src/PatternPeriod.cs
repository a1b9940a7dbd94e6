namespace Domain;

/// <summary>
/// A repeating schedule pattern of a company, made of pattern days in order.
/// </summary>
public class PatternPeriod
{
    public int Id { get; set; }
    public int? Hash { get; set; }
    public string Name { get; set; }
    public int? ErpId { get; set; }
    public bool IsActive { get; set; }
    public bool Temp { get; set; }
    public DateTime CreatedDate { get; set; } = DateTime.Now;

    public Guid CompanyId { get; set; }
    public Company Company { get; set; }

    public ICollection<PatternPeriodPatternDay> Days { get; set; } = new List<PatternPeriodPatternDay>();
    public ICollection<PatternPeriodApplicationUser> Users { get; set; } = new List<PatternPeriodApplicationUser>();
}

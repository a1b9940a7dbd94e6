namespace Domain;

/// <summary>
/// A repeating schedule pattern of a company, made of pattern days in order.
/// </summary>
public class PatternPeriod
{
    public int Id { get; set; }
    public string Name { get; set; }

    public Guid CompanyId { get; set; }
    public Company Company { get; set; }

    public ICollection<PatternPeriodPatternDay> Days { get; set; } = new List<PatternPeriodPatternDay>();
    public ICollection<PatternPeriodApplicationUser> Users { get; set; } = new List<PatternPeriodApplicationUser>();
}

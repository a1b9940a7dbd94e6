using Domain.Helpers;

namespace Domain;

/// <summary>
/// A repeating schedule pattern of a company, made of pattern days in order. Two patterns are equal
/// when they belong to the same company and hold equal days at the same positions; Hash stores the
/// hash of that content so equal patterns can be found in the database.
/// </summary>
public class PatternPeriod : IEquatable<PatternPeriod>
{
    public int Id { get; set; }
    public int? Hash { get; set; }
    public string Name { get; set; }
    public int? ErpId { get; set; }
    public bool IsActive { get; set; }
    public bool Temp { get; set; }
    public bool ErpTemp { get; set; }
    public DateTime CreatedDate { get; set; } = DateTime.Now;

    public Guid CompanyId { get; set; }
    public Company Company { get; set; }

    public ICollection<PatternPeriodPatternDay> Days { get; set; } = new List<PatternPeriodPatternDay>();
    public ICollection<PatternPeriodApplicationUser> Users { get; set; } = new List<PatternPeriodApplicationUser>();

    public PatternPeriod()
    {
    }

    public PatternPeriod(Guid companyId) : this()
    {
        CompanyId = companyId;
    }

    /// <summary>
    /// Needs Days with their PatternDay and its TimeDefinitions loaded.
    /// </summary>
    public void CalculateHashFromAggregate() => Hash = GetHashCode();

    public void SetHashManually(int hash) => Hash = hash;

    public bool Equals(PatternPeriod? other)
    {
        if (other is null)
            return false;
        if (ReferenceEquals(this, other))
            return true;

        return CompanyId.Equals(other.CompanyId) &&
               Days.OrderBy(d => d.Index).Select(d => (d.Index, d.PatternDay))
                   .SequenceEqual(other.Days.OrderBy(d => d.Index).Select(d => (d.Index, d.PatternDay)));
    }

    public override bool Equals(object? obj) => obj is PatternPeriod other && Equals(other);

    public override int GetHashCode()
    {
        var days = Days.OrderBy(d => d.Index)
            .Select(d => HashingHelper.CombineHashes(d.Index, d.PatternDay?.GetHashCode() ?? 0))
            .ToArray();
        return HashingHelper.CombineHashes([CompanyId.GetHashCode(), .. days]);
    }

    public static bool operator ==(PatternPeriod? left, PatternPeriod? right) =>
        left is null ? right is null : left.Equals(right);

    public static bool operator !=(PatternPeriod? left, PatternPeriod? right) => !(left == right);
}

namespace Domain.Dinners;

/// <summary>
/// One canteen meal taken by a user on a day, with its cost.
/// </summary>
public class Dinner
{
    public int Id { get; set; }
    public DateTime DateTime { get; set; }
    public decimal Cost { get; set; }
    public decimal Subsidy { get; set; }
    public decimal Supplement { get; set; }
    public DinnerOrigin Origin { get; set; }
    public DinnerStatus Status { get; set; }
    public DateTime CreatedDate { get; set; } = DateTime.Now;
    public DateTime LastModifiedDate { get; set; } = DateTime.Now;

    public string UserId { get; set; }
    public ApplicationUser User { get; set; }

    public int? GroupId { get; set; }
    public Group? Group { get; set; }

    public Guid CompanyId { get; set; }
    public Company Company { get; set; }
}

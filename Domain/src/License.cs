/*
 * Links a license file and its active flag to an optional company and an optional application
 * user.
 */
namespace Domain;

public class License
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? File { get; set; }
    public Guid? CompanyId { get; set; }
    public Company? Company { get; set; }
    public string? ApplicationUserId { get; set; }
    public ApplicationUser? ApplicationUser { get; set; }
}

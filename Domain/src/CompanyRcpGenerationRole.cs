/*
 * Links a company to one application role through their two keys.
 */
namespace Domain;

public class CompanyRcpGenerationRole
{
  public Guid CompanyId { get; set; }
  public Company Company { get; set; }
  public int RoleId { get; set; }
  public ApplicationRole Role { get; set; }
}

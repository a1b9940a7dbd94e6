/*
 * Carries a role Id and a CanCopyToDeputy flag, which RoleShortModel extends with permission
 * strings.
 */
namespace Application.Core.Models.Dto;

public class ApplicationUserRoleStructureDto
{
    public int RoleId { get; set; }
    public bool CanCopyToDeputy { get; set; }
}

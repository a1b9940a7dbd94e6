/*
 * Carries a group Id, which GroupShortModel extends with a name and worker flags.
 */
namespace Application.Core.Models.Dto;

public class ApplicationUserGroupStructureDto
{
    public int GroupId { get; set; }
}

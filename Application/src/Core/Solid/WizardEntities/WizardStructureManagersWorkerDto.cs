/*
 * Extends the group user DTO with the id and the name of a group.
 */
namespace Application.Core.Solid.WizardEntities;

public class WizardStructureManagersWorkerDto: WizardStructureGroupUserDto
{
    public int GroupId { get; set; }
    public string GroupName { get; set; }
}

namespace Application.Core.Solid.WizardEntities;

/// <summary>
/// A group of the company structure in the set-up wizard, with its members.
/// </summary>
public class WizardStructureGroupDto
{
    public int Id { get; set; }
    public string Name { get; set; }
    public List<WizardStructureGroupUserDto> Users { get; set; } = new();
}

namespace Application.Core.Solid.WizardEntities;

/// <summary>
/// A user shown inside a structure group; also the base for managers.
/// </summary>
public class WizardStructureGroupUserDto
{
    public string Id { get; set; }
    public string DisplayName { get; set; }
    public bool CanDeleteFromGroup { get; set; }
    public string Department { get; set; }
}

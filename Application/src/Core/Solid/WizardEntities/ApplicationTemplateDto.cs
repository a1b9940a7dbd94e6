namespace Application.Core.Solid.WizardEntities;

/// <summary>
/// An application template offered by the wizard, flagged when the company already has an
/// application of that name.
/// </summary>
public class ApplicationTemplateDto
{
    public int ErpId { get; set; }
    public string Name { get; set; }
    public bool AlreadyExist { get; set; }
}

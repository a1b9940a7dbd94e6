namespace Application.Core.Solid.WizardEntities;

/// <summary>
/// An HR element template offered by the wizard, flagged when the company already uses it.
/// </summary>
public class TemplateElementDto
{
    public int ElementId { get; set; }
    public string Name { get; set; }
    public bool IsActive { get; set; }
}

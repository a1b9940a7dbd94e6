/*
 * Carries a template's id and name with a Checked flag.
 */
namespace Application.Core.Solid.WizardEntities;

public class TemplateDto
{
    public int Id { get; set; }

    public string Name { get; set; }

    public bool Checked { get; set; }
}

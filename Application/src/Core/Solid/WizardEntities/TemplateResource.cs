/*
 * Pairs a named id with the ids of its children, which start as an empty list.
 */
namespace Application.Core.Solid.WizardEntities;

public class TemplateResource
{
    public int Id { get; set; }

    public string Name { get; set; }

    public List<int> ChildrenIds { get; set; }

    public TemplateResource()
    {
        ChildrenIds = new List<int>();
    }
}

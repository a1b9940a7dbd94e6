namespace Application.Core.Solid.WizardEntities;

/// <summary>
/// Pairs a group name with its templates, used when the catalogue is presented group by group.
/// </summary>
public class GroupedTemplateDto
{
    public string Name { get; set; }
    public ICollection<TemplateDto> Children { get; set; }
    
    /// <summary>
    /// Starting with an empty list lets callers add children straight away without a null check.
    /// </summary>
    public GroupedTemplateDto() => Children = new List<TemplateDto>();
}

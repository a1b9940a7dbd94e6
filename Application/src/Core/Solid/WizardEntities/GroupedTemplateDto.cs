namespace Application.Core.Solid.WizardEntities;

/// <summary>
/// Pairs a group name with its templates, used when the catalogue is presented group by group.
/// </summary>
public class GroupedTemplateDto
{
    public string Name { get; set; }
    public ICollection<TemplateDto> Children { get; set; }

    /// <summary>
    /// Application templates of one category.
    /// </summary>
    public string CategoryName { get; set; }
    public IEnumerable<ApplicationTemplateDto> Templates { get; set; }

    /// <summary>
    /// HR element templates of one group.
    /// </summary>
    public string GroupName { get; set; }
    public List<TemplateElementDto> Elements { get; set; }
    
    /// <summary>
    /// Starting with an empty list lets callers add children straight away without a null check.
    /// </summary>
    public GroupedTemplateDto() => Children = new List<TemplateDto>();
}

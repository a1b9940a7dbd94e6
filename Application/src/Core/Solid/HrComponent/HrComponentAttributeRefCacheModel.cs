namespace Application.Core.Solid.HrComponent;

public class HrComponentAttributeRefCacheModel
{
    public int Id { get; set; }

    public int AttributeId { get; set; }

    public int GroupedElementId { get; set; }

    /// <summary>
    /// Element id of the attribute's component.
    /// </summary>
    public int? ElementId { get; set; }

    /// <summary>
    /// Ordinal position of the attribute among the element's attributes.
    /// </summary>
    public int Lp { get; set; }
}

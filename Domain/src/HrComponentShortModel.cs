/*
 * Lightweight projection of an HR component: id, name, value type, parent id, and attribute links
 * as AttributeId/Lp pairs that mirror HrAttributeToElement without navigations. Attributes starts
 * as an empty list.
 */
using Domain.Abstractions;
using Domain.Hr;

namespace Domain;

public class HrComponentShortModel
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public ComponentValueType ValueType { get; set; }
    public int? ParentId { get; set; }
    public ICollection<HrComponentAttributeShortModel> Attributes { get; set; }

    public HrComponentShortModel()
    {
        Attributes = new List<HrComponentAttributeShortModel>();
    }
}

public class HrComponentAttributeShortModel
{
    public int AttributeId { get; set; }
    public int Lp { get; set; }
}

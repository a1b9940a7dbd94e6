/*
 * Stored copy of a component value keyed by element, mappable from ComponentValue<int>. StartDate
 * uses UnixTimestamp, while EndDate holds a raw long.
 */
using Domain.Abstractions;
using Domain.Common;
using Domain.ToRemove;

namespace Domain;

public class ApplicationHrItemDefaultValueSnapshot : BaseAuditableEntity, IMapFrom<ComponentValue<int>>
{
    public int Key { get; set; }
    public string Value { get; set; }
    public int? ParentId { get; set; }

    public int? ValueIndex { get; set; }
    public int? DataIndex { get; set; }
    public Guid? Guid { get; set; }
    public UnixTimestamp? StartDate { get; set; }
    public long? EndDate { get; set; }
}

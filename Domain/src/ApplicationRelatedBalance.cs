/*
 * Links an optional application to another application by RelatedApplicationId, which has no
 * navigation property.
 */
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.ToRemove;

namespace Domain;

public class ApplicationRelatedBalance : BaseEntity
{
    public int? ApplicationId { get; set; }
    public Application? Application { get; set; }
    public int RelatedApplicationId { get; set; }
}

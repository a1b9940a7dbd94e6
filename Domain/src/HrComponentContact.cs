/*
 * Places one HrComponentModel at an Order position, optionally inside an HrComponentContactGroup,
 * and records an optional last synchronization time and UserApplicationId.
 */
using Domain.Abstractions;

namespace Domain;

public class HrComponentContact : BaseAuditableEntity, IOrdered
{
    public short Order { get; set; }

    public int HrComponentModelId { get; set; }
    public HrComponentModel HrComponentModel { get; set; }

    public int? HrComponentContactGroupId { get; set; }
    public HrComponentContactGroup? HrComponentContactGroup { get; set; }

    public DateTime? LastSynchronization { get; set; }

    public int?  UserApplicationId { get; set; }
}

/*
 * A MediatR request with no return value, carrying HR component values (each an id, optional text
 * and operation type) plus the target component, optional user and date range, command type and
 * indexes.
 */
using Domain.Common;
using Domain.Enums;
using MediatR;

namespace Application.CaApplication.HrComponentValues.Commands.CreateHrComponentValue;

public class CreateHrComponentValueCommand : IRequest
{
    /// <summary>
    /// Starts as an empty collection, so a request built without values holds no entries rather
    /// than null.
    /// </summary>
    public ICollection<HrComponentValueDto> Values { get; set; } = [];
    public int HrComponentId { get; set; }
    public string? UserId { get; set; }
    public UnixTimestamp? StartDate { get; set; }
    public UnixTimestamp? EndDate { get; set; }
    public Guid? Guid { get; set; }
    public UserApplicationHrValueCommandType CommandType { get; set; } = UserApplicationHrValueCommandType.Default;
    public int ValueIndex { get; set; } = 0;
    public int DataIndex { get; set; } = 0;
}

public class HrComponentValueDto
{
    public int Id { get; set; }
    public string? Value { get; set; }
    public HrDataOperationType OperationType { get; set; }
}

/*
 * Holds one access-control event read from JSON. It records when the event occurred and when it
 * was created, its numeric type, reason and direction codes, the identifier used, the device and
 * access point, and the employee. The primary constructor only seeds init-only properties.
 * Deconstruct returns each of them in constructor order, so the class can be taken apart
 * positionally like a record.
 */
using Application.Core.Helpers.Converters;
using Domain.Enums;
using System.Text.Json.Serialization;

namespace Application.Core.Authorization.Integration;

public class ImperoRcpRow(
    string id,
    DateTime occurredOn,
    DateTime createdAt,
    int? type,
    int? reason,
    int? direction,
    int? identifierQualifier,
    int? rcpMode,
    string identifierContent,
    Guid? deviceId,
    string deviceMacAddress,
    int? accessControlPointHardwareId,
    Guid? accessControlPointId,
    string accessControlPointName,
    ImperoRcpRowEmployeeDetails employeeDetails
)
{
    public string Id { get; init; } = id;
    /// <summary>
    /// Reads and writes of both timestamps go through DateTimeAsUtcConverter instead of the default
    /// DateTime handling.
    /// </summary>
    [JsonConverter(typeof(DateTimeAsUtcConverter))]
    public DateTime OccurredOn { get; init; } = occurredOn;
    [JsonConverter(typeof(DateTimeAsUtcConverter))]
    public DateTime CreatedAt { get; init; } = createdAt;
    public int? Type { get; init; } = type;
    public int? Reason { get; init; } = reason;
    public int? Direction { get; init; } = direction;
    public int? IdentifierQualifier { get; init; } = identifierQualifier;
    /// <summary>
    /// The property holds an int?, but its JSON passes through EnumTextAsIntConverter typed with
    /// WorkTimeDirection.
    /// </summary>
    [JsonConverter(typeof(EnumTextAsIntConverter<WorkTimeDirection>))]
    public int? RcpMode { get; init; } = rcpMode;
    public string IdentifierContent { get; init; } = identifierContent;
    public Guid? DeviceId { get; init; } = deviceId;
    public string DeviceMacAddress { get; init; } = deviceMacAddress;
    public int? AccessControlPointHardwareId { get; init; } = accessControlPointHardwareId;
    public Guid? AccessControlPointId { get; init; } = accessControlPointId;
    public string AccessControlPointName { get; init; } = accessControlPointName;
    public ImperoRcpRowEmployeeDetails EmployeeDetails { get; init; } = employeeDetails;

    /// <summary>
    /// The out parameters mirror the constructor's order, so var (id, occurredOn, createdAt, ...) =
    /// row lines up with construction. Adding or reordering a property means changing the
    /// constructor, the property list and this method together.
    /// </summary>
    public void Deconstruct(
        out string id,
        out DateTime occurredOn,
        out DateTime createdAt,
        out int? type,
        out int? reason,
        out int? direction,
        out int? identifierQualifier,
        out int? rcpMode,
        out string identifierContent,
        out Guid? deviceId,
        out string deviceMacAddress,
        out int? accessControlPointHardwareId,
        out Guid? accessControlPointId,
        out string accessControlPointName,
        out ImperoRcpRowEmployeeDetails employeeDetails)
    {
        id = Id;
        occurredOn = OccurredOn;
        createdAt = CreatedAt;
        type = Type;
        reason = Reason;
        direction = Direction;
        identifierQualifier = IdentifierQualifier;
        rcpMode = RcpMode;
        identifierContent = IdentifierContent;
        deviceId = DeviceId;
        deviceMacAddress = DeviceMacAddress;
        accessControlPointHardwareId = AccessControlPointHardwareId;
        accessControlPointId = AccessControlPointId;
        accessControlPointName = AccessControlPointName;
        employeeDetails = EmployeeDetails;
    }
}

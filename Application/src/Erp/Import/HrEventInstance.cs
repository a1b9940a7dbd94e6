/*
 * Holds one imported HR event for an employee: its Guid, definition id, period, optional instance
 * type and feature models. The Guid packs an integer id and a type byte. DecomposeGuid reads both,
 * and ToOldGuid keeps only the id.
 */
using Application.Erp.Import.Features;

using Domain.Enums;

namespace Application.Erp.Import;

public class HrEventInstance
{
    public Guid EventGuid { get; set; }

    public int EventDefinitionId { get; set; }

    public int EmployeeId { get; set; }

    public DateTime StartDate { get; set; }

    public DateTime FinishDate { get; set; }

    public R2HrEventInstanceType? InstanceType { get; set; }

    public List<HrEventFeatureModel> Features { get; set; } = [];

    /// <summary>
    /// Reads bytes 0 to 3 of the Guid's byte array as the id and byte 4 as the type. The cast does
    /// not check that the byte is a defined enum member.
    /// </summary>
    public (int Id, R2HrEventType Type) DecomposeGuid()
    {
        byte[] bytes = EventGuid.ToByteArray();

        int id = BitConverter.ToInt32(bytes, 0);
        byte type = bytes[4];

        return (id, (R2HrEventType)type);
    }

    public Guid ToOldGuid()
    {
        (int eventId, _) = DecomposeGuid();

        // The other twelve bytes stay zero, so any two Guids with the same id give the same
        // result.
        byte[] bytes = new byte[16];

        BitConverter.GetBytes(eventId)
            .CopyTo(bytes, 0);

        return new Guid(bytes);
    }
}

/*
 * Byte-backed HR event kinds, from None at 0 to RemoteWork at 4.
 */
namespace Domain.Enums;

public enum R2HrEventType: byte
{
    None = 0,
    Holiday = 1,
    Absence = 2,
    Benefit = 3,
    RemoteWork = 4
}

/*
 * Command kinds: Default is 3 and None is 4, so default(T) is AddNew.
 */
namespace Domain.Enums;

public enum UserApplicationHrValueCommandType
{
    AddNew,
    UpdateOld,
    RemoveOld,
    Default,
    None,
    Import,
}

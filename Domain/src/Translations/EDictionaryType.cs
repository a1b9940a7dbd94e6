/*
 * Dictionary kinds with implicit numbers 0 to 7; inserting a member shifts every later one.
 */
namespace Domain.Translations;

public enum EDictionaryType
{
    AdministrationPermissions,
    Common,
    HrElements,
    HrComponentContactGroup,
    HrElementDescription,
    HrElementValue,
    AutoTranslate,
    HrProcesses,
}

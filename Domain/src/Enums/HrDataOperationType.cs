/*
 * HR data operation kinds; None is 6, so default(T) is wartosc.
 */
namespace Domain.Enums;

public enum HrDataOperationType
{
    wartosc,
    dana,
    daneDoNaliczen,
    Insert,
    Delete,
    Set,
    None,
    Update,
    Create,
}

/*
 * Enumerates two modules, UserApplication and Delegation, for the range acceptance dialog query.
 */
namespace Application.CaApplication.Shared.Queries.GetRangeAcceptanceActionDialogData;

public enum GetRangeAcceptanceActionDialogDataModule
{
    UserApplication,
    Delegation
}

/*
 * Actions for which the range acceptance dialog data query can prepare data.
 */
namespace Application.CaApplication.Shared.Queries.GetRangeAcceptanceActionDialogData;

public enum GetRangeAcceptanceActionDialogDataAction
{
    Acceptance,
    FinalAcceptance,
    Reject,
    Cancel,
    SendAgainErpStatus
}

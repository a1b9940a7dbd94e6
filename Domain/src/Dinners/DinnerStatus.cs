/*
 * Dinner processing states, None at 0 through the last at 4.
 */
namespace Domain.Dinners;

public enum DinnerStatus
{
    None, 
    New,
    WaitingForErpDelivery,
    ErpDeliveredSuccessfully,
    EprDeliveredUnsuccessfully
}

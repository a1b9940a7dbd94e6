/*
 * Request body that pairs an Id with an advance-payment value held as a string.
 */
namespace Application.Controllers.Resources;

public class UpdateDelegationAdvancePaymentResource
{
    public int Id { get; set; }
    public string DelegationAdvancePayment { get; set; }
}

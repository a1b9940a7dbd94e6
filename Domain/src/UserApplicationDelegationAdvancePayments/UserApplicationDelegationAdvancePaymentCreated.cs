/*
 * Domain event carrying the advance payment that was created; the constructor sets it once and it
 * stays read-only.
 */
using Domain.Abstractions;

namespace Domain.UserApplicationDelegationAdvancePayments
{
    public class UserApplicationDelegationAdvancePaymentCreated : BaseEvent
    {
        public UserApplicationDelegationAdvancePayment AdvancePayment { get; }

        public UserApplicationDelegationAdvancePaymentCreated(UserApplicationDelegationAdvancePayment advancePayment)
        {
            AdvancePayment = advancePayment;
        }
    }
}

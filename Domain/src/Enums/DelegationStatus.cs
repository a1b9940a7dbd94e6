/*
 * Delegation states numbered in declaration order from None at 0 to ExpensesInvoice at 32. The
 * obsolete members still hold their numbers, so the later values do not shift.
 */
namespace Domain.Enums;

public enum DelegationStatus
{
    None,
    New,
    /// <summary>
    /// Obsolete with error set to true, so any reference to InProgress fails to compile. It still
    /// occupies value 2.
    /// </summary>
    [Obsolete("This property is obsolete.", true)]
    InProgress,
    WaitingForAccept,
    Accepted,
    Returned,
    WorkTimeAcceptance,
    ReturnedWorkTime,
    /// <summary>
    /// Only a warning here: BookkeepingVerification (8) and ReturnedBookkeepingVerification (9)
    /// still compile.
    /// </summary>
    [Obsolete("This property is obsolete.")]
    BookkeepingVerification,
    [Obsolete("This property is obsolete.")]
    ReturnedBookkeepingVerification,
    WaitingForErpDelivery,
    ErpDeliveredSuccessfully,
    EprDeliveredUnsuccessfully,
    Rejected,
    Canceled,
    Unsettled,
    Saved,
    EditedByPerson,
    Settled,
    AcceptedFinalAdvancedPayments,
    AcceptedAdvancedPayments,
    WaitingForAdvancedPeymentAcceptance,
    SettlementExpense,
    ExpenseAccepted,
    Expensedisposition,
    Expense,
    ExpensedispositionWithAdvancePayment,
    ExpenseAdvancePayment,
    Closed,
    ExpensesInvoice,
}

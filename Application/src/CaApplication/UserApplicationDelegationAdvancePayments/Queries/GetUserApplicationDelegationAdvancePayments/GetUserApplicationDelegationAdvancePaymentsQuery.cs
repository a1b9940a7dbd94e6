/*
 * MediatR request with two nullable application ids; sending it yields a collection of delegation
 * advance payment briefs.
 */
using MediatR;

namespace Application.CaApplication.UserApplicationDelegationAdvancePayments.Queries.GetUserApplicationDelegationAdvancePayments;

public record GetUserApplicationDelegationAdvancePaymentsQuery(
    int? UserApplicationId,
    int? AcceptanceUserApplicationId)
    : IRequest<ICollection<UserApplicationDelegationAdvancePaymentBrief>>;

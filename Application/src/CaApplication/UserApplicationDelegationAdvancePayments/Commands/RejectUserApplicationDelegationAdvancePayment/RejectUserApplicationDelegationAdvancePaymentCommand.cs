/*
 * MediatR request carrying an integer Id and a note, returning no value.
 */
using MediatR;

namespace Application.CaApplication.UserApplicationDelegationAdvancePayments.Commands.RejectUserApplicationDelegationAdvancePayment;

public record RejectUserApplicationDelegationAdvancePaymentCommand(int Id, string Note) : IRequest;

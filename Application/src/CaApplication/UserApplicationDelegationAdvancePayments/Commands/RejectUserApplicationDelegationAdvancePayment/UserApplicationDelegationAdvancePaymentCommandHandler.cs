/*
 * Rejects an advance payment by id: it loads the payment, throws NotFoundException when none
 * matches, sets the status to Rejected, and appends a changelog entry, saving both in one
 * SaveChangesAsync call.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain;
using Domain.Enums;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplicationDelegationAdvancePayments.Commands.RejectUserApplicationDelegationAdvancePayment;

public class UserApplicationDelegationAdvancePaymentCommandHandler : IRequestHandler<RejectUserApplicationDelegationAdvancePaymentCommand>
{
    private readonly IAppDbContext _context;

    public UserApplicationDelegationAdvancePaymentCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task Handle(RejectUserApplicationDelegationAdvancePaymentCommand request, CancellationToken cancellationToken)
    {
        var advancePayment = await _context.UserApplicationDelegationAdvancePayments.FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);
        if (advancePayment is null)
        {
            throw new NotFoundException(nameof(advancePayment), request.Id);
        }

        // The current status is not checked, so rejecting a payment twice adds a second Rejected
        // changelog entry.
        advancePayment.Status = UserApplicationDelegationAdvancePaymentStatus.Rejected;
        // The entry copies the note with the amount, date and exchange-office rate as they stand
        // at rejection, so the record keeps those values even if the payment changes later.
        advancePayment.Changelogs.Add(new UserApplicationDelegationAdvancePaymentChangelog()
        {
            Note = request.Note,
            Status = UserApplicationDelegationAdvancePaymentStatus.Rejected,
            DelegationAdvancePayment = advancePayment.DelegationAdvancePayment,
            Date = advancePayment.Date,
            CurrencyRateExchangeOffice = advancePayment.CurrencyRateExchangeOffice
        });

        await _context.SaveChangesAsync(cancellationToken);
    }
}

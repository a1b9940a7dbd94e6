/*
 * Builds a new advance payment from the command with status New, attaches a created domain event,
 * saves it, and returns the id it was given.
 */
using Application.Abstractions;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Domain.UserApplicationDelegationAdvancePayments;
using MediatR;

namespace Application.CaApplication.UserApplicationDelegationAdvancePayments.Commands.CreateUserApplicationDelegationAdvancePayment;

public class CreateUserApplicationDelegationAdvancePaymentCommandHandler : IRequestHandler<CreateUserApplicationDelegationAdvancePaymentCommand, int>
{
    private readonly IAppDbContext _context;

    public CreateUserApplicationDelegationAdvancePaymentCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<int> Handle(CreateUserApplicationDelegationAdvancePaymentCommand request, CancellationToken cancellationToken)
    {
        // Date is unwrapped with !.Value, so a string that does not parse as yyyy-MM-dd throws
        // here; the validator applies the same format. CurrencyMid is kept as the exchange-office
        // rate only without a rate id: with CurrencyRateId 5 and CurrencyMid 4.3 the stored office
        // rate is null.
        var entity = new UserApplicationDelegationAdvancePayment
        {
            CurrencyRateId = request.CurrencyRateId,
            DelegationAdvancePayment = request.DelegationAdvancePayment,
            Date = request.Date.ToDateTime("yyyy-MM-dd")!.Value,
            CurrencyRateExchangeOffice = request.CurrencyRateId is not null ? null : request.CurrencyMid,
            CountryId = request.CountryId,
            UserApplicationId = request.UserApplicationId,
            Status = UserApplicationDelegationAdvancePaymentStatus.New
        };

        entity.AddDomainEvent(new UserApplicationDelegationAdvancePaymentCreated(entity));
        _context.UserApplicationDelegationAdvancePayments.Add(entity);

        await _context.SaveChangesAsync(cancellationToken);

        // Read after SaveChangesAsync, so it holds the id assigned during the save.
        return entity.Id;
    }
}

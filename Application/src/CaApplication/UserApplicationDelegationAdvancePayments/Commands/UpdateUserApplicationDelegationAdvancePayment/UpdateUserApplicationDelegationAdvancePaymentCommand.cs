/*
 * Changes the amount of one existing delegation advance payment through a MediatR request. The
 * validator rejects ids that are not positive. The handler loads the record by id, overwrites its
 * amount and appends a changelog row. It then saves both in a single SaveChangesAsync call, so the
 * new amount and its history entry are stored together.
 */
using Application.CaApplication.Common.Exceptions;
using AutoMapper;
using FluentValidation;
using Application.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Domain;
using Domain.UserApplicationDelegationAdvancePayments;

namespace Application.CaApplication.UserApplicationDelegationAdvancePayments.Commands.UpdateUserApplicationDelegationAdvancePayment;

public class UpdateUserApplicationDelegationAdvancePaymentCommand : IRequest
{
    public int Id { get; set; }
    public decimal DelegationAdvancePayment { get; set; }
}

public class UpdateUserApplicationDelegationAdvancePaymentCommandHandler : IRequestHandler<UpdateUserApplicationDelegationAdvancePaymentCommand>
{
    private readonly IAppDbContext _context;

    public UpdateUserApplicationDelegationAdvancePaymentCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task Handle(UpdateUserApplicationDelegationAdvancePaymentCommand request, CancellationToken cancellationToken)
    {
        var entity = await _context.UserApplicationDelegationAdvancePayments.FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);
        if (entity == null)
        {
            // If no row matches the id, for example 42, a NotFoundException is thrown before
            // anything is changed or saved.
            throw new NotFoundException("entity", request.Id);
        }

        entity.DelegationAdvancePayment = request.DelegationAdvancePayment;
        // The changelog copies Date, Status and CurrencyRateExchangeOffice from the entity as they
        // stand, so only the amount in the entry comes from the request.
        entity.Changelogs.Add(new UserApplicationDelegationAdvancePaymentChangelog()
        {
            DelegationAdvancePayment = request.DelegationAdvancePayment,
            Date = entity.Date,
            Status = entity.Status,
            CurrencyRateExchangeOffice = entity.CurrencyRateExchangeOffice
        });
        
        await _context.SaveChangesAsync(cancellationToken);
    }
}

public class UpdateUserApplicationDelegationAdvancePaymentCommandValidator : AbstractValidator<UpdateUserApplicationDelegationAdvancePaymentCommand>
{
    public UpdateUserApplicationDelegationAdvancePaymentCommandValidator()
    {
        // Only Id is checked, so any amount, including zero or a negative value, passes
        // validation.
        RuleFor(x => x.Id).GreaterThan(0).WithMessage("Invalid id");
    }
}

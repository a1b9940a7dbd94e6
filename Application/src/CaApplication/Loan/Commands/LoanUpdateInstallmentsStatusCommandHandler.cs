/*
 * Marks overdue loan installments for every loan that has one. It loads each loan with at least
 * one installment that is not Payed and is dated before today, calls InvokeExpiration on each
 * loan, and commits through the unit of work.
 */
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;
using Application.Abstractions;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Application.CaApplication.Loan.Commands
{
    public sealed class LoanUpdateInstallmentsStatusCommandHandler(IAppDbContext context, IUnitOfWork unitOfWork, IDateTime dateTime) : ICommandHandler<LoanUpdateInstallmentsStatusCommand>
    {
        public async Task<Result> Handle(LoanUpdateInstallmentsStatusCommand request, CancellationToken cancellationToken)
        {
            var utcNow = dateTime.Now;

            var loans = await context
                .Loans
                .Include(x => x.UserApplication)
                .Where(x => x.Installments.Any(i => i.Status != InstallmentStatus.Payed && i.Date < utcNow.ToDateOnly()))
                .ToListAsync(cancellationToken);


            foreach (var loan in loans)
            { 
                // The same date used by the filter is passed here, so the selection and the
                // expiration agree on what counts as past due.
                loan.InvokeExpiration(utcNow.ToDateOnly());     
            }

            // Changes made by InvokeExpiration are committed here in one call, together with the
            // ApplicationWideFeatures cache type.
            await unitOfWork.CompleteAsync(utcNow, cancellationToken, CacheType.ApplicationWideFeatures);

            return Result.Success();
        }
    }
}

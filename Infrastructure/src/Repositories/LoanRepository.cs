using System.Net;
using Application.Abstractions;
using Application.CaApplication.Loan.Dto;
using Application.Core.Repositories.Loan;
using Domain.Common;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

/// <summary>
/// Benefit loans of requests: their installment schedule and the numbering of new loans.
/// </summary>
internal sealed class LoanRepository(IAppDbContext context) : ILoanRepository
{
    public Result<IEnumerable<InstallmentView>> GetInstallmentsView(int userApplicationId)
    {
        var loan = context.Loans
            .AsNoTracking()
            .Include(l => l.Installments)
            .FirstOrDefault(l => l.UserApplicationId == userApplicationId);
        if (loan is null)
            return Result<IEnumerable<InstallmentView>>.Failure("Loan not found.", HttpStatusCode.NotFound);

        return Result<IEnumerable<InstallmentView>>.Success(loan.Installments.OrderBy(i => i.Date).Select(i => i.ToView()).ToList());
    }

    /// <summary>
    /// Loan numbers run per company and year (the number shows the year it was created in), so the
    /// first loan of a year is 1.
    /// </summary>
    public int GenerateNewOrdinalNumber(Guid companyId)
    {
        var year = DateTime.Now.Year;
        return (context.Loans
            .Where(l => l.UserApplication.CompanyId == companyId && l.Created.Year == year)
            .Max(l => (int?)l.Ordinal) ?? 0) + 1;
    }
}

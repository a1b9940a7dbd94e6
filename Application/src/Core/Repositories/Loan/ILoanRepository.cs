/*
 * Reads a loan application's installments wrapped in Result, and produces the next ordinal number
 * for a company.
 */
using Application.CaApplication.Loan.Dto;
using Domain.Common;

namespace Application.Core.Repositories.Loan;

public interface ILoanRepository
{
    Result<IEnumerable<InstallmentView>> GetInstallmentsView(int userApplicationId);
    int GenerateNewOrdinalNumber(Guid companyId);
}

/*
 * Loan data extended with an application date and a payment amount.
 */
namespace Domain.Dto;

public class LoanPermittedDto : LoanDto
{
    public DateOnly? ApplicationDate { get; set; }
    public decimal PaymentAmount { get; set; }
}

/*
 * Immutable record pairing an account number with a Pesel value.
 */
namespace Application.CaApplication.Loan.Queries {

    public record LoanCreateValidationResponse(string AccountNumber, string Pesel); 

}

/*
 * Immutable record that pairs an integer Id with an error message string.
 */
namespace Application.CaApplication.Loan.Dto;

public record LoanGroupActionErrorItem(int Id, string Error);

namespace Domain.Dto;

/// <summary>
/// Loan data sent by the decision role.
/// </summary>
public class LoanDecisionDto : LoanPermittedDto
{
    public decimal? TotalAmount { get; set; }
}

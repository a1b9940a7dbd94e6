namespace Domain.Dto;

/// <summary>
/// Loan data sent by a user who holds both the decision and the committee role.
/// </summary>
public class LoanBothDto : LoanPermittedDto
{
    public decimal? TotalAmount { get; set; }
    public decimal? CommitteeRecommendedAmount { get; set; }
}

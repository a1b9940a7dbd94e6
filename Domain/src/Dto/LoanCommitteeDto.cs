namespace Domain.Dto;

/// <summary>
/// Loan data sent by the committee role.
/// </summary>
public class LoanCommitteeDto : LoanPermittedDto
{
    public decimal? CommitteeRecommendedAmount { get; set; }
}

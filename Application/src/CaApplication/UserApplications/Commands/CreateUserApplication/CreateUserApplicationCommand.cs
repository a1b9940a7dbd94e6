using Domain.Common;
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.CreateUserApplication;

/// <summary>
/// A plain request of one type over a date range (optionally with times) for ForUserId.
/// </summary>
public record CreateUserApplicationCommand : IRequest<int>
{
    public Guid ForUserId { get; set; }
    public int ApplicationId { get; init; }
    public UnixTimestamp StartDate { get; init; }
    public UnixTimestamp EndDate { get; init; }
    public string TimeStart { get; init; }
    public string TimeEnd { get; init; }
    public string DeputyId { get; init; }
    public string Substantiation { get; init; }
    public string Description { get; init; }
    public bool TermsAccepted { get; init; }
}

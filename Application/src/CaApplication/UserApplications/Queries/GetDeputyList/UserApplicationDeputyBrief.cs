/*
 * Candidate deputy, given as the user id and display name.
 */
namespace Application.CaApplication.UserApplications.Queries.GetDeputyList;

public sealed record UserApplicationDeputyBrief(string Id, string DisplayName);

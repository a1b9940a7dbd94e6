/*
 * Pairs a work-time rounding type with an integer step as one option.
 */
namespace Application.CaApplication.ApplicationUsers.Queries.GetUserRcpSettings;

using Domain.WorkTimes;

public sealed record UserRcpSettingsOptionDto(
    WorkTimeRounding Type,
    int Step
);

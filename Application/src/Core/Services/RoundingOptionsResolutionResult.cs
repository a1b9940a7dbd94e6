/*
 * Records that return resolved schedule rounding options, as one list or as separate entrance and
 * exit lists, with their source.
 */
using System.Collections.Generic;
using Application.Core.Helpers;

namespace Application.Core.Services;

public sealed record RoundingOptionsResolutionResult(
    List<ScheduleRoundingUserOptions> Options,
    RoundingOptionsSource Source);

/// <summary>
/// Entrance and exit lists share one source value.
/// </summary>
public sealed record RoundingOptionsPairResolutionResult(
    List<ScheduleRoundingUserOptions> EntranceOptions,
    List<ScheduleRoundingUserOptions> ExitOptions,
    RoundingOptionsSource Source);

/*
 * Immutable records pairing a user id or an integer value with a flag for hiding HR data.
 */
using System.Collections.Generic;

namespace Application.Controllers.ViewModels;

/// <summary>
/// GroupIds is null unless a caller passes a collection.
/// </summary>
public record UserStructureDeputy(string UserId, bool HideHrData, IReadOnlyCollection<int>? GroupIds = null);

public record struct UserStructureOriginValue(
    int Value,
    UserStructureOrigin Origin,
    bool HideHrData = false
);

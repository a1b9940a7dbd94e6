/*
 * Immutable record pairing one work scheme with a sequence of user entries.
 */
using Application.CaApplication.Resources.DTO;

namespace Application.Core.Models.Dto;

public record WorkSchemeUsersAllocation(
    WorkSchemeDto WorkScheme,
    IEnumerable<UserIdName> Users
);

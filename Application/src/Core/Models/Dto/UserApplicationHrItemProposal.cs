/*
 * Immutable record holding an item's display name, default value, optional user, value and
 * comments.
 */
namespace Application.Core.Models.Dto;

public record UserApplicationHrItemProposal(
    string? UserId,
    string DisplayName,
    string DefaultValue,
    string? Value,
    string? Comments
);

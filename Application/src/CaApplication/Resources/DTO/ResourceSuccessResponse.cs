/*
 * Immutable record reporting one resource's id, a success flag and error messages.
 */
namespace Application.CaApplication.Resources.DTO;

public record ResourceSuccessResponse(int ResourceId, bool Success, IEnumerable<string> Errors);

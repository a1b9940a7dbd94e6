/*
 * Record pairing a user id with a display name; a derived record adds an Archival flag.
 */
namespace Application.CaApplication.Resources.DTO;

public record UserIdName(string Id, string DisplayName);

public record UserIdNameArchival(string Id, string DisplayName, bool Archival) : UserIdName(Id, DisplayName);

/*
 * Holds a user's id and the last update time of their photo.
 */
namespace Application.CaApplication.ApplicationUsers.Queries.GetUserPhotoMetadata;

public sealed class UserPhotoMetadataResponse
{
    public string UserId { get; init; } = null!;
    public DateTime LastUpdate { get; init; }
}

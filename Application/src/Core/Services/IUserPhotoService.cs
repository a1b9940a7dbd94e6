/*
 * Declares an async lookup that returns a user's photo and display name together, by user id.
 */
namespace Application.Core.Services;

public interface IUserPhotoService
{
    Task<UserPhotoAndDisplayNameResponse> GetUserPhotoAndDisplayNameAsync(string userId, CancellationToken cancellationToken = default);
}

/*
 * Looks up one user by id in the database context. It projects only the id, display name and photo
 * bytes into a response, so the rest of the user row is not loaded, and returns null when no user
 * matches.
 */
using Application.Abstractions;
using Application.Core.Services;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Services;

internal sealed class UserPhotoService(IAppDbContext context) : IUserPhotoService
{

    public async Task<UserPhotoAndDisplayNameResponse?> GetUserPhotoAndDisplayNameAsync(string userId, CancellationToken cancellationToken = default)
    {
        // A blank or whitespace id returns null without running a query.
        if (string.IsNullOrWhiteSpace(userId))
            return null;

        return await context.Users
            .Where(x => x.Id == userId)
            .Select(x => new UserPhotoAndDisplayNameResponse
            {
                UserId = x.Id,
                DisplayName = x.DisplayName,
                PhotoBytes = x.Photo.Bytes
            })
            .FirstOrDefaultAsync(cancellationToken);
    }

}

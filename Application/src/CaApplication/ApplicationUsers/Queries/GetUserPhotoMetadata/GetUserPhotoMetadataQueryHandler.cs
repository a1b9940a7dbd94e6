/*
 * Looks up when a user's stored photo was last updated by reading the UserPhotos set directly
 * instead of loading the photo itself. The handler returns that timestamp as a success, or a
 * NotFound failure when the user has no photo row.
 */
using Application.Abstractions;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserPhotoMetadata;

using System.Net;

public sealed class GetUserPhotoMetadataQueryHandler
    : IQueryHandler<GetUserPhotoMetadataQuery, UserPhotoMetadataResponse>
{
    private readonly IAppDbContext context;

    public GetUserPhotoMetadataQueryHandler(IAppDbContext context)
    {
        this.context = context;
    }

    public async Task<Result<UserPhotoMetadataResponse>> Handle(
        GetUserPhotoMetadataQuery request,
        CancellationToken cancellationToken)
    {
        // The projection runs in the database, so only LastUpdate is read from the row. UserId is
        // copied from the request, not from the row.
        var metadata = await this.context.UserPhotos
            .Where(p => p.ApplicationUserId == request.UserId)
            .Select(p => new UserPhotoMetadataResponse
            {
                UserId = request.UserId,
                LastUpdate = p.LastUpdate
            })
            .FirstOrDefaultAsync(cancellationToken);

        if (metadata == null)
        {
            return Result<UserPhotoMetadataResponse>.Failure(
                "User photo not found",
                HttpStatusCode.NotFound);
        }

        return Result<UserPhotoMetadataResponse>.Success(metadata);
    }
}

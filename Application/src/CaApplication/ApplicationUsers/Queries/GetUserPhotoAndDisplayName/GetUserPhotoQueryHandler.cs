/*
 * Answers a photo-and-display-name query for one user by passing the user id to the photo service
 * and wrapping its answer in a Result. A null answer from the service becomes a NotFound failure
 * with the message "User not found". Any non-null answer is passed through unchanged as a success.
 */
using Application.Abstractions;
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserPhotoAndDisplayName;

using System.Net;
using Application.Core.Services;

public sealed class GetUserPhotoQueryHandler
    : IQueryHandler<GetUserPhotoQuery, UserPhotoAndDisplayNameResponse>
{
    private readonly IUserPhotoService userPhotoService;

    public GetUserPhotoQueryHandler(
        IUserPhotoService userPhotoService)
    {
        this.userPhotoService = userPhotoService;
    }

    public async Task<Result<UserPhotoAndDisplayNameResponse>> Handle(
        GetUserPhotoQuery request,
        CancellationToken cancellationToken)
    {
        var response = await this.userPhotoService
            .GetUserPhotoAndDisplayNameAsync(request.UserId, cancellationToken);

        if (response == null)
        {
            return Result<UserPhotoAndDisplayNameResponse>.Failure(
                "User not found",
                HttpStatusCode.NotFound);
        }

        return Result<UserPhotoAndDisplayNameResponse>.Success(response);
    }
}

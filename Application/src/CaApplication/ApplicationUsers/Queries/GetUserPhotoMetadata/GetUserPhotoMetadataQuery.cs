using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserPhotoMetadata;

/// <summary>
/// Zapytanie o metadane fotografii użytkownika.
/// </summary>
public sealed record GetUserPhotoMetadataQuery(string UserId) : IQuery<UserPhotoMetadataResponse>;

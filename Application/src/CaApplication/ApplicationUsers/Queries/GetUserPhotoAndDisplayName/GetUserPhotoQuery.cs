using Application.Core.Services;
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserPhotoAndDisplayName;

/// <summary>
/// Zapytanie o fotografię (miniaturę) oraz wyświetlaną nazwę użytkownika.
/// </summary>
public sealed record GetUserPhotoQuery(string UserId) : IQuery<UserPhotoAndDisplayNameResponse>;

/*
 * Holds a user id and a link, plus an optional link title, message and post title that default to
 * null.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.CaWebAPI.Resources;

public record NewsPersonalizationResource(string UserId, string Link, string? LinkTitle = null, string? Message = null, string? PostTitle = null);

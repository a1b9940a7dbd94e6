/*
 * Maps a new-user request onto an ApplicationUser through Mapperly, copying user name, phone and
 * email and building the display name.
 */
using Application.Controllers.Resources;
using Domain;
using Riok.Mapperly.Abstractions;

namespace Application.Mapping;

public static partial class ApplicationUserResourceMapper
{
    #region Wrappers

    /// <summary>
    /// Yields "LastName FirstName" with each part trimmed, e.g. last " B " and first "A" give "B
    /// A"; a null name makes Trim throw.
    /// </summary>
    private static string MapDisplayName(CreateApplicationUserResource source) =>
        $"{source.LastName.Trim()} {source.FirstName.Trim()}";

    #endregion

    /// <summary>
    /// EmailConfirmed is never set from the request, so it keeps the new user's default value;
    /// Mapperly supplies the body of this partial method.
    /// </summary>
    [MapProperty(nameof(CreateApplicationUserResource.UserName), nameof(ApplicationUser.UserName))]
    [MapProperty(nameof(CreateApplicationUserResource.PhoneNumber), nameof(ApplicationUser.PhoneNumber))]
    [MapProperty(nameof(CreateApplicationUserResource.Email), nameof(ApplicationUser.Email))]
    [MapPropertyFromSource(nameof(ApplicationUser.DisplayName), Use = nameof(MapDisplayName))]
    [MapperIgnoreTarget(nameof(ApplicationUser.EmailConfirmed))]
    public static partial ApplicationUser ToApplicationUser(this CreateApplicationUserResource createApplicationUserResource);
}

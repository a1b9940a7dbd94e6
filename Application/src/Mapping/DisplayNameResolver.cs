/*
 * One resolver class serves five AutoMapper mappings. Every user-source overload ignores the
 * destination and its current member and derives the name only from the source's LastName and
 * FirstName.
 */
using Application.Controllers.Resources;
using AutoMapper;
using Domain;

namespace Application.Mapping;

/// <summary>
/// Display names are "LastName FirstName" with one space, each part trimmed, e.g. "Smith John".
/// A log entry takes the name of its user.
/// </summary>
public class DisplayNameResolver :
    IValueResolver<AdministrationUserContactResource, ApplicationUser, string>,
    IValueResolver<AdministrationUserWithRolesResource, ApplicationUser, string>,
    IValueResolver<SynchronizationUser, ApplicationUser, string>,
    IValueResolver<CreateApplicationUserResource, ApplicationUser, string>,
    IValueResolver<Log, LogResource, string>
{
    public string Resolve(AdministrationUserContactResource source, ApplicationUser destination, string destMember, ResolutionContext context)
        => Format(source.LastName, source.FirstName);

    public string Resolve(AdministrationUserWithRolesResource source, ApplicationUser destination, string destMember, ResolutionContext context)
        => Format(source.LastName, source.FirstName);

    public string Resolve(SynchronizationUser source, ApplicationUser destination, string destMember, ResolutionContext context)
        => Format(source.LastName, source.FirstName);

    public string Resolve(CreateApplicationUserResource source, ApplicationUser destination, string destMember, ResolutionContext context)
        => Format(source.LastName, source.FirstName);

    /// <summary>
    /// With no user on the log entry, the member keeps its current destination value instead of
    /// becoming a blank name.
    /// </summary>
    public string Resolve(Log source, LogResource destination, string destMember, ResolutionContext context)
        => source.ApplicationUser is null ? destMember : Format(source.ApplicationUser.LastName, source.ApplicationUser.FirstName);

    /// <summary>
    /// A null part becomes empty, so a null last name with first name "John" gives " John", and two
    /// nulls give a single space.
    /// </summary>
    private static string Format(string lastName, string firstName)
        => $"{lastName?.Trim()} {firstName?.Trim()}";
}

namespace Application.Mapping
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Application.Controllers.Resources;
    using Application.CaApplication.Mappings;
    using Domain;
    using Riok.Mapperly.Abstractions;

    [Mapper]
    [UseStaticMapper(typeof(UserForeignIdResourceMapper))]
    [UseStaticMapper(typeof(CompanyResourceMapper))]
    [UseStaticMapper(typeof(ApplicationRoleResourceMapper))]
    public static partial class ApplicationUserResourceMapper
    {
        /// <summary>
        /// Mapperly generates this body at compile time. The renamed pairs are stated here, and
        /// every other member must be mapped by name, ignored on the target or ignored on the
        /// source. Adding a property to ApplicationUser or ApplicationUserResource therefore means
        /// adding it here as well. Otherwise Mapperly reports an unmapped member at build time.
        /// The source's SecurityStamp, lockout fields and other account data are never copied.
        /// The PasswordWasReset flag reaches clients as ForceChangePassword.
        /// </summary>
        [MapProperty(nameof(ApplicationUser.PasswordWasReset), nameof(ApplicationUserResource.ForceChangePassword))]
        [MapProperty(nameof(ApplicationUser.ForeignIds), nameof(ApplicationUserResource.ForeignIds))]
        [MapProperty(nameof(ApplicationUser.ApplicationUserCompany), nameof(ApplicationUserResource.ApplicationUserCompany))]
        [MapProperty(nameof(ApplicationUser.ApplicationRoleApplicationUser), nameof(ApplicationUserResource.Roles))]
        [MapProperty(nameof(ApplicationUser.AdditionalRoles), nameof(ApplicationUserResource.AdditionalRoles))]
        [MapperIgnoreSource(nameof(ApplicationUser.AccessFailedCount))]
        [MapperIgnoreSource(nameof(ApplicationUser.ConcurrencyStamp))]
        [MapperIgnoreSource(nameof(ApplicationUser.EmailConfirmed))]
        [MapperIgnoreSource(nameof(ApplicationUser.LockoutEnabled))]
        [MapperIgnoreSource(nameof(ApplicationUser.LockoutEnd))]
        [MapperIgnoreSource(nameof(ApplicationUser.NormalizedEmail))]
        [MapperIgnoreSource(nameof(ApplicationUser.NormalizedUserName))]
        [MapperIgnoreSource(nameof(ApplicationUser.PhoneNumber))]
        [MapperIgnoreSource(nameof(ApplicationUser.PhoneNumberConfirmed))]
        [MapperIgnoreSource(nameof(ApplicationUser.SecurityStamp))]
        [MapperIgnoreSource(nameof(ApplicationUser.TwoFactorEnabled))]
        public static partial ApplicationUserResource ToApplicationUserResource(this ApplicationUser source);

        /// <summary>
        /// External ids are converted one by one with ToUserForeignIdResource, which the
        /// UseStaticMapper attribute makes available. Each element therefore loses its user id and
        /// foreign system dictionary id.
        /// </summary>
        private static partial List<UserForeignIdResource> MapToListOfUserForeignIdResource(ICollection<UserForeignId> source);

        /// <summary>
        /// User company links go into a new list, one entry per stored link, with the order taken
        /// from the stored collection.
        /// </summary>
        private static partial List<ApplicationUserCompanyResource> MapToListOfApplicationUserCompanyResource(ICollection<ApplicationUserCompany> source);

        /// <summary>
        /// Role links become role resources through ApplicationRoleResourceMapper, which is
        /// registered as a static mapper on this class. The resulting list fills Roles, not a
        /// member named after the join entity.
        /// </summary>
        private static partial List<ApplicationRoleResource> MapToListOfApplicationRoleResource(ICollection<ApplicationRoleApplicationUser> source);

        /// <summary>
        /// Extra permissions are copied one to one into AdditionalRoles. An empty collection gives
        /// an empty list.
        /// </summary>
        private static partial List<AdditionalUserPermissionResource> MapToListOfAdditionalUserPermissionResource(ICollection<AdditionalUserPermission> source);
    }
}

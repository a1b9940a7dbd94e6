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
        /// Targets ignored here keep whatever default the resource constructor gives them, so
        /// Password, SecurityStamp and the lockout fields are never filled from the stored account.
        /// The PasswordWasReset flag reaches clients as ForceChangePassword.
        /// </summary>
        [MapProperty(nameof(ApplicationUser.PasswordWasReset), nameof(ApplicationUserResource.ForceChangePassword))]
        [MapProperty(nameof(ApplicationUser.ForeignIds), nameof(ApplicationUserResource.ForeignIds))]
        [MapProperty(nameof(ApplicationUser.ApplicationUserCompany), nameof(ApplicationUserResource.ApplicationUserCompany))]
        [MapProperty(nameof(ApplicationUser.ApplicationRoleApplicationUser), nameof(ApplicationUserResource.Roles))]
        [MapProperty(nameof(ApplicationUser.AdditionalRoles), nameof(ApplicationUserResource.AdditionalRoles))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.AccessFailedCount))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.AllowManualTimeTracking))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.BEmbedded))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.CompanyIds))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.ConcurrencyStamp))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.EmailConfirmed))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.EnableTermsAndRules))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.GoogleAccount))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.IsGoogleAccountConnected))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.IsGuardConnectedForCompanyId))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.LanguageId))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.LockoutEnabled))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.LockoutEnd))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.Password))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.PeserId))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.PhoneNumber))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.PhoneNumberConfirmed))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.RoleIds))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.SecurityStamp))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.TaskIds))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.TenUserAccount))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.TenUserId))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.TimeTrackingDenyAccess))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.TwoFactorEnabled))]
        [MapperIgnoreTarget(nameof(ApplicationUserResource.WhiteListIpAddressIds))]
        [MapperIgnoreSource(nameof(ApplicationUser.AccessFailedCount))]
        [MapperIgnoreSource(nameof(ApplicationUser.AllowManualTimeTracking))]
        [MapperIgnoreSource(nameof(ApplicationUser.ApplicationClaimUser))]
        [MapperIgnoreSource(nameof(ApplicationUser.ApplicationRoles))]
        [MapperIgnoreSource(nameof(ApplicationUser.ApplicationUserDevice))]
        [MapperIgnoreSource(nameof(ApplicationUser.ApplicationUserDistricts))]
        [MapperIgnoreSource(nameof(ApplicationUser.CompanyId))]
        [MapperIgnoreSource(nameof(ApplicationUser.ConcurrencyStamp))]
        [MapperIgnoreSource(nameof(ApplicationUser.DateLogged))]
        [MapperIgnoreSource(nameof(ApplicationUser.DateLogOut))]
        [MapperIgnoreSource(nameof(ApplicationUser.EmailConfirmed))]
        [MapperIgnoreSource(nameof(ApplicationUser.HowManyActions))]
        [MapperIgnoreSource(nameof(ApplicationUser.LanguageId))]
        [MapperIgnoreSource(nameof(ApplicationUser.LockoutEnabled))]
        [MapperIgnoreSource(nameof(ApplicationUser.LockoutEnd))]
        [MapperIgnoreSource(nameof(ApplicationUser.ManagerId))]
        [MapperIgnoreSource(nameof(ApplicationUser.NormalizedEmail))]
        [MapperIgnoreSource(nameof(ApplicationUser.NormalizedUserName))]
        [MapperIgnoreSource(nameof(ApplicationUser.Password))]
        [MapperIgnoreSource(nameof(ApplicationUser.PeserId))]
        [MapperIgnoreSource(nameof(ApplicationUser.PhoneNumber))]
        [MapperIgnoreSource(nameof(ApplicationUser.PhoneNumberConfirmed))]
        [MapperIgnoreSource(nameof(ApplicationUser.SecurityStamp))]
        [MapperIgnoreSource(nameof(ApplicationUser.TenUserId))]
        [MapperIgnoreSource(nameof(ApplicationUser.TimeTrack))]
        [MapperIgnoreSource(nameof(ApplicationUser.TimeTrackingDenyAccess))]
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

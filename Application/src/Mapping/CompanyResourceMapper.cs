/*
 * Mapperly-generated code that turns a Company entity into the CompanyResource returned to
 * clients. Nearly every member is copied one-to-one under the same name, from identity and address
 * fields through the service mail settings and the translation and guard flags. Two members
 * differ: UserIds is derived from the company's user links through MapUserIds rather than copied,
 * and Password is left out on both sides, so the resource never carries it.
 * ApplicationUserResourceMapper names this class as a static mapper, so a change here can also
 * change the company data that appears inside user resources built there.
 */
namespace Application.Mapping
{
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Application.Controllers.Resources;
    using Domain;
    using Riok.Mapperly.Abstractions;

    [Mapper]
    public static partial class CompanyResourceMapper
    {
        /// <summary>
        /// Every mapped pair is listed explicitly, and all other members on either side are
        /// ignored. The generated code therefore fails to build if a new Company or CompanyResource
        /// property is left unlisted. Password is ignored in both directions and is never copied to
        /// the resource. UserIds is derived from the company's user links rather than copied.
        /// </summary>
        [MapProperty(nameof(Company.Id), nameof(CompanyResource.Id))]
        [MapProperty(nameof(Company.Name), nameof(CompanyResource.Name))]
        [MapProperty(nameof(Company.Shortcut), nameof(CompanyResource.Shortcut))]
        [MapProperty(nameof(Company.Timezone), nameof(CompanyResource.Timezone))]
        [MapProperty(nameof(Company.ImportStatus), nameof(CompanyResource.ImportStatus))]
        [MapProperty(nameof(Company.LoginConfig), nameof(CompanyResource.LoginConfig))]
        [MapProperty(nameof(Company.EmailConfig), nameof(CompanyResource.EmailConfig))]
        [MapProperty(nameof(Company.Domain), nameof(CompanyResource.Domain))]
        [MapProperty(nameof(Company.UserTemplate), nameof(CompanyResource.UserTemplate))]
        [MapProperty(nameof(Company.UseErp), nameof(CompanyResource.UseErp))]
        [MapProperty(nameof(Company.IsActive), nameof(CompanyResource.IsActive))]
        [MapProperty(nameof(Company.Nip), nameof(CompanyResource.Nip))]
        [MapProperty(nameof(Company.Street), nameof(CompanyResource.Street))]
        [MapProperty(nameof(Company.ApartmentNumber), nameof(CompanyResource.ApartmentNumber))]
        [MapProperty(nameof(Company.HouseNumber), nameof(CompanyResource.HouseNumber))]
        [MapProperty(nameof(Company.PostalCode), nameof(CompanyResource.PostalCode))]
        [MapProperty(nameof(Company.City), nameof(CompanyResource.City))]
        [MapProperty(nameof(Company.Server), nameof(CompanyResource.Server))]
        [MapProperty(nameof(Company.InitialCatalog), nameof(CompanyResource.InitialCatalog))]
        [MapProperty(nameof(Company.User), nameof(CompanyResource.User))]
        [MapProperty(nameof(Company.UserErp), nameof(CompanyResource.UserErp))]
        [MapProperty(nameof(Company.ApplicationUserCompany), nameof(CompanyResource.UserIds), Use = nameof(MapUserIds))]
        [MapProperty(nameof(Company.CanTranslateRu), nameof(CompanyResource.CanTranslateRu))]
        [MapProperty(nameof(Company.CanTranslatePl), nameof(CompanyResource.CanTranslatePl))]
        [MapProperty(nameof(Company.CanTranslateDe), nameof(CompanyResource.CanTranslateDe))]
        [MapProperty(nameof(Company.CanTranslateUa), nameof(CompanyResource.CanTranslateUa))]
        [MapProperty(nameof(Company.CanTranslateEn), nameof(CompanyResource.CanTranslateEn))]
        [MapProperty(nameof(Company.ServiceEmail), nameof(CompanyResource.ServiceEmail))]
        [MapProperty(nameof(Company.ServiceUserName), nameof(CompanyResource.ServiceUserName))]
        [MapProperty(nameof(Company.ServicePort), nameof(CompanyResource.ServicePort))]
        [MapProperty(nameof(Company.ServiceHost), nameof(CompanyResource.ServiceHost))]
        [MapProperty(nameof(Company.ServiceDisplayName), nameof(CompanyResource.ServiceDisplayName))]
        [MapProperty(nameof(Company.ServiceUseDefaultCredentials), nameof(CompanyResource.ServiceUseDefaultCredentials))]
        [MapProperty(nameof(Company.ServiceOldMailVariant), nameof(CompanyResource.ServiceOldMailVariant))]
        [MapProperty(nameof(Company.LogoLink), nameof(CompanyResource.LogoLink))]
        [MapProperty(nameof(Company.GuardType), nameof(CompanyResource.GuardType))]
        [MapProperty(nameof(Company.GuardForCloudModuleEnabled), nameof(CompanyResource.GuardForCloudModuleEnabled))]
        [MapProperty(nameof(Company.GuardForPayrollModuleEnabled), nameof(CompanyResource.GuardForPayrollModuleEnabled))]
        [MapperIgnoreTarget(nameof(CompanyResource.Password))]
        [MapperIgnoreSource(nameof(Company.Password))]
        public static partial CompanyResource ToCompanyResource(this Company source);

        /// <summary>
        /// Projects each ApplicationUserCompany link to its ApplicationUserId and materialises the
        /// result with ToList, so the resource holds its own list rather than a deferred query over
        /// the entity's collection that would run again on each enumeration. Ids keep the
        /// collection's enumeration order and nothing is deduplicated: a company linked to users
        /// "a", "b" and "a" again gets UserIds of "a", "b", "a". A company with no links gets an
        /// empty list, not null. Only the user id of each link is read; the other members of the
        /// link do not reach the resource through this method.
        /// </summary>
        private static System.Collections.Generic.ICollection<string> MapUserIds(System.Collections.Generic.ICollection<ApplicationUserCompany> source)
            => source.Select(x => x.ApplicationUserId).ToList();
    }
}

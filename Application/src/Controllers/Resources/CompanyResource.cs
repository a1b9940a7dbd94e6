/*
 * Represents a company for the client with identity, address, timezone, ERP and database
 * connection fields, translation and mail settings, guard switches, user ids and HR contact
 * components. Many flags are nullable so that, with nulls ignored by Newtonsoft.Json, a partial
 * company can be sent or received. LoadLicenses fills Licenses from a domain Company by decrypting
 * each stored license file and mapping it, so it needs an AutoMapper configuration that maps
 * LicenseXml to LicenseResource.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Newtonsoft.Json;

namespace Application.Controllers.Resources
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class CompanyResource
    {
        public string Id { get; set; }

        [StringValidator]
        public string Name { get; set; }

        [StringValidator]
        public string Shortcut { get; set; }

        [StringValidator]
        public string Timezone { get; set; }

        public bool CheckServerDateTimeForApplications { get; set; }

        public ImportStatus? ImportStatus { get; set; }

        public LoginConfig? LoginConfig { get; set; }

        public EmailConfig? EmailConfig { get; set; }

        [StringValidator]
        public string Domain { get; set; }

        [StringValidator]
        public string UserTemplate { get; set; }


        public bool? UseErp { get; set; }
        
        public bool? IsActive { get; set; }



        [StringValidator]
        public string Nip { get; set; }

        [StringValidator]
        public string Street { get; set; }

        [StringValidator]
        public string ApartmentNumber { get; set; }

        [StringValidator]
        public string HouseNumber { get; set; }

        [StringValidator]
        public string PostalCode { get; set; }

        [StringValidator]
        public string City { get; set; }



        public string Server { get; set; }

        public string InitialCatalog { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public string UserErp { get; set; }

        public string PasswordErp { get; set; }


        public ICollection<LicenseResource> Licenses { get; set; }

        public ICollection<string> UserIds { get; set; }

        public bool? CanTranslateRu { get; set; }

        public bool? CanTranslatePl { get; set; }

        public bool? CanTranslateDe { get; set; }

        public bool? CanTranslateUa { get; set; }

        public bool? CanTranslateEn { get; set; }
        
        public string SourceLanguage { get; set; }


        public string ServiceEmail { get; set; }

        public string ServiceUserName { get; set; }

        public int? ServicePort { get; set; }

        public string ServiceHost { get; set; }

        public string ServiceDisplayName { get; set; }

        public bool? ServiceEnableSsl { get; set; }

        public bool? ServiceUseDefaultCredentials { get; set; }


        public bool? ServiceOldMailVariant { get; set; }


        public string ServicePassword { get; set; }

        public string LogoLink { get; set; }

        public GuardType GuardType { get; set; }
        public bool GuardForCloudModuleEnabled { get; set; }
        public bool GuardForPayrollModuleEnabled { get; set; }

        public ICollection<HrComponentModelResource> ContactHrComponentModelResources { get; set; }

        public CompanyResource()
        {
            Licenses = new List<LicenseResource>();

            UserIds = new List<string>();

            ContactHrComponentModelResources = new List<HrComponentModelResource>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the three collections are created before Name
        /// is set.
        /// </summary>
        public CompanyResource(string name): this()
        {
            Name = name;
        }

        /// <summary>
        /// Appends to Licenses without clearing it, so a second call adds every license again.
        /// </summary>
        public void LoadLicenses(Domain.Company company, IMapper mapper)
        {
            foreach (var license in company.Licenses)
            {
                try
                {
                    // Each license file is decrypted and deserialized into a LicenseXml; if this
                    // or any later step throws, the empty catch skips only that license and the
                    // loop goes on.
                    var test = LicenseHelper.DecryptAndDeserialize(license.File);
                    
                    var licenseResource = mapper.Map<Domain.LicenseXml, LicenseResource>(test);

                    // The owning user, Id and IsActive come from the stored license entity rather
                    // than the file, the user through the Mapperly mapper.
                    licenseResource.ApplicationUser = Mapping.ApplicationUserResourceMapper.ToApplicationUserResource(license.ApplicationUser);

                    licenseResource.Id = license.Id;

                    licenseResource.IsActive = license.IsActive;

                    // An expiry year below 2000 is cleared to null: a year of 1, as in
                    // DateTime.MinValue, becomes null, while a year of 2030 is kept.
                    if (licenseResource.ExpireDate != null && ((DateTime) licenseResource.ExpireDate).Year < 2000)
                    {
                        licenseResource.ExpireDate = null;
                    }

                    Licenses.Add(licenseResource);
                }
                catch { }
            }
        }
    }
}

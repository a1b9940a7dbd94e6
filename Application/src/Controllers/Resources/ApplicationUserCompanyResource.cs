/*
 * Describes one user's membership in one company, pairing the account's name, email and disabled
 * flag with company details such as symbol, timezone, import status, ERP use and guard settings,
 * either flattened into fields or nested in Company.
 */
using Domain.Common;
using Domain.Enums;
using Newtonsoft.Json;

namespace Application.Controllers.Resources
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ApplicationUserCompanyResource
    {
        public string CompanyId { get; set; }

        public CompanyResource Company { get; set; }

        public string UserName { get; set; }

        public string Email { get; set; }

        public bool Disabled { get; set; }

        public string CompanySymbol { get; set; }

        public string CompanyName { get; set; }

        public string CompanyTimezone { get; set; }

        /// <summary>
        /// Nullable, so an absent import status is omitted from the JSON.
        /// </summary>
        public ImportStatus? ImportStatus { get; set; }

        public bool CompanyIsActive { get; set; }

        public bool UseErp { get; set; }

        public GuardType GuardType { get; set; }

        public bool GuardForCloudModuleEnabled { get; set; }

        public bool GuardForPayrollModuleEnabled { get; set; }

        public string LogoLink { get; set; }
    }
}

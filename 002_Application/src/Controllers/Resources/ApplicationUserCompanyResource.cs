using Newtonsoft.Json;

namespace Application.Controllers.Resources
{
    /// <summary>
    /// Links a user to one company, with the login name, e-mail and disabled flag that apply inside
    /// that company.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ApplicationUserCompanyResource
    {
        public string CompanyId { get; set; }

        public CompanyResource Company { get; set; }

        public string UserName { get; set; }

        public string Email { get; set; }

        public bool Disabled { get; set; }
    }
}

/*
 * Holds login naming rules: prefix, suffix and domain with its alignment, plus LoginConfig and
 * LoginAdConfig settings of the same type.
 */
using Domain.Common;

namespace Application.Controllers.Resources
{
    public class CompanyCardUserAccount
    {
        public string LoginSufix { get; set; }

        public string LoginPrefix { get; set; }

        public LoginConfig LoginConfig { get; set; }

        public LoginConfig LoginAdConfig { get; set; }

        public string LoginDomain { get; set; }

        public bool LoginDomainAlignRight { get; set; }
    }
}

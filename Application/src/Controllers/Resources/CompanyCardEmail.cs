/*
 * Collects a company's outgoing mail settings: the socket security option, host, port and
 * certificate-revocation check, credentials either by user name and password or by OAuth client
 * fields, sender display names, the email config and auth method, plus logo link and domain.
 */
using Domain;
using Domain.Common;
using Domain.Enums;
using MailKit.Security;

namespace Application.Controllers.Resources
{
    public class CompanyCardEmail
    {
        /// <summary>
        /// MailKit's SecureSocketOptions picks how the connection is secured, such as none,
        /// implicit SSL/TLS or STARTTLS.
        /// </summary>
        public SecureSocketOptions ServiceSocketSecureOption { get; set; }
        public bool ServiceCheckCertificateRevocation { get; set; }
        public bool ServiceUseDefaultCredentials { get; set; }
        public string ServiceEmail { get; set; }
        public string ServiceUserName { get; set; }
        public string ServicePassword { get; set; }
        public string ServiceOAuthClientSecret { get; set; }
        public string ServiceOAuthClientId { get; set; }
        public string ServiceOAuthScope { get; set; }
        public string ServiceOAuthClientAddress { get; set; }
        public string ServiceDisplayName { get; set; }
        public int ServicePort { get; set; }
        
        public string ServiceHost { get; set; }
        
        public bool ServiceOldMailVariant { get; set; }

        [StringValidator]
        public string LogoLink { get; set; }
        public EmailConfig EmailConfig { get; set; }
        public EmailAuthMethod AuthMethod { get; set; }
        
        [StringValidator]
        public string Domain { get; set; }
        
        public string ServiceEmailSenderName { get; set; }
    }
}

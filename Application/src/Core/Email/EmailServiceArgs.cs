/*
 * Carries everything needed to send one e-mail: SMTP connection and credentials, sender,
 * recipients, content and the authentication method.
 */
using Domain.Enums;
using MailKit.Security;

namespace Application.Core.Email;

public class EmailServiceArgs
{
    public EmailServiceArgs()
    {
        // The lists start empty, so callers can add addresses without null checks.
        CC = new List<string>();
        BCC = new List<string>();
        ReplyTo = new List<string>();
    }

    public Guid CompanyId { get; set; }
    public string EmailSenderName { get; set; }
    public int Port { get; set; }
    public string Host { get; set; }
    public string UserName { get; set; }
    public string Subject { get; set; }
    public string Body { get; set; }
    public string To { get; set; }
    public string From { get; set; }
    public string DisplayName { get; set; }
    public string Password { get; set; }
    public bool IsBodyHtml { get; set; }
    public SecureSocketOptions SocketSecureOption { get; set; }
    public bool CheckCertificateRevocation { get; set; }
    public bool UseDefaultCredentials { get; set; }
    public bool OldMailVariant { get; set; }
    public string CompanyLogoLink { get; set; }
    public EmailAuthMethod AuthMethod { get; set; }
    /// <summary>
    /// OAuth2 always counts as configured. Otherwise both Port and Host are needed; for example,
    /// Port 587 with Host "" gives false.
    /// </summary>
    public bool IsConfigured => 
        (AuthMethod == EmailAuthMethod.OAuth2) ||
        (Port != 0 && !string.IsNullOrWhiteSpace(Host));

    public ICollection<string> CC { get; set; }
    public ICollection<string> BCC { get; set; }
    public ICollection<string> ReplyTo { get; set; }
}

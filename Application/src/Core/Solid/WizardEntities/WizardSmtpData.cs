/*
 * Carries the SMTP and branding settings entered in the wizard. WizardProfile copies them onto
 * Company under renamed members and leaves out Password. TrimAllValues changes the string fields
 * in place and has to be called explicitly, because the profile's map for this type has no
 * BeforeMap.
 */
using Domain;
using Domain.Common;
using Domain.Enums;
using MailKit.Security;

namespace Application.Core.Solid.WizardEntities;

public class WizardSmtpData
{
    public SecureSocketOptions SocketSecureOption { get; set; }
    public bool CheckCertificateRevocation { get; set; }
    public bool UseDefaultCredentials { get; set; }
    public string Email { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
    public string OAuthClientSecret { get; set; }
    public string OAuthClientId { get; set; }
    public string OAuthAddress { get; set; }
    public string OAuthScope { get; set; }
    public string DisplayName { get; set; }
    public int Port { get; set; }
    public string Host { get; set; }
    public EmailAuthMethod AuthMethod { get; set; }
    public EmailConfig EmailConfig { get; set; }
    public bool OldMailVariant { get; set; }

    [StringValidator]
    public string LogoLink { get; set; }

    [StringValidator]
    public string Domain { get; set; }

    public string EmailSenderName { get; set; }

    /// <summary>
    /// Each string is trimmed through ?., so null stays null and whitespace-only text becomes
    /// empty; for example, "  smtp.host  " becomes "smtp.host". EmailSenderName, EmailConfig and
    /// the non-string members are left unchanged.
    /// </summary>
    public void TrimAllValues()
    {
        Email = Email?.Trim();
        UserName = UserName?.Trim();
        Password = Password?.Trim();
        DisplayName = DisplayName?.Trim();
        Host = Host?.Trim();
        OAuthScope = OAuthScope?.Trim();
        OAuthClientId = OAuthClientId?.Trim();
        OAuthClientSecret = OAuthClientSecret?.Trim();
        OAuthAddress = OAuthAddress?.Trim();
        LogoLink = LogoLink?.Trim();
        Domain = Domain?.Trim();
    }
}

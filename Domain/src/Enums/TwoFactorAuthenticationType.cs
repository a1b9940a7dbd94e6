/*
 * Two-factor kinds: EmailSms 0, SmsEmail 1, Email 2, Sms 3.
 */
namespace Domain.Enums;

public enum TwoFactorAuthenticationType
{
    EmailSms,
    SmsEmail,
    Email,
    Sms
}

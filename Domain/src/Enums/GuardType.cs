/*
 * Guard kinds: None is 6, so default(T) is Password.
 */
namespace Domain.Enums;

public enum GuardType
{
    Password,
    Sms,
    Email,
    EmailSms,
    SmsEmail,
    BothWithoutFallback,
    None,
}

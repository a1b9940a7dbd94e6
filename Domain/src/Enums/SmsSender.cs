/*
 * SMS senders: Twilio 0, SmsEagle 1.
 */
namespace Domain.Enums;

public enum SmsSender
{
    Twilio,
    SmsEagle
}

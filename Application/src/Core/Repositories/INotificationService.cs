/*
 * Sends account notifications per company: blocked-account mail, codes for two-factor login and
 * the password flows, SMS and guard mail. The code posts return NotificationResponse and the rest
 * return a bool. NotificationResponseType names the two channels, SMS and e-mail.
 */
using Application.Controllers.ViewModels;

namespace Application.Core.Repositories;

public interface INotificationService
{
    Task<bool> PostEmailAccountHasBeenBlocked(string to, string displayName, Guid companyId);

    Task<NotificationResponse> PostTwoFactorAuthenticationNotificationCode(string userId, Guid companyId, string language);
    
    /// <summary>
    /// validityMinutes defaults to 240, that is four hours, in each of the four code posts that
    /// take it.
    /// </summary>
    Task<NotificationResponse> PostNewPasswordNotificationCode(string userId, Guid companyId, string language, string code, int validityMinutes = 240);
    
    Task<NotificationResponse> PostNewAccountNotificationCode(string userId, Guid companyId, string language, string password, int validityMinutes = 240, EventNotificationContentViewModel notificationContent = null);
    
    Task<NotificationResponse> PostChangePasswordNotificationCode(string userId, Guid companyId, string language, string password, int validityMinutes = 240);
    
    Task<NotificationResponse> PostPeselPasswordSetNotificationCode(string userId, Guid companyId, string language, int validityMinutes = 240);

    Task<bool> SendSms(Guid companyId, string userId, string text, string phoneNumber);

    Task<bool> SendGuardMailNotification(string email, string code, Guid companyId);
}

public enum NotificationResponseType
{
    Sms,
    Email
}

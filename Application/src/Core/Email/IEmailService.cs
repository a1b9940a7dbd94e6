/*
 * Sends company mail. CreateArgs builds EmailServiceArgs from a db context, Post and the HR
 * component notice send one mail and return a success flag with text, and the other members send
 * batches such as passwords, reminders and failed schedule export notices.
 */
using Application.Abstractions;
using Application.Core.Container;

namespace Application.Core.Email;

public interface IEmailService
{
    Task<(bool, string)> Post(EmailServiceArgs args);
    Task SendMails(Guid companyId);
    Task SendPasswords(Guid? companyId = null);
    Task<EmailServiceArgs> CreateArgs(Guid companyId, IAppDbContext context);
    string GetCallbackUrl();
    Task SendNotificationsNoWorkTimeReminder(Guid companyId, IAppDbContext context, ICache userCache);
    Task<(bool, string)> SendUserHrComponentNotification(EmailServiceArgs args, Domain.Company company);
    Task SendFailedSchedulesExportNotification(IAppDbContext context, Guid companyId, List<Domain.PatternPeriodApplicationUser> schedules, List<string> userIdsToSend);
}

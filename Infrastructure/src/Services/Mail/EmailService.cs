/*
 * Builds one EmailServiceArgs per company from its stored mail settings and routes every message
 * through Post, which picks Graph, MailKit SMTP or System.Net.Mail. The batch senders load their
 * pending rows and reuse one args object per company, overwriting To, Subject and Body for each
 * message. CC, BCC and ReplyTo stay as CreateArgs left them. Post never throws for a send failure;
 * it returns false with the message. Each batch marks only the rows that were sent, then saves
 * them all at once.
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Configuration;
using Application.Core.Container;
using Application.Core.Email;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Domain.WorkTimes;
using MailKit.Net.Smtp;
using MailKit.Security;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using MimeKit;

namespace Infrastructure.Services.Mail;

/// <summary>
/// Sends mail with the company's settings: SMTP through MailKit (the old variant through
/// System.Net.Mail), or Microsoft Graph when the company signs in with OAuth2 and is not a Google
/// sender. Gmail over OAuth2 authenticates the SMTP session with the company's Google token.
/// </summary>
internal sealed class EmailService : IEmailService
{
    private const string GoogleSender = "google";

    private readonly IAppDbContext _context;
    private readonly IOAuth2EmailSender _oAuth2EmailSender;
    private readonly IOAuth2TokenProvider _tokenProvider;
    private readonly BackgroundTaskOptions _options;
    private readonly ILogger<EmailService> _logger;

    public EmailService(IAppDbContext context, IOAuth2EmailSender oAuth2EmailSender, IOAuth2TokenProvider tokenProvider,
        IOptions<BackgroundTaskOptions> options, ILogger<EmailService> logger)
    {
        _context = context;
        _oAuth2EmailSender = oAuth2EmailSender;
        _tokenProvider = tokenProvider;
        _options = options.Value;
        _logger = logger;
    }

    public async Task<EmailServiceArgs> CreateArgs(Guid companyId, IAppDbContext context)
    {
        // FirstAsync throws for an unknown company. The login falls back to the service address
        // when no separate user name is set, and bodies are always HTML.
        var company = await context.Companies.AsNoTracking().FirstAsync(c => c.Id == companyId);
        return new EmailServiceArgs
        {
            CompanyId = companyId,
            EmailSenderName = company.EmailSenderName,
            Host = company.ServiceHost,
            Port = company.ServicePort,
            UserName = string.IsNullOrWhiteSpace(company.ServiceUserName) ? company.ServiceEmail : company.ServiceUserName,
            Password = company.GetEmailPassword(),
            From = company.ServiceEmail,
            DisplayName = company.ServiceDisplayName,
            SocketSecureOption = company.ServiceSocketSecureOption,
            CheckCertificateRevocation = company.ServiceCheckCertificateRevocation,
            UseDefaultCredentials = company.ServiceUseDefaultCredentials,
            OldMailVariant = company.ServiceOldMailVariant,
            CompanyLogoLink = company.LogoLink,
            AuthMethod = company.EmailAuthMethod,
            IsBodyHtml = true
        };
    }

    public string GetCallbackUrl() => _options.CallbackUrl;

    public async Task<(bool, string)> Post(EmailServiceArgs args)
    {
        // An unconfigured company fails with a message instead of throwing.
        if (!args.IsConfigured)
            return (false, "Mail settings of the company are not configured.");

        try
        {
            // Only OAuth2 with a non-Google sender goes to Graph; a Google sender over OAuth2
            // falls through to SMTP, where its token is used. When OldMailVariant is set,
            // SendOldVariant runs instead and uses no token.
            if (args.AuthMethod == EmailAuthMethod.OAuth2 && args.EmailSenderName != GoogleSender)
                return await _oAuth2EmailSender.SendEmailWithRetryAsync(args.CompanyId, CreateMessage(args));

            if (args.OldMailVariant)
                await SendOldVariant(args);
            else
                await SendSmtp(args);

            return (true, null);
        }
        catch (Exception e)
        {
            // Every exception, Graph ones included, is logged and turned into a false result with
            // its message, so callers decide from the flag alone.
            _logger.LogError(e, "Mail to {To} was not sent", args.To);
            return (false, e.Message);
        }
    }

    public Task<(bool, string)> SendUserHrComponentNotification(EmailServiceArgs args, Company company)
    {
        // The company logo is used only when the args carry none.
        args.CompanyLogoLink ??= company.LogoLink;
        return Post(args);
    }

    /// <summary>
    /// Sends the company's queued application e-mails to their recipients. An activity without a
    /// body of its own gets one naming the request, what happened to it and the note, with a link to
    /// the program; a sent activity records when and to whom it went.
    /// </summary>
    public async Task SendMails(Guid companyId)
    {
        // Loads only never-sent activities of this company's applications, tracked so that the
        // send markers below are saved.
        var activities = await _context.ApplicationEmailActivity
            .Include(a => a.User).ThenInclude(u => u.ApplicationUserCompany)
            .Include(a => a.Application).ThenInclude(a => a.Application)
            .Where(a => a.Application.CompanyId == companyId && a.WasSendDate == null)
            .ToListAsync();
        if (activities.Count == 0)
            return;

        var args = await CreateArgs(companyId, _context);
        // Activities whose user has no address for this company are skipped and stay pending.
        // Failed sends also stay pending, so a later run tries them again.
        foreach (var activity in activities.Where(a => !string.IsNullOrWhiteSpace(a.User.GetEmail(companyId))))
        {
            var applicationName = activity.Application.Application?.Name;
            args.To = activity.User.GetEmail(companyId);
            args.Subject = applicationName;
            // A stored body is used as it is; otherwise one is built from the application name,
            // the activity type, the note and the callback link.
            args.Body = activity.Body ?? $"{applicationName}: {activity.Type}<br/>{activity.Note}<br/><a href=\"{GetCallbackUrl()}\">{GetCallbackUrl()}</a>";
            var (sent, _) = await Post(args);
            if (!sent)
                continue;

            activity.WasSendDate = DateTime.Now;
            activity.WasSendTo = args.To;
        }

        // A single save after the loop stores the markers of every sent activity.
        await _context.SaveChangesAsync();
    }

    public async Task SendPasswords(Guid? companyId = null)
    {
        var notifications = await _context.ApplicationUserPasswordNotifications
            .Include(n => n.ApplicationUser).ThenInclude(u => u.ApplicationUserCompany)
            .Where(n => !n.Deleted && (companyId == null || n.CompanyId == companyId))
            .ToListAsync();

        // Grouped by company so the mail settings are loaded once per company.
        foreach (var companyNotifications in notifications.GroupBy(n => n.CompanyId))
        {
            var args = await CreateArgs(companyNotifications.Key, _context);
            foreach (var notification in companyNotifications.Where(n => !string.IsNullOrWhiteSpace(n.ApplicationUser.GetEmail(n.CompanyId))))
            {
                args.To = notification.ApplicationUser.GetEmail(notification.CompanyId);
                args.Subject = notification.NotificationType == NotificationType.AccountCreated ? Constants.Strings.Gmail.Subject.AccountCreated() : Constants.Strings.Gmail.Subject.PasswordChanged();
                // First needs a membership row for the notification's company. The mail carries
                // the login and the decrypted password.
                args.Body = $"{Constants.Strings.Gmail.Body.YourLogin()} {notification.ApplicationUser.ApplicationUserCompany.First(c => c.CompanyId == notification.CompanyId).UserName}<br/>Hasło: {notification.DecryptPassword()}<br/><a href=\"{GetCallbackUrl()}\">{GetCallbackUrl()}</a>";
                var (sent, _) = await Post(args);
                // A sent notification is soft-deleted, so the query above no longer returns it; an
                // unsent one stays for the next run.
                if (sent)
                    notification.Deleted = true;
            }
        }

        await _context.SaveChangesAsync();
    }

    public async Task SendNotificationsNoWorkTimeReminder(Guid companyId, IAppDbContext context, ICache userCache)
    {
        // Only e-mail reminders with neither a send date nor an error are loaded, so a failed
        // reminder keeps its error and is not picked up again.
        var notifications = await context.WorkTimeNotifications
            .Where(n => n.CompanyId == companyId && n.SendDate == null && n.Error == null
                        && n.Provider == WorkTimeNotificationProvider.Email
                        && n.Type == WorkTimeNotificationType.NoWorkTimeReminder)
            .ToListAsync();
        if (notifications.Count == 0)
            return;

        var args = await CreateArgs(companyId, context);
        foreach (var notification in notifications)
        {
            var user = userCache.FindUser(notification.UserId);
            // The address is the one stored on the notification, not the user's. The cache lookup
            // only supplies the name, which may be blank.
            args.To = notification.To;
            args.Subject = "Przypomnienie o braku zdarzenia RCP";
            args.Body = $"{user?.FirstName} {user?.LastName}, brak zarejestrowanego wejścia w dniu {notification.Day:yyyy-MM-dd}.<br/><a href=\"{GetCallbackUrl()}\">{GetCallbackUrl()}</a>";
            var (sent, error) = await Post(args);
            if (sent)
                notification.SendDate = DateTime.Now;
            else
                notification.Error = error;
        }

        await context.SaveChangesAsync();
    }

    public async Task SendFailedSchedulesExportNotification(IAppDbContext context, Guid companyId, List<PatternPeriodApplicationUser> schedules, List<string> userIdsToSend)
    {
        // Nothing is queried or sent when there are no schedules or no recipients.
        if (schedules.Count == 0 || userIdsToSend.Count == 0)
            return;

        // Addresses come from the users' memberships in this company, with duplicates removed so
        // nobody gets the list twice.
        var emails = await context.ApplicationUserCompany
            .Where(u => u.CompanyId == companyId && userIdsToSend.Contains(u.ApplicationUserId) && u.Email != null)
            .Select(u => u.Email)
            .Distinct()
            .ToListAsync();

        var args = await CreateArgs(companyId, context);
        args.Subject = "Błąd eksportu harmonogramów";
        args.Body = "Nie wyeksportowano harmonogramów:<br/>" + string.Join("<br/>",
            schedules.Select(s => $"{s.User?.FirstName} {s.User?.LastName}: {s.StartDate:yyyy-MM-dd} - {s.EndDate:yyyy-MM-dd}"));
        // The same message goes to each address; send results are not checked and nothing is
        // saved.
        foreach (var email in emails)
        {
            args.To = email;
            await Post(args);
        }
    }

    private static MimeMessage CreateMessage(EmailServiceArgs args)
    {
        var message = new MimeMessage();
        // The display name falls back to the sender address.
        message.From.Add(new MailboxAddress(args.DisplayName ?? args.From, args.From));
        // To is parsed as an address list, so several comma-separated recipients work, while CC,
        // BCC and ReplyTo entries are parsed as one address each.
        message.To.AddRange(InternetAddressList.Parse(args.To));
        foreach (var cc in args.CC)
            message.Cc.Add(MailboxAddress.Parse(cc));
        foreach (var bcc in args.BCC)
            message.Bcc.Add(MailboxAddress.Parse(bcc));
        foreach (var replyTo in args.ReplyTo)
            message.ReplyTo.Add(MailboxAddress.Parse(replyTo));
        message.Subject = args.Subject;
        var body = new BodyBuilder();
        if (args.IsBodyHtml)
            body.HtmlBody = args.Body;
        else
            body.TextBody = args.Body;
        message.Body = body.ToMessageBody();
        return message;
    }

    private async Task SendSmtp(EmailServiceArgs args)
    {
        using var client = new SmtpClient();
        client.CheckCertificateRevocation = args.CheckCertificateRevocation;
        // Connects with the company's socket option, having set certificate revocation checking
        // from the company setting just before.
        await client.ConnectAsync(args.Host, args.Port, args.SocketSecureOption);

        // OAuth2 reaches this point only for the Google sender, so the token comes from the
        // provider's Google branch. The login falls back to the sender address.
        if (args.AuthMethod == EmailAuthMethod.OAuth2)
        {
            var token = await _tokenProvider.GetAccessTokenForCompany(args.CompanyId, OAuth2Region.Mailing);
            await client.AuthenticateAsync(new SaslMechanismOAuth2(args.UserName ?? args.From, token));
        }
        else if (!args.UseDefaultCredentials && !string.IsNullOrEmpty(args.UserName))
        {
            await client.AuthenticateAsync(args.UserName, args.Password);
        }

        await client.SendAsync(CreateMessage(args));
        // Passing true sends QUIT before the client is disposed.
        await client.DisconnectAsync(true);
    }

    private static async Task SendOldVariant(EmailServiceArgs args)
    {
        // Any socket option other than None turns SSL on.
        using var client = new System.Net.Mail.SmtpClient(args.Host, args.Port)
        {
            EnableSsl = args.SocketSecureOption != SecureSocketOptions.None,
            UseDefaultCredentials = args.UseDefaultCredentials
        };
        if (!args.UseDefaultCredentials && !string.IsNullOrEmpty(args.UserName))
            client.Credentials = new System.Net.NetworkCredential(args.UserName, args.Password);

        using var message = new System.Net.Mail.MailMessage
        {
            From = new System.Net.Mail.MailAddress(args.From, args.DisplayName),
            Subject = args.Subject,
            Body = args.Body,
            IsBodyHtml = args.IsBodyHtml
        };
        // This collection also accepts a comma-separated list of addresses.
        message.To.Add(args.To);
        foreach (var cc in args.CC)
            message.CC.Add(cc);
        foreach (var bcc in args.BCC)
            message.Bcc.Add(bcc);
        foreach (var replyTo in args.ReplyTo)
            message.ReplyToList.Add(replyTo);
        await client.SendMailAsync(message);
    }
}

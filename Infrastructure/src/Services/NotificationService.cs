/*
 * Sends account notifications by company-configured e-mail, or by SMS through Twilio or SmsEagle.
 * The notifications are two-factor codes, password-reset links, new-account and changed-password
 * credentials, restored-password notices, blocked-account warnings and guard codes. The public
 * Post*NotificationCode methods wrap SendCode in a catch-all that logs and returns an empty
 * NotificationResponse. SendCode hands two-factor requests to SendTwoFactorCode; for other
 * requests it throttles, picks a channel from the user's company contact, builds an HTML body with
 * one of the template builders, and falls back from e-mail to SMS. SendSms records each provider
 * result as an entity in the shared IAppDbContext; only a Twilio success is saved at once, and
 * other records wait for the SaveChangesAsync that SendCode and SendTwoFactorCode run at their
 * end, together with any issued TwoFactorAuthenticationToken.
 */
using System.Net;
using Application.Controllers.ViewModels;
using Application.Core.Configuration;
using Application.Core.Email;
using Application.Core.Repositories;
using Application.Core.Container;
using Application.Extensions;
using Application.Abstractions;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using static Domain.Helpers.Constants;
using Domain.StringBuilderPools;
using Domain.Twilio;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Twilio;
using Twilio.Rest.Api.V2010.Account;
using Twilio.Types;

namespace Infrastructure.Services
{
    /// <summary>
    /// All fields are readonly and set once in the constructor, so each call works only through the
    /// injected e-mail service, cache and database context, plus the two option snapshots.
    /// </summary>
    internal sealed class NotificationService : INotificationService
    {
        /// <summary>
        /// Post returns a tuple, and every caller in this class reads only Item1 as the delivery
        /// success flag.
        /// </summary>
        private readonly IEmailService _emailService;
        /// <summary>
        /// Used only by SendCode to look up the user. SendCode dereferences the result and its
        /// ApplicationUserCompany collection with no null check, so a cache miss throws and ends in
        /// the public wrapper's catch.
        /// </summary>
        private readonly ICache _cache;
        /// <summary>
        /// Shared by SendSms, SendCode and SendTwoFactorCode. An entity added by one of them stays
        /// pending until the next SaveChangesAsync on this same context.
        /// </summary>
        private readonly IAppDbContext _context;
        private readonly ILogger<NotificationService> _logger;
        /// <summary>
        /// Lifetime in minutes of two-factor login codes, far shorter than the 240-minute default
        /// that the other Post*NotificationCode methods pass on.
        /// </summary>
        private const int FwoFactorTokenLifetimeMinutes = 10;
        /// <summary>
        /// Chooses the SMS text and the e-mail branch inside SendCode. TwoFactorAuthenticate never
        /// reaches those switches, because SendCode hands it to SendTwoFactorCode first.
        /// </summary>
        private enum PostType
        {
            TwoFactorAuthenticate = 0,
            NewPassword = 1,
            AccountCreated = 2,
            PasswordChanged = 3,
            PeselPasswordSet = 4
        }
        /// <summary>
        /// Supplies CallbackUrl, the base address for the sign-in and new-password links placed in
        /// e-mail bodies.
        /// </summary>
        private readonly BackgroundTaskOptions _settings;
        /// <summary>
        /// ProductName prefixes every SMS text in brackets; ShortName is fed to the localized
        /// subjects and headers.
        /// </summary>
        private readonly ErpSystemSettings _erpSystemSettings;
        /// <summary>
        /// Reads both option values once here, so settings changed after construction are not seen
        /// by this instance.
        /// </summary>
        public NotificationService(IEmailService emailService, ICache cache, IAppDbContext context, ILogger<NotificationService> logger, IOptions<BackgroundTaskOptions> settings, IOptions<ErpSystemSettings> erpSystemSettings)
        {
            _emailService = emailService;
            _cache = cache;
            _context = context;
            _logger = logger;
            _settings = settings.Value;
            _erpSystemSettings = erpSystemSettings.Value;
        }

        /// <summary>
        /// A blank recipient returns false before any database work. There is no catch here, so a
        /// missing company makes FirstAsync throw to the caller. The subject and body text are
        /// fixed and do not depend on a language argument.
        /// </summary>
        public async Task<bool> PostEmailAccountHasBeenBlocked(string to, string displayName, Guid companyId)
        {
            if (string.IsNullOrWhiteSpace(to))
                return false;

            var company = await _context.Companies
                .FirstAsync(c => c.Id == companyId);

            // Same Company-to-args mapping as GetEmailArgs, written inline. UserName falls back to
            // ServiceEmail when ServiceUserName is blank.
            var args = new EmailServiceArgs()
            {
                CompanyId = companyId,
                From = company.ServiceEmail,
                UserName = string.IsNullOrWhiteSpace(company.ServiceUserName)
                    ? company.ServiceEmail
                    : company.ServiceUserName,
                Host = company.ServiceHost,
                Port = company.ServicePort,
                AuthMethod = company.EmailAuthMethod,
                IsBodyHtml = true,
                UseDefaultCredentials = company.ServiceUseDefaultCredentials,
                OldMailVariant = company.ServiceOldMailVariant,
                SocketSecureOption = company.ServiceSocketSecureOption,
                CheckCertificateRevocation = company.ServiceCheckCertificateRevocation,
                DisplayName = company.ServiceDisplayName,
                Password = company.GetEmailPassword(),
                To = to,
                Subject = "Konto zostało zablokowane",
                Body = GetAccountBlockedTemplate(displayName, company.LogoLink),
                EmailSenderName = company.EmailSenderName
            };

            // Only the success flag of the tuple is returned; the rest of Post's result is
            // discarded.
            return (await _emailService.Post(args)).Item1;
        }

        /// <summary>
        /// Returns false without contacting a provider when the phone is blank, the company is
        /// missing, SmsFrom is blank, or SmsSender is neither Twilio nor SmsEagle. Callers use that
        /// false to fall back to e-mail.
        /// </summary>
        public async Task<bool> SendSms(Guid companyId, string userId, string text,string phoneNumber)
        {
            if (string.IsNullOrWhiteSpace(phoneNumber))
                return false;

            // Projects only the four SMS columns, so the Company entity itself is neither loaded
            // nor tracked.
            var data = await _context.Companies
                .Where(c => c.Id == companyId)
                .Select(c => new
                {
                    c.SmsFrom,
                    c.SmsSender,
                    c.SmsSid,
                    c.SmsToken,
                })
                .FirstOrDefaultAsync();
            // FirstOrDefaultAsync yields null for an unknown companyId, and this method reports
            // that as a plain failure instead of throwing.
            if (data == null)
                return false;

            //Is SmsFrom Empty
            if (string.IsNullOrWhiteSpace(data.SmsFrom))
                return false;

            //Remove whitespace
            phoneNumber = phoneNumber.ReplaceWhitespace("");

            // The provider is chosen per company, and the same SmsSid and SmsToken columns feed
            // whichever provider is selected.
            switch (data.SmsSender)
            {
                //TWILIO
                case SmsSender.Twilio:
                    // Any exception from client setup, the API call or the save is caught, logged,
                    // recorded and turned into false.
                    try
                    {
                        //Init client
                        TwilioClient.Init(data.SmsSid, data.SmsToken);

                        // Only an exact 9-character number gets a prefix; for example 600700800
                        // becomes +48600700800. Numbers that already start with + or have any
                        // other length are sent unchanged.
                        if (phoneNumber.Length == 9)
                            phoneNumber = $"+48{phoneNumber}";

                        // The returned MessageResource holds the provider's view of the send,
                        // including status, price and error fields, which are copied below.
                        var message = await MessageResource.CreateAsync(
                            new PhoneNumber(phoneNumber),
                            from: new PhoneNumber(data.SmsFrom),
                            body: text);

                        // Every reported field is copied, and the record is linked to the calling
                        // user and company, so a stored row can be traced back to who triggered
                        // it.
                        var twilioResponse = new TwilioResponse
                        {
                            ApplicationUserId = userId,
                            Direction = message.Direction.ToString(),
                            From = message.From.ToString(),
                            Price = message.Price,
                            Sid = message.Sid,
                            Status = message.Status.ToString(),
                            Uri = message.Uri,
                            AccountSid = message.AccountSid,
                            To = message.To,
                            DateCreated = message.DateCreated,
                            DateSent = message.DateSent,
                            DateUpdated = message.DateUpdated,
                            ErrorCode = message.ErrorCode,
                            ErrorMessage = message.ErrorMessage,
                            NumMedia = message.NumMedia,
                            NumSegments = message.NumSegments,
                            PriceUnit = message.PriceUnit,
                            MessagingServiceSid = message.MessagingServiceSid,
                            CompanyId = companyId,
                        };
                        // Saved immediately, so a successful Twilio send is persisted even if the
                        // caller never calls SaveChangesAsync.
                        await _context.TwilioResponses.AddAsync(twilioResponse);
                        await _context.SaveChangesAsync();

                        return true;
                    }
                    catch (Exception exception)
                    {
                        _logger.LogError(exception.ToString());
                        // The failure record holds only the normalized number and the exception
                        // message, because no provider response exists.
                        var twilioResponse = new TwilioResponse
                        {
                            ApplicationUserId = userId,
                            To = phoneNumber,
                            ErrorMessage = exception.Message,
                            CompanyId = companyId,
                        };
                        // Added without saving. It is written when the caller next saves the
                        // shared context, as SendCode and SendTwoFactorCode do at their end.
                        await _context.TwilioResponses.AddAsync(twilioResponse);

                        return false;
                    }
                //SMS_EAGLE
                case SmsSender.SmsEagle:
                {
                    // A new SmsEagle service is built on every call from the company's SmsFrom,
                    // SmsSid and SmsToken values.
                    var smsService = new SmsEagle.Message.Service.SmsEagleService(data.SmsFrom, data.SmsSid, data.SmsToken);
                    // Synchronous call. The number is only stripped of whitespace here; the
                    // 9-digit prefix rule applies to Twilio alone.
                    var response = smsService.SendMessage(phoneNumber, text);

                    // Recorded for both success and failure. DateSent is local server time, not
                    // UTC.
                    var smsEagleResponse = new SmsEagleResponse
                    {
                        Body = text,
                        Error = response.Error,
                        From = data.SmsFrom,
                        DateSent = DateTime.Now,
                        To = phoneNumber,
                        IsSuccessfully = response.IsSuccessfully
                    };
                    // Added but not saved here; it persists only through a later SaveChangesAsync
                    // on the same context.
                    await _context.SmsEagleResponses.AddAsync(smsEagleResponse);

                    if (!response.IsSuccessfully) 
                    {
                        _logger.LogError(response.Error);
                    }

                    // The provider's own success flag decides the result, so a false return lets
                    // SendCode or SendTwoFactorCode try e-mail instead.
                    return response.IsSuccessfully;
                }
                // Any other SmsSender value counts as a failed send.
                default:
                    return false;
            }
        }
        /// <summary>
        /// Issues a fresh code and delivers it in the channel order set by the company's
        /// TwoFactorAuthenticationType. Unlike SendCode, it has no one-minute throttle and no check
        /// that a contact exists. FirstAsync throws on a missing company or user link, and the
        /// public wrapper catches that.
        /// </summary>
        private async Task<NotificationResponse> SendTwoFactorCode(string userId, Guid companyId, string language, int validityMinutes)
        {
            // The token is created before any send so that the SMS text and the e-mail carry the
            // same Code. It is persisted only after delivery succeeds.
            var token = TwoFactorAuthenticationToken.Create(userId, validityMinutes);
            var response = new NotificationResponse();
            // Read-only use, so no change tracking is needed.
            var company = await _context.Companies
                .AsNoTracking()
                .FirstAsync(c => c.Id == companyId);
            // Throws when the user has no ApplicationUserCompany row for this company; only the
            // phone and e-mail columns are loaded.
            var contact = await _context.ApplicationUserCompany
                .Where(u => u.CompanyId == companyId && u.ApplicationUserId == userId)
                .Select(u => new { u.PhoneNumber, u.Email })
                .FirstAsync();
            // The SMS text is the bracketed product name, then the localized sentence, then the
            // code. It is built once and shared by every branch below.
            var sms = $"[{_erpSystemSettings.ProductName}] {Strings.Gmail.Body.TwoFactorAuthentication(language)} {token.Code}";

            // A TwoFactorAuthenticationType value not listed here leaves the response
            // unsuccessful, and the save below still runs.
            switch (company.TwoFactorAuthenticationType)
            {
                case TwoFactorAuthenticationType.Sms:
                    if (await SendSms(companyId, userId, sms, contact.PhoneNumber))
                    {
                        response.Successfully = true;
                        response.Type = NotificationResponseType.Sms;
                    }
                    break;
                // SMS first, with e-mail only when SendSms returns false. For example, a blank
                // phone number fails at once, without a provider call, and the code goes by
                // e-mail.
                case TwoFactorAuthenticationType.SmsEmail:
                    if (await SendSms(companyId, userId, sms, contact.PhoneNumber))
                    {
                        response.Successfully = true;
                        response.Type = NotificationResponseType.Sms;
                    }
                    else if (await SendTwoFactorEmail(company, contact.Email, token, language))
                    {
                        response.Successfully = true;
                        response.Type = NotificationResponseType.Email;
                    }
                    break;
                case TwoFactorAuthenticationType.Email:
                    if (await SendTwoFactorEmail(company, contact.Email, token, language))
                    {
                        response.Successfully = true;
                        response.Type = NotificationResponseType.Email;
                    }
                    break;
                // Mirror of SmsEmail: e-mail first, then SMS. A blank e-mail address makes
                // SendTwoFactorEmail return false, which triggers the SMS attempt.
                case TwoFactorAuthenticationType.EmailSms:
                    if (await SendTwoFactorEmail(company, contact.Email, token, language))
                    {
                        response.Successfully = true;
                        response.Type = NotificationResponseType.Email;
                    }
                    else if (await SendSms(companyId, userId, sms, contact.PhoneNumber))
                    {
                        response.Successfully = true;
                        response.Type = NotificationResponseType.Sms;
                    }
                    break;
            }

            // The token row is added only when some channel delivered the code, so no stored token
            // exists for a code nobody received.
            if (response.Successfully)
                await _context.AddAsync(token);
            // Runs even on failure so that SMS response records added by SendSms are written.
            await _context.SaveChangesAsync();

            return response;
        }

        /// <summary>
        /// Returns false for a blank address so that the callers' SMS fallback can run. The body
        /// shows the token's Code, HTML-encoded.
        /// </summary>
        private async Task<bool> SendTwoFactorEmail(Company company, string emailTo, TwoFactorAuthenticationToken token, string language)
        {
            if (string.IsNullOrWhiteSpace(emailTo))
                return false;

            var args = GetEmailArgs(company, emailTo);
            args.Subject = Strings.Gmail.Subject.TwoFactorAuthentication(language);
            args.Body = GetBodyTfaTemplate(token.Code, company.LogoLink, language);

            return (await _emailService.Post(args)).Item1;
        }

        /// <summary>
        /// Passes neither reset token nor password, so SendCode generates a code, throttles to one
        /// request a minute, and stores the token on success. The default validity of 240 minutes
        /// is four hours.
        /// </summary>
        public async Task<NotificationResponse> PostPeselPasswordSetNotificationCode(string userId, Guid companyId, string language, int validityMinutes = 240)
        {
            try
            {
                // Every exception below, including lookups that find nothing, is logged and
                // reported as an unsuccessful response rather than rethrown.
                return await SendCode(userId, companyId, language, validityMinutes, PostType.PeselPasswordSet);
            }
            catch (Exception exception)
            {
                _logger.LogError(exception.ToString());
                return new NotificationResponse();
            }
        }

        /// <summary>
        /// The resetToken is copied onto the stored TwoFactorAuthenticationToken. The e-mail itself
        /// carries a GUID link that maps to the generated code through GuidCodePair.
        /// </summary>
        public async Task<NotificationResponse> PostNewPasswordNotificationCode(string userId, Guid companyId,
            string language, string resetToken, int validityMinutes = 240)
        {
            try
            {
                return await SendCode(userId, companyId, language, validityMinutes, PostType.NewPassword, resetToken);
            }
            catch (Exception exception)
            {
                _logger.LogError(exception.ToString());
                return new NotificationResponse();
            }
        }

        /// <summary>
        /// A non-null password replaces the generated code and disables both the throttle and token
        /// storage. A non-null notificationContent also skips the throttle and switches the e-mail
        /// to the caller-supplied title and content.
        /// </summary>
        public async Task<NotificationResponse> PostNewAccountNotificationCode(string userId, Guid companyId,
            string language, string password, int validityMinutes = 240, EventNotificationContentViewModel? notificationContent = null)
        {
            try
            {
                return await SendCode(userId, companyId, language, validityMinutes, PostType.AccountCreated, null, password, notificationContent);
            }
            catch (Exception exception)
            {
                _logger.LogError(exception.ToString());
                return new NotificationResponse();
            }
        }

        /// <summary>
        /// Sends the given password through the account-created template under a password-changed
        /// subject. When password is null, the generated code is sent instead and its token is
        /// stored.
        /// </summary>
        public async Task<NotificationResponse> PostChangePasswordNotificationCode(string userId, Guid companyId,
            string language, string password, int validityMinutes = 240)
        {
            try
            {
                return await SendCode(userId, companyId, language, validityMinutes, PostType.PasswordChanged, null, password);
            }
            catch (Exception exception)
            {
                _logger.LogError(exception.ToString());
                return new NotificationResponse();
            }
        }

        /// <summary>
        /// The lifetime is fixed at FwoFactorTokenLifetimeMinutes rather than taken from the
        /// caller.
        /// </summary>
        public async Task<NotificationResponse> PostTwoFactorAuthenticationNotificationCode(string userId, Guid companyId, string language)
        {
            try
            {
                return await SendCode(userId, companyId, language, FwoFactorTokenLifetimeMinutes, PostType.TwoFactorAuthenticate);
            }
            catch (Exception exception)
            {
                _logger.LogError(exception.ToString());
                return new NotificationResponse();
            }
        }     

        /// <summary>
        /// Sends a caller-supplied code as a two-factor style e-mail in the fixed "pl" language. It
        /// generates and stores no token and does not check for a blank address. A missing company
        /// makes FirstAsync throw straight to the caller.
        /// </summary>
        public async Task<bool> SendGuardMailNotification(string email, string code, Guid companyId)
        {
            var company = await _context.Companies
                .FirstAsync(c => c.Id == companyId);

            var args = new EmailServiceArgs()
            {
                CompanyId = companyId,
                From = company.ServiceEmail,
                UserName = string.IsNullOrWhiteSpace(company.ServiceUserName)
                    ? company.ServiceEmail
                    : company.ServiceUserName,
                Host = company.ServiceHost,
                Port = company.ServicePort,
                IsBodyHtml = true,
                UseDefaultCredentials = company.ServiceUseDefaultCredentials,
                OldMailVariant = company.ServiceOldMailVariant,
                SocketSecureOption = company.ServiceSocketSecureOption,
                CheckCertificateRevocation = company.ServiceCheckCertificateRevocation,
                DisplayName = company.ServiceDisplayName,
                AuthMethod = company.EmailAuthMethod,
                Password = company.GetEmailPassword(),
                To = email,
                Subject = Strings.Gmail.Header.TwoFactorAuthentication("pl",_erpSystemSettings.ShortName),
                Body = GetBodyTfaTemplate(code, company.LogoLink, "pl"),
                EmailSenderName = company.EmailSenderName
            };

            return (await _emailService.Post(args)).Item1;
        }

        /// <summary>
        /// Core of every non-two-factor notification, run in this order: throttle, user lookup,
        /// token preparation, channel choice, body building, send with SMS fallback, token save.
        /// Exceptions propagate to the public wrappers, which turn them into an empty response.
        /// </summary>
        private async Task<NotificationResponse> SendCode(string userId, Guid companyId, 
            string language, int validityMinutes, PostType postType, string? resetToken = null,
            string? password = null, EventNotificationContentViewModel? notificationContent = null)
        {
                // Delegated before the throttle, so two-factor requests are never limited by the
                // one-minute check below.
                if (postType == PostType.TwoFactorAuthenticate)
                    return await SendTwoFactorCode(userId, companyId, language, validityMinutes);
     
                // Local time, compared against token CreatedDate values, which must be in the same
                // clock for the one-minute check to hold.
                var initTime = DateTime.Now;
                var response = new NotificationResponse();

                //Check
                if (notificationContent is null)
                {
                    // Computed only when no password is given. All of the user's token dates are
                    // loaded and the latest is taken; with no tokens, DefaultIfEmpty supplies
                    // DateTime.MinValue, so the check below passes. With a password, MinValue is
                    // used directly, which never throttles.
                    var lastCreatedDate = string.IsNullOrWhiteSpace(password) 
                    ? (await _context.TwoFactorAuthenticationTokens
                        .Where(c => c.ApplicationUserId == userId)
                        .Select(c => new { c.CreatedDate })
                        .AsNoTracking()
                        .ToListAsync())
                        .Select(c => c.CreatedDate)
                        .DefaultIfEmpty(DateTime.MinValue)
                        .Max() : DateTime.MinValue;

                    // Limits sends to one a minute. For example, a last token at 12:00:30 and a
                    // request at 12:01:10 give 0.67 minutes, so an unsuccessful response returns
                    // and nothing is sent or saved.
                    if ((initTime - lastCreatedDate).TotalMinutes < 1)
                        return response;
                }

                //Get AppUsr
                var appUser = _cache.FindUser(userId);
                // The cached user must be linked to this company; otherwise an unsuccessful
                // response returns before any token is created.
                var appUsrCompany = appUser.ApplicationUserCompany.FirstOrDefault(u => u.CompanyId == companyId);
                if (appUsrCompany == null)
                {
                    return response;
                }

                // With neither an e-mail nor a phone number there is no channel to try.
                if (string.IsNullOrWhiteSpace(appUsrCompany.Email) && string.IsNullOrWhiteSpace(appUsrCompany.PhoneNumber))
                {
                    return response;
                }

                // ResetToken is null except for NewPassword.
                var token = TwoFactorAuthenticationToken.Create(userId, validityMinutes);
                token.ResetToken = resetToken;
                // Any non-null password, even an empty string, replaces the generated Code. That
                // value then appears in the SMS text and in the PasswordChanged e-mail.
                token.Code = password ?? token.Code;

                //DefaultType
                var type = TwoFactorAuthenticationType.Email;

                //TFA - phone number only
                if (string.IsNullOrWhiteSpace(appUsrCompany.Email))
                {
                    // SMS is the only channel when the e-mail is blank. Otherwise e-mail is tried
                    // first and SMS serves only as the fallback in the e-mail branch.
                    type = TwoFactorAuthenticationType.Sms;
                }

                //Message
                var sms = postType switch
                {
                    PostType.NewPassword or PostType.AccountCreated or PostType.PasswordChanged => $"[{_erpSystemSettings.ProductName}] {Strings.Gmail.Body.PasswordResetSms(language)} {token.Code}",
                    PostType.PeselPasswordSet => $"[{_erpSystemSettings.ProductName}] {Strings.Gmail.Body.PasswordRestored(language)}",
                    _ => throw new ArgumentOutOfRangeException(nameof(postType), postType, null)
                };

                // The SMS text above is built before this switch so the e-mail branch can reuse it
                // as a fallback. For NewPassword it holds token.Code directly, whereas the e-mail
                // holds a GUID link; the PeselPasswordSet text carries no code.
                switch (type)
                {
                    // SMS-only users get no e-mail fallback, and a failed SMS leaves the response
                    // unsuccessful.
                    case TwoFactorAuthenticationType.Sms:
                        if (await SendSms(companyId, userId, sms, appUsrCompany.PhoneNumber))
                        {
                            response.Successfully = true;
                            response.Type = NotificationResponseType.Sms;
                        }

                        break;

                    case TwoFactorAuthenticationType.Email:
                        // The full, tracked Company row is loaded only on the e-mail path, where
                        // its SMTP settings and logo are needed.
                        var company = await _context.Companies
                            .FirstAsync(c => c.Id == companyId);
                        var args = GetEmailArgs(company, appUsrCompany.Email);
                        // Base address for the links in every body below; each template appends
                        // its own fragment route.
                        var callBackUrl = _settings.CallbackUrl;
                        switch (postType)
                        {
                            case PostType.NewPassword:
                                // The GUID stands in for the code in the e-mail link. The pair is
                                // saved before the e-mail is attempted, so it persists even when
                                // the e-mail fails and the SMS fallback is used.
                                var guid = Guid.NewGuid();
                                var guidCodePair = new GuidCodePair { Guid = guid, Code = token.Code };
                                await _context.GuidCodePairs.AddAsync(guidCodePair);
                                await _context.SaveChangesAsync();
                                args.Subject = Strings.Gmail.Subject
                                    .PasswordReset(language, _erpSystemSettings.ShortName);
                                // The link is built from the GUID and the userId, not from the
                                // code itself.
                                args.Body = GetBodyNewTempPasswordTemplate(guid.ToString(), company.LogoLink, language,
                                    appUser.DisplayName, userId, callBackUrl);
                                break;

                            case PostType.AccountCreated:
                            {
                                // When the password is null or empty, the e-mail shows the
                                // localized "already changed" text in place of a password. The
                                // token still holds the generated code when the password is null,
                                // or an empty Code when the password is empty.
                                var tempPassword = password;
                                if (string.IsNullOrEmpty(password))
                                {
                                    tempPassword =
                                        Strings.Gmail.Body.PasswordAlreadyChanged(language); 
                                }
                                // Custom content brings its own title and placeholders. The
                                // subject falls back to the standard one when
                                // notificationContent.Subject is null.
                                if(notificationContent is not null)
                                {
                                    args.Subject = notificationContent.Subject ?? Strings.Gmail.Subject.AccountCreated(language);
                                    // The display name comes from the company link's
                                    // ApplicationUser rather than from the cached appUser used for
                                    // NewPassword.
                                    args.Body = GenerateMessageString(callBackUrl, appUsrCompany.UserName, tempPassword, company.LogoLink, language, notificationContent.Title, notificationContent.Content, appUsrCompany.ApplicationUser.DisplayName);
                                }
                                else
                                {
                                    args.Subject = Strings.Gmail.Subject.AccountCreated(language);
                                    // The standard body shows the login name and the password text
                                    // under the localized account-created header.
                                    args.Body = GetBodyAccountCreatedTemplate(callBackUrl, appUsrCompany.UserName, tempPassword, company.LogoLink, language,
                                    Strings.Gmail.Header.AccountCreated(language));
                                }
                                break;
                            }

                            case PostType.PasswordChanged:
                            {
                                args.Subject = Strings.Gmail.Subject.PasswordChanged(language);
                                // Reuses the account-created layout. token.Code here is the
                                // supplied password whenever one was given, otherwise the
                                // generated code.
                                args.Body = GetBodyAccountCreatedTemplate(callBackUrl, appUsrCompany.UserName, token.Code, company.LogoLink, language,
                                    Strings.Gmail.Subject.PasswordChanged(language));
                                break;
                            }
                            case PostType.PeselPasswordSet:
                                args.Subject = Strings.Gmail.Subject.PasswordRestored(language);
                                // The restored notice carries no code, only the message and a
                                // sign-in button.
                                args.Body = GetBodyAccountRestoredTemplate(callBackUrl,
                                company.LogoLink, language,
                                Strings.Gmail.Header.PasswordRestored(language));
                                break;
                        }

                        // A failed e-mail falls back to SMS with the same text. If the phone is
                        // also blank, SendSms returns false and the response stays unsuccessful.
                        if ((await _emailService.Post(args)).Item1)
                        {
                            response.Successfully = true;
                            response.Type = NotificationResponseType.Email;
                        }
                        else
                        {
                            if (await SendSms(companyId, userId, sms,
                                appUsrCompany.PhoneNumber)) //If Email failed then send SMS
                            {
                                response.Successfully = true;
                                response.Type = NotificationResponseType.Sms;
                            }
                        }

                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(type), type, null);
                }

                //Is tmp password -> do not save token
                if (response.Successfully && string.IsNullOrWhiteSpace(password))
                {
                    // Tokens are stored only for successful sends without a password, so
                    // NewPassword and PeselPasswordSet store one, while AccountCreated and
                    // PasswordChanged with a supplied password store none.
                    await _context.AddAsync(token);
                }
                // Runs unconditionally to flush the token and any SMS response records that
                // SendSms added without saving.
                await _context.SaveChangesAsync();

                return response;
            
        }

        /// <summary>
        /// Builds the custom account-created body. The caller's content is HTML-decoded, its
        /// placeholders are filled with HTML-encoded values, and the result goes into the shared
        /// card layout.
        /// </summary>
        private static string GenerateMessageString(string url, string login, string password, string companyLogoLink, string language, string title, string content, string displayName)
        {
            // The pooled builder is scoped by using, so it is disposed when the method returns.
            using var stringPool = StringBuilderPool.Acquire();
            var stringBuilder = stringPool.Builder;
            // Decoding first turns stored entity-encoded markup back into HTML, so the content
            // renders as markup in the e-mail.
            stringBuilder.Append(WebUtility.HtmlDecode(content));

            // Splits on single spaces: word 0 fills [LastName] and word 1 fills [FirstName]. For
            // example, "A B" gives LastName "A" and FirstName "B"; a one-word name leaves
            // FirstName empty, and words after the second are ignored.
            var names = displayName.Split(' ');
            stringBuilder.Replace("[FirstName]", WebUtility.HtmlEncode(names.Length > 1 ? names[1] : string.Empty));
            stringBuilder.Replace("[LastName]", WebUtility.HtmlEncode(names[0]));
            // StringBuilder.Replace swaps every occurrence, so a placeholder repeated in the
            // content is filled each time.
            stringBuilder.Replace("[Password]", WebUtility.HtmlEncode(password));
            stringBuilder.Replace("[Login]", WebUtility.HtmlEncode(login));

            content = stringBuilder.ToString();

            // Outer layout shared by all the template builders in this class: a centered table
            // holding a bordered card.
            string template = @"
            <div style=""padding: 16px;"" align=""center"">
              <table border=""0"" cellpadding=""0"" cellspacing=""0"" style=""padding-bottom:20px;max-width:516px;min-width:220px"">
                <tbody>
                  <tr>
                    <td style=""width:8px"" width=""8""></td>
                    <td>
                      <div align=""center""
                        style=""border-style:solid;border-width:thin;border-color:#dadce0;border-radius:8px;padding:40px 20px"">";

            // The logo image is emitted only for a non-blank link, so companies without a logo get
            // no broken image.
            if (!string.IsNullOrWhiteSpace(companyLogoLink))
            {
                template += $@"<img src=""{companyLogoLink}"" alt=""logo"" height=""50""
                          style=""margin-bottom: 24px;"">";
            }
            // Title and content are inserted unencoded, as HTML. The sign-in button points at url
            // followed by #/auth/login, with no slash added between them.
            template += $@"<div
                          style=""font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;border-bottom:thin solid #dadce0;color:rgba(0,0,0,0.87);line-height:32px;padding-bottom:24px;text-align:center;word-break:break-word"">
                          <div style=""font-size:24px"">
                            {title}
                          </div>
                          <table align=""center"" style=""margin-top:8px"">
                            <tbody>
                              <tr style=""line-height:normal"">
                                <td><a
                                    style=""font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;color:rgba(0,0,0,0.87);font-size:14px;line-height:20px""></a>
                                </td>
                              </tr>
                            </tbody>
                          </table>
                        </div>
                        <div
                          style=""font-family:Roboto-Regular,Helvetica,Arial,sans-serif;font-size:14px;color:rgba(0,0,0,0.87);line-height:20px;padding-top:20px;text-align:center"">
                            {content}
                            <br>

                                <br>
                                <div style=""padding-top:32px;text-align:center"">
                                    <a href=""{url}#/auth/login"" style=""margin-bottom: 10px;margin-right: 5px;font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;line-height:16px;color:#ffffff;font-weight:400;text-decoration:none;font-size:14px;display:inline-block;padding:10px 24px;background-color:#4184f3;border-radius:5px;min-width:90px"">
                                    {Strings.Gmail.Buttons.SignIn(language)}
                                    </a>
                                </div>
                            <br>
";

            // Closes the card, cell, row and table opened by the first fragment. These closing
            // tags must stay matched to the opening fragment.
            template += @"
                        </div>
                      </div>
                    </td>
                    <td style=""width:8px"" width=""8""></td>
                  </tr>
                </tbody>
              </table>
            </div>";

            return template;
        }

        /// <summary>
        /// Two-factor e-mail body: a localized header with ShortName, then the localized sentence
        /// and the HTML-encoded code in bold. It has no link or button.
        /// </summary>
        private string GetBodyTfaTemplate(string code, string companyLogoLink, string language)
        {
            string template = @"
            <div style=""padding: 16px;"" align=""center"">
              <table border=""0"" cellpadding=""0"" cellspacing=""0"" style=""padding-bottom:20px;max-width:516px;min-width:220px"">
                <tbody>
                  <tr>
                    <td style=""width:8px"" width=""8""></td>
                    <td>
                      <div align=""center""
                        style=""border-style:solid;border-width:thin;border-color:#dadce0;border-radius:8px;padding:40px 20px"">";

            if (!string.IsNullOrWhiteSpace(companyLogoLink))
            {
                template += $@"<img src=""{companyLogoLink}"" alt=""logo"" height=""50""
                          style=""margin-bottom: 24px;"">";
            }
            template += $@"<div
                          style=""font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;border-bottom:thin solid #dadce0;color:rgba(0,0,0,0.87);line-height:32px;padding-bottom:24px;text-align:center;word-break:break-word"">
                          <div style=""font-size:24px"">
                            {Strings.Gmail.Header.TwoFactorAuthentication(language, _erpSystemSettings.ShortName)}
                          </div>
                          <table align=""center"" style=""margin-top:8px"">
                            <tbody>
                              <tr style=""line-height:normal"">
                                <td><a
                                    style=""font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;color:rgba(0,0,0,0.87);font-size:14px;line-height:20px""></a>
                                </td>
                              </tr>
                            </tbody>
                          </table>
                        </div>
                        <div
                          style=""font-family:Roboto-Regular,Helvetica,Arial,sans-serif;font-size:14px;color:rgba(0,0,0,0.87);line-height:20px;padding-top:20px;text-align:center"">
                            {Strings.Gmail.Body.TwoFactorAuthentication(language)}
                            <strong>{WebUtility.HtmlEncode(code)}</strong>
";

            template += @"
                        </div>
                      </div>
                    </td>
                    <td style=""width:8px"" width=""8""></td>
                  </tr>
                </tbody>
              </table>
            </div>";

            return template;
        }

        /// <summary>
        /// Blocked-account body with fixed text that ignores language. Only displayName is
        /// inserted, HTML-encoded, into the message.
        /// </summary>
        private string GetAccountBlockedTemplate(string displayName, string companyLogoLink)
        {
            string template = @"
            <div style=""padding: 16px;"" align=""center"">
              <table border=""0"" cellpadding=""0"" cellspacing=""0"" style=""padding-bottom:20px;max-width:516px;min-width:220px"">
                <tbody>
                  <tr>
                    <td style=""width:8px"" width=""8""></td>
                    <td>
                      <div align=""center""
                        style=""border-style:solid;border-width:thin;border-color:#dadce0;border-radius:8px;padding:40px 20px"">";

            if (!string.IsNullOrWhiteSpace(companyLogoLink))
            {
                template += $@"<img src=""{companyLogoLink}"" alt=""logo"" height=""50""
                          style=""margin-bottom: 24px;"">";
            }

            template += $@"<div
                          style=""font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;border-bottom:thin solid #dadce0;color:rgba(0,0,0,0.87);line-height:32px;padding-bottom:24px;text-align:center;word-break:break-word"">
                          <div style=""font-size:24px"">
                            Konto zostało zablokowane
                          </div>
                          <table align=""center"" style=""margin-top:8px"">
                            <tbody>
                              <tr style=""line-height:normal"">
                                <td><a
                                    style=""font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;color:rgba(0,0,0,0.87);font-size:14px;line-height:20px""></a>
                                </td>
                              </tr>
                            </tbody>
                          </table>
                        </div>
                        <div
                          style=""font-family:Roboto-Regular,Helvetica,Arial,sans-serif;font-size:14px;color:rgba(0,0,0,0.87);line-height:20px;padding-top:20px;text-align:center"">
                            Wygląda na to, że konto użytkownika <strong>{WebUtility.HtmlEncode(displayName)}</strong> zostało zablokowane z powodu podania błędnych danych logowania.
                            <br>
                            W razie potrzeby konto można odblokować w module Administracji.
                            
";

            template += @"
                        </div>
                      </div>
                    </td>
                    <td style=""width:8px"" width=""8""></td>
                  </tr>
                </tbody>
              </table>
            </div>";

            return template;
        }

        /// <summary>
        /// Used for both AccountCreated and PasswordChanged, with the caller's header. Login and
        /// code are HTML-encoded. The sign-in link appends #/auth/login to url as given, with no
        /// slash normalization.
        /// </summary>
        private string GetBodyAccountCreatedTemplate(string url, string login, string code, string companyLogoLink, string language, string header)
        {
            string template = @"
            <div style=""padding: 16px;"" align=""center"">
              <table border=""0"" cellpadding=""0"" cellspacing=""0"" style=""padding-bottom:20px;max-width:516px;min-width:220px"">
                <tbody>
                  <tr>
                    <td style=""width:8px"" width=""8""></td>
                    <td>
                      <div align=""center""
                        style=""border-style:solid;border-width:thin;border-color:#dadce0;border-radius:8px;padding:40px 20px"">";

            if (!string.IsNullOrWhiteSpace(companyLogoLink))
            {
                template += $@"<img src=""{companyLogoLink}"" alt=""logo"" height=""50""
                          style=""margin-bottom: 24px;"">";
            }
            template += $@"<div
                          style=""font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;border-bottom:thin solid #dadce0;color:rgba(0,0,0,0.87);line-height:32px;padding-bottom:24px;text-align:center;word-break:break-word"">
                          <div style=""font-size:24px"">
                            {header}
                          </div>
                          <table align=""center"" style=""margin-top:8px"">
                            <tbody>
                              <tr style=""line-height:normal"">
                                <td><a
                                    style=""font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;color:rgba(0,0,0,0.87);font-size:14px;line-height:20px""></a>
                                </td>
                              </tr>
                            </tbody>
                          </table>
                        </div>
                        <div
                          style=""font-family:Roboto-Regular,Helvetica,Arial,sans-serif;font-size:14px;color:rgba(0,0,0,0.87);line-height:20px;padding-top:20px;text-align:center"">
                            {Strings.Gmail.Body.YourLogin(language)} <strong>{WebUtility.HtmlEncode(login)}</strong>
                            <br>
                            {Strings.Gmail.Body.PasswordResetSms(language)} <strong>{WebUtility.HtmlEncode(code)}</strong>

                                <br>
                                <div style=""padding-top:32px;text-align:center"">
                                    <a href=""{url}#/auth/login"" style=""margin-bottom: 10px;margin-right: 5px;font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;line-height:16px;color:#ffffff;font-weight:400;text-decoration:none;font-size:14px;display:inline-block;padding:10px 24px;background-color:#4184f3;border-radius:5px;min-width:90px"">
                                    {Strings.Gmail.Buttons.SignIn(language)}
                                    </a>
                                </div>
                            <br>
";

            template += @"
                        </div>
                      </div>
                    </td>
                    <td style=""width:8px"" width=""8""></td>
                  </tr>
                </tbody>
              </table>
            </div>";

            return template;
        }

        /// <summary>
        /// Restored-password body: a localized message and a sign-in button. No user-specific value
        /// is shown.
        /// </summary>
        private string GetBodyAccountRestoredTemplate(string url, string companyLogoLink, string language, string header)
        {
            string template = @"
            <div style=""padding: 16px;"" align=""center"">
              <table border=""0"" cellpadding=""0"" cellspacing=""0"" style=""padding-bottom:20px;max-width:516px;min-width:220px"">
                <tbody>
                  <tr>
                    <td style=""width:8px"" width=""8""></td>
                    <td>
                      <div align=""center""
                        style=""border-style:solid;border-width:thin;border-color:#dadce0;border-radius:8px;padding:40px 20px"">";

            if (!string.IsNullOrWhiteSpace(companyLogoLink))
            {
                template += $@"<img src=""{companyLogoLink}"" alt=""logo"" height=""50""
                          style=""margin-bottom: 24px;"">";
            }

            template += $@"<div
                          style=""font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;border-bottom:thin solid #dadce0;color:rgba(0,0,0,0.87);line-height:32px;padding-bottom:24px;text-align:center;word-break:break-word"">
                          <div style=""font-size:24px"">
                            {header}
                          </div>
                          <table align=""center"" style=""margin-top:8px"">
                            <tbody>
                              <tr style=""line-height:normal"">
                                <td><a
                                    style=""font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;color:rgba(0,0,0,0.87);font-size:14px;line-height:20px""></a>
                                </td>
                              </tr>
                            </tbody>
                          </table>
                        </div>
                        <div
                          style=""font-family:Roboto-Regular,Helvetica,Arial,sans-serif;font-size:14px;color:rgba(0,0,0,0.87);line-height:20px;padding-top:20px;text-align:center"">
                            {Strings.Gmail.Body.PasswordRestored(language)}

                                <br>
                                <div style=""padding-top:32px;text-align:center"">
                                    <a href=""{url}#/auth/login"" style=""margin-bottom: 10px;margin-right: 5px;font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;line-height:16px;color:#ffffff;font-weight:400;text-decoration:none;font-size:14px;display:inline-block;padding:10px 24px;background-color:#4184f3;border-radius:5px;min-width:90px"">
                                    {Strings.Gmail.Buttons.SignIn(language)}
                                    </a>
                                </div>
                            <br>
";

            template += @"
                        </div>
                      </div>
                    </td>
                    <td style=""width:8px"" width=""8""></td>
                  </tr>
                </tbody>
              </table>
            </div>";

            return template;
        }

        /// <summary>
        /// Password-reset body. It greets displayName (encoded), explains the reset, and links to
        /// the new-password route with the GUID and userId escaped as URI path segments.
        /// </summary>
        private string GetBodyNewTempPasswordTemplate(string code, string companyLogoLink, string language, string displayName, string userId, string baseUrl)
        {
            // Ensures exactly one slash before the fragment: a base ending in '/' stays as is,
            // otherwise one is appended, so the result always ends "/#/auth/new-password/". An
            // empty baseUrl throws at the [^1] index, and SendCode's wrapper catches that.
            if (baseUrl[^1] != '/')
                baseUrl += '/';
            baseUrl += "#/auth/new-password/";

            string template = @"
            <div style=""padding: 16px;"" align=""center"">
              <table border=""0"" cellpadding=""0"" cellspacing=""0"" style=""padding-bottom:20px;max-width:516px;min-width:220px"">
                <tbody>
                  <tr>
                    <td style=""width:8px"" width=""8""></td>
                    <td>
                      <div align=""center""
                        style=""border-style:solid;border-width:thin;border-color:#dadce0;border-radius:8px;padding:40px 20px"">";

            if (!string.IsNullOrWhiteSpace(companyLogoLink))
            {
                template += $@"<img src=""{companyLogoLink}"" alt=""logo"" height=""50""
                          style=""margin-bottom: 24px;"">";
            }
            template += $@"<div
                          style=""font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;border-bottom:thin solid #dadce0;color:rgba(0,0,0,0.87);line-height:32px;padding-bottom:24px;text-align:center;word-break:break-word"">
                          <div style=""font-size:24px"">
                            {Strings.Gmail.Header.PasswordReset(language, _erpSystemSettings.ShortName)}
                          </div>
                          <table align=""center"" style=""margin-top:8px"">
                            <tbody>
                              <tr style=""line-height:normal"">
                                <td><a
                                    style=""font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;color:rgba(0,0,0,0.87);font-size:14px;line-height:20px""><strong>{Strings.Gmail.Hi(language)} {WebUtility.HtmlEncode(displayName)},</strong></a>
                                </td>
                              </tr>
                            </tbody>
                          </table>
                        </div>
                        <div
                          style=""font-family:Roboto-Regular,Helvetica,Arial,sans-serif;font-size:14px;color:rgba(0,0,0,0.87);line-height:20px;padding-top:20px;text-align:center"">
                            {Strings.Gmail.Body.PasswordResetEmailTop(language, _erpSystemSettings.ShortName)}
                            <br>
                                <div style=""padding-top:32px;text-align:center"">
                                    <a href=""{baseUrl}{Uri.EscapeDataString(code)}/{Uri.EscapeDataString(userId)}"" style=""margin-bottom: 10px;margin-right: 5px;font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;line-height:16px;color:#ffffff;font-weight:400;text-decoration:none;font-size:14px;display:inline-block;padding:10px 24px;background-color:#4184f3;border-radius:5px;min-width:90px"">
                                    {Strings.Gmail.Buttons.PasswordReset(language)}
                                    </a>
                                </div>
                            <br>
                            {Strings.Gmail.Body.PasswordResetEmailBottom(language)}
";

            template += @"
                        </div>
                      </div>
                    </td>
                    <td style=""width:8px"" width=""8""></td>
                  </tr>
                </tbody>
              </table>
            </div>";

            return template;
        }

        /// <summary>
        /// Common Company-to-args mapping for e-mails sent through SendCode and SendTwoFactorEmail.
        /// Subject and Body are left unset for the caller to fill. UserName falls back to
        /// ServiceEmail when ServiceUserName is blank, and IsBodyHtml is always true because every
        /// body here is HTML.
        /// </summary>
        private EmailServiceArgs GetEmailArgs(Company company, string emailTo)
        {
            return new EmailServiceArgs
            {
                CompanyId = company.Id,
                From = company.ServiceEmail,
                UserName = string.IsNullOrWhiteSpace(company.ServiceUserName)
                    ? company.ServiceEmail
                    : company.ServiceUserName,
                Host = company.ServiceHost,
                Port = company.ServicePort,
                AuthMethod = company.EmailAuthMethod,
                IsBodyHtml = true,
                UseDefaultCredentials = company.ServiceUseDefaultCredentials,
                OldMailVariant = company.ServiceOldMailVariant,
                SocketSecureOption = company.ServiceSocketSecureOption,
                CheckCertificateRevocation = company.ServiceCheckCertificateRevocation,
                DisplayName = company.ServiceDisplayName,
                Password = company.GetEmailPassword(),
                To = emailTo,
                EmailSenderName = company.EmailSenderName
            };
        }
    }
}

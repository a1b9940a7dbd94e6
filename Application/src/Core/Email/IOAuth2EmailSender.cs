/*
 * Sends a MimeKit message for a company with retries, returning a success flag and text.
 */
using MimeKit;

namespace Application.Core.Email;

public interface IOAuth2EmailSender
{
    Task<(bool, string)> SendEmailWithRetryAsync(Guid companyId, MimeMessage message);
}

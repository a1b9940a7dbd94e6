/*
 * Carries out the action behind an emailed link for a user application. The token value picks a
 * stored token, and the token's type chooses a status change (cancel, accept, final accept, deputy
 * accept, reject or deputy reject), or no change for a details link. When the application requires
 * a note for that action and none was given, it returns Ok with Details = true and changes
 * nothing, so the client can ask for a note and send the same token again. Once a non-Details
 * action has been tried, all non-Details tokens that share its Guid are deleted. Cancelling goes
 * through a Mediator command in the private helper.
 */
using Application.CaApplication.UserApplications.Commands;
using Application.Controllers.ViewModels;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;
using Domain;

namespace Presentation.Controllers
{
    public partial class UserApplicationController : CoreController
    {
        /// <summary>
        /// NonAction keeps MVC from routing requests to this method, so it runs only when other
        /// code calls it.
        /// </summary>
        [NonAction]
        public async Task<IActionResult> CancelApplicationEmail(TokenOptions param)
        {
            // The Guid constructor throws on a null or badly formed token, so such input fails
            // here, before the database is queried.
            var guid = new Guid(param.Token);

            // Only a null or whitespace note is changed, to an empty string; any other note is
            // passed on unchanged.
            if (string.IsNullOrWhiteSpace(param.Note))
            {
                param.Note = string.Empty;
            }

            // Token holds the link value matched here, while Guid is read again below to find the
            // sibling tokens to remove; the two note rules decide if a note is required.
            var token = await _context.UserApplicationEmailToken
                .Select(c => new
                {
                    c.TokenType,
                    c.Token,
                    c.Guid,
                    c.ApplicationId,
                    c.Application.Application.NoteAcceptance,
                    c.Application.Application.NoteReject
                })
                .FirstOrDefaultAsync(c => c.Token == guid);

            // A token that is unknown, or has already been used and deleted, gives 404.
            if (token == null)
            {
                return NotFound();
            }

            // This becomes true only when the chosen action returns a bare OkResult; any other
            // result, an Ok with a body included, counts as failure.
            var respAction = false;
            switch (token.TokenType)
            {
                // An Empty token returns 400 at once, before the token cleanup, so no tokens are
                // removed.
                case UserApplicationEmailTokenType.Empty:
                {
                    return BadRequest();
                }
                case UserApplicationEmailTokenType.Cancel:
                {
                    // Cancel follows the reject note rule. For example, with NoteReject Required
                    // and a note of "  ", it returns Details = true and keeps every token.
                    if (token.NoteReject == NoteFieldOptions.Required &&
                        string.IsNullOrWhiteSpace(param.Note))
                    {
                        return Ok(new { token.TokenType, ApplicationId = token.ApplicationId, Details = true });
                    }

                    // With showError true, a failed cancel returns its own status and errors
                    // instead of a bare 400, though the result here is still treated as failure.
                    var resp = await CancelOwnApplication(token.ApplicationId,
                        new ApplicationChangeStatusViewModel { Note = param.Note }, noWait: false, showError: true);

                    if (resp is OkResult)
                    {
                        respAction = true;
                    }

                    break;
                }
                case UserApplicationEmailTokenType.Acceptance:
                {
                    if (token.NoteAcceptance == NoteFieldOptions.Required &&
                        string.IsNullOrWhiteSpace(param.Note))
                    {
                        return Ok(new { token.TokenType, ApplicationId = token.ApplicationId, Details = true });
                    }

                    var resp = await AcceptApplicationPut(token.ApplicationId,
                        new ApplicationChangeStatusViewModel { Note = param.Note }, fromEmail: true);

                    if (resp is OkResult)
                    {
                        respAction = true;
                    }

                    break;
                }
                case UserApplicationEmailTokenType.AcceptanceFinal:
                {
                    if (token.NoteAcceptance == NoteFieldOptions.Required &&
                        string.IsNullOrWhiteSpace(param.Note))
                    {
                        return Ok(new { token.TokenType, ApplicationId = token.ApplicationId, Details = true });
                    }

                    var resp = await AcceptApplicationFinal(token.ApplicationId, false,
                        new ApplicationChangeStatusViewModel { Note = param.Note }, fromEmail: true);

                    if (resp is OkResult)
                    {
                        respAction = true;
                    }

                    break;
                }
                case UserApplicationEmailTokenType.DeputyAcceptance:
                {
                    if (token.NoteAcceptance == NoteFieldOptions.Required &&
                        string.IsNullOrWhiteSpace(param.Note))
                    {
                        return Ok(new { token.TokenType, ApplicationId = token.ApplicationId, Details = true });
                    }

                    var resp = await AcceptDeputyApplication(token.ApplicationId,
                        new ApplicationChangeStatusViewModel { Note = param.Note }, fromEmail: true);

                    if (resp is OkResult)
                    {
                        respAction = true;
                    }

                    break;
                }
                case UserApplicationEmailTokenType.Reject:
                {
                    if (token.NoteReject == NoteFieldOptions.Required &&
                        string.IsNullOrWhiteSpace(param.Note))
                    {
                        return Ok(new { token.TokenType, ApplicationId = token.ApplicationId, Details = true });
                    }

                    var resp = await RejectApplication(token.ApplicationId,
                        new ApplicationChangeStatusViewModel { Note = param.Note }, fromEmail: true);

                    if (resp is OkResult)
                    {
                        respAction = true;
                    }

                    break;
                }
                case UserApplicationEmailTokenType.RejectDeputy:
                {
                    if (token.NoteReject == NoteFieldOptions.Required &&
                        string.IsNullOrWhiteSpace(param.Note))
                    {
                        return Ok(new { token.TokenType, ApplicationId = token.ApplicationId, Details = true });
                    }

                    var resp = await RejectDeputyApplication(token.ApplicationId,
                        new ApplicationChangeStatusViewModel { Note = param.Note }, fromEmail: true);

                    if (resp is OkResult)
                    {
                        respAction = true;
                    }

                    break;
                }
                // A details link changes nothing and counts as success.
                case UserApplicationEmailTokenType.Details:
                {
                    respAction = true;
                    break;
                }
            }

            // Tokens are removed before respAction is checked, so a failed action still uses up
            // all non-Details tokens with this Guid, while details links keep working.
            if (token.TokenType != UserApplicationEmailTokenType.Details)
            {
                var tokens = await _context.UserApplicationEmailToken
                    .Where(c => c.Guid == token.Guid &&
                                c.TokenType != UserApplicationEmailTokenType.Details)
                    .ToListAsync();

                _context.RemoveRange(tokens);

                await _context.SaveChangesAsync();
            }

            // The failure carries no body, even when the action returned error details.
            if (!respAction)
            {
                return BadRequest();
            }

            // On success the token type and application id are returned so the client can show
            // which action was done.
            return Ok(new { TokenType = token.TokenType, ApplicationId = token.ApplicationId });
        }

        /// <summary>
        /// Cancels the caller's own request through the cancel command. Success gives a plain Ok;
        /// a failure gives its status and errors, or a bare 400 when showError is false.
        /// </summary>
        private async Task<IActionResult> CancelOwnApplication(int id, ApplicationChangeStatusViewModel model, bool noWait, bool showError)
        {
            var result = await Mediator.Send(new CancelOwnUserApplicationCommand(id, model));
            // Only a failure with showError false becomes a bare 400; any other outcome, success
            // included, is turned into a response by FromResult.
            if (result.Failed && !showError)
                return BadRequest();

            return FromResult(result);
        }
    }
}

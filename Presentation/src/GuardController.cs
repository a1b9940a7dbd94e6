/*
 * Exposes the current user's second-factor guard over HTTP: sending a verification code for a
 * module, checking a submitted code, and logging out. Every call forwards the caller's UserId and
 * GuidCompanyId to IGuard. A GuardException becomes a 400 carrying its message, and success
 * returns 204 with no body.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using Application.Core.Solid.Guards.Exceptions;
using Application.Core.Solid.Guards;
using System.Threading.Tasks;

namespace Presentation.Controllers
{
    [Authorize]
    [Route("api/[controller]")]
    public class GuardController : CoreController
    {
        private readonly IGuard _guard;

        public GuardController(IGuard guard)
        {
            _guard = guard;
        }

        [HttpGet, Route("logout")]
        public async Task Logout()
        {
            // Returns no result, so the response is an empty success unless IGuard throws.
            await _guard.Logout(UserId, GuidCompanyId);
        }

        [HttpPost, Route("authenticate")]
        public async Task<IActionResult> Authenticate([FromBody] GuardAuthenticateResource authenticateResource)
        {
            try
            {
                // A code is checked against the named module for this user and company; a rejected
                // code surfaces as GuardException.
                await _guard.Authenticate(authenticateResource.Code, authenticateResource.Module, UserId, GuidCompanyId);
            }
            catch (GuardException e)
            {
                return BadRequest(e.Message);
            }

            return NoContent();
        }

        [HttpPost, Route("code")]
        public async Task<IActionResult> SendVerificationCode([FromBody] GuardAuthenticateCodeResource authenticateResource)
        {
            try
            {
                // Only GuardException is turned into 400; any other exception from the send
                // propagates unhandled.
                await _guard.SendVerificationCode(authenticateResource.Module, UserId, GuidCompanyId);
            }
            catch (GuardException e)
            {
                return BadRequest(e.Message);
            }

            return NoContent();
        }
    }
}

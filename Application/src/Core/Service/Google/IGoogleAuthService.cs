/*
 * AuthorizeAsync returns a Google OAuth token response for a request identity, optionally clearing
 * first; CompleteAsync finishes the flow.
 */
using Application.Abstractions;
using Google.Apis.Auth.OAuth2.Responses;

namespace Application.Core.Service.Google;

public interface IGoogleAuthService
{
    Task<TokenResponse> AuthorizeAsync(RequestIdentity requestIdentity, bool clearFirst = false);

    Task CompleteAsync(GoogleAuthFlowResponse response);
}

/*
 * Converts an ASP.NET Core Identity outcome into the domain Result, carrying every error
 * description along when it failed.
 */
using Domain.Common;
using Microsoft.AspNetCore.Identity;

namespace Application.CaInfrastructure.Identity;

public static class IdentityResultExtensions
{
    public static Result ToApplicationResult(this IdentityResult result)
    {
        return result.Succeeded
            ? Result.Success()
            : Result.Failure(result.Errors.Select(e => e.Description));
    }
}

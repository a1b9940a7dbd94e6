/*
 * Adapts ASP.NET Core Identity's UserManager to the application's identity interface. Only name
 * lookup and user creation do any work here.
 */
using Application.CaApplication.Common.Interfaces;
using Domain;
using Domain.Common;
using Microsoft.AspNetCore.Identity;

namespace Application.CaInfrastructure.Identity;

public class IdentityService : IIdentityService
{
    private readonly UserManager<ApplicationUser> _userManager;

    public IdentityService(UserManager<ApplicationUser> userManager)
    {
        _userManager = userManager;
    }

    public async Task<string> GetUserNameAsync(string userId)
    {
        var user = await _userManager.FindByIdAsync(userId);
        // Returns the display name, not the login user name set in CreateUserAsync.
        return user.DisplayName;
    }

    public Task<bool> IsInRoleAsync(string userId, string role)
    {
        throw new NotImplementedException();
    }

    public Task<bool> AuthorizeAsync(string userId, string policyName)
    {
        throw new NotImplementedException();
    }

    public async Task<(Result Result, string UserId)> CreateUserAsync(string email, string username, string password)
    {
        var user = new ApplicationUser { Email = email, UserName = username };

        var result = await _userManager.CreateAsync(user, password);

        // The user's Id is returned whether or not creation succeeded, so callers should check the
        // Result before using it.
        return (result.ToApplicationResult(), user.Id);
    }

    public Task<Result> DeleteUserAsync(string userId)
    {
        throw new NotImplementedException();
    }
}

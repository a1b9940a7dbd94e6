/*
 * Declares the identity operations the application layer depends on: user name lookup, role and
 * policy checks, and user creation and deletion that report their outcome as a Result.
 */
using Domain.Common;

namespace Application.CaApplication.Common.Interfaces
{
    public interface IIdentityService
    {
        Task<string> GetUserNameAsync(string userId);
        Task<bool> IsInRoleAsync(string userId, string role);
        Task<bool> AuthorizeAsync(string userId, string policyName);
        /// <summary>
        /// UserId is meaningful only when Result reports success.
        /// </summary>
        Task<(Result Result, string UserId)> CreateUserAsync(string email, string username, string password);
        /// <summary>
        /// Deletion returns a Result and no user id.
        /// </summary>
        Task<Result> DeleteUserAsync(string userId);
    }
}

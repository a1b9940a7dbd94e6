/*
 * Declares per-module access checks for a user within a company, along with code-based
 * authentication, sending verification codes, and logout.
 */
using Domain.Enums;

namespace Application.Core.Solid.Guards;

public interface IGuard
{
    Task EnsureHasAccess(Module module, string userId, Guid companyId);
    Task Authenticate(string code, Module module, string userId, Guid companyId);
    Task Logout(string userId, Guid companyId);
    Task SendVerificationCode(Module module, string userId, Guid companyId);
}

/*
 * Checks a user's credentials against an Active Directory domain by binding with PrincipalContext,
 * and works only on Windows.
 */
namespace Infrastructure.Services;

using System.DirectoryServices.AccountManagement;
using System.Runtime.InteropServices;

using Application.CaApplication.Common.Interfaces;

/// <summary>
/// AD bind w Windows przez PrincipalContext.
/// </summary>
public sealed class WindowsDomainAuthService : IDomainAuthService
{
    public Task<bool> ValidateAsync(string domain, string email, string password, CancellationToken ct)
    {
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            throw new PlatformNotSupportedException(
                "AD domain authentication via PrincipalContext is supported only on Windows.");

        using var pc = new PrincipalContext(ContextType.Domain, domain);
        // The check runs synchronously and is returned as a completed task; the context is
        // disposed after the result is taken.
        return Task.FromResult(pc.ValidateCredentials(email, password));
    }
}

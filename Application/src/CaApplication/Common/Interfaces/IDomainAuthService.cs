/*
 * Contract for asynchronously checking an email and password against a given domain.
 */
namespace Application.CaApplication.Common.Interfaces;

public interface IDomainAuthService
{
    Task<bool> ValidateAsync(string domain, string email, string password, CancellationToken ct);
}

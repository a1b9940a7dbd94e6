/*
 * Applies an edit of one user's data in the caller's company. It first normalizes the incoming
 * resource, then loads the user's company link together with the user and refuses missing and
 * admin accounts. Each field is compared next, and only changed ones are written, each change
 * recorded as old->new text. Email and user name changes are checked against other users of the
 * same company first. After the save, a non-empty change record goes to the operation log, and the
 * saved user is reloaded to refresh the user cache and notify clients through the hub.
 */
using System.Net;
using System.Text;
using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Application.Core.Repositories;
using Application.Signalr;
using Domain;
using Domain.Common;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationUsers.Commands.UpdateUserCompany;

/// <summary>
/// Edits a user's account and personal data in the current company, with the checks and the
/// change log of the controller's UpdateUser action.
/// </summary>
public class UpdateUserCompanyCommandHandler(ICurrentUserService currentUserService, IAppDbContext context, ISepLogger sepLogger,
        IApplicationUserRepository applicationUserRepository, ICompanyRepository companyRepository, ICache cache, IAppHubService hub)
    : IRequestHandler<UpdateUserCompanyCommand, Result>
{
    public async Task<Result> Handle(UpdateUserCompanyCommand request, CancellationToken cancellationToken)
    {
        var (companyId, currentUserId) = currentUserService.GetCompanyAndUserIdOrThrow();
        var resource = request.Resource;
        var userId = request.UserId;

        // The resource object is normalized in place, so the comparisons below and the caller both
        // see the cleaned values. A blank domain login becomes null so that it matches a user with
        // no domain login.
        if (string.IsNullOrWhiteSpace(resource.DomainUser))
            resource.DomainUser = null;
        if (resource.UserName != null)
            resource.UserName = resource.UserName.ReplaceWhitespace("").RemoveDiacritics();
        if (resource.Email != null)
            resource.Email = resource.Email.ReplaceWhitespace("");

        var userCompany = await context.ApplicationUserCompany
            .Include(c => c.ApplicationUser)
            .FirstOrDefaultAsync(c => c.ApplicationUserId == userId && c.CompanyId == companyId, cancellationToken);

        if (userCompany == null)
            return Result.Failure("User not found", HttpStatusCode.NotFound);

        // The check compares the common user name, not the per-company one, and ignores case.
        if (userCompany.ApplicationUser.UserName.Equals("admin", StringComparison.InvariantCultureIgnoreCase))
            return Result.Failure("The admin account cannot be edited", HttpStatusCode.Forbidden);

        var sb = new StringBuilder();
        // Each change is appended as [field]:'old'->'new'; and the entries are joined with no
        // separator. An empty builder later means nothing changed.
        void Log(string field, object oldValue, object newValue) => sb.Append($"[{field}]:'{oldValue}'->'{newValue}';");

        if (userCompany.Email != resource.Email)
        {
            // A blank new email skips the uniqueness check. Otherwise the email must not belong to
            // another user of this company, compared case-insensitively through ToUpper on both
            // sides.
            var emailTaken = !string.IsNullOrWhiteSpace(resource.Email) && await context.ApplicationUserCompany
                .AnyAsync(c => c.Email != null && c.Email.ToUpper() == resource.Email.ToUpper() && c.CompanyId == companyId && c.ApplicationUserId != userId, cancellationToken);
            if (emailTaken)
                return Result.Failure("0x00028", HttpStatusCode.BadRequest);

            Log("Email", userCompany.Email, resource.Email);
            userCompany.Email = resource.Email;
        }

        if (userCompany.PhoneNumber != resource.PhoneNumber)
        {
            Log("PhoneNumber", userCompany.PhoneNumber, resource.PhoneNumber);
            userCompany.PhoneNumber = resource.PhoneNumber;
        }

        var user = userCompany.ApplicationUser;
        var birthDate = resource.BirthDate.ToDateTime();
        if (user.BirthDate != birthDate)
        {
            Log("BirthDate", user.BirthDate.ToString("yyyy-MM-dd"), birthDate.ToString("yyyy-MM-dd"));
            user.BirthDate = birthDate;
        }

        if (userCompany.UserName != resource.UserName)
        {
            // Unlike the email check, this one runs for any new value, blank ones included.
            var userNameTaken = await context.ApplicationUserCompany
                .AnyAsync(c => c.UserName != null && c.UserName.ToUpper() == resource.UserName.ToUpper() && c.CompanyId == companyId && c.ApplicationUserId != userId, cancellationToken);
            if (userNameTaken)
                return Result.Failure("0x00018", HttpStatusCode.BadRequest);

            Log("UserName", userCompany.UserName, resource.UserName);
            userCompany.UserName = resource.UserName;
        }

        // The resource holds the positive flag and the entity holds its negation. ErpUpdate true
        // means DisableErpUpdate false, so the values differ exactly when the two flags are equal.
        if (userCompany.DisableErpUpdate != !resource.ErpUpdate)
        {
            Log("Disable Erp Flag (company data)", userCompany.DisableErpUpdate, !resource.ErpUpdate);
            userCompany.DisableErpUpdate = !resource.ErpUpdate;
        }

        if (user.FirstName != resource.FirstName)
        {
            Log("FirstName", user.FirstName, resource.FirstName);
            user.FirstName = resource.FirstName;
        }

        if (user.LastName != resource.LastName)
        {
            Log("LastName", user.LastName, resource.LastName);
            user.LastName = resource.LastName;
        }

        if (user.DomainUser != resource.DomainUser)
        {
            Log("DomainUser", user.DomainUser, resource.DomainUser);
            user.DomainUser = resource.DomainUser;
        }

        // This is the same inversion as the company flag, but applied to the common user record.
        if (user.DisableErpUpdate != !resource.UserErpUpdate)
        {
            Log("Disable Erp Flag (common data)", user.DisableErpUpdate, !resource.UserErpUpdate);
            user.DisableErpUpdate = !resource.UserErpUpdate;
        }

        if (user.Pesel != resource.Pesel)
        {
            Log("Pesel", user.Pesel, resource.Pesel);
            user.Pesel = resource.Pesel;
        }

        if (user.ForExport != resource.ForExport)
        {
            Log("ForExport", user.ForExport, resource.ForExport);
            user.ForExport = resource.ForExport;
        }

        // The display name is rebuilt on every save as "LastName FirstName", even when neither
        // name changed.
        user.DisplayName = $"{user.LastName} {user.FirstName}";

        // Saving happens before logging and the cache refresh, so the log and the cache only
        // follow a change that was stored. Any early failure return above leaves nothing saved.
        await context.SaveChangesAsync(cancellationToken);

        if (sb.Length > 0)
            sepLogger.Success(currentUserId, companyId, OperationType.Update, "NAVIGATION.ADMINISTRATION", "User_updated", sb.ToString());

        // The user is reloaded through the repository, not taken from the tracked entity, and that
        // copy is what the cache and the hub receive.
        var saved = await applicationUserRepository.FindByIdAsync(userId, true);
        cache.UpdateOrCreateUser(saved);
        await hub.UserUpdate(saved, companyId.ToString(), await companyRepository.LoadInfoStructureAndContacModule(companyId.ToString()));

        return Result.Success();
    }
}

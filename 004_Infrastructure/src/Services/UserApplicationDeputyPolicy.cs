using Application.CaApplication.UserApplications.Deputies;
using Domain;
using Domain.Enums;

namespace Infrastructure.Services;

/// <summary>
/// The deputy chosen on a new request: it is required where the definition requires it and may
/// not be the owner; it counts as accepted at once where the definition ignores the deputy's
/// acceptance, or where someone else files the request and the definition does not require it.
/// </summary>
internal sealed class UserApplicationDeputyPolicy : IUserApplicationDeputyPolicy
{
    public string ValidateDeputySelection(string ownerId, string deputyId, ApplicationBase application)
    {
        if (string.IsNullOrWhiteSpace(deputyId))
            return application.DeputyAccess == ApplicationFieldAccess.Required ? "Zastępca jest wymagany." : null;

        return deputyId == ownerId ? "Wnioskodawca nie może być swoim zastępcą." : null;
    }

    public string ResolveDeputyId(string ownerId, string deputyId)
        => string.IsNullOrWhiteSpace(deputyId) ? null : deputyId;

    public void ApplyDeputyAcceptanceOnCreate(UserApplication userApplication, ApplicationBase application, string ownerId, string createdBy, string currentUserId)
    {
        if (string.IsNullOrWhiteSpace(userApplication.DeputyId) || userApplication.DeputyAccepted)
            return;

        var filedByOther = !string.IsNullOrWhiteSpace(createdBy) && createdBy != ownerId;
        if (!application.IgnoreDeputyAcceptance && !(filedByOther && !application.DeputyAcceptanceRequired))
            return;

        userApplication.DeputyAccepted = true;
        userApplication.Acceptances.Add(new()
        {
            DateTime = DateTime.Now,
            UserId = currentUserId,
            Status = ApplicationStatus.AkceptacjaZastepcy,
            Note = string.Empty
        });
        userApplication.Status = ApplicationStatus.AkceptacjaZastepcy;
    }
}

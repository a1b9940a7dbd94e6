using Domain;
using Domain.Enums;

namespace Application.CaApplication.UserApplications.Deputies;

/// <summary>
/// Applies the request type's deputy settings as the request controller does: a deputy equal to the
/// owner is dropped, a required deputy must be given, and the deputy's acceptance is recorded at
/// once where the type ignores it, or where someone else files the request and the type does not
/// require it.
/// </summary>
public sealed class UserApplicationDeputyPolicy : IUserApplicationDeputyPolicy
{
    /// <summary>
    /// Returns null when the choice is valid, else the message to show.
    /// </summary>
    public string ValidateDeputySelection(string ownerId, string deputyId, ApplicationBase application)
    {
        if (application.DeputyAccess == ApplicationFieldAccess.Required && ResolveDeputyId(ownerId, deputyId) == null)
            return "Zastępca jest wymagany";

        return null;
    }

    public string ResolveDeputyId(string ownerId, string deputyId)
    {
        return string.IsNullOrWhiteSpace(deputyId) || deputyId == ownerId ? null : deputyId;
    }

    public void ApplyDeputyAcceptanceOnCreate(
        UserApplication userApplication,
        ApplicationBase application,
        string ownerId,
        string createdBy,
        string currentUserId)
    {
        if (string.IsNullOrWhiteSpace(userApplication.DeputyId))
            return;

        if (application.IgnoreDeputyAcceptance)
            AcceptByDeputy(userApplication, currentUserId);

        var filedByOther = !string.IsNullOrWhiteSpace(createdBy) && createdBy != ownerId;
        if (filedByOther && !application.DeputyAcceptanceRequired && !userApplication.DeputyAccepted)
            AcceptByDeputy(userApplication, currentUserId);
    }

    private static void AcceptByDeputy(UserApplication userApplication, string currentUserId)
    {
        userApplication.DeputyAccepted = true;
        userApplication.Acceptances.Add(new()
        {
            DateTime = DateTime.Now,
            UserId = currentUserId,
            Status = ApplicationStatus.AkceptacjaZastepcy,
            Note = string.Empty
        });
        userApplication.Status = ApplicationStatus.AkceptacjaPrzelozonego;
    }
}

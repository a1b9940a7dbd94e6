using Domain;

namespace Application.CaApplication.UserApplications.Deputies;

/// <summary>
/// Applies the request type's deputy settings: whether a deputy is required, allowed, and whether
/// the deputy has to accept the request before it goes on.
/// </summary>
public sealed class UserApplicationDeputyPolicy : IUserApplicationDeputyPolicy
{
    /// <summary>
    /// Returns null when the choice is valid, else the message to show.
    /// </summary>
    public string ValidateDeputySelection(string ownerId, string deputyId, ApplicationBase application)
    {
        var resolved = ResolveDeputyId(ownerId, deputyId);

        if (application.DeputyAccess == ApplicationFieldAccess.Required && resolved == null)
            return "Zastępca jest wymagany";

        if (resolved != null && resolved == ownerId)
            return "Zastępca nie może być właścicielem wniosku";

        return null;
    }

    /// <summary>
    /// An empty choice means no deputy.
    /// </summary>
    public string ResolveDeputyId(string ownerId, string deputyId)
    {
        return string.IsNullOrWhiteSpace(deputyId) ? null : deputyId.Trim();
    }

    /// <summary>
    /// A request counts as accepted by the deputy when its type needs no deputy acceptance, or when
    /// the deputy is the one who creates it.
    /// </summary>
    public void ApplyDeputyAcceptanceOnCreate(
        UserApplication userApplication,
        ApplicationBase application,
        string ownerId,
        string createdBy,
        string currentUserId)
    {
        if (string.IsNullOrWhiteSpace(userApplication.DeputyId))
        {
            userApplication.DeputyAccepted = false;
            return;
        }

        userApplication.DeputyAccepted = application.IgnoreDeputyAcceptance
                                         || !application.DeputyAcceptanceRequired
                                         || userApplication.DeputyId == currentUserId
                                         || userApplication.DeputyId == createdBy;
    }
}

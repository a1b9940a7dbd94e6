/*
 * Declares three members that check a deputy chosen for an owner and application, settle the
 * deputy id, and apply deputy acceptance to a new UserApplication.
 */
using Domain;

namespace Application.CaApplication.UserApplications.Deputies;

public interface IUserApplicationDeputyPolicy
{
    string ValidateDeputySelection(string ownerId, string deputyId, ApplicationBase application);
    string ResolveDeputyId(string ownerId, string deputyId);
    void ApplyDeputyAcceptanceOnCreate(
        UserApplication userApplication,
        ApplicationBase application,
        string ownerId,
        string createdBy,
        string currentUserId);
}

/*
 * Kinds of e-mail about a user application, covering acceptance steps, deputies, replacements,
 * rejection, cancellation and progress.
 */
namespace Application.Core.Repositories;

public enum UserApplicationEmailType
{
    NextAcceptancePerson,
    AcceptedSendToOwner,
    DeputyAccepted,
    DeputyRejected,
    Rejected,
    Canceled,
    AcceptedSendToUserWhoCreateApplication,
    Delegates,
    ReplacementPerson,
    Approval,
    WaitingAccept,
    Accept,
    ReplacementPersonAccept,
    Progress
}

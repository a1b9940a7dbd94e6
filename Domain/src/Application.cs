/*
 * Extends ApplicationBase with a set of resources and, for each notification event, an e-mail
 * subtitle, a title, an HTML body, a disable flag and an SMS text. The members are plain settable
 * properties with no logic: nullable strings start as null and flags start as false. The static
 * CheckAction returns true only when the user and the role ids are both non-null and one of the
 * user's role ids in the given company is among them. For example, user roles 3 and 5 with allowed
 * roles 5 and 8 give true, and an empty allowed list gives false.
 */
namespace Domain;

/// <summary>
/// A request type of a company, built on ApplicationBase, with the texts of the emails and text
/// messages sent at each step of its requests.
/// </summary>
public class Application : ApplicationBase
{
    /// <summary>
    /// The collection starts as an empty list rather than null, so callers can add to it or
    /// enumerate it before anything is assigned.
    /// </summary>
    public ICollection<Resource> ResourcesSkippingApplicationRequirement { get; set; } = new List<Resource>();

    /// <summary>
    /// These two flags stand alone, while every flag that follows belongs to one event's group of
    /// five members.
    /// </summary>
    public bool EmailAcceptanceButtonsDisabled { get; set; }
    public bool EmailShowApplicationButtonDisabled { get; set; }
    /// <summary>
    /// Each event group has its own subtitle, title, HTML body, disable flag and SMS text. No group
    /// shares a member with another, so changing one event's texts never changes another's.
    /// </summary>
    public string? EmailHtmlRemovedFromErpSubTitle { get; set; }
    public string? EmailHtmlRemovedFromErpTitle { get; set; }
    public string? EmailHtmlRemovedFromErp { get; set; }
    public bool EmailHtmlRemovedFromErpDisabled { get; set; }
    public string? SmsRemovedFromErpMessage { get; set; }
    public string? EmailHtmlErpErrorSubTitle { get; set; }
    public string? EmailHtmlErpErrorTitle { get; set; }
    public string? EmailHtmlErpError { get; set; }
    public bool EmailHtmlErpErrorDisabled { get; set; }
    public string? SmsErpErrorMessage { get; set; }
    /// <summary>
    /// The forced deputy acceptance texts are separate from the plain deputy acceptance group that
    /// follows.
    /// </summary>
    public string? EmailHtmlAcceptanceDeputyForceSubTitle { get; set; }
    public string? EmailHtmlAcceptanceDeputyForceTitle { get; set; }
    public string? EmailHtmlAcceptanceDeputyForce { get; set; }
    public bool EmailHtmlAcceptanceDeputyForceDisabled { get; set; }
    public string? SmsAcceptanceDeputyForceMessage { get; set; }
    public string? EmailHtmlAcceptanceDeputySubTitle { get; set; }
    public string? EmailHtmlAcceptanceDeputyTitle { get; set; }
    public string? EmailHtmlAcceptanceDeputy { get; set; }
    public bool EmailHtmlAcceptanceDeputyDisabled { get; set; }
    public string? SmsAcceptanceDeputyMessage { get; set; }
    /// <summary>
    /// This group lists the title before the subtitle, unlike the other groups, but has the same
    /// five members.
    /// </summary>
    public string? EmailHtmlAcceptanceUserTitle { get; set; }
    public string? EmailHtmlAcceptanceUserSubTitle { get; set; }
    public string? EmailHtmlAcceptanceUser { get; set; }
    public bool EmailHtmlAcceptanceUserDisabled { get; set; }
    public string? SmsAcceptanceUserMessage { get; set; }
    /// <summary>
    /// This variant of the user acceptance texts keeps its own five members, so the group above
    /// does not change it.
    /// </summary>
    public string? EmailHtmlAcceptanceUserWithoutLastAcceptancePersonTitle { get; set; }
    public string? EmailHtmlAcceptanceUserWithoutLastAcceptancePersonSubTitle { get; set; }
    public string? EmailHtmlAcceptanceUserWithoutLastAcceptancePerson { get; set; }
    public bool EmailHtmlAcceptanceUserWithoutLastAcceptancePersonDisabled { get; set; }
    public string? SmsAcceptanceUserWithoutLastAcceptancePersonMessage { get; set; }
    public string? EmailHtmlOwnerStartSubTitle { get; set; }
    public string? EmailHtmlOwnerStartTitle { get; set; }
    public string? EmailHtmlOwnerStart { get; set; }
    public bool EmailHtmlOwnerStartDisabled { get; set; }
    public string? SmsOwnerStartMessage { get; set; }
    /// <summary>
    /// The no-deputy start texts are separate from the owner start group above.
    /// </summary>
    public string? EmailHtmlOwnerStartNoDeputySubTitle { get; set; }
    public string? EmailHtmlOwnerStartNoDeputyTitle { get; set; }
    public string? EmailHtmlOwnerStartNoDeputy { get; set; }
    public bool EmailHtmlOwnerStartNoDeputyDisabled { get; set; }
    public string? SmsOwnerStartNoDeputyMessage { get; set; }
    public string? EmailHtmlOwnerEndSubTitle { get; set; }
    public string? EmailHtmlOwnerEndTitle { get; set; }
    public string? EmailHtmlOwnerEnd { get; set; }
    public bool EmailHtmlOwnerEndDisabled { get; set; }
    public string? SmsOwnerEndMessage { get; set; }
    public string? EmailHtmlSentToErpSubTitle { get; set; }
    public string? EmailHtmlSentToErpTitle { get; set; }
    public string? EmailHtmlSentToErp { get; set; }
    public bool EmailHtmlSentToErpDisabled { get; set; }
    public string? SmsSentToErpMessage { get; set; }
    public string? EmailHtmlRejectedSubTitle { get; set; }
    public string? EmailHtmlRejectedTitle { get; set; }
    public string? EmailHtmlRejected { get; set; }
    public bool EmailHtmlRejectedDisabled { get; set; }
    public string? SmsRejectedMessage { get; set; }
    public string? EmailHtmlAttachmentUploadedSubTitle { get; set; }
    public string? EmailHtmlAttachmentUploadedTitle { get; set; }
    public string? EmailHtmlAttachmentUploaded { get; set; }
    public bool EmailHtmlAttachmentUploadedDisabled { get; set; }
    public string? SmsAttachmentUploadedMessage { get; set; }
    public string? EmailHtmlCanceledSubTitle { get; set; }
    public string? EmailHtmlCanceledTitle { get; set; }
    public string? EmailHtmlCanceled { get; set; }
    public bool EmailHtmlCanceledDisabled { get; set; }
    public string? SmsCanceledMessage { get; set; }
    /// <summary>
    /// The deputy accepted group is the last of the five-member groups.
    /// </summary>
    public string? EmailHtmlDeputyAcceptedSubTitle { get; set; }
    public string? EmailHtmlDeputyAcceptedTitle { get; set; }
    public string? EmailHtmlDeputyAccepted { get; set; }
    public bool EmailHtmlDeputyAcceptedDisabled { get; set; }
    public string? SmsDeputyAcceptedMessage { get; set; }

    /// <summary>
    /// Whether the user holds, in the company, one of the roles allowed to take the action.
    /// </summary>
    public static bool CheckAction(ApplicationUser user, IEnumerable<int> roleIds, Guid companyId) =>
        user != null && roleIds != null && user.GetUserRoleIds(companyId).Any(roleIds.Contains);
}

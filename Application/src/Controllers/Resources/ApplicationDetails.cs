/*
 * Holds the details of one user application returned to the client: dates, balances, delegation
 * (trip) settings, HR values, attachments, prints and many display and permission flags. Most
 * members are plain settable properties filled by the caller. The two methods derive permissions
 * from values already on the object, so those values must be assigned first. SetPermissions reads
 * VacationBalance, PlannedWorkDays and AddToVacationBalance, and SetCancellationPermission reads
 * CreatedDate, Status and Owner. The small classes after it are flat resources for queued emails,
 * notification settings, print templates and application-to-company listings.
 */
using Domain;
using Domain.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.Abstractions;
using Domain.Common;
using Domain.Helpers;
using Domain.ToRemove;
using Application.CaApplication.ApplicationCountries.Queries.GetApplicationCountries;
using Application.CaApplication.Loan.Dto;
using Application.CaApplication.Resources.DTO;
using Application.CaApplication.UserApplicationHrValues.Queries.GetUserApplicationHrValues;
using Application.CaApplication.UserApplicationHrValueAttachments.Queries.GetUserApplicationHrValueAttachments;
using Application.Core.Repositories.Delegation;
using System.Text.Json.Serialization;

namespace Application.Controllers.Resources;

/// <summary>
/// Mutable model with no validation. Every property can be set independently, so consistency
/// between related fields is up to whoever fills it.
/// </summary>
public class ApplicationDetails
{
    /// <summary>
    /// Creates the main collections up front so callers can add to them and the JSON shows empty
    /// arrays rather than null. TermsAcceptedContent, ApplicationPrints and ResourceSnapshot are
    /// not created here and stay null unless assigned.
    /// </summary>
    public ApplicationDetails()
    {
        Permission = new ApplicationDetailsPermissions();
        HistoryUsers = new List<AcceptanceHistoryUser>();
        Attachments = new List<AttachmentDetails>();
        Delegations = new List<DelegationTripResource>();
        AttachmentsToUpload = new List<AttachmentDefinitionResource>();
        Emails = new List<UserApplicationEmails>();
    }
    public int Id { get; set; }
    public int? UserApplicationToCancelId { get; set; }
    public int? VacationBalanceId { get; set; }
    public int? VacationBalanceParentId { get; set; }
    public CurrencyMode DelegationDietCurrencySource { get; set; }
    public CurrencyMode OtherCostCurrencySource { get; set; }
    public bool HideAccounting { get; set; }
    public DelegationExchangeRateCalculateMethod DelegationExchangeRateCalculateMethod { get; set; }
    public string ApplicationHeader { get; set; }
    public string ApplicationFooter { get; set; }
    public string DelegationNumber { get; set; }
    public string DelegationDestination { get; set; }
    public string DelegationGoal { get; set; }
    public string DelegationReason { get; set; }
    public string DelegationTypeOfTransport { get; set; }
    public string RemoteWorkAddress { get; set; }
    public int DefinitionId { get; set; }
    public string Name { get; set; }
    public UnixTimestamp StartDate { get; set; }
    public UnixTimestamp CreatedDate { get; set; }
    public UnixTimestamp EndDate { get; set; }
    public string StartTime { get; set; }
    public string EndTime { get; set; }
    public string ErpError { get; set; }
    /// <summary>
    /// Balance kept as text. SetPermissions parses it with TryGetDouble and withholds the accept
    /// permissions when it cannot be parsed.
    /// </summary>
    public string VacationBalance { get; set; }
    public string Substantiation { get; set; }
    public string SubstantiationInformationTooltip { get; set; }
    public string CreatedBy { get; set; }
    public string AcceptanceRoleName { get; set; }
    public string TimeDiff { get; set; }
    public string WorkTime { get; set; }
    public bool ShowSubstantiation { get; set; }
    public bool AddToVacationBalance { get; set; }
    public bool DeputyAccepted { get; set; }
    public bool UseSettlements { get; set; }
    public bool BalanceInHours { get; set; }
    /// <summary>
    /// Compared against the parsed balance by SetPermissions. When the balance is kept in hours,
    /// the value is read as hours through TimeSpan.FromHours.
    /// </summary>
    public double? PlannedDays { get; set; }
    public double? PlannedWorkDays { get; set; }
    public bool ShowResendHrValues { get; set; }
    public ErpStatus ErpStatus { get; set; }
    public ApplicationStatus Status { get; set; }
    public ApplicationDetailsPermissions Permission { get; set; }
    public UserDetails Owner { get; set; }
    public UserDetails Deputy { get; set; }
    public UserDetails AcceptanceUser { get; set; }
    public List<AcceptanceHistoryUser> HistoryUsers { get; set; }
    public List<AttachmentDetails> Attachments { get; set; }
    public List<AttachmentDefinitionResource> AttachmentsToUpload { get; set; }
    public List<DelegationTripResource> Delegations { get; set; }
    public List<UserApplicationEmails> Emails { get; set; }
    public DelegationStatus DelegationStatus { get; set; }
    public string DelegationSettlementMessage { get; set; }
    public bool DelegationSettlementShowDialog { get; set; }
    public double DelegationTimeToExpensesSettle { get; set; }
    public string DelegationNote { get; set; }
    public string DelegationSettlementDate { get; set; }
    public string DelegationBankAccount { get; set; }
    public int? DelegationBankAccountParentId { get; set; }
    public UnixTimestamp? DelegationNoteCreatedDate { get; set; }
    public UserDetails DelegationNoteUser { get; set; }
    public UserDetails DelegationAcceptancePerson { get; set; }
    public string DelegationAcceptanceRoleName { get; set; }
    public int? DelegationId { get; set; }
    public bool UseDelegations { get; set; }
    public bool ShowMap { get; set; }
    public bool AllowManualAddressInput { get; set; }
    public bool UseHrItem { get; set; }
    public bool HrItemUseNumber { get; set; }
    public ICollection<int> DeputyGroupIds { get; set; } = new List<int>();
    public ICollection<string> DeputyGroupNames { get; set; } = new List<string>();
    public bool CanEditAdditional { get; set; }
    public bool CanRejectDelegationAdvancePayment { get; set; }
    public bool CanWaitingForAcceptAdditional { get; set; }
    public bool CanAcceptAdditional { get; set; }
    public bool CanFinalAcceptAdditional { get; set; }
    public bool CanReturnAdditional { get; set; }
    public bool NoteAcceptance { get; set; }
    public bool NoteReject { get; set; }
    public List<ApplicationCountryBrief> AvailableDelegationCountries { get; set; } = [];
    public int? DelegationDictionaryId { get; set; }
    public int? DelegationProjectDictionaryId { get; set; }
    public string DelegationAdditionalKey { get; set; }
    public int? DelegationAdditionalDictionaryId { get; set; }
    public string DelegationMpkNumber { get; set; }
    public bool CalculateLocalDelegationLumpLimitByDateDifference { get; set; }
    public bool DelegationAllowAddingOnlyWorkTime { get; set; }
    public int? DelegationRoleThatLeadsSettlementId { get; set; }
    public double OvertimeBalance { get; set; }
    public Coordinates Coordinates { get; set; }
    public DelegationGroupedElementIds DelegationGroupedElementIds { get; set; }
    public ICollection<UserApplicationDelegationAdvancePaymentDto> DelegationAdvancePaymentsAcceptance { get; set; } = new List<UserApplicationDelegationAdvancePaymentDto>();
    public DelegationOptions DelegationOptions { get; set; }
    /// <summary>
    /// Left out of the JSON entirely when null, so the client sees a missing property rather than
    /// null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] public bool? ShowWholeDelegationSection { get; set; }
    public ICollection<UserApplicationDelegationAdvancePaymentDto> DelegationAdvancePayments { get; set; } = new List<UserApplicationDelegationAdvancePaymentDto>();
    public bool FilterNoWorkTimeEvent { get; set; }
    public bool HideCountOfDaysWidget { get; set; }
    public bool ShowSubstantiationDialog { get; set; }
    public ICollection<ApplicationHrItemDto> HrDataDefinitions { get; set; } = new List<ApplicationHrItemDto>();
    public ICollection<UserApplicationHrValueDto> HrValues { get; set; } = new List<UserApplicationHrValueDto>();
    public bool AllowCreateConversation { get; set; }
    public int? ConverationId { get; set; }
    public bool AllowChangeDates { get; set; }
    public ICollection<IResourceOperation> ResourceOperations { get; set; } = new List<IResourceOperation>();
    public bool DelegationShowDetails { get; set; }
    public ApplicationDateType DateType { get; set; }
    public bool TermsAccepted { get; set; }
    public bool CollectiveDataInput { get; set; }
    public IEnumerable<UserApplicationHrValueAttachmentBrief> HrAttachments { get; set; } = new List<UserApplicationHrValueAttachmentBrief>();
    public List<ApplicationPrintResource> TermsAcceptedContent { get; set; }
    public List<ApplicationPrintResource> ApplicationPrints { get; set; }
    public bool UsePrint { get; set; }
    public bool RequireAllPrints { get; set; }
    public bool AllowToPrintAfterCreate { get; set; }
    public bool PrintOnlyAccepted { get; set; }
    /// <summary>
    /// Left out of the JSON when false, because false is the default for bool.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)] public bool ConfirmAndSend { get; set; }
    public R2EventSubType? R2EventSubType { get; set; }
    public R2HrEventInstanceType? R2InstanceType { get; set; }
    public bool? ResourceBlocked { get; set; }
    public List<ResourceListItem> ResourceSnapshot { get; set; }
    public ResourceBlockingMode? ResourceBlockingMode { get; set; }
    public ResourceOperationType? ResourceOperationType { get; set; }
    public bool AllowGroupApplicationIssuing { get; set; }
    public bool IsBonusApplication { get; set; }
    public bool AllowCancelApplication { get; set; }
    public bool PeriodicallyCreated { get; set; }
    public ApplicationPrintType PrintType { get; set; }
    public DelegationFormatNumber DelegationFormatNumber { get; set; }
    /// <summary>
    /// Omitted from the JSON when no benefit is attached.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] public LoanView Benefit { get; set; }
    public Domain.UserApplications.UserApplicationAcceptedBonusData BonusData { get; set; }
    public bool PrintOnlySingleAttachment { get; set; }

    /// <summary>
    /// Replaces Permission with a fresh object, discarding any earlier values. Cancel and Reject
    /// are set on every call. Accept, AcceptFinal and AcceptDeputy are set only when verifyBalance
    /// is false or the balance check passes. Each early return leaves them at the new object's
    /// initial values.
    /// </summary>
    public void SetPermissions(bool canCancel, bool canReject, bool canAccept, bool canAcceptFinal, bool canAcceptDeputy, bool verifyBalance, bool balanceInHours)
    {
        Permission = new ApplicationDetailsPermissions
        {
            Cancel = canCancel,
            Reject = canReject
        };

        if (verifyBalance)
        {
            // A balance that cannot be read as a number ends the method before any accept
            // permission is granted.
            if (!VacationBalance.TryGetDouble(out var balance))
                return;

            // In hour mode both sides become TimeSpans and are rounded before they are compared.
            // Day mode compares the raw doubles in the else branch.
            if (balanceInHours)
            {
                // Without planned hours there is nothing to check against, so no accept permission
                // is granted.
                if (!PlannedWorkDays.HasValue)
                    return;

                // Round both the requested work hours and the balance to nearest minute
                // Then check if there are sufficient hours
                var requiredHours = TimeSpan.FromHours(PlannedWorkDays.Value).RoundToNearestMinute(true);
                var availableHours = TimeSpan.FromHours(balance).RoundToNearestMinute(true);

                // The request only fails when the rounded required time is greater than the
                // rounded available time. Equal values pass, and AddToVacationBalance lets a
                // shortfall through.
                if (requiredHours > availableHours && !AddToVacationBalance)
                    return;
            }
            else if (!PlannedWorkDays.HasValue || !(PlannedWorkDays.Value <= balance || AddToVacationBalance))
            {
                // Day mode: with balance 5 and PlannedWorkDays 6, the request fails unless
                // AddToVacationBalance is true. PlannedWorkDays 5 passes because equality is
                // allowed. A missing PlannedWorkDays also fails.
                return;
            }
        }

        // Reached only when verification was off or the balance check passed.
        Permission.Accept = canAccept;
        Permission.AcceptFinal = canAcceptFinal;
        Permission.AcceptDeputy = canAcceptDeputy;
    }

    /// <summary>
    /// Decides AllowCancelApplication in three tiers. Holding an unrestricted cancel role grants it
    /// at once. Otherwise a base grant may be set, and then the day and month limits can overwrite
    /// it. Owner must be non-null whenever Status is Nowy, because Owner.Id is read only in that
    /// case.
    /// </summary>
    public void SetCancellationPermission(ApplicationBase application, List<int> userRolesIds, string userId)
    {
        // Roles marked AllowWithoutLimitations bypass every day and month limit below.
        if (application.CancelApplicationRoles.Where(x => x.AllowWithoutLimitations).Select(x => x.RoleId).ToArray().Intersect(userRolesIds).Any())
        {
            AllowCancelApplication = true;
            return;
        }
        // Roles that may cancel only within the configured day and month limits.
        var additionalRoles = application.CancelApplicationRoles.Where(x => !x.AllowWithoutLimitations).Select(x => x.RoleId).ToArray();
        var applicationCreated = CreatedDate.ToDateTime();
        var today = DateTime.Today;
        // Counts whole days between creation and midnight today. Created Jan 1 at 15:00 and
        // checked on Jan 4 gives 2 days 9 hours, so Days is 2.
        var days = today.Subtract(applicationCreated).Days;

        // Because && binds tighter than ||, this reads as one of two cases. Either no roles are
        // configured or the user has a limited role, and neither a month nor a day limit is set.
        // Or the application is still new and the current user owns it.
        if ((application.CancelApplicationRoles.Count == 0 ||
           additionalRoles.Intersect(userRolesIds).Any()) &&
           !application.CancelApplicationMinMonth && application.CancelApplicationDays == null ||
           Status == ApplicationStatus.Nowy && Owner.Id == userId)
        {
            AllowCancelApplication = true;
        }
        // Only returns early when cancel roles are configured and the user holds no limited one; a
        // true value set just above is kept. With no cancel roles configured, evaluation falls
        // through to the limit checks.
        if (application.CancelApplicationRoles.Count != 0 && !additionalRoles.Intersect(userRolesIds).Any())
        {
            return;
        }
        // A null CancelApplicationDays means no day limit. Comparing a null int? with >= yields
        // false, so the explicit null check is needed. With a limit of 3, days 2 passes and days 4
        // fails.
        var additionalDaysLimitationStatus = application.CancelApplicationDays >= days || application.CancelApplicationDays == null;
        // With the month limit on, cancellation is allowed only within the calendar month and year
        // of creation. Created Jan 31 and checked Feb 1 fails.
        var additionalMonthLimitationStatus = application.CancelApplicationMinMonth && applicationCreated.Month == today.Month && applicationCreated.Year == today.Year || !application.CancelApplicationMinMonth;
        // Overwrites the value set above. An owner's grant on a new application can become false
        // here if the day or month limit fails.
        AllowCancelApplication = additionalMonthLimitationStatus && additionalDaysLimitationStatus;
    }
}

/// <summary>
/// Nullable element ids grouped for the delegation bank account and bank name fields.
/// </summary>
public class DelegationGroupedElementIds
{
    public int? DelegationBankAccountElementId { get; set; }
    public int? DelegationBankAccountParentId { get; set; }
    public int? DelegationBankNameElementId { get; set; }
}

/// <summary>
/// Flat view of one queued email. The recipient user and the user who created it are spread into
/// separate id, name and email fields. Error holds any failure text.
/// </summary>
public class ApplicationEmailQueueResource
{
    public int Id { get; set; }
    public DateTime Created { get; set; }
    public string To { get; set; }
    public string Body { get; set; }
    public string ApplicationName { get; set; }
    public DateTime? SentDate { get; set; }
    public ApplicationEmailActivityType Type { get; set; }
    public ApplicationEmailActivityStatus Status { get; set; }
    public int ApplicationId { get; set; }
    public string UserId { get; set; }
    public string UserName { get; set; }
    public string Email { get; set; }
    public string CreatedUserId { get; set; }
    public string CreatedUserName { get; set; }
    public string CreatedUserEmail { get; set; }
    public string Error { get; set; }
}

/// <summary>
/// Notification configuration for an application: the source, the provider, the action and the
/// target.
/// </summary>
public class ApplicationNotificationResource
{
    public int Id { get; set; }
    public ApplicationNotificationSource Source { get; set; }
    public NotificationProvider Provider { get; set; }
    public ApplicationNotificationAction Action { get; set; }
    public ApplicationNotificationTarget Target { get; set; }
}

public class ApplicationPrintResource
{
    /// <summary>
    /// Allows object initializers and deserializers to build an instance. The lists then start
    /// empty through their initializers.
    /// </summary>
    public ApplicationPrintResource()
    {

    }
    /// <summary>
    /// Assigns the given lists directly, replacing the empty defaults. A null argument leaves that
    /// list null.
    /// </summary>
    public ApplicationPrintResource(int? id, string name, string printHtml, bool addAcceptanceInfo, List<int> roleIds, List<int> groupIds)
    {
        Id = id;
        Name = name;
        PrintHtml = printHtml;
        RoleIds = roleIds;
        GroupIds = groupIds;
        AddAcceptanceInfo = addAcceptanceInfo;
    }
    /// <summary>
    /// Empty by default so membership checks on a parameterless-constructed instance do not hit
    /// null.
    /// </summary>
    public List<int> RoleIds { get; set; } = new();
    public List<int> GroupIds { get; set; } = new();
    public int? Id { get; set; }
    public string Name { get; set; }
    public string PrintHtml { get; set; }
    public bool AddAcceptanceInfo { get; set; }
}

/// <summary>
/// Pairs an application id and name with the name of a company.
/// </summary>
public class MultiCompany
{
    public int ApplicationId { get; set; }
    public string ApplicationName { get; set; }
    public string CompanyName { get; set; }
}

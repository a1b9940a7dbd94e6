/*
 * A single record holds the full configuration of an application definition as plain data, with no
 * behaviour beyond construction. The settings include notification texts and switches, date and
 * schedule rules, balance and delegation links, print options, deputy and visibility switches, and
 * the child collections for acceptance paths, queues, visibility, attachments, HR items, prints
 * and role relations. The parameterless constructor fills every collection property with an empty
 * list, so a freshly created instance has no null collections unless an object initializer or
 * with-expression sets one. Three properties carry non-default initial values, and one property
 * keeps a public setter while all others are init-only.
 */
using lanreRex.Translate.Attributes;

namespace Application.Applications.Duplication;

/// <summary>
/// As a record it gets value equality, with-expressions and a synthesized copy constructor.
/// Equality compares each property's backing field with the default comparer, so collection
/// properties compare by reference: two instances built separately with equal list contents are not
/// equal. A with-expression copies fields memberwise without running the parameterless constructor,
/// so the copy shares the same list instances as its source.
/// </summary>
public record ApplicationDuplicate
{
    /// <summary>
    /// These first two flags stand alone; every notification block below them follows a different
    /// pattern.
    /// </summary>
    public bool EmailAcceptanceButtonsDisabled { get; init; }
    public bool EmailShowApplicationButtonDisabled { get; init; }
    /// <summary>
    /// From here the properties come in fourteen blocks of five per event: a subtitle, a title, an
    /// HTML body, a bool switch ending in Disabled, and an SMS message. The AcceptanceUser blocks
    /// list Title before SubTitle, unlike the rest, but every block has the same five kinds of
    /// member. Adding an event means adding all five properties together.
    /// </summary>
    public string? EmailHtmlRemovedFromErpSubTitle { get; init; }
    public string? EmailHtmlRemovedFromErpTitle { get; init; }
    public string? EmailHtmlRemovedFromErp { get; init; }
    public bool EmailHtmlRemovedFromErpDisabled { get; init; }
    public string? SmsRemovedFromErpMessage { get; init; }
    public string? EmailHtmlErpErrorSubTitle { get; init; }
    public string? EmailHtmlErpErrorTitle { get; init; }
    public string? EmailHtmlErpError { get; init; }
    public bool EmailHtmlErpErrorDisabled { get; init; }
    public string? SmsErpErrorMessage { get; init; }
    public string? EmailHtmlAcceptanceDeputyForceSubTitle { get; init; }
    public string? EmailHtmlAcceptanceDeputyForceTitle { get; init; }
    public string? EmailHtmlAcceptanceDeputyForce { get; init; }
    public bool EmailHtmlAcceptanceDeputyForceDisabled { get; init; }
    public string? SmsAcceptanceDeputyForceMessage { get; init; }
    public string? EmailHtmlAcceptanceDeputySubTitle { get; init; }
    public string? EmailHtmlAcceptanceDeputyTitle { get; init; }
    public string? EmailHtmlAcceptanceDeputy { get; init; }
    public bool EmailHtmlAcceptanceDeputyDisabled { get; init; }
    public string? SmsAcceptanceDeputyMessage { get; init; }
    public string? EmailHtmlAcceptanceUserTitle { get; init; }
    public string? EmailHtmlAcceptanceUserSubTitle { get; init; }
    public string? EmailHtmlAcceptanceUser { get; init; }
    public bool EmailHtmlAcceptanceUserDisabled { get; init; }
    public string? SmsAcceptanceUserMessage { get; init; }
    public string? EmailHtmlAcceptanceUserWithoutLastAcceptancePersonTitle { get; init; }
    public string? EmailHtmlAcceptanceUserWithoutLastAcceptancePersonSubTitle { get; init; }
    public string? EmailHtmlAcceptanceUserWithoutLastAcceptancePerson { get; init; }
    public bool EmailHtmlAcceptanceUserWithoutLastAcceptancePersonDisabled { get; init; }
    public string? SmsAcceptanceUserWithoutLastAcceptancePersonMessage { get; init; }
    public string? EmailHtmlOwnerStartSubTitle { get; init; }
    public string? EmailHtmlOwnerStartTitle { get; init; }
    public string? EmailHtmlOwnerStart { get; init; }
    public bool EmailHtmlOwnerStartDisabled { get; init; }
    public string? SmsOwnerStartMessage { get; init; }
    public string? EmailHtmlOwnerStartNoDeputySubTitle { get; init; }
    public string? EmailHtmlOwnerStartNoDeputyTitle { get; init; }
    public string? EmailHtmlOwnerStartNoDeputy { get; init; }
    public bool EmailHtmlOwnerStartNoDeputyDisabled { get; init; }
    public string? SmsOwnerStartNoDeputyMessage { get; init; }
    public string? EmailHtmlOwnerEndSubTitle { get; init; }
    public string? EmailHtmlOwnerEndTitle { get; init; }
    public string? EmailHtmlOwnerEnd { get; init; }
    public bool EmailHtmlOwnerEndDisabled { get; init; }
    public string? SmsOwnerEndMessage { get; init; }
    public string? EmailHtmlSentToErpSubTitle { get; init; }
    public string? EmailHtmlSentToErpTitle { get; init; }
    public string? EmailHtmlSentToErp { get; init; }
    public bool EmailHtmlSentToErpDisabled { get; init; }
    public string? SmsSentToErpMessage { get; init; }
    public string? EmailHtmlRejectedSubTitle { get; init; }
    public string? EmailHtmlRejectedTitle { get; init; }
    public string? EmailHtmlRejected { get; init; }
    public bool EmailHtmlRejectedDisabled { get; init; }
    public string? SmsRejectedMessage { get; init; }
    public string? EmailHtmlAttachmentUploadedSubTitle { get; init; }
    public string? EmailHtmlAttachmentUploadedTitle { get; init; }
    public string? EmailHtmlAttachmentUploaded { get; init; }
    public bool EmailHtmlAttachmentUploadedDisabled { get; init; }
    public string? SmsAttachmentUploadedMessage { get; init; }
    public string? EmailHtmlCanceledSubTitle { get; init; }
    public string? EmailHtmlCanceledTitle { get; init; }
    public string? EmailHtmlCanceled { get; init; }
    public bool EmailHtmlCanceledDisabled { get; init; }
    public string? SmsCanceledMessage { get; init; }
    public string? EmailHtmlDeputyAcceptedSubTitle { get; init; }
    public string? EmailHtmlDeputyAcceptedTitle { get; init; }
    public string? EmailHtmlDeputyAccepted { get; init; }
    public bool EmailHtmlDeputyAcceptedDisabled { get; init; }
    public string? SmsDeputyAcceptedMessage { get; init; }
    /// <summary>
    /// Non-nullable value types here, such as Id, Order and CategoryId, default to zero. Enum-typed
    /// properties default to their zero member when not set in an initializer.
    /// </summary>
    public int Id { get; init; }
    public short Order { get; init; }
    public Domain.Enums.PredefinedApplicationType? PredefinedApplicationType { get; init; }
    public string? Name { get; init; }
    public string? Shortcut { get; init; }
    public string? Description { get; init; }
    public string? Icon { get; init; }
    public int CategoryId { get; init; }
    /// <summary>
    /// This reference-type property and the later dictionary and bonus configuration properties are
    /// not assigned by the constructor. They stay null unless an object initializer or
    /// with-expression supplies them, even though their declared types are non-nullable.
    /// </summary>
    public ApplicationCategoryDuplicate Category { get; init; }
    public string? ImportScheduleName { get; init; }
    public bool TimeRequired { get; init; }
    public bool AllowHoursOnlyInsideSchedules { get; init; }
    public bool AllowHoursOnlyOutsideSchedules { get; init; }
    public int? NumberOfDaysBack { get; init; }
    public bool NotEarlierThanTheCurrentMonth { get; init; }
    public int? VacationBalanceId { get; init; }
    public int? VacationBalanceParentId { get; init; }
    public bool AddToVacationBalance { get; init; }
    public bool HideBalanceForNextYear { get; init; }
    public bool DisableForNextYear { get; init; }
    public bool DecreaseTimeBalance { get; init; }
    /// <summary>
    /// An int rather than an int?, so an unset limit reads as 0 and cannot be told apart from an
    /// explicit zero.
    /// </summary>
    public int DecreaseTimeBalanceLimit { get; init; }
    public int? StartDateFilter { get; init; }
    public bool ShowValueField { get; init; }
    /// <summary>
    /// Each weekday has its own bool, seven in all, rather than a set or flags value, so code
    /// reading them checks each day separately.
    /// </summary>
    public bool BlockMonday { get; init; }
    public bool BlockTuesday { get; init; }
    public bool BlockWednesday { get; init; }
    public bool BlockThursday { get; init; }
    public bool BlockFriday { get; init; }
    public bool BlockSaturday { get; init; }
    public bool BlockSunday { get; init; }
    public bool ShowOnQuickAccessBar { get; init; }
    public string? ApplicationHeader { get; init; }
    public string? ApplicationFooter { get; init; }
    public bool AllowChangeDates { get; init; }
    public int? DailyWorkingTimeNormElementId { get; init; }
    public int? DailyWorkingTimeNormParentId { get; init; }
    public Domain.ApplicationCalculationType CalculationType { get; init; }
    public bool ShowConflicts { get; init; }
    public bool WorkTimeConflict { get; init; }
    public Domain.NoteFieldOptions NoteAcceptance { get; init; }
    public Domain.NoteFieldOptions NoteReject { get; init; }
    public bool UseSettlements { get; init; }
    public bool OmitScheduleCheckForCountedInDays { get; init; }
    public Domain.Enums.DelegationExchangeRateCalculateMethod DelegationExchangeRateCalculateMethod { get; init; }
    public bool UseDelegations { get; init; }
    public Domain.Enums.CurrencyMode DelegationDietCurrencySource { get; init; }
    public Domain.Enums.CurrencyMode OtherCostCurrencySource { get; init; }
    public bool HideAccounting { get; init; }
    public bool RequireDelegationSettlement { get; init; }
    public bool RequireDelegationSettlementOnlyOnAdvanceTaken { get; init; }
    public int DelegationTimeToExpensesSettle { get; init; }
    public string? DelegationSettlementMessage { get; init; }
    public bool DelegationShowDetails { get; init; }
    public Domain.ApplicationHrItemType ApplicationHrItemType { get; init; }
    public bool ApplicationHrItemRangeMode { get; init; }
    public bool ApplicationHrItemUseGlobalDatePickers { get; init; }
    public int? VacationMaxBalanceId { get; init; }
    public int? VacationMaxBalanceParentId { get; init; }
    public bool CheckMinContinuityDays { get; init; }
    public bool ValidateApplicationOfChildcare { get; init; }
    /// <summary>
    /// The initializer runs before the constructor body, so a new instance holds 14 here. An object
    /// initializer still overrides it: setting MinContinuityDays to null yields null, not 14. A
    /// with-expression keeps whatever the source instance held.
    /// </summary>
    public int? MinContinuityDays { get; init; } = 14;
    public bool DelegationAllowAddingOnlyWorkTime { get; init; }
    public int? DelegationRoleThatLeadsSettlementId { get; init; }
    public int? BankAccountElementId { get; init; }
    public int? BankAccountParentId { get; init; }
    public int? BankNameElementId { get; init; }
    public int? BankNameParentId { get; init; }
    public int? DelegationDictionaryId { get; init; }
    public Domain.HrComponentDictionary DelegationDictionary { get; init; }
    public int? DelegationProjectDictionaryId { get; init; }
    public Domain.HrComponentDictionary DelegationProjectDictionary { get; init; }
    public string? DelegationAdditionalKey { get; init; }
    public int? DelegationAdditionalDictionaryId { get; init; }
    public Domain.HrComponentDictionary DelegationAdditionalDictionary { get; init; }
    public Domain.Enums.DelegationFormatNumber DelegationFormatNumber { get; init; }
    public int? DelegationMpkNumberParentId { get; init; }
    public int? DelegationMpkNumberElementId { get; init; }
    public bool DeputyIgnoreAbsenceValidation { get; init; }
    public bool UseEmailService { get; init; }
    public Domain.SmsFallback SmsFallback { get; init; }
    public bool HourlyRestriction { get; init; }
    public bool HourlyRestrictionOnlyHours { get; init; }
    /// <summary>
    /// Defaults to a hex color string when not overridden. As with MinContinuityDays, passing null
    /// in an object initializer replaces the default with null.
    /// </summary>
    public string? Color { get; init; } = "#3F51B5";
    public bool UsePrint { get; init; }
    public bool RequireAllPrints { get; init; }
    public bool DisablePrintingBeforeCreation { get; init; }
    public Domain.ApplicationPrintType PrintType { get; init; }
    public Domain.ApplicationFieldAccess PrintAccess { get; init; }
    public bool PrintAsAttachment { get; init; }
    public bool PrintOnlySingleAttachment { get; init; }
    /// <summary>
    /// The only property with a public setter instead of init, so it can change after construction,
    /// including on an instance shared through a with-expression copy.
    /// </summary>
    public bool BlockInvalidContinuity { get; set; }
    public bool PrintOnlyAccepted { get; init; }
    public int? PrintAsAttachmentResourceId { get; init; }
    public bool AllowToPrintAfterCreate { get; init; }

    /// <summary>
    /// PrintTermsTitle is the only property marked with this attribute from the imported Translate
    /// namespace; the other string properties carry no attribute.
    /// </summary>
    [AutoTranslate]
    public string? PrintTermsTitle { get; init; }

    public bool HrValuesToUpperCase { get; init; }
    public Domain.Enums.R2EventSubType? R2EventSubType { get; init; }
    public bool UseBenefits { get; init; }
    public int? BenefitIncomeCertificateApplicationId { get; init; }
    public Domain.Enums.ResourceOperationType? ResourceOperationType { get; init; }
    public Domain.Enums.ResourceBlockingMode ResourceBlockingMode { get; init; }
    public bool CancelApplicationMinMonth { get; init; }
    public int? CancelApplicationDays { get; init; }
    public bool DeputyAcceptanceRequired { get; init; }
    public bool IgnoreDeputyAcceptance { get; init; }
    public bool HideDeputyHrData { get; init; }
    public bool RestrictDeputyToGroups { get; init; }
    public bool ShowMap { get; init; }
    public bool AllowManualAddressInput { get; init; }
    /// <summary>
    /// The default description text is set by the initializer. It applies only when neither an
    /// object initializer nor a with-expression supplies a value.
    /// </summary>
    public string? SubstantiationDescription { get; init; } = "Nie ujawniaj informacji osobistych";
    public bool AllowCreateConversation { get; init; }
    public bool DeleteConversationAfterAccept { get; init; }
    public bool FilterNoWorkTimeEvent { get; init; }
    public bool HideCountOfDaysWidget { get; init; }
    public bool HideAttachmentFromDeputy { get; init; }
    public bool HideBalanceFromDeputy { get; init; }
    public bool ShowNameOnCompanyCalendar { get; init; }
    public bool IncludeInCompanyCalendar { get; init; }
    public bool AllowGroupApplicationIssuing { get; init; }
    public bool TurnOffSuggestingDefaultHours { get; init; }
    public bool TurnOffSuggestingDefaultDays { get; init; }
    public bool AllowPeriodicApplications { get; init; }
    public bool PeriodicApplicationOnlyInWorkDays { get; init; }
    public bool DisablePeriodicOccurrences { get; init; }
    public bool EnableOnlyInitialAcceptationRestriction { get; init; }
    public Domain.ApplicationDateType DateType { get; init; }
    public Domain.ApplicationFieldAccess SubstantiationAccess { get; init; }
    public Domain.ApplicationFieldAccess DeputyAccess { get; init; }
    public Domain.ApplicationDeputyAccess DeputiesGetUserListAccess { get; init; }
    /// <summary>
    /// Nullable ints such as this one and CancelApplicationDays separate "not configured" (null)
    /// from a configured value, including 0.
    /// </summary>
    public int? AutoAcceptInterval { get; init; }
    public bool DontIncludeOvertime { get; init; }
    public int? HrEventDefinitionId { get; init; }
    public string? HrEventDefinitionName { get; init; }
    public bool AllowCreateForArchivalUsers { get; init; }
    public int? HrElementDefinitionId { get; init; }
    public bool CrossAllowedGroupsSkipStructure { get; init; }
    public bool CalculateLocalDelegationLumpLimitByDateDifference { get; init; }
    public Domain.ApplicationDefaultVisibility DefaultVisibility { get; init; }
    public bool IsBonusApplication { get; init; }
    public bool RequireCancellationApplication { get; init; }
    public bool IsCancellationApplication { get; init; }
    /// <summary>
    /// Non-nullable and not set by the constructor, so it is null on a new instance unless an
    /// object initializer supplies it.
    /// </summary>
    public ApplicationBonusConfigurationDuplicate BonusConfiguration { get; init; }
    /// <summary>
    /// The collection properties below are typed as ICollection, so callers see Add, Remove and
    /// Count but no indexing. The constructor gives each one a List instance.
    /// </summary>
    public ICollection<ApplicationDelegationDietDuplicate> DelegationDiets { get; init; }
    public ICollection<ApplicationAcceptanceDelegationWorkTimeRolePathDuplicate> WorkTimeAcceptanceRolePath { get; init; }
    public ICollection<ApplicationDelegationWorkTimeAcceptanceRoleQueueDuplicate> WorkTimeAcceptanceQueue { get; init; }
    public ICollection<ApplicationAcceptanceAdditionalRolePathDuplicate> AdditionalAcceptanceRolePath { get; init; }
    public ICollection<ApplicationAdditionalAcceptanceRoleQueueDuplicate> AdditionalAcceptanceQueue { get; init; }
    public ICollection<ApplicationAcceptanceRolePathDuplicate> AcceptanceRolePath { get; init; }
    public ICollection<ApplicationAcceptanceQueueDuplicate> AcceptanceQueue { get; init; }
    public ICollection<ApplicationGroupVisibilityDuplicate> GroupVisibility { get; init; }
    public ICollection<ApplicationRoleVisibilityDuplicate> RoleVisibility { get; init; }
    public ICollection<AttachmentDefinitionDuplicate> AttachmentDefinitions { get; init; }
    public ICollection<ApplicationHrItemDuplicate> HrItems { get; init; }
    /// <summary>
    /// ApplicationPrints alone is declared as List rather than ICollection, so callers can index it
    /// and use List-specific methods without casting.
    /// </summary>
    public List<ApplicationPrintDuplicate> ApplicationPrints { get; init; }
    public ICollection<CancelApplicationRoleDuplicate> CancelApplicationRoles { get; init; }
    public ICollection<CrossAllowedApplicationGroupDuplicate> CrossAllowedGroups { get; init; }
    public ICollection<ApplicationRoleOnlyInitRelationDuplicate> OnlyInitialAcceptationRoles { get; init; }
    public ICollection<ApplicationRoleCreationPermitRelationDuplicate> RoleCreationPermits { get; init; }
    public ICollection<ApplicationRoleCreationRestrictionRelationDuplicate> RoleCreationRestrictions { get; init; }

    /// <summary>
    /// Creating every collection here lets callers add items or enumerate right after construction
    /// without null checks. An object initializer that sets one of these properties runs after this
    /// body and replaces the empty list. If it sets null, that collection becomes null again.
    /// </summary>
    public ApplicationDuplicate()
    {
        // Each assignment creates a new, empty List for its property. Instances built through this
        // constructor therefore never share a list with one another; only with-expression copies
        // do.
        DelegationDiets = new List<ApplicationDelegationDietDuplicate>();
        WorkTimeAcceptanceRolePath = new List<ApplicationAcceptanceDelegationWorkTimeRolePathDuplicate>();
        WorkTimeAcceptanceQueue = new List<ApplicationDelegationWorkTimeAcceptanceRoleQueueDuplicate>();
        AdditionalAcceptanceRolePath = new List<ApplicationAcceptanceAdditionalRolePathDuplicate>();
        AdditionalAcceptanceQueue = new List<ApplicationAdditionalAcceptanceRoleQueueDuplicate>();
        AcceptanceRolePath = new List<ApplicationAcceptanceRolePathDuplicate>();
        AcceptanceQueue = new List<ApplicationAcceptanceQueueDuplicate>();
        GroupVisibility = new List<ApplicationGroupVisibilityDuplicate>();
        RoleVisibility = new List<ApplicationRoleVisibilityDuplicate>();
        AttachmentDefinitions = new List<AttachmentDefinitionDuplicate>();
        HrItems = new List<ApplicationHrItemDuplicate>();
        ApplicationPrints = new List<ApplicationPrintDuplicate>();
        CancelApplicationRoles = new List<CancelApplicationRoleDuplicate>();
        CrossAllowedGroups = new List<CrossAllowedApplicationGroupDuplicate>();
        OnlyInitialAcceptationRoles = new List<ApplicationRoleOnlyInitRelationDuplicate>();
        RoleCreationPermits = new List<ApplicationRoleCreationPermitRelationDuplicate>();
        // This is the last of the seventeen collection assignments. Every collection property
        // declared above is covered, so a new collection property needs its own line here to keep
        // the no-null guarantee.
        RoleCreationRestrictions = new List<ApplicationRoleCreationRestrictionRelationDuplicate>();
    }
}

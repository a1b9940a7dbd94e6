/*
 * Defines the serializable shape of one application type's configuration: a large flat settings
 * object, ApplicationResource, plus small nested records for role queue entries, dated delegation
 * rates and HR item definitions. The types only carry data. No code here reads, checks or links
 * the values, so any rule between flags, such as a limit that only matters when its switch is on,
 * is enforced by whoever consumes the object. After construction every collection-typed property
 * of ApplicationResource is an empty, non-null collection, set either by an inline initializer or
 * by the constructor. Attributes from both Newtonsoft.Json and System.Text.Json appear, and each
 * serializer honours only its own, so the JSON produced depends on which one writes the object.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Application.CaApplication.ApplicationCountries.Queries.GetApplicationCountries;
using AutoMapper;
using Domain;
using Domain.Common;
using Domain.ComplexTypes;
using Domain.Enums;
using Domain.ToRemove;
using Newtonsoft.Json;
using JsonIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition;
using JsonIgnoreAttribute = System.Text.Json.Serialization.JsonIgnoreAttribute;

namespace Application.Controllers.Resources;

/// <summary>
/// Under Newtonsoft.Json, ItemNullValueHandling.Ignore makes the serializer skip members whose
/// value is null. Nullable settings such as Id, IsOvertime or the element/parent ids are then left
/// out of the output rather than written as null. System.Text.Json does not read this attribute.
/// </summary>
[JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
public class ApplicationResource
{
    /// <summary>
    /// Nullable, so an object without an id can be represented. Under the class attribute a null Id
    /// is simply absent from Newtonsoft output.
    /// </summary>
    public int? Id { get; set; }

    public DelegationExchangeRateCalculateMethod DelegationExchangeRateCalculateMethod { get; set; }
    public CurrencyMode DelegationDietCurrencySource { get; set; }
    public CurrencyMode OtherCostCurrencySource { get; set; }

    public bool HideAccounting { get; set; } 

    public double? OvertimeBalance { get; set; }
    /// <summary>
    /// These nullable flags have three states (true, false, unset) where most flags here have two.
    /// Code reading them has to decide what null means, because it is not the same as false.
    /// </summary>
    public bool? IsOvertime { get; set; }
    public bool ValidateOvertime { get; set; }
    public bool? OvertimeHourCollect { get; set; }
    
    public bool FilterNoWorkTimeEvent { get; set; }

    public bool HideCountOfDaysWidget { get; set; }

    public bool ValidateApplicationOfChildcare { get; set; }
    
    public string Substantiation { get; set; }
    public bool IsAvailable { get; set; }
    public bool DeputyIgnoreAbsenceValidation { get; set; }
    [StringValidator] public string Name { get; set; }
    [StringValidator] public string Shortcut { get; set; }
    [StringValidator] public string Description { get; set; }
    [StringValidator] public string Icon { get; set; }
    public int CategoryId { get; set; }
    public bool ShowMap { get; set; }
    public bool AllowManualAddressInput { get; set; }
    public bool IgnoreDeputyAcceptance { get; set; }
    public bool HideDeputyHrData { get; set; }
    public bool RestrictDeputyToGroups { get; set; }
    public bool DecreaseTimeBalance { get; set; }
    /// <summary>
    /// A plain int that starts at 0. Nothing in this class ties it to DecreaseTimeBalance, so a
    /// limit can be stored while the switch is off.
    /// </summary>
    public int DecreaseTimeBalanceLimit { get; set; }
    [StringValidator] public string ImportScheduleName { get; set; }
    public int? NumberOfDaysBack { get; set; }
    public bool NotEarlierThanTheCurrentMonth { get; set; }
    public int? VacationBalanceId { get; set; }
    public int? VacationBalanceParentId { get; set; }
    public bool AddToVacationBalance { get; set; }
    public bool HideBalanceForNextYear { get; set; }
    public bool DisableForNextYear { get; set; }
    public int? StartDateFilter { get; set; }
    public bool ShowValueField { get; set; }
    
    /// <summary>
    /// Seven independent flags, one per weekday from Monday to Sunday. All are false on a new
    /// object.
    /// </summary>
    public bool BlockMonday { get; set; }
    public bool BlockTuesday { get; set; }
    public bool BlockWednesday { get; set; }
    public bool BlockThursday { get; set; }
    public bool BlockFriday { get; set; }
    public bool BlockSaturday { get; set; }
    public bool BlockSunday { get; set; }
        
    public bool UseEmailService { get; set; }
    public SmsFallback SmsFallback { get; set; }
    public bool EmailAcceptanceButtonsDisabled { get; set; }
    public bool EmailShowApplicationButtonDisabled { get; set; }

    public bool UseSettlements { get; set; }
    public bool AllowChangeDates { get; set; }
    /// <summary>
    /// Element/parent id pairs like this one recur for bank name, vacation balances, MPK number, HR
    /// element and daily working-time norm. Both halves are nullable, and nothing here forces them
    /// to be set together.
    /// </summary>
    public int? BankAccountElementId { get; set; }
    public int? BankAccountParentId { get; set; }

    public int? BankNameElementId { get; set; }
    public int? BankNameParentId { get; set; }

    public int? DelegationDictionaryId { get; set; }
    public int? DelegationProjectDictionaryId { get; set; }
    public string DelegationAdditionalKey { get; set; }
    public int? DelegationAdditionalDictionaryId { get; set; }
    public int? DelegationAdvancePaymentAcceptanceApplicationId { get; set; }
    public DelegationFormatNumber DelegationFormatNumber { get; set; }
    public bool UseDelegations { get; set; }
    public bool RequireDelegationSettlement { get; set; }
    public bool RequireDelegationSettlementOnlyOnAdvanceTaken { get; set; }
    public int DelegationTimeToExpensesSettle { get; set; }
    public string DelegationSettlementMessage { get; set; }
    public bool DelegationShowDetails { get; set; } = false;
    public int? DelegationErpElementId { get; set; }
    /// <summary>
    /// These four per-kilometre rates use the same names as the fields of
    /// ApplicationDelegationKmAmountResource. DelegationKmAmounts holds dated sets of the same four
    /// values. The decimal type keeps base-10 amounts such as 0.89 exact.
    /// </summary>
    public decimal DelegationKmCarSmallerAmount { get; set; }
    public decimal DelegationKmCarBiggerAmount { get; set; }
    public decimal DelegationKmMotorcycleAmount { get; set; }
    public decimal DelegationKmMopedAmount { get; set; }
    public bool DelegationAllowAddingOnlyWorkTime { get; set; }
    public int? DelegationRoleThatLeadsSettlementId { get; set; }
    /// <summary>
    /// Holds ApplicationCountryBrief objects. The separate DelegationCountries property, set up in
    /// the constructor, holds plain int ids.
    /// </summary>
    public List<ApplicationCountryBrief> AvailableDelegationCountries { get; set; } = new();
    public int? DelegationMpkNumberParentId { get; set; }
    public int? DelegationMpkNumberElementId { get; set; }
    public string DelegationMpkNumber { get; set; }
    public bool CalculateLocalDelegationLumpLimitByDateDifference { get; set; }
    /// <summary>
    /// Initialised in the constructor rather than inline. It is still non-null on a new object.
    /// </summary>
    public IList<MultiCompany> ApplicationMultipleCreateConfiguration { get; set; }

    public bool ShowNameOnCompanyCalendar { get; set; }
    public bool IncludeInCompanyCalendar { get; set; }
    
    public bool UsePrint { get; set; }
    public bool RequireAllPrints { get; set; }
    public bool DisablePrintingBeforeCreation { get; set; }
    public ApplicationPrintType PrintType { get; set; }
    public List<int> ResourcesSkippingApplicationRequirement { get; set; } = new();
    public List<ApplicationPrintResource> ApplicationPrints { get; set; } = new();
    public string PrintTermsTitle { get; set; }
    public ApplicationFieldAccess PrintAccess { get; set; }
    public bool PrintAsAttachment { get; set; }
    public bool PrintOnlySingleAttachment { get; set; }
    public bool BlockInvalidContinuity { get; set; }
    public bool PrintOnlyAccepted { get; set; }
    public bool AllowToPrintAfterCreate { get; set; }
    public int? PrintAsAttachmentResourceId { get; set; }
    public bool OmitScheduleCheckForCountedInDays { get; set; }
    public bool UseBenefits { get; set; }
    public int? BenefitIncomeCertificateApplicationId { get; set; }
    /// <summary>
    /// Starts as a new object, so it is never null on a fresh instance. This differs from
    /// MaxEngagementHrElement and AcceptedBonusAmountHrElement, which start as null.
    /// </summary>
    public BenefitManagementRoles BenefitRoles { get; set; } = new();
    public bool ShowConflicts { get; set; }
    public bool HourlyRestriction { get; set; }
    public bool HourlyRestrictionOnlyHours { get; set; }
    public bool TimeRequired { get; set; }
    public bool AllowHoursOnlyInsideSchedules { get; set; }
    public bool AllowHoursOnlyOutsideSchedules { get; set; }
    public bool WorkTimeConflict { get; set; }
    public R2EventSubType? R2EventSubType { get; set; }
    public ApplicationHrItemType HrDataType { get; set; }
    public string Color { get; set; }
    public string ApplicationHeader { get; set; }
    public string ApplicationFooter { get; set; }
    public bool ShowOnQuickAccessBar { get; set; }
    public bool HideAttachmentFromDeputy { get; set; }
    public bool HideBalanceFromDeputy { get; set; }
    public NoteFieldOptions NoteAcceptance { get; set; }
    public NoteFieldOptions NoteReject { get; set; }
    /// <summary>
    /// Declared as ICollection&lt;int&gt; but created as List&lt;int&gt;, so callers can add to it
    /// without replacing it.
    /// </summary>
    public ICollection<int> HideAccountingRoles { get; set; } = new List<int>();

    public int? HrElementId { get; set; }
    public int? HrElementParentId { get; set; }
    public int? VacationMaxBalanceId { get; set; }
    public int? VacationMaxBalanceParentId { get; set; }
    
    public int? DailyWorkingTimeNormParentId { get; set; }
    public int? DailyWorkingTimeNormElementId { get; set; }
    
    public ApplicationCalculationType CalculationType { get; set; }

    public bool IsBonusApplication { get; set; }
    public bool RequireCancellationApplication { get; set; }
    public List<int> CrossAllowedGroups { get; set; } = new();
    public List<int> SkipOnlyInitialAcceptationRoles { get; set; } = new();
    public bool AllowBonusAcceptanceFinalizationByHr { get; set; }
    public string ExternalUrlForBonusAcceptanceSystem { get; set; }
    /// <summary>
    /// This and AcceptedBonusAmountHrElement have no initializer and start as null. Consumers must
    /// handle null here, unlike BenefitRoles.
    /// </summary>
    public Domain.ComplexTypes.HrComponentElementParent MaxEngagementHrElement { get; set; }
    public Domain.ComplexTypes.HrComponentElementParent AcceptedBonusAmountHrElement { get; set; }
    /// <summary>
    /// Fourteen notification events each use the same five properties: a subtitle, a title, an HTML
    /// body, a Disabled flag and an Sms…Message text. For example, the ERP error event uses
    /// EmailHtmlErpErrorSubTitle, EmailHtmlErpErrorTitle, EmailHtmlErpError,
    /// EmailHtmlErpErrorDisabled and SmsErpErrorMessage. A new event stays consistent with the rest
    /// only if all five are added.
    /// </summary>
    public string EmailHtmlErpErrorSubTitle { get; set; }
    public string EmailHtmlErpErrorTitle { get; set; }
    public string EmailHtmlErpError { get; set; }
    public bool EmailHtmlErpErrorDisabled { get; set; }
    public string SmsErpErrorMessage { get; set; }
    public string EmailHtmlAttachmentUploadedSubTitle { get; set; }
    public string EmailHtmlAttachmentUploadedTitle { get; set; }
    public string EmailHtmlAttachmentUploaded { get; set; }
    public bool EmailHtmlAttachmentUploadedDisabled { get; set; }
    public string SmsAttachmentUploadedMessage { get; set; }
    public string EmailHtmlRemovedFromErpSubTitle { get; set; }
    public string EmailHtmlRemovedFromErpTitle { get; set; }
    public string EmailHtmlRemovedFromErp { get; set; }
    public bool EmailHtmlRemovedFromErpDisabled { get; set; }
    public string SmsRemovedFromErpMessage { get; set; }
    public string EmailHtmlAcceptanceDeputyForceSubTitle { get; set; }
    public string EmailHtmlAcceptanceDeputyForceTitle { get; set; }
    public string EmailHtmlAcceptanceDeputyForce { get; set; }
    public bool EmailHtmlAcceptanceDeputyForceDisabled { get; set; }
    public string SmsAcceptanceDeputyForceMessage { get; set; }
    public string EmailHtmlAcceptanceDeputySubTitle { get; set; }
    public string EmailHtmlAcceptanceDeputyTitle { get; set; }
    public string EmailHtmlAcceptanceDeputy { get; set; }
    public bool EmailHtmlAcceptanceDeputyDisabled { get; set; }
    public string SmsAcceptanceDeputyMessage { get; set; }
    public string EmailHtmlAcceptanceUserSubTitle { get; set; }
    public string EmailHtmlAcceptanceUserTitle { get; set; }
    public string EmailHtmlAcceptanceUser { get; set; }
    public bool EmailHtmlAcceptanceUserDisabled { get; set; }
    public string SmsAcceptanceUserMessage { get; set; }
    public string EmailHtmlOwnerStartSubTitle { get; set; }
    public string EmailHtmlOwnerStartTitle { get; set; }
    public string EmailHtmlOwnerStart { get; set; }
    public bool EmailHtmlOwnerStartDisabled { get; set; }
    public string SmsOwnerStartMessage { get; set; }
    public string EmailHtmlOwnerStartNoDeputySubTitle { get; set; }
    public string EmailHtmlOwnerStartNoDeputyTitle { get; set; }
    public string EmailHtmlOwnerStartNoDeputy { get; set; }
    public bool EmailHtmlOwnerStartNoDeputyDisabled { get; set; }
    public string SmsOwnerStartNoDeputyMessage { get; set; }
    public string EmailHtmlAcceptanceUserWithoutLastAcceptancePersonTitle { get; set; }
    public string EmailHtmlAcceptanceUserWithoutLastAcceptancePersonSubTitle { get; set; }
    public string EmailHtmlAcceptanceUserWithoutLastAcceptancePerson { get; set; }
    public bool EmailHtmlAcceptanceUserWithoutLastAcceptancePersonDisabled { get; set; }
    public string SmsAcceptanceUserWithoutLastAcceptancePersonMessage { get; set; }
    public string EmailHtmlOwnerEndSubTitle { get; set; }
    public string EmailHtmlOwnerEndTitle { get; set; }
    public string EmailHtmlOwnerEnd { get; set; }
    public bool EmailHtmlOwnerEndDisabled { get; set; }
    public string SmsOwnerEndMessage { get; set; }
    public string EmailHtmlSentToErpSubTitle { get; set; }
    public string EmailHtmlSentToErpTitle { get; set; }
    public string EmailHtmlSentToErp { get; set; }
    public bool EmailHtmlSentToErpDisabled { get; set; }
    public string SmsSentToErpMessage { get; set; }
    public string EmailHtmlRejectedSubTitle { get; set; }
    public string EmailHtmlRejectedTitle { get; set; }
    public string EmailHtmlRejected { get; set; }
    public bool EmailHtmlRejectedDisabled { get; set; }
    public string SmsRejectedMessage { get; set; }
    public string EmailHtmlCanceledSubTitle { get; set; }
    public string EmailHtmlCanceledTitle { get; set; }
    public string EmailHtmlCanceled { get; set; }
    public bool EmailHtmlCanceledDisabled { get; set; }
    public string SmsCanceledMessage { get; set; }
    public string EmailHtmlDeputyAcceptedSubTitle { get; set; }
    public string EmailHtmlDeputyAcceptedTitle { get; set; }
    public string EmailHtmlDeputyAccepted { get; set; }
    public bool EmailHtmlDeputyAcceptedDisabled { get; set; }
    public string SmsDeputyAcceptedMessage { get; set; }
    public bool DeputyAcceptanceRequired { get; set; }
    public string SubstantiationDescription { get; set; }
    public bool AllowCreateConversation { get; set; }
    public bool DeleteConversationAfterAccept { get; set; }
    public bool AllowGroupApplicationIssuing { get; set; }
    
    /// <summary>
    /// Created empty in the constructor.
    /// </summary>
    public ICollection<int> Conflicts { get; set; }

    /// <summary>
    /// Despite its name, this list holds ApplicationRoleQueueResource objects, each with a RoleId
    /// and a skip flag. WorkTimeRoleIds and AdditionalRoleIds hold plain ints. In JSON, RoleIds is
    /// therefore an array of objects while the other two are arrays of numbers.
    /// </summary>
    public IList<ApplicationRoleQueueResource> RoleIds { get; set; }
    public IList<int> WorkTimeRoleIds { get; set; }
    public IList<int> AdditionalRoleIds { get; set; }
    public ICollection<int> DelegationCountries { get; set; }
    public ICollection<int> ApplicationRelatedBalances { get; set; } = new List<int>();
    public ICollection<ApplicationVisibilityResource> GroupVisibility { get; set; }
    public ICollection<ApplicationVisibilityResource> RoleVisibility { get; set; }

    public List<AttachmentDefinitionResource> AttachmentDefinitions { get; set; }
    /// <summary>
    /// The three acceptance queues share one element type and are all created empty in the
    /// constructor.
    /// </summary>
    public IList<ApplicationAcceptanceQueueResource> AcceptanceQueue { get; set; }
    public IList<ApplicationAcceptanceQueueResource> WorkTimeAcceptanceQueue { get; set; }
    public IList<ApplicationAcceptanceQueueResource> AdditionalAcceptanceQueue { get; set; }
    public IList<ApplicationDelegationDietResource> DelegationDiets { get; set; }
    public IList<ApplicationDelegationKmAmountResource> DelegationKmAmounts { get; set; }
    /// <summary>
    /// HrData uses ApplicationHrItemResource, declared below. HrDataDefinitions uses a different
    /// element type, so the two cannot be swapped without mapping.
    /// </summary>
    public IList<ApplicationHrItemResource> HrData { get; set; }
    public ICollection<ApplicationHrItemDto> HrDataDefinitions { get; set; }
    public ICollection<ApplicationNotificationResource> Notifications { get; set; }
    /// <summary>
    /// Both cancel-role lists are created inline and start empty.
    /// </summary>
    public IList<int> LimitCancelApplicationRolesIds { get; set; } = new List<int>();
    public IList<int> CancelApplicationRolesIds { get; set; } = new List<int>();

    public bool DeputyAccessChanged { get; set; }
    public int? HrEventDefinitionId { get; set; }
    public int? HrElementDefinitionId { get; set; } = null;
    public ApplicationAcceptanceType WorkTimeAcceptanceType { get; set; }
    public int? AutoAcceptInterval { get; set; }
    public bool CheckMinContinuityDays { get; set; }
    public int? MinContinuityDays { get; set; }
    /// <summary>
    /// Array.Empty returns a shared zero-length array. Because the property is typed as
    /// IEnumerable, assign a new sequence instead of casting and adding: ICollection&lt;T&gt;.Add
    /// on an array throws NotSupportedException.
    /// </summary>
    public IEnumerable<AdministrationUserResource> AllowedCreationUsers { get; set; } = Array.Empty<AdministrationUserResource>();
    public bool CollectiveDataInput { get; set; }
    public bool DontIncludeOvertime { get; set; }
    public bool ApplicationHrItemUseGlobalDatePickers { get; set; }
    public bool CancelApplicationMinMonth { get; set; }
    public int? CancelApplicationDays { get; set; }
    public bool TurnOffSuggestingDefaultHours { get; set; }
    public bool TurnOffSuggestingDefaultDays { get; set; }
    public ApplicationDateType DateType { get; set; }
    public ApplicationFieldAccess SubstantiationAccess { get; set; }
    public ApplicationFieldAccess DeputyAccess { get; set; }
    public ApplicationDeputyAccess DeputiesGetUserListAccess { get; set; }
    public bool AllowPeriodicApplications { get; set; }
    public bool PeriodicApplicationOnlyInWorkDays { get; set; }
    public bool DisablePeriodicOccurrences { get; set; }
    public bool EnableOnlyInitialAcceptationRestriction { get; set; }
    public bool CrossAllowedGroupsSkipStructure { get; set; }
    public List<int> OnlyInitialAcceptationRoles { get; set; } = new();
    public bool? ShowWholeDelegationSection { get; set; }
    public bool HrValuesToUpperCase { get; set; } = false;
    public bool AllowCreateForArchivalUsers { get; set; }
    public ApplicationDefaultVisibility DefaultVisibility { get; set; }
    public ResourceOperationType? ResourceOperationType { get; set; }
    public ResourceBlockingMode ResourceBlockingMode { get; set; }
    /// <summary>
    /// This is the System.Text.Json attribute; the alias at the top picks it over the Newtonsoft
    /// attribute of the same name. With WhenWritingDefault, the property is skipped only when it
    /// equals the default of List&lt;int&gt;, which is null. The initial empty list is still
    /// written as []. Newtonsoft ignores this attribute and relies on the class-level null
    /// handling.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public List<int> RoleCreationPermits { get; set; } = [];

    /// <summary>
    /// Same rule as RoleCreationPermits: only null is skipped, and an empty list still appears as
    /// [].
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public List<int> RoleCreationRestrictions { get; set; } = [];
    /// <summary>
    /// The collection expression creates a new empty list for each instance.
    /// </summary>
    public List<ApplicationDecisionUserDataPreviewResource> DecisionUserDataPreviews { get; set; } = [];
    /// <summary>
    /// A nullable enum, so "no mark" is distinct from the enum's zero value. Under the class
    /// attribute a null value is not written by Newtonsoft.
    /// </summary>
    public PredefinedApplicationType? ApplicationTypeMark { get; set; }
    

    /// <summary>
    /// Runs after the inline initializers and fills every collection property that lacks one.
    /// Together they leave no collection property null. Removing an assignment here would leave
    /// that property null on new instances and on deserialized payloads that omit it.
    /// </summary>
    public ApplicationResource()
    {
        Conflicts = new List<int>();
        RoleIds = new List<ApplicationRoleQueueResource>();
        AdditionalRoleIds = new List<int>();
        WorkTimeRoleIds = new List<int>();
        GroupVisibility = new List<ApplicationVisibilityResource>();
        RoleVisibility = new List<ApplicationVisibilityResource>();
        AttachmentDefinitions = new List<AttachmentDefinitionResource>();
        AcceptanceQueue = new List<ApplicationAcceptanceQueueResource>();
        ApplicationMultipleCreateConfiguration = new List<MultiCompany>();
        WorkTimeAcceptanceQueue = new List<ApplicationAcceptanceQueueResource>();
        AdditionalAcceptanceQueue = new List<ApplicationAcceptanceQueueResource>();
        DelegationDiets = new List<ApplicationDelegationDietResource>();
        DelegationKmAmounts = new List<ApplicationDelegationKmAmountResource>();
        HrData = new List<ApplicationHrItemResource>();
        HrDataDefinitions = new List<ApplicationHrItemDto>();
        Notifications = new List<ApplicationNotificationResource>();
        DelegationCountries = new List<int>();
        
    }
}

/// <summary>
/// One entry of ApplicationResource.RoleIds. The init-only setters allow values only in an object
/// initializer or from a deserializer, so an entry cannot be changed later.
/// FinalAcceptationQueueSkip is false unless set.
/// </summary>
public class ApplicationRoleQueueResource
{
    public int RoleId { get; init; }
    public bool FinalAcceptationQueueSkip { get; init; }
}

/// <summary>
/// One delegation diet amount paired with an ExpiryDate. ApplicationResource.DelegationDiets holds
/// several of these.
/// </summary>
public class ApplicationDelegationDietResource
{
    public int Id { get; set; }
    public decimal DelegationDietAmount { get; set; }
    public UnixTimestamp ExpiryDate { get; set; }
} 

/// <summary>
/// One dated set of the four per-kilometre rates, using the same property names as on
/// ApplicationResource. ApplicationResource.DelegationKmAmounts holds a list of such sets.
/// </summary>
public class ApplicationDelegationKmAmountResource
{
    public int Id { get; set; }
    public decimal DelegationKmCarSmallerAmount { get; set; }
    public decimal DelegationKmCarBiggerAmount { get; set; }
    public decimal DelegationKmMotorcycleAmount { get; set; }
    public decimal DelegationKmMopedAmount { get; set; }
    public UnixTimestamp ExpiryDate { get; set; }
} 
/// <summary>
/// Element, Attachment and Attributes are initialised inline, so a new item has no null nested
/// objects. Until set, its Element has ElementId 0 and a null ParentId.
/// </summary>
public class ApplicationHrItemResource
{
    public int Id { get; set; }
    /// <summary>
    /// Same element/parent shape as the id pairs on ApplicationResource. ElementId is required as
    /// an int, while ParentId may be null.
    /// </summary>
    public ApplicationHrItemElementResource Element { get; set; } = new ApplicationHrItemElementResource();
    public string DisplayedName { get; set; }
    public string DisplayedStartDateName { get; set; }
    public string DisplayedEndDateName { get; set; }
    public string Description { get; set; }
    public bool Required { get; set; }
    public bool UseAttachment { get; set; }
    public bool AllowCopyAttachment { get; set; }
    public bool HrItemSettlementModule { get; set; }
    public bool HrItemDefaultValue { get; set; }
    public bool AutoInitWhenEmpty { get; set; }
    public bool UseApplicationDates { get; set; }
    public bool HideDatesOnApplication { get; set; }
    public bool BlockAddingElements { get; set; }
    /// <summary>
    /// Hidden, Required and BlockAddingElements exist both here and on each attribute. The two
    /// levels are stored separately, and nothing here derives one from the other.
    /// </summary>
    public bool Hidden { get; set; }

    /// <summary>
    /// The attachment object always exists on a new item, but its Id may be null. Code must check
    /// Id rather than whether Attachment is null.
    /// </summary>
    public ApplicationHrItemAttachmentResource Attachment { get; set; } = new ApplicationHrItemAttachmentResource();
    public IList<ApplicationHrItemAttributeResource> Attributes { get; set; } = new List<ApplicationHrItemAttributeResource>();
}

public class ApplicationHrItemElementResource
{
    public int ElementId { get; set; }
    public int? ParentId { get; set; }
}

/// <summary>
/// Id is nullable, so an attachment can carry a Name without an id.
/// </summary>
public class ApplicationHrItemAttachmentResource
{
    public int? Id { get; set; }
    public string Name { get; set; }
}

/// <summary>
/// Per-attribute settings inside ApplicationHrItemResource.Attributes. Several names repeat
/// item-level flags (HrItemSettlementModule, HrItemDefaultValue, Required, Hidden,
/// BlockAddingElements), so they can differ per attribute. All flags start false.
/// </summary>
public class ApplicationHrItemAttributeResource
{
    public int Id { get; set; }
    public bool HrItemSettlementModule { get; set; }
    public bool HrItemDefaultValue { get; set; }
    public bool Required { get; set; }
    public bool NewLine { get; set; }
    public bool Hidden { get; set; }
    public bool BlockAddingElements { get; set; }
    public bool EnablesDependentElements { get; set; }
}

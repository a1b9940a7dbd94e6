/*
 * Defines an application type's configuration entity: the settings behind the request forms users
 * fill in, approval paths, visibility rules, delegation rates, printing and HR links. Most members
 * are plain persisted properties; the methods turn them into decisions. CanCreate and IsAvailable
 * filter the group and role visibility rows by type, and IsAvailable also checks the acceptance
 * path. GetDelegationDiet and GetDelegationKmAmount pick the rate in force on a given day. Domain
 * events are kept in an unmapped in-memory list, which callers fill and clear around saving.
 * AccessDenied ties the type to a company through its category.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Domain.Abstractions;
using lanreRex.Translate.Attributes;
using Domain.Enums;
using Domain.ApplicationModel;
using Domain.ComplexTypes;

namespace Domain;

/// <summary>
/// Navigation collections start as empty lists, so a newly constructed instance can be counted and
/// queried without null checks; the visibility and rate methods below depend on that.
/// </summary>
public class ApplicationBase : IBaseEntity, IEntity, IOrdered
{
    public int Id { get; set; }

    /// <summary>
    /// Events are held only in memory for the life of this instance; adding the same event twice
    /// stores it twice.
    /// </summary>
    private readonly List<BaseEvent> _domainEvents = new();
    
    /// <summary>
    /// NotMapped keeps the event list out of the database; the read-only wrapper shows later
    /// additions and removals but does not let callers change the list.
    /// </summary>
    [NotMapped]
    public IReadOnlyCollection<BaseEvent> DomainEvents => _domainEvents.AsReadOnly();

    public void AddDomainEvent(BaseEvent domainEvent)
    {
        _domainEvents.Add(domainEvent);
    }

    /// <summary>
    /// Only the first equal occurrence is removed; an event that is not in the list is silently
    /// ignored.
    /// </summary>
    public void RemoveDomainEvent(BaseEvent domainEvent)
    {
        _domainEvents.Remove(domainEvent);
    }

    public void ClearDomainEvents()
    {
        _domainEvents.Clear();
    }

    /// <summary>
    /// Required by IOrdered and used to sort application types among their siblings.
    /// </summary>
    public short Order { get; set; }
    public PredefinedApplicationType? PredefinedApplicationType { get; set; }
    /// <summary>
    /// Obsolete with false gives only a compiler warning when used; the members marked true further
    /// down cannot be read or written by compiled code at all.
    /// </summary>
    [Obsolete("This property is obsolete.", false)]
    public int? HrElementId { get; set; }
    [Obsolete("This property is obsolete.", false)]
    public int? HrElementParentId { get; set; }
    
    [Required, StringLength(254), AutoTranslate]
    public string Name { get; set; }
    
    [StringLength(254)]
    public string? Shortcut { get; set; }
    
    [StringLength(254), AutoTranslate]
    public string? Description { get; set; }
    
    [StringLength(254)]
    public string? Icon { get; set; }
    /// <summary>
    /// Defaults to 14 for new entities; null is allowed, so readers must handle a missing value.
    /// </summary>
    public int? MinContinuityDays { get; set; } = 14;
    /// <summary>
    /// Default colour string given to new types when none is set.
    /// </summary>
    public string Color { get; set; } = "#3F51B5";

    /// <summary>
    /// Foreign key for Category; AccessDenied reads the loaded Category, not this id.
    /// </summary>
    public int CategoryId { get; set; }
    
    public ApplicationCategory Category { get; set; }

    /// <summary>
    /// Pole określa z którego grafiku wyciągane są godziny trwania wniosku. Godziny na wniosku uzupełniają się automatycznie na podstawie wskazanego harmonogramu. 
    /// </summary>
    public string? ImportScheduleName { get; set; }
    
    /// <summary>
    /// Required and created eagerly, so a new type never has a null BenefitRoles.
    /// </summary>
    [Required]
    public BenefitManagementRoles BenefitRoles { get; set; } = new BenefitManagementRoles();
    
    /// <summary>
    /// Czy wymagany jest czas pracy
    /// </summary>
    public bool TimeRequired { get; set; }
    
    /// <summary>
    /// Pozwalaj na wnioski godzinowe tylko w ramach grafiku
    /// </summary>
    public bool AllowHoursOnlyInsideSchedules { get; set; }
    
    /// <summary>
    /// Counterpart of AllowHoursOnlyInsideSchedules; both are independent flags, and nothing here
    /// stops both being true.
    /// </summary>
    public bool AllowHoursOnlyOutsideSchedules { get; set; }
    
    public int? NumberOfDaysBack { get; set; }
    
    public bool NotEarlierThanTheCurrentMonth { get; set; }
    
    /// <summary>
    /// Id and parent id pairs like this one identify an HR element; BalanceForTheNextYearInvalid
    /// only checks whether this id has a value.
    /// </summary>
    public int? VacationBalanceId { get; set; }
    
    public int? VacationBalanceParentId { get; set; }
    
    /// <summary>
    /// Czy dodawać do salda
    /// </summary>
    public bool AddToVacationBalance { get; set; }
    
    /// <summary>
    /// Nie wyświetlaj salda na następny rok, dla wniosków dla bieżącego roku z datą na przyszły okres.
    /// Ukrywa napis "Pamiętaj - saldo generowane jest po otworzeniu nowego okresu!"
    /// </summary>
    public bool HideBalanceForNextYear { get; set; }
    
    /// <summary>
    /// Blokuj dla następnego roku
    /// </summary>
    public bool DisableForNextYear { get; set; }
    
    public bool DecreaseTimeBalance { get; set; }

    public int DecreaseTimeBalanceLimit { get; set; }

    /// <summary>
    /// Ogranicz datę źródłową
    /// </summary>
    public int? StartDateFilter { get; set; }
    
    /// <summary>
    /// odpowiada za obecność pola *Wartość na wniosku, co z kolei potrzebne jest do automatycznego generowania własnych wartości
    /// </summary>
    public bool ShowValueField { get; set; }

    /// <summary>
    /// Seven independent flags, one per weekday, each blocking requests on that day.
    /// </summary>
    public bool BlockMonday { get; set; }

    public bool BlockTuesday { get; set; }

    public bool BlockWednesday { get; set; }

    public bool BlockThursday { get; set; }

    public bool BlockFriday { get; set; }

    public bool BlockSaturday { get; set; }

    public bool BlockSunday { get; set; }

    public bool ShowOnQuickAccessBar { get; set; }


    // Texts

    public string? ApplicationHeader { get; set; }

    public string? ApplicationFooter { get; set; }

    public bool AllowChangeDates { get; set; }

    public int? DailyWorkingTimeNormElementId { get; set; }

    public int? DailyWorkingTimeNormParentId { get; set; }

    /// <summary>
    /// Enum picked by callers to choose how request time is calculated.
    /// </summary>
    public ApplicationCalculationType CalculationType { get; set; }

    // Uwagi

    public bool ShowConflicts { get; set; }

    public bool WorkTimeConflict { get; set; }

    public NoteFieldOptions NoteAcceptance { get; set; }

    public NoteFieldOptions NoteReject { get; set; }
    
    /// <summary>
    /// dodawanie korygujące 
    /// </summary>
    public bool UseSettlements { get; set; }

    /// <summary>
    /// jeżeli zaznaczone, wtedy przeliczanie KoD nie będą brane pod uwagę grafiki
    ///jeżeli niezaznaczone, wtedy na grafikach muszą być urlopy w KoD, bo inaczej wniosek nie przejdzie walidacji
    /// </summary>
    public bool OmitScheduleCheckForCountedInDays { get; set; }

    /// <summary>
    /// Balances linked to this type; starts empty, like every other collection here.
    /// </summary>
    public ICollection<ApplicationRelatedBalance> ApplicationRelatedBalances { get; set; } = new List<ApplicationRelatedBalance>();

    public DelegationExchangeRateCalculateMethod DelegationExchangeRateCalculateMethod { get; set; }
    
    public bool UseDelegations { get; set; }
    
    public CurrencyMode DelegationDietCurrencySource { get; set; }
    
    public CurrencyMode OtherCostCurrencySource { get; set; }
    
    public bool HideAccounting { get; set; }

    public ICollection<ApplicationHideAccountingRole> HideAccountingRoles { get; set; } = new List<ApplicationHideAccountingRole>();
    
    public bool RequireDelegationSettlement { get; set; }
    
    public bool RequireDelegationSettlementOnlyOnAdvanceTaken { get; set; }
    
    public int DelegationTimeToExpensesSettle { get; set; }
    
    public string? DelegationSettlementMessage { get; set; }
    
    public bool DelegationShowDetails { get; set; }
    
    public ICollection<ApplicationCountry> DelegationCountries { get; set; } = new List<ApplicationCountry>();

    /// <summary>
    /// Dated diet rates; GetDelegationDiet picks the earliest one still valid on a given day.
    /// </summary>
    public ICollection<ApplicationDelegationDiet> DelegationDiets { get; set; } = new List<ApplicationDelegationDiet>();

    /// <summary>
    /// Dated mileage rates, read through GetDelegationKmAmount.
    /// </summary>
    public ICollection<ApplicationDelegationKmAmount> DelegationKmAmounts { get; set; } = new List<ApplicationDelegationKmAmount>();
    
    public ICollection<ApplicationAcceptanceDelegationWorkTimeRolePath> WorkTimeAcceptanceRolePath { get; set; } = new List<ApplicationAcceptanceDelegationWorkTimeRolePath>();
    
    public ICollection<ApplicationDelegationWorkTimeAcceptanceRoleQueue> WorkTimeAcceptanceQueue { get; set; } = new List<ApplicationDelegationWorkTimeAcceptanceRoleQueue>();

    public ICollection<ApplicationAcceptanceAdditionalRolePath> AdditionalAcceptanceRolePath { get; set; } = new List<ApplicationAcceptanceAdditionalRolePath>();

    public ICollection<ApplicationAdditionalAcceptanceRoleQueue> AdditionalAcceptanceQueue { get; set; } = new List<ApplicationAdditionalAcceptanceRoleQueue>();

    /// <summary>
    /// Roles on the main approval path; IsAvailable treats any of them as enough to see this type.
    /// </summary>
    public ICollection<ApplicationAcceptanceRolePath> AcceptanceRolePath { get; set; } = new List<ApplicationAcceptanceRolePath>();

    public ICollection<ApplicationAcceptanceQueue> AcceptanceQueue { get; set; } = new List<ApplicationAcceptanceQueue>();

    public ICollection<UserApplication> Applications { get; set; } = new List<UserApplication>();

    /// <summary>
    /// Group visibility rows; each row has a Type, so one collection holds both creation
    /// restrictions and general visibility.
    /// </summary>
    public ICollection<ApplicationGroupVisibility> GroupVisibility { get; set; } = new List<ApplicationGroupVisibility>();

    public ICollection<Domain.ApplicationModel.ApplicationRoleVisibility> RoleVisibility { get; set; } = new List<Domain.ApplicationModel.ApplicationRoleVisibility>();

    public int? DelegationAdvancePaymentAcceptanceApplicationId { get; set; }

    /// <summary>
    /// Optional link to another application type used to accept advance payments for delegations.
    /// </summary>
    public Application? DelegationAdvancePaymentAcceptanceApplication { get; set; }
    
    [Obsolete("This property is obsolete.", false)]
    public bool UseHrItem { get; set; }
    
    public ApplicationHrItemType ApplicationHrItemType { get; set; }
    
    /// <summary>
    /// Ustawia pole elementu HR jako zakres dat
    /// </summary>
    public bool ApplicationHrItemRangeMode { get; set; }
    
    public bool ApplicationHrItemUseGlobalDatePickers { get; set; }
    
    [Obsolete("This property is obsolete.", false)]
    public bool HrItemSettlementModule { get; set; }
    
    [Obsolete("This property is obsolete.", false)]
    public bool HrItemDefaultValue { get; set; }
    
    public int? VacationMaxBalanceId { get; set; }
    
    public int? VacationMaxBalanceParentId { get; set; }
    
    public ICollection<AttachmentDefinition> AttachmentDefinitions { get; set; } = new List<AttachmentDefinition>();

    public ICollection<ApplicationMultipleCreateConfiguration> ApplicationMultipleCreateConfigurations { get; set; } = new List<ApplicationMultipleCreateConfiguration>();

    public ICollection<ApplicationHrItem> HrItems { get; set; } = new List<ApplicationHrItem>();

    public ICollection<ApplicationMultipleCreateConfiguration> ApplicationMultipleCreateConfigurationsParents { get; set; } = new List<ApplicationMultipleCreateConfiguration>();
    
    public bool CheckMinContinuityDays { get; set; }
    
    public bool ValidateApplicationOfChildcare { get; set; }

    /// <summary>
    /// Still usable with a warning; stored with four decimal places as decimal(18, 4).
    /// </summary>
    [Column(TypeName = "decimal(18, 4)"), Obsolete("This property is obsolete.", false)]
    public decimal DelegationDietAmount { get; set; }
    
    /// <summary>
    /// Obsolete with true, so any code that reads or writes it fails to compile, yet the column
    /// mapping is still declared.
    /// </summary>
    [Column(TypeName = "decimal(18, 4)"), Obsolete("This property is obsolete.", true)]
    public decimal DelegationKmCarSmallerAmount { get; set; }
    
    [Column(TypeName = "decimal(18, 4)"), Obsolete("This property is obsolete.", true)]
    public decimal DelegationKmCarBiggerAmount { get; set; }
    
    [Column(TypeName = "decimal(18, 4)"), Obsolete("This property is obsolete.", true)]
    public decimal DelegationKmMotorcycleAmount { get; set; }

    [Column(TypeName = "decimal(18, 4)"), Obsolete("This property is obsolete.", true)]
    public decimal DelegationKmMopedAmount { get; set; }

    public bool DelegationAllowAddingOnlyWorkTime { get; set; }

    public int? DelegationRoleThatLeadsSettlementId { get; set; }

    public ApplicationRole? DelegationRoleThatLeadsSettlement { get; set; }
    
    /// <summary>
    /// określa element HR przechowujący nr rachunku bankowego dla delegacji
    /// </summary>
    public int? BankAccountElementId { get; set; }
    
    public int? BankAccountParentId { get; set; }
    
    /// <summary>
    /// określa element HR przechowujący nazwę banku dla delegacji
    /// </summary>
    public int? BankNameElementId { get; set; }
    
    public int? BankNameParentId { get; set; }
    
    public int? DelegationDictionaryId { get; set; }

    public HrComponentDictionary? DelegationDictionary { get; set; }
    
    /// <summary>
    /// Słownik MPK
    /// </summary>
    public int? DelegationProjectDictionaryId { get; set; }

    public HrComponentDictionary? DelegationProjectDictionary { get; set; }
    
    public string? DelegationAdditionalKey { get; set; }
    
    public int? DelegationAdditionalDictionaryId { get; set; }

    public HrComponentDictionary? DelegationAdditionalDictionary { get; set; }
    
    public DelegationFormatNumber DelegationFormatNumber { get; set; }
    
    /// <summary>
    /// element w którym przechowywany jest nr MPK dla delegacji
    /// </summary>
    public int? DelegationMpkNumberParentId { get; set; }

    public int? DelegationMpkNumberElementId { get; set; }
    
    public bool DeputyIgnoreAbsenceValidation { get; set; }
    
    public bool UseEmailService { get; set; }
    
    public SmsFallback SmsFallback { get; set; }
    
    public ICollection<ApplicationNotification> Notifications { get; set; } = new List<ApplicationNotification>();
    
    public bool HourlyRestriction { get; set; }

    public bool HourlyRestrictionOnlyHours { get; set; }
    
    public bool UsePrint { get; set; }
    
    public bool RequireAllPrints { get; set; }
    
    public bool DisablePrintingBeforeCreation { get; set; }
    
    public ApplicationPrintType PrintType { get; set; }
    
    public ApplicationFieldAccess PrintAccess { get; set; }

    public bool PrintAsAttachment { get; set; }

    public bool PrintOnlySingleAttachment { get; set; }

    public bool BlockInvalidContinuity { get; set; }

    public bool PrintOnlyAccepted { get; set; }

    public int? PrintAsAttachmentResourceId { get; set; }
    
    public bool AllowToPrintAfterCreate { get; set; }
    
    [AutoTranslate]
    public string? PrintTermsTitle { get; set; }

    /// <summary>
    /// Declared as List rather than ICollection, unlike the other navigation collections.
    /// </summary>
    public List<ApplicationPrint> ApplicationPrints { get; set; } = new List<ApplicationPrint>();
    
    /// <summary>
    /// automatyczna zamiana tekstów wpisanych w pola HR na wielkie litery
    /// </summary>
    public bool HrValuesToUpperCase { get; set; }
    
    /// <summary>
    /// Nullable enum; null means no sub-type is set.
    /// </summary>
    public R2EventSubType? R2EventSubType { get; set; }
    
    /// <summary>
    /// Korzysta z modułu zarządzania benefitami
    /// </summary>
    public bool UseBenefits { get; set; }
    
    /// <summary>
    /// Wniosek otwierający opcje generowania zaświadczenia o dochodzie
    /// </summary>
    public int? BenefitIncomeCertificateApplicationId { get; set; }
    
    /// <summary>
    /// Its presence alone marks a resource operation type; see IsResourceOperationApplication.
    /// </summary>
    public ResourceOperationType? ResourceOperationType { get; set; }

    public ResourceBlockingMode ResourceBlockingMode { get; set; }

    public bool CancelApplicationMinMonth { get; set; }

    /// <summary>
    /// Nullable; null means no day limit is set.
    /// </summary>
    public int? CancelApplicationDays { get; set; }

    public ICollection<CancelApplicationRole> CancelApplicationRoles { get; set; } = new List<CancelApplicationRole>();

    public bool DeputyAcceptanceRequired { get; set; }

    public bool IgnoreDeputyAcceptance { get; set; }

    public bool HideDeputyHrData { get; set; }

    public bool RestrictDeputyToGroups { get; set; }
    
    /// <summary>
    ///   Cross allowed the same company groups
    /// </summary>
    public ICollection<CrossAllowedApplicationGroup> CrossAllowedGroups { get; set; } = new List<CrossAllowedApplicationGroup>();
    
    /// <summary>
    /// Wyświetla na wniosku mapę
    /// </summary>
    public bool ShowMap { get; set; }
    
    /// <summary>
    /// Wyświetla pole ręcznego wprowadzenia adresu
    /// </summary>
    public bool AllowManualAddressInput { get; set; }

    public bool AllowCreateConversation { get; set; }
    
    public bool DeleteConversationAfterAccept { get; set; }
    
    /// <summary>
    ///  nie pozwala na tworzenie wniosku dla runtype = brak pracy w rozkładzie wczasów
    /// </summary>
    public bool FilterNoWorkTimeEvent { get; set; }

    public ICollection<ApplicationRoleOnlyInitRelation> OnlyInitialAcceptationRoles { get; set; } = new List<ApplicationRoleOnlyInitRelation>();

    public bool EnableOnlyInitialAcceptationRestriction { get; set; }

    public ICollection<ApplicationRoleCreationPermitRelation> RoleCreationPermits { get; set; } = new List<ApplicationRoleCreationPermitRelation>();
    
    public ICollection<ApplicationRoleCreationRestrictionRelation> RoleCreationRestrictions { get; set; } = new List<ApplicationRoleCreationRestrictionRelation>();

    /// <summary>
    /// ukrywa ilość dni na wnioski z wartościami w polu *wartość i polem *Periodyczne
    /// </summary>
    public bool HideCountOfDaysWidget { get; set; }
    
    public bool HideAttachmentFromDeputy { get; set; }
    
    public bool HideBalanceFromDeputy { get; set; }
    
    /// <summary>
    /// Maps the property to a column named ShowOnCompanyCalendar, so renaming the property does not
    /// change the schema.
    /// </summary>
    [Column("ShowOnCompanyCalendar")]
    public bool ShowNameOnCompanyCalendar { get; set; }
    
    public bool IncludeInCompanyCalendar { get; set; }
    
    /// <summary>
    /// Uprawnienie wymagane do tworzenia grupowych wniosków dla wszystkich pracowników
    /// </summary>
    public bool AllowGroupApplicationIssuing { get; set; }

    /// <summary>
    /// Wyłączenie podpowiadania na budowanym wniosku godziny rozpoczęcia z poprzedniego 
    /// </summary>
    public bool TurnOffSuggestingDefaultHours { get; set; }
    
    /// <summary>
    /// Wyłączenie podpowiadania na budowanym wniosku daty rozpoczęcia z poprzedniego 
    /// </summary>
    public bool TurnOffSuggestingDefaultDays { get; set; }
    
    public bool AllowPeriodicApplications { get; set; }

    /// <summary>
    /// Będą wykorzystane dni robocze
    /// </summary>
    public bool PeriodicApplicationOnlyInWorkDays { get; set; }

    public bool DisablePeriodicOccurrences { get; set; }
    

    public ApplicationDateType DateType { get; set; }

    public ApplicationFieldAccess SubstantiationAccess { get; set; }

    /// <summary>
    /// Default text shown for the substantiation field on new types.
    /// </summary>
    public string SubstantiationDescription { get; set; } = "Nie ujawniaj informacji osobistych";
    
    public ApplicationFieldAccess DeputyAccess { get; set; }

    public ApplicationDeputyAccess DeputiesGetUserListAccess { get; set; }
    
    /// <summary>
    /// Nullable; null means no interval is set.
    /// </summary>
    public int? AutoAcceptInterval { get; set; }

    public bool DontIncludeOvertime { get; set; }
    
    /// <summary>
    /// Definicja zapisu HR pod którą zapisywany jest wniosek pod trigger'em
    /// </summary>
    public int? HrEventDefinitionId { get; set; }
    
    public HrEventDefinition? HrEventDefinition { get; set; }
    
    public bool AllowCreateForArchivalUsers { get; set; }

    /// <summary>
    /// Element HR pod który zapisywany jest wniosek
    /// </summary>
    public int? HrElementDefinitionId { get; set; }

    /// <summary>
    /// W pierwszym przypadku akceptanci z różnych grup i tej samej ścieżki akceptacji dostają wniosek do akceptacji jednocześnie.
    /// W drugim przypadku najpierw musi zaakceptować jeden kierownik, a dopiero później wymagana jest akceptacja drugiego kierownika.
    /// </summary>
    public bool CrossAllowedGroupsSkipStructure { get; set; }

    [Obsolete("This property is obsolete.", false)]
    public ApplicationAcceptanceType AcceptanceType { get; set; }

    public bool CalculateLocalDelegationLumpLimitByDateDifference { get; set; }

    /// <summary>
    /// Zapisanie wniosków wymagających akceptacji wielu osób scala je jako ten sam/jeden, 
    /// Zapisuje wniosek z ustaloną widocznością dla całej ścieżki akceptacji
    /// Akceptant widzi jedynie swój wniosek tworzony osobno dla niego
    /// </summary>
    public ApplicationDefaultVisibility DefaultVisibility { get; set; }

    public ICollection<ApplicationDecisionUserDataPreview> DecisionUserDataPreviews { get; set; } = new List<ApplicationDecisionUserDataPreview>();
    
    /// <summary>
    /// Second navigation to HrEventDefinition, separate from HrEventDefinition;
    /// HrElementDefinitionId above is its key.
    /// </summary>
    public HrEventDefinition? HrElementDefinition { get; set; }
    
    public bool IsBonusApplication { get; set; }
    
    public bool RequireCancellationApplication { get; set; }
    
    /// <summary>
    /// Init-only: it can be set in an object initializer or constructor but not changed afterwards.
    /// </summary>
    public bool IsCancellationApplication { get; init; }

    /// <summary>
    /// Optional one-to-one bonus settings; null when the type has none.
    /// </summary>
    public ApplicationBonusConfiguration? BonusConfiguration { get; set; }
    
    /// <summary>
    /// True whenever ResourceOperationType has any value, including the first enum member.
    /// </summary>
    public bool IsResourceOperationApplication()
    {
        return ResourceOperationType.HasValue;
    }
    
    /// <summary>
    /// Returns true only when every condition holds: the request starts in a later year than today,
    /// a vacation balance is linked, DisableForNextYear is on, and the balance start date is known
    /// and falls before next year. For example, with current year Y, a request in Y+1 and a balance
    /// starting in Y gives Y &lt; Y+1, so true; a balance starting in Y+1 or with no start date
    /// gives false.
    /// </summary>
    public bool BalanceForTheNextYearInvalid(DateTime applicationStartDate, DateTime? balanceStartDate)
    {
        // Requests in the current or a past year are never blocked by this check.
        if (applicationStartDate.Year <= DateTime.Today.Year)
        {
            return false;
        }
        
        if (!VacationBalanceId.HasValue)
        {
            return false;
        }
        
        if (!DisableForNextYear)
        {
            return false;
        }

        return balanceStartDate.HasValue && balanceStartDate.Value.Year < DateTime.Today.Year + 1;
    }
    
    /// <summary>
    /// Only Uw is kept; passing any other value clears the type to null instead of storing it.
    /// </summary>
    public void SetPredefinedApplicationType(PredefinedApplicationType type)
    {
        PredefinedApplicationType = type == Domain.Enums.PredefinedApplicationType.Uw ? Domain.Enums.PredefinedApplicationType.Uw : null;
    }
    
    public void ClearPredefinedApplicationType()
    {
        PredefinedApplicationType = null;
    }
    
    /// <summary>
    /// Sorts the rates by expiry date and takes the first that has not expired by the given day.
    /// With rates expiring at the end of March and at the end of December, a day in April returns
    /// the December rate's amount. A day after every expiry date, or an empty list, returns 0
    /// instead of throwing.
    /// </summary>
    public decimal GetDelegationDiet(DateTime day)
    {
        return DelegationDiets.OrderBy(c => c.ExpiryDate).FirstOrDefault(c => c.ExpiryDate >= day)?.DelegationDietAmount ?? 0;
    }
    
    /// <summary>
    /// Same selection as GetDelegationDiet but returns the whole rate row, and returns null rather
    /// than a zero amount when no rate covers the day.
    /// </summary>
    public ApplicationDelegationKmAmount? GetDelegationKmAmount(DateTime day)
    {
        return DelegationKmAmounts.OrderBy(c => c.ExpiryDate).FirstOrDefault(c => c.ExpiryDate >= day);
    }

    /// <summary>
    /// Returns a deferred query, so it reflects later changes to AcceptanceRolePath each time it is
    /// enumerated.
    /// </summary>
    public IEnumerable<ApplicationAcceptanceRolePath> GetAcceptanceRolePath() => AcceptanceRolePath.OrderBy(c => c.Order);
    /// <summary>
    /// Materialised with ToList, so the result is a snapshot that does not follow later changes to
    /// the queue.
    /// </summary>
    public List<ApplicationAdditionalAcceptanceRoleQueue> GetAdditionalAcceptanceQueue() => AdditionalAcceptanceQueue.OrderBy(c => c.Order).ToList();
    
    /// <summary>
    /// Periodic requests are allowed only on types that require working time; when TimeRequired is
    /// true, both flags stay as they are.
    /// </summary>
    public void ConfigurePeriodical()
    {
        if (!TimeRequired)
        {
            this.AllowPeriodicApplications = false;
            this.PeriodicApplicationOnlyInWorkDays = false;
        }
    }
    
    /// <summary>
    /// Administrators may always create. Without any visibility rows, or without rows of the
    /// CreationRestrict type, creation is open to everyone. Otherwise the caller must belong to at
    /// least one listed group or hold at least one listed role.
    /// </summary>
    public bool CanCreate(bool hasAdministrationClaim, List<int> groupIds, List<int> roleIds)
    {
        if (hasAdministrationClaim)
        {
            return true;
        }
        
        // Checks both raw collections before filtering, so a type with no visibility rules at all
        // skips the filter.
        if (GroupVisibility.Count == 0 && RoleVisibility.Count == 0)
        {
            return true;
        }

        var groups = GetGroupVisibilities(ApplicationVisibilityType.CreationRestrict).ToList();
        var roles = GetRoleVisibilities(ApplicationVisibilityType.CreationRestrict).ToList();
            
        // Rows of other visibility types do not restrict creation; only CreationRestrict rows do.
        if (groups.Count == 0 && roles.Count == 0)
        {
            return true;
        }
        
        // One match in either list is enough; groups and roles are alternatives, not both
        // required.
        return groups.Any(g => groupIds.Contains(g.GroupId)) || roles.Any(g => roleIds.Contains(g.ApplicationRoleId));
    }

    /// <summary>
    /// Same steps as CanCreate, for the visibility type passed in, which defaults to FullSecure.
    /// Extra step: when restrictions of that type exist, a caller holding any role on the main
    /// acceptance path sees the type even without a matching group or visibility role.
    /// </summary>
    public bool IsAvailable(bool hasAdministrationClaim, List<int> groupIds, List<int> roleIds, ApplicationVisibilityType visibilityType = ApplicationVisibilityType.FullSecure)
    {
        if (hasAdministrationClaim)
        {
            return true;
        }

        if (GroupVisibility.Count == 0 && RoleVisibility.Count == 0)
        {
            return true;
        }
        
        var groups = GetGroupVisibilities(visibilityType).ToList();
        var roles = GetRoleVisibilities(visibilityType).ToList();
        
        if (groups.Count == 0 && roles.Count == 0)
        {
            return true;
        }

        // Reached only when restrictions of the requested type exist, so the acceptance path check
        // never narrows access, it only widens it.
        if (AcceptanceRolePath.Count > 0)
        {
            if (roleIds
                .Intersect(AcceptanceRolePath
                    .Select(x => x.RoleId))
                .Any())
            {
                return true;
            }
        }

        return groups.Any(g => groupIds.Contains(g.GroupId)) || roles.Any(g => roleIds.Contains(g.ApplicationRoleId));
    }

    /// <summary>
    /// Deferred filter on the row's Type; enumerate once, as CanCreate and IsAvailable do with
    /// ToList, to avoid filtering repeatedly.
    /// </summary>
    public IEnumerable<ApplicationGroupVisibility> GetGroupVisibilities(ApplicationVisibilityType type)
    {
        return this.GroupVisibility.Where(c => c.Type == type);
    }
    
    public IEnumerable<Domain.ApplicationModel.ApplicationRoleVisibility> GetRoleVisibilities(ApplicationVisibilityType type)
    {
        return this.RoleVisibility.Where(c => c.Type == type);
    }
    
    /// <summary>
    /// True when at least one multiple-create configuration is attached; the parents collection is
    /// not counted.
    /// </summary>
    public bool HasMultipleCreateConfiguration()
    {
        return ApplicationMultipleCreateConfigurations.Count > 0;
    }
    
    /// <summary>
    /// A type without a loaded category is denied to every company; otherwise access is denied
    /// unless the category belongs to the given company.
    /// </summary>
    public bool AccessDenied(Guid companyId)
    {
        if (Category == null)
        {
            return true;
        }

        return Category.CompanyId != companyId;
    }

    public int? CalendarWorkingTimeNormElementId { get; set; }
    public int? CalendarWorkingTimeNormParentId { get; set; }
    public int? OvertimeBalanceAccountId { get; set; }
    public int? OvertimeBalanceAccountParentId { get; set; }
    /// <summary>
    /// Plain flags and settings with no logic in this class.
    /// </summary>
    public bool WorkTimeApplication { get; set; }
    public bool Disabled { get; set; }
    public bool AllowImage { get; set; }
    public string? AllowedFileExtensions { get; set; }
    /// <summary>
    /// Nullable; null means no file size limit is set here.
    /// </summary>
    public int? FileSizeLimit { get; set; }

    /// <summary>
    /// Roles whose holders may act on every advance (loan) of this request type, not only their own.
    /// </summary>
    public List<int> AdvancesActionRoles { get; set; } = [];

    /// <summary>
    /// Derived from Disabled and not stored; it is the negation of Disabled, so set Disabled to
    /// change it.
    /// </summary>
    [NotMapped]
    public bool Active => !Disabled;
}

using Application.Controllers.Resources;
using Domain;
using Domain.Abstractions;
using Domain.Helpers;
using ApplicationModel = Domain.ApplicationModel;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Application.Mapping.New;

public static class ApplicationResourceMapper
{
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    [return: NotNullIfNotNull("application")]
    public static ApplicationResource? ToDto(this Domain.Application? application)
    {
        if (application == null)
        {
            return null;
        }

        ApplicationResource applicationResource = new ApplicationResource
        {
            Id = application!.Id,
            DelegationExchangeRateCalculateMethod = application.DelegationExchangeRateCalculateMethod,
            DelegationDietCurrencySource = application.DelegationDietCurrencySource,
            OtherCostCurrencySource = application.OtherCostCurrencySource,
            HideAccounting = application.HideAccounting,
            FilterNoWorkTimeEvent = application.FilterNoWorkTimeEvent,
            HideCountOfDaysWidget = application.HideCountOfDaysWidget,
            ValidateApplicationOfChildcare = application.ValidateApplicationOfChildcare,
            DeputyIgnoreAbsenceValidation = application.DeputyIgnoreAbsenceValidation,
            Name = application.Name,
            Shortcut = application.Shortcut,
            Description = application.Description,
            Icon = application.Icon,
            CategoryId = application.CategoryId,
            ShowMap = application.ShowMap,
            AllowManualAddressInput = application.AllowManualAddressInput,
            IgnoreDeputyAcceptance = application.IgnoreDeputyAcceptance,
            HideDeputyHrData = application.HideDeputyHrData,
            RestrictDeputyToGroups = application.RestrictDeputyToGroups,
            DecreaseTimeBalance = application.DecreaseTimeBalance,
            DecreaseTimeBalanceLimit = application.DecreaseTimeBalanceLimit,
            ImportScheduleName = application.ImportScheduleName,
            NumberOfDaysBack = application.NumberOfDaysBack,
            NotEarlierThanTheCurrentMonth = application.NotEarlierThanTheCurrentMonth,
            VacationBalanceId = application.VacationBalanceId,
            VacationBalanceParentId = application.VacationBalanceParentId,
            AddToVacationBalance = application.AddToVacationBalance,
            HideBalanceForNextYear = application.HideBalanceForNextYear,
            DisableForNextYear = application.DisableForNextYear,
            StartDateFilter = application.StartDateFilter,
            ShowValueField = application.ShowValueField,
            BlockMonday = application.BlockMonday,
            BlockTuesday = application.BlockTuesday,
            BlockWednesday = application.BlockWednesday,
            BlockThursday = application.BlockThursday,
            BlockFriday = application.BlockFriday,
            BlockSaturday = application.BlockSaturday,
            BlockSunday = application.BlockSunday,
            UseEmailService = application.UseEmailService,
            SmsFallback = application.SmsFallback,
            EmailAcceptanceButtonsDisabled = NegateBool(application.EmailAcceptanceButtonsDisabled),
            EmailShowApplicationButtonDisabled = NegateBool(application.EmailShowApplicationButtonDisabled),
            UseSettlements = application.UseSettlements,
            AllowChangeDates = application.AllowChangeDates,
            BankAccountElementId = application.BankAccountElementId,
            BankAccountParentId = application.BankAccountParentId,
            BankNameElementId = application.BankNameElementId,
            BankNameParentId = application.BankNameParentId,
            DelegationDictionaryId = application.DelegationDictionaryId,
            DelegationProjectDictionaryId = application.DelegationProjectDictionaryId,
            DelegationAdditionalKey = application.DelegationAdditionalKey,
            DelegationAdditionalDictionaryId = application.DelegationAdditionalDictionaryId,
            DelegationAdvancePaymentAcceptanceApplicationId = application.DelegationAdvancePaymentAcceptanceApplicationId,
            DelegationFormatNumber = application.DelegationFormatNumber,
            UseDelegations = application.UseDelegations,
            RequireDelegationSettlement = application.RequireDelegationSettlement,
            RequireDelegationSettlementOnlyOnAdvanceTaken = application.RequireDelegationSettlementOnlyOnAdvanceTaken,
            DelegationTimeToExpensesSettle = application.DelegationTimeToExpensesSettle,
            DelegationSettlementMessage = application.DelegationSettlementMessage,
            DelegationShowDetails = application.DelegationShowDetails,
            DelegationAllowAddingOnlyWorkTime = application.DelegationAllowAddingOnlyWorkTime,
            DelegationRoleThatLeadsSettlementId = application.DelegationRoleThatLeadsSettlementId,
            DelegationMpkNumberParentId = application.DelegationMpkNumberParentId,
            DelegationMpkNumberElementId = application.DelegationMpkNumberElementId,
            CalculateLocalDelegationLumpLimitByDateDifference = application.CalculateLocalDelegationLumpLimitByDateDifference,
            ShowNameOnCompanyCalendar = application.ShowNameOnCompanyCalendar,
            IncludeInCompanyCalendar = application.IncludeInCompanyCalendar,
            UsePrint = application.UsePrint,
            RequireAllPrints = application.RequireAllPrints,
            DisablePrintingBeforeCreation = application.DisablePrintingBeforeCreation,
            PrintType = application.PrintType,
            PrintTermsTitle = application.PrintTermsTitle,
            PrintAccess = application.PrintAccess,
            PrintAsAttachment = application.PrintAsAttachment,
            PrintOnlySingleAttachment = application.PrintOnlySingleAttachment,
            BlockInvalidContinuity = application.BlockInvalidContinuity,
            PrintOnlyAccepted = application.PrintOnlyAccepted,
            AllowToPrintAfterCreate = application.AllowToPrintAfterCreate,
            PrintAsAttachmentResourceId = application.PrintAsAttachmentResourceId,
            ApplicationPrints = MapApplicationPrints(application.ApplicationPrints),
            OmitScheduleCheckForCountedInDays = application.OmitScheduleCheckForCountedInDays,
            UseBenefits = application.UseBenefits,
            BenefitIncomeCertificateApplicationId = application.BenefitIncomeCertificateApplicationId,
            BenefitRoles = application.BenefitRoles,
            ShowConflicts = application.ShowConflicts,
            HourlyRestriction = application.HourlyRestriction,
            HourlyRestrictionOnlyHours = application.HourlyRestrictionOnlyHours,
            TimeRequired = application.TimeRequired,
            AllowHoursOnlyInsideSchedules = application.AllowHoursOnlyInsideSchedules,
            AllowHoursOnlyOutsideSchedules = application.AllowHoursOnlyOutsideSchedules,
            WorkTimeConflict = application.WorkTimeConflict,
            R2EventSubType = application.R2EventSubType,
            HrDataType = application.ApplicationHrItemType,
            Color = application.Color,
            ApplicationHeader = application.ApplicationHeader,
            ApplicationFooter = application.ApplicationFooter,
            ShowOnQuickAccessBar = application.ShowOnQuickAccessBar,
            HideAttachmentFromDeputy = application.HideAttachmentFromDeputy,
            HideBalanceFromDeputy = application.HideBalanceFromDeputy,
            NoteAcceptance = application.NoteAcceptance,
            NoteReject = application.NoteReject,
            VacationMaxBalanceId = application.VacationMaxBalanceId,
            VacationMaxBalanceParentId = application.VacationMaxBalanceParentId,
            DailyWorkingTimeNormParentId = application.DailyWorkingTimeNormParentId,
            DailyWorkingTimeNormElementId = application.DailyWorkingTimeNormElementId,
            CalculationType = application.CalculationType,
            IsBonusApplication = application.IsBonusApplication,
            RequireCancellationApplication = application.RequireCancellationApplication,
            AllowBonusAcceptanceFinalizationByHr = (application.BonusConfiguration != null) ? application.BonusConfiguration.AllowBonusAcceptanceFinalizationByHr : false,
            ExternalUrlForBonusAcceptanceSystem = application.BonusConfiguration?.ExternalUrlForBonusAcceptanceSystem,
            MaxEngagementHrElement = application.BonusConfiguration?.MaxEngagementHrElement,
            AcceptedBonusAmountHrElement = application.BonusConfiguration?.AcceptedBonusAmountHrElement,
            EmailHtmlErpErrorSubTitle = application.EmailHtmlErpErrorSubTitle,
            EmailHtmlErpErrorTitle = application.EmailHtmlErpErrorTitle,
            EmailHtmlErpError = application.EmailHtmlErpError,
            EmailHtmlErpErrorDisabled = NegateBool(application.EmailHtmlErpErrorDisabled),
            SmsErpErrorMessage = application.SmsErpErrorMessage,
            EmailHtmlAttachmentUploadedSubTitle = application.EmailHtmlAttachmentUploadedSubTitle,
            EmailHtmlAttachmentUploadedTitle = application.EmailHtmlAttachmentUploadedTitle,
            EmailHtmlAttachmentUploaded = application.EmailHtmlAttachmentUploaded,
            EmailHtmlAttachmentUploadedDisabled = NegateBool(application.EmailHtmlAttachmentUploadedDisabled),
            SmsAttachmentUploadedMessage = application.SmsAttachmentUploadedMessage,
            EmailHtmlRemovedFromErpSubTitle = application.EmailHtmlRemovedFromErpSubTitle,
            EmailHtmlRemovedFromErpTitle = application.EmailHtmlRemovedFromErpTitle,
            EmailHtmlRemovedFromErp = application.EmailHtmlRemovedFromErp,
            EmailHtmlRemovedFromErpDisabled = NegateBool(application.EmailHtmlRemovedFromErpDisabled),
            SmsRemovedFromErpMessage = application.SmsRemovedFromErpMessage,
            EmailHtmlAcceptanceDeputyForceSubTitle = application.EmailHtmlAcceptanceDeputyForceSubTitle,
            EmailHtmlAcceptanceDeputyForceTitle = application.EmailHtmlAcceptanceDeputyForceTitle,
            EmailHtmlAcceptanceDeputyForce = application.EmailHtmlAcceptanceDeputyForce,
            EmailHtmlAcceptanceDeputyForceDisabled = NegateBool(application.EmailHtmlAcceptanceDeputyForceDisabled),
            SmsAcceptanceDeputyForceMessage = application.SmsAcceptanceDeputyForceMessage,
            EmailHtmlAcceptanceDeputySubTitle = application.EmailHtmlAcceptanceDeputySubTitle,
            EmailHtmlAcceptanceDeputyTitle = application.EmailHtmlAcceptanceDeputyTitle,
            EmailHtmlAcceptanceDeputy = application.EmailHtmlAcceptanceDeputy,
            EmailHtmlAcceptanceDeputyDisabled = NegateBool(application.EmailHtmlAcceptanceDeputyDisabled),
            SmsAcceptanceDeputyMessage = application.SmsAcceptanceDeputyMessage,
            EmailHtmlAcceptanceUserSubTitle = application.EmailHtmlAcceptanceUserSubTitle,
            EmailHtmlAcceptanceUserTitle = application.EmailHtmlAcceptanceUserTitle,
            EmailHtmlAcceptanceUser = application.EmailHtmlAcceptanceUser,
            EmailHtmlAcceptanceUserDisabled = NegateBool(application.EmailHtmlAcceptanceUserDisabled),
            SmsAcceptanceUserMessage = application.SmsAcceptanceUserMessage,
            EmailHtmlOwnerStartSubTitle = application.EmailHtmlOwnerStartSubTitle,
            EmailHtmlOwnerStartTitle = application.EmailHtmlOwnerStartTitle,
            EmailHtmlOwnerStart = application.EmailHtmlOwnerStart,
            EmailHtmlOwnerStartDisabled = NegateBool(application.EmailHtmlOwnerStartDisabled),
            SmsOwnerStartMessage = application.SmsOwnerStartMessage,
            EmailHtmlOwnerStartNoDeputySubTitle = application.EmailHtmlOwnerStartNoDeputySubTitle,
            EmailHtmlOwnerStartNoDeputyTitle = application.EmailHtmlOwnerStartNoDeputyTitle,
            EmailHtmlOwnerStartNoDeputy = application.EmailHtmlOwnerStartNoDeputy,
            EmailHtmlOwnerStartNoDeputyDisabled = NegateBool(application.EmailHtmlOwnerStartNoDeputyDisabled),
            SmsOwnerStartNoDeputyMessage = application.SmsOwnerStartNoDeputyMessage,
            EmailHtmlAcceptanceUserWithoutLastAcceptancePersonTitle = application.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonTitle,
            EmailHtmlAcceptanceUserWithoutLastAcceptancePersonSubTitle = application.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonSubTitle,
            EmailHtmlAcceptanceUserWithoutLastAcceptancePerson = application.EmailHtmlAcceptanceUserWithoutLastAcceptancePerson,
            EmailHtmlAcceptanceUserWithoutLastAcceptancePersonDisabled = NegateBool(application.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonDisabled),
            SmsAcceptanceUserWithoutLastAcceptancePersonMessage = application.SmsAcceptanceUserWithoutLastAcceptancePersonMessage,
            EmailHtmlOwnerEndSubTitle = application.EmailHtmlOwnerEndSubTitle,
            EmailHtmlOwnerEndTitle = application.EmailHtmlOwnerEndTitle,
            EmailHtmlOwnerEnd = application.EmailHtmlOwnerEnd,
            EmailHtmlOwnerEndDisabled = NegateBool(application.EmailHtmlOwnerEndDisabled),
            SmsOwnerEndMessage = application.SmsOwnerEndMessage,
            EmailHtmlSentToErpSubTitle = application.EmailHtmlSentToErpSubTitle,
            EmailHtmlSentToErpTitle = application.EmailHtmlSentToErpTitle,
            EmailHtmlSentToErp = application.EmailHtmlSentToErp,
            EmailHtmlSentToErpDisabled = NegateBool(application.EmailHtmlSentToErpDisabled),
            SmsSentToErpMessage = application.SmsSentToErpMessage,
            EmailHtmlRejectedSubTitle = application.EmailHtmlRejectedSubTitle,
            EmailHtmlRejectedTitle = application.EmailHtmlRejectedTitle,
            EmailHtmlRejected = application.EmailHtmlRejected,
            EmailHtmlRejectedDisabled = NegateBool(application.EmailHtmlRejectedDisabled),
            SmsRejectedMessage = application.SmsRejectedMessage,
            EmailHtmlCanceledSubTitle = application.EmailHtmlCanceledSubTitle,
            EmailHtmlCanceledTitle = application.EmailHtmlCanceledTitle,
            EmailHtmlCanceled = application.EmailHtmlCanceled,
            EmailHtmlCanceledDisabled = NegateBool(application.EmailHtmlCanceledDisabled),
            SmsCanceledMessage = application.SmsCanceledMessage,
            EmailHtmlDeputyAcceptedSubTitle = application.EmailHtmlDeputyAcceptedSubTitle,
            EmailHtmlDeputyAcceptedTitle = application.EmailHtmlDeputyAcceptedTitle,
            EmailHtmlDeputyAccepted = application.EmailHtmlDeputyAccepted,
            EmailHtmlDeputyAcceptedDisabled = NegateBool(application.EmailHtmlDeputyAcceptedDisabled),
            SmsDeputyAcceptedMessage = application.SmsDeputyAcceptedMessage,
            DeputyAcceptanceRequired = application.DeputyAcceptanceRequired,
            SubstantiationDescription = application.SubstantiationDescription,
            AllowCreateConversation = application.AllowCreateConversation,
            DeleteConversationAfterAccept = application.DeleteConversationAfterAccept,
            AllowGroupApplicationIssuing = application.AllowGroupApplicationIssuing,
            CollectiveDataInput = application.ApplicationHrItemRangeMode,
            ApplicationHrItemUseGlobalDatePickers = application.ApplicationHrItemUseGlobalDatePickers,
            CancelApplicationMinMonth = application.CancelApplicationMinMonth,
            CancelApplicationDays = application.CancelApplicationDays,
            TurnOffSuggestingDefaultHours = application.TurnOffSuggestingDefaultHours,
            TurnOffSuggestingDefaultDays = application.TurnOffSuggestingDefaultDays,
            LimitCancelApplicationRolesIds = MapLimitCancelRoles(application.CancelApplicationRoles),
            CancelApplicationRolesIds = MapCancelRoles(application.CancelApplicationRoles),
            DateType = application.DateType,
            SubstantiationAccess = application.SubstantiationAccess,
            DeputyAccess = application.DeputyAccess,
            DeputiesGetUserListAccess = application.DeputiesGetUserListAccess,
            HrEventDefinitionId = application.HrEventDefinitionId,
            HrElementDefinitionId = application.HrElementDefinitionId,
            AutoAcceptInterval = application.AutoAcceptInterval,
            CheckMinContinuityDays = application.CheckMinContinuityDays,
            MinContinuityDays = application.MinContinuityDays,
            DontIncludeOvertime = application.DontIncludeOvertime,
            AllowPeriodicApplications = application.AllowPeriodicApplications,
            PeriodicApplicationOnlyInWorkDays = application.PeriodicApplicationOnlyInWorkDays,
            DisablePeriodicOccurrences = application.DisablePeriodicOccurrences,
            EnableOnlyInitialAcceptationRestriction = application.EnableOnlyInitialAcceptationRestriction,
            CrossAllowedGroupsSkipStructure = application.CrossAllowedGroupsSkipStructure,
            HrValuesToUpperCase = application.HrValuesToUpperCase,
            AllowCreateForArchivalUsers = application.AllowCreateForArchivalUsers,
            DefaultVisibility = application.DefaultVisibility,
            ResourceOperationType = application.ResourceOperationType,
            ResourceBlockingMode = application.ResourceBlockingMode,
            ApplicationRelatedBalances = MapRelatedBalances(application.ApplicationRelatedBalances),
            Conflicts = MapConflicts(application.HrEventDefinition),
            RoleIds = MapRoles(application),
            WorkTimeRoleIds = MapWorkTimeRoles(application.WorkTimeAcceptanceRolePath),
            AdditionalRoleIds = MapAdditionalRoles(application.AdditionalAcceptanceRolePath),
            DelegationCountries = MapDelegationCountries(application.DelegationCountries),
            GroupVisibility = MapGroupVisibility(application.GroupVisibility),
            RoleVisibility = MapRoleVisibility(application.RoleVisibility),
            AttachmentDefinitions = ((application.AttachmentDefinitions != null) ? MapToListOfAttachmentDefinitionResource(application.AttachmentDefinitions) : null),
            AcceptanceQueue = MapAcceptanceQueue(application.AcceptanceQueue),
            WorkTimeAcceptanceQueue = MapWorkTimeAcceptanceQueue(application.WorkTimeAcceptanceQueue),
            AdditionalAcceptanceQueue = MapAdditionalRoleAcceptanceQueue(application.AdditionalAcceptanceQueue),
            DelegationDiets = MapDelegationDiets(application.DelegationDiets),
            DelegationKmAmounts = MapDelegationKmAmounts(application.DelegationKmAmounts),
            ApplicationMultipleCreateConfiguration = MapMultiCompany(application.ApplicationMultipleCreateConfigurations),
            HrData = MapHrItemResources(application.HrItems),
            CrossAllowedGroups = MapCrossAllowedGroups(application.CrossAllowedGroups),
            ResourcesSkippingApplicationRequirement = MapResourceSkippingApplicationRequirement(application.ResourcesSkippingApplicationRequirement),
            OnlyInitialAcceptationRoles = MapApplicationRoleOnlyInitRelation(application.OnlyInitialAcceptationRoles),
            RoleCreationPermits = MapApplicationRoleCreationPermit(application.RoleCreationPermits),
            RoleCreationRestrictions = MapApplicationRoleCreationRestriction(application.RoleCreationRestrictions),
            DecisionUserDataPreviews = MapDecisionUserDataPreviews(application.DecisionUserDataPreviews),
            ApplicationTypeMark = application.PredefinedApplicationType
        };
        return applicationResource;
    }

    private static bool NegateBool(bool value)
    {
        return !value;
    }

    private static List<ApplicationDecisionUserDataPreviewResource> MapDecisionUserDataPreviews(ICollection<ApplicationDecisionUserDataPreview> previews)
    {
        return (from x in previews
                select new ApplicationDecisionUserDataPreviewResource
                {
                    Type = x.Type,
                    HrComponent = x.HrComponent
                }).ToList();
    }

    private static List<ApplicationPrintResource> MapApplicationPrints(List<ApplicationPrint> prints)
    {
        return (from x in prints
                select new ApplicationPrintResource(
                    x.Id,
                    x.Name,
                    x.PrintHtml,
                    x.AddAcceptanceInfo,
                    x.RoleIds,
                    x.GroupIds)).ToList();
    }

    private static List<int> MapResourceSkippingApplicationRequirement(ICollection<Resource> resources)
    {
        return (from x in resources
                select x.Id).ToList();
    }

    private static List<int> MapApplicationRoleOnlyInitRelation(ICollection<ApplicationModel.ApplicationRoleOnlyInitRelation> roleRelations)
    {
        return (from x in roleRelations
                select x.RoleId).ToList();
    }

    private static List<int> MapApplicationRoleCreationPermit(ICollection<ApplicationModel.ApplicationRoleCreationPermitRelation> roleRelations)
    {
        return (from x in roleRelations
                select x.RoleId).ToList();
    }

    private static List<int> MapApplicationRoleCreationRestriction(ICollection<ApplicationModel.ApplicationRoleCreationRestrictionRelation> roleRelations)
    {
        return (from x in roleRelations
                select x.RoleId).ToList();
    }

    private static List<int> MapCrossAllowedGroups(ICollection<ApplicationModel.CrossAllowedApplicationGroup> groups)
    {
        return (from x in groups
                select x.GroupId).ToList();
    }

    private static IList<int> MapCancelRoles(ICollection<Domain.CancelApplicationRole> roles)
    {
        return (from x in roles
                where x.AllowWithoutLimitations
                select x.RoleId).ToList();
    }

    private static IList<int> MapLimitCancelRoles(ICollection<Domain.CancelApplicationRole> roles)
    {
        return (from x in roles
                where !x.AllowWithoutLimitations
                select x.RoleId).ToList();
    }

    private static ICollection<int> MapRelatedBalances(ICollection<ApplicationRelatedBalance> relatedBalances)
    {
        return (from c in relatedBalances
                select c.RelatedApplicationId).ToList();
    }

    public static ICollection<int> MapConflicts(HrEventDefinition? hrEventDefinition)
    {
        if (hrEventDefinition == null)
        {
            return new List<int>();
        }

        return new List<int>((from c in hrEventDefinition.Conflicts
                              select c.Value)) { hrEventDefinition.ErpId };
    }

    private static IList<ApplicationAcceptanceQueueResource> MapAdditionalRoleAcceptanceQueue(ICollection<ApplicationAdditionalAcceptanceRoleQueue> acceptanceQueues)
    {
        return (from c in acceptanceQueues
                select new ApplicationAcceptanceQueueResource
                {
                    Id = c.Id,
                    Order = c.Order,
                    Type = c.Type
                }).ToList();
    }

    private static IList<ApplicationAcceptanceQueueResource> MapWorkTimeAcceptanceQueue(ICollection<ApplicationDelegationWorkTimeAcceptanceRoleQueue> acceptanceQueues)
    {
        return (from c in acceptanceQueues
                select new ApplicationAcceptanceQueueResource
                {
                    Id = c.Id,
                    Order = c.Order,
                    Type = c.Type
                }).ToList();
    }

    private static IList<ApplicationAcceptanceQueueResource> MapAcceptanceQueue(ICollection<ApplicationAcceptanceQueue> acceptanceQueues)
    {
        return (from c in acceptanceQueues
                select new ApplicationAcceptanceQueueResource
                {
                    Id = c.Id,
                    Order = c.Order,
                    Type = c.Type
                }).ToList();
    }

    private static IList<MultiCompany> MapMultiCompany(ICollection<ApplicationMultipleCreateConfiguration> multipleCreateConfigurations)
    {
        return (from c in multipleCreateConfigurations
                select new MultiCompany
                {
                    ApplicationId = c.ApplicationId,
                    ApplicationName = c.Application.Name,
                    CompanyName = c.Application.Category.Company.Name
                }).ToList();
    }

    private static IList<int> MapAdditionalRoles(ICollection<ApplicationAcceptanceAdditionalRolePath> additionalRolePaths)
    {
        return (from c in additionalRolePaths.OrderBy((ApplicationAcceptanceAdditionalRolePath c) => c.Order)
                select c.RoleId).ToList();
    }

    private static IList<int> MapWorkTimeRoles(ICollection<ApplicationAcceptanceDelegationWorkTimeRolePath> workTimeRolePaths)
    {
        return (from x in workTimeRolePaths.OrderBy((ApplicationAcceptanceDelegationWorkTimeRolePath x) => x.Order)
                select x.RoleId).ToList();
    }

    private static IList<ApplicationRoleQueueResource> MapRoles(Domain.Application application)
    {
        return (from x in application.GetAcceptanceRolePath()
                select new ApplicationRoleQueueResource
                {
                    RoleId = x.RoleId,
                    FinalAcceptationQueueSkip = x.FinalAcceptationQueueSkip
                }).ToList();
    }

    private static ICollection<ApplicationVisibilityResource> MapRoleVisibility(ICollection<ApplicationModel.ApplicationRoleVisibility> roleVisibilities)
    {
        return (from c in roleVisibilities
                select new ApplicationVisibilityResource
                {
                    Id = c.ApplicationRoleId,
                    Type = c.Type
                }).ToList();
    }

    private static ICollection<ApplicationVisibilityResource> MapGroupVisibility(ICollection<ApplicationGroupVisibility> groupVisibilities)
    {
        return (from c in groupVisibilities
                select new ApplicationVisibilityResource
                {
                    Id = c.GroupId,
                    Type = c.Type
                }).ToList();
    }

    private static IList<ApplicationHrItemResource> MapHrItemResources(ICollection<ApplicationHrItem> hrItems)
    {
        return (from c in hrItems.OrderBy((ApplicationHrItem c) => c.Id)
                select new ApplicationHrItemResource
                {
                    Id = c.Id,
                    UseApplicationDates = c.UseApplicationDates,
                    DisplayedStartDateName = c.DisplayedStartDateName,
                    DisplayedEndDateName = c.DisplayedEndDateName,
                    HideDatesOnApplication = c.HideDatesOnApplication,
                    BlockAddingElements = c.BlockAddingElements,
                    AllowCopyAttachment = c.AllowCopyAttachment,
                    DisplayedName = c.DisplayedName,
                    Description = c.Description,
                    Required = c.Required,
                    AutoInitWhenEmpty = c.AutoInitWhenEmpty,
                    UseAttachment = c.AttachmentDefinitionId.HasValue,
                    Element = new ApplicationHrItemElementResource
                    {
                        ElementId = c.HrComponentId
                    },
                    Attachment = new ApplicationHrItemAttachmentResource
                    {
                        Id = c.AttachmentDefinitionId
                    },
                    HrItemDefaultValue = c.SetDefaultValue,
                    HrItemSettlementModule = c.SettlementModule,
                    Hidden = c.Hidden,
                    Attributes = (from att in c.Attributes
                                  select new ApplicationHrItemAttributeResource
                                  {
                                      Id = att.HrComponentId,
                                      Hidden = att.Hidden,
                                      BlockAddingElements = att.BlockAddingElements,
                                      EnablesDependentElements = att.EnablesDependentElements,
                                      Required = att.Required,
                                      NewLine = att.NewLine,
                                      HrItemDefaultValue = att.SetDefaultValue,
                                      HrItemSettlementModule = att.SettlementModule
                                  }).ToList()
                }).ToList();
    }

    private static IList<ApplicationDelegationKmAmountResource> MapDelegationKmAmounts(ICollection<ApplicationDelegationKmAmount> kmAmounts)
    {
        return (from c in kmAmounts.OrderBy((ApplicationDelegationKmAmount c) => c.ExpiryDate)
                select new ApplicationDelegationKmAmountResource
                {
                    Id = c.Id,
                    ExpiryDate = c.ExpiryDate.ToUnixTimestamp(),
                    DelegationKmMopedAmount = c.DelegationKmMopedAmount,
                    DelegationKmMotorcycleAmount = c.DelegationKmMotorcycleAmount,
                    DelegationKmCarBiggerAmount = c.DelegationKmCarBiggerAmount,
                    DelegationKmCarSmallerAmount = c.DelegationKmCarSmallerAmount
                }).ToList();
    }

    private static IList<ApplicationDelegationDietResource> MapDelegationDiets(ICollection<ApplicationDelegationDiet> diets)
    {
        return (from c in diets.OrderBy((ApplicationDelegationDiet c) => c.ExpiryDate)
                select new ApplicationDelegationDietResource
                {
                    Id = c.Id,
                    ExpiryDate = c.ExpiryDate.ToUnixTimestamp(),
                    DelegationDietAmount = c.DelegationDietAmount
                }).ToList();
    }

    private static ICollection<int> MapDelegationCountries(ICollection<ApplicationCountry> countries)
    {
        return (from x in countries
                where x.CountryId.HasValue
                select x.CountryId.Value).ToList();
    }

    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private static List<AttachmentDefinitionResource> MapToListOfAttachmentDefinitionResource(ICollection<AttachmentDefinition> source)
    {
        List<AttachmentDefinitionResource> destination = new List<AttachmentDefinitionResource>(source.Count);
        foreach (AttachmentDefinition item in source)
        {
            destination.Add((item == null) ? null : new AttachmentDefinitionResource(item));
        }

        return destination;
    }
}

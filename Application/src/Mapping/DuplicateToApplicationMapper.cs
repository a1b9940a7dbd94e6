/*
 * Copies the settings of an ApplicationDuplicate onto an existing Domain.Application in place:
 * ApplyDuplicatedData is an extension on the target, and Mapperly generates its body and the
 * private helpers when the project builds. Plain settings, notification texts and flags are
 * assigned one by one. The acceptance queues, the work-time acceptance queue and the attachment
 * definitions instead get new lists built by the list helpers, each calling its per-element
 * mapping. Because of AllowNullPropertyAssignment, a null on the duplicate replaces the target's
 * value instead of being skipped. Enums are converted by member name, so a value only converts
 * when both enum types have a member of that name.
 */
using System.CodeDom.Compiler;
using Application.Applications.Duplication;
using Domain;
using Riok.Mapperly.Abstractions;

namespace Application.Mapping;

[Mapper(AllowNullPropertyAssignment = true, RequiredMappingStrategy = RequiredMappingStrategy.None,
    PropertyNameMappingStrategy = PropertyNameMappingStrategy.CaseInsensitive, EnumMappingStrategy = EnumMappingStrategy.ByName)]
public static partial class DuplicateToApplicationMapper
{
    /// <summary>
    /// Each attribute pairs a source and a target property of the same name. nameof yields only the
    /// simple member name, so the Domain.Application or ApplicationBase operand just supplies the
    /// string, and the target is looked up on the mapped type. With RequiredMappingStrategy None, a
    /// target property with no match and no attribute is left unchanged, and no build diagnostic is
    /// raised. With case-insensitive name matching, a property added to both types under the same
    /// name is copied even without a line here.
    /// </summary>
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlRemovedFromErpSubTitle), nameof(Domain.Application.EmailHtmlRemovedFromErpSubTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlRemovedFromErpTitle), nameof(Domain.Application.EmailHtmlRemovedFromErpTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlRemovedFromErp), nameof(Domain.Application.EmailHtmlRemovedFromErp))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlRemovedFromErpDisabled), nameof(Domain.Application.EmailHtmlRemovedFromErpDisabled))]
    [MapProperty(nameof(ApplicationDuplicate.SmsRemovedFromErpMessage), nameof(Domain.Application.SmsRemovedFromErpMessage))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlErpErrorSubTitle), nameof(Domain.Application.EmailHtmlErpErrorSubTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlErpErrorTitle), nameof(Domain.Application.EmailHtmlErpErrorTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlErpError), nameof(Domain.Application.EmailHtmlErpError))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlErpErrorDisabled), nameof(Domain.Application.EmailHtmlErpErrorDisabled))]
    [MapProperty(nameof(ApplicationDuplicate.SmsErpErrorMessage), nameof(Domain.Application.SmsErpErrorMessage))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAcceptanceDeputyForceSubTitle), nameof(Domain.Application.EmailHtmlAcceptanceDeputyForceSubTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAcceptanceDeputyForceTitle), nameof(Domain.Application.EmailHtmlAcceptanceDeputyForceTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAcceptanceDeputyForce), nameof(Domain.Application.EmailHtmlAcceptanceDeputyForce))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAcceptanceDeputyForceDisabled), nameof(Domain.Application.EmailHtmlAcceptanceDeputyForceDisabled))]
    [MapProperty(nameof(ApplicationDuplicate.SmsAcceptanceDeputyForceMessage), nameof(Domain.Application.SmsAcceptanceDeputyForceMessage))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAcceptanceDeputySubTitle), nameof(Domain.Application.EmailHtmlAcceptanceDeputySubTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAcceptanceDeputyTitle), nameof(Domain.Application.EmailHtmlAcceptanceDeputyTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAcceptanceDeputy), nameof(Domain.Application.EmailHtmlAcceptanceDeputy))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAcceptanceDeputyDisabled), nameof(Domain.Application.EmailHtmlAcceptanceDeputyDisabled))]
    [MapProperty(nameof(ApplicationDuplicate.SmsAcceptanceDeputyMessage), nameof(Domain.Application.SmsAcceptanceDeputyMessage))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAcceptanceUserTitle), nameof(Domain.Application.EmailHtmlAcceptanceUserTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAcceptanceUserSubTitle), nameof(Domain.Application.EmailHtmlAcceptanceUserSubTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAcceptanceUser), nameof(Domain.Application.EmailHtmlAcceptanceUser))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAcceptanceUserDisabled), nameof(Domain.Application.EmailHtmlAcceptanceUserDisabled))]
    [MapProperty(nameof(ApplicationDuplicate.SmsAcceptanceUserMessage), nameof(Domain.Application.SmsAcceptanceUserMessage))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonTitle),
        nameof(Domain.Application.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonSubTitle),
        nameof(Domain.Application.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonSubTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAcceptanceUserWithoutLastAcceptancePerson),
        nameof(Domain.Application.EmailHtmlAcceptanceUserWithoutLastAcceptancePerson))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonDisabled),
        nameof(Domain.Application.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonDisabled))]
    [MapProperty(nameof(ApplicationDuplicate.SmsAcceptanceUserWithoutLastAcceptancePersonMessage),
        nameof(Domain.Application.SmsAcceptanceUserWithoutLastAcceptancePersonMessage))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlOwnerStartSubTitle), nameof(Domain.Application.EmailHtmlOwnerStartSubTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlOwnerStartTitle), nameof(Domain.Application.EmailHtmlOwnerStartTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlOwnerStart), nameof(Domain.Application.EmailHtmlOwnerStart))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlOwnerStartDisabled), nameof(Domain.Application.EmailHtmlOwnerStartDisabled))]
    [MapProperty(nameof(ApplicationDuplicate.SmsOwnerStartMessage), nameof(Domain.Application.SmsOwnerStartMessage))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlOwnerStartNoDeputySubTitle), nameof(Domain.Application.EmailHtmlOwnerStartNoDeputySubTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlOwnerStartNoDeputyTitle), nameof(Domain.Application.EmailHtmlOwnerStartNoDeputyTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlOwnerStartNoDeputy), nameof(Domain.Application.EmailHtmlOwnerStartNoDeputy))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlOwnerStartNoDeputyDisabled), nameof(Domain.Application.EmailHtmlOwnerStartNoDeputyDisabled))]
    [MapProperty(nameof(ApplicationDuplicate.SmsOwnerStartNoDeputyMessage), nameof(Domain.Application.SmsOwnerStartNoDeputyMessage))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlOwnerEndSubTitle), nameof(Domain.Application.EmailHtmlOwnerEndSubTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlOwnerEndTitle), nameof(Domain.Application.EmailHtmlOwnerEndTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlOwnerEnd), nameof(Domain.Application.EmailHtmlOwnerEnd))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlOwnerEndDisabled), nameof(Domain.Application.EmailHtmlOwnerEndDisabled))]
    [MapProperty(nameof(ApplicationDuplicate.SmsOwnerEndMessage), nameof(Domain.Application.SmsOwnerEndMessage))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlSentToErpSubTitle), nameof(Domain.Application.EmailHtmlSentToErpSubTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlSentToErpTitle), nameof(Domain.Application.EmailHtmlSentToErpTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlSentToErp), nameof(Domain.Application.EmailHtmlSentToErp))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlSentToErpDisabled), nameof(Domain.Application.EmailHtmlSentToErpDisabled))]
    [MapProperty(nameof(ApplicationDuplicate.SmsSentToErpMessage), nameof(Domain.Application.SmsSentToErpMessage))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlRejectedSubTitle), nameof(Domain.Application.EmailHtmlRejectedSubTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlRejectedTitle), nameof(Domain.Application.EmailHtmlRejectedTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlRejected), nameof(Domain.Application.EmailHtmlRejected))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlRejectedDisabled), nameof(Domain.Application.EmailHtmlRejectedDisabled))]
    [MapProperty(nameof(ApplicationDuplicate.SmsRejectedMessage), nameof(Domain.Application.SmsRejectedMessage))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAttachmentUploadedSubTitle), nameof(Domain.Application.EmailHtmlAttachmentUploadedSubTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAttachmentUploadedTitle), nameof(Domain.Application.EmailHtmlAttachmentUploadedTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAttachmentUploaded), nameof(Domain.Application.EmailHtmlAttachmentUploaded))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlAttachmentUploadedDisabled), nameof(Domain.Application.EmailHtmlAttachmentUploadedDisabled))]
    [MapProperty(nameof(ApplicationDuplicate.SmsAttachmentUploadedMessage), nameof(Domain.Application.SmsAttachmentUploadedMessage))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlCanceledSubTitle), nameof(Domain.Application.EmailHtmlCanceledSubTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlCanceledTitle), nameof(Domain.Application.EmailHtmlCanceledTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlCanceled), nameof(Domain.Application.EmailHtmlCanceled))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlCanceledDisabled), nameof(Domain.Application.EmailHtmlCanceledDisabled))]
    [MapProperty(nameof(ApplicationDuplicate.SmsCanceledMessage), nameof(Domain.Application.SmsCanceledMessage))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlDeputyAcceptedSubTitle), nameof(Domain.Application.EmailHtmlDeputyAcceptedSubTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlDeputyAcceptedTitle), nameof(Domain.Application.EmailHtmlDeputyAcceptedTitle))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlDeputyAccepted), nameof(Domain.Application.EmailHtmlDeputyAccepted))]
    [MapProperty(nameof(ApplicationDuplicate.EmailHtmlDeputyAcceptedDisabled), nameof(Domain.Application.EmailHtmlDeputyAcceptedDisabled))]
    [MapProperty(nameof(ApplicationDuplicate.SmsDeputyAcceptedMessage), nameof(Domain.Application.SmsDeputyAcceptedMessage))]
    [MapProperty(nameof(ApplicationDuplicate.EmailAcceptanceButtonsDisabled), nameof(Domain.Application.EmailAcceptanceButtonsDisabled))]
    [MapProperty(nameof(ApplicationDuplicate.EmailShowApplicationButtonDisabled), nameof(Domain.Application.EmailShowApplicationButtonDisabled))]
    [MapProperty(nameof(ApplicationDuplicate.Order), nameof(ApplicationBase.Order))]
    [MapProperty(nameof(ApplicationDuplicate.PredefinedApplicationType), nameof(ApplicationBase.PredefinedApplicationType))]
    [MapProperty(nameof(ApplicationDuplicate.Name), nameof(ApplicationBase.Name))]
    [MapProperty(nameof(ApplicationDuplicate.Shortcut), nameof(ApplicationBase.Shortcut))]
    [MapProperty(nameof(ApplicationDuplicate.Description), nameof(ApplicationBase.Description))]
    [MapProperty(nameof(ApplicationDuplicate.Icon), nameof(ApplicationBase.Icon))]
    [MapProperty(nameof(ApplicationDuplicate.ImportScheduleName), nameof(ApplicationBase.ImportScheduleName))]
    [MapProperty(nameof(ApplicationDuplicate.TimeRequired), nameof(ApplicationBase.TimeRequired))]
    [MapProperty(nameof(ApplicationDuplicate.AllowHoursOnlyInsideSchedules), nameof(ApplicationBase.AllowHoursOnlyInsideSchedules))]
    [MapProperty(nameof(ApplicationDuplicate.AllowHoursOnlyOutsideSchedules), nameof(ApplicationBase.AllowHoursOnlyOutsideSchedules))]
    [MapProperty(nameof(ApplicationDuplicate.NumberOfDaysBack), nameof(ApplicationBase.NumberOfDaysBack))]
    [MapProperty(nameof(ApplicationDuplicate.NotEarlierThanTheCurrentMonth), nameof(ApplicationBase.NotEarlierThanTheCurrentMonth))]
    [MapProperty(nameof(ApplicationDuplicate.AddToVacationBalance), nameof(ApplicationBase.AddToVacationBalance))]
    [MapProperty(nameof(ApplicationDuplicate.HideBalanceForNextYear), nameof(ApplicationBase.HideBalanceForNextYear))]
    [MapProperty(nameof(ApplicationDuplicate.DisableForNextYear), nameof(ApplicationBase.DisableForNextYear))]
    [MapProperty(nameof(ApplicationDuplicate.DecreaseTimeBalance), nameof(ApplicationBase.DecreaseTimeBalance))]
    [MapProperty(nameof(ApplicationDuplicate.DecreaseTimeBalanceLimit), nameof(ApplicationBase.DecreaseTimeBalanceLimit))]
    [MapProperty(nameof(ApplicationDuplicate.StartDateFilter), nameof(ApplicationBase.StartDateFilter))]
    [MapProperty(nameof(ApplicationDuplicate.ShowValueField), nameof(ApplicationBase.ShowValueField))]
    [MapProperty(nameof(ApplicationDuplicate.BlockMonday), nameof(ApplicationBase.BlockMonday))]
    [MapProperty(nameof(ApplicationDuplicate.BlockTuesday), nameof(ApplicationBase.BlockTuesday))]
    [MapProperty(nameof(ApplicationDuplicate.BlockWednesday), nameof(ApplicationBase.BlockWednesday))]
    [MapProperty(nameof(ApplicationDuplicate.BlockThursday), nameof(ApplicationBase.BlockThursday))]
    [MapProperty(nameof(ApplicationDuplicate.BlockFriday), nameof(ApplicationBase.BlockFriday))]
    [MapProperty(nameof(ApplicationDuplicate.BlockSaturday), nameof(ApplicationBase.BlockSaturday))]
    [MapProperty(nameof(ApplicationDuplicate.BlockSunday), nameof(ApplicationBase.BlockSunday))]
    [MapProperty(nameof(ApplicationDuplicate.ShowOnQuickAccessBar), nameof(ApplicationBase.ShowOnQuickAccessBar))]
    [MapProperty(nameof(ApplicationDuplicate.ApplicationHeader), nameof(ApplicationBase.ApplicationHeader))]
    [MapProperty(nameof(ApplicationDuplicate.ApplicationFooter), nameof(ApplicationBase.ApplicationFooter))]
    [MapProperty(nameof(ApplicationDuplicate.AllowChangeDates), nameof(ApplicationBase.AllowChangeDates))]
    [MapProperty(nameof(ApplicationDuplicate.CalculationType), nameof(ApplicationBase.CalculationType))]
    [MapProperty(nameof(ApplicationDuplicate.ShowConflicts), nameof(ApplicationBase.ShowConflicts))]
    [MapProperty(nameof(ApplicationDuplicate.WorkTimeConflict), nameof(ApplicationBase.WorkTimeConflict))]
    [MapProperty(nameof(ApplicationDuplicate.NoteAcceptance), nameof(ApplicationBase.NoteAcceptance))]
    [MapProperty(nameof(ApplicationDuplicate.NoteReject), nameof(ApplicationBase.NoteReject))]
    [MapProperty(nameof(ApplicationDuplicate.UseSettlements), nameof(ApplicationBase.UseSettlements))]
    [MapProperty(nameof(ApplicationDuplicate.OmitScheduleCheckForCountedInDays), nameof(ApplicationBase.OmitScheduleCheckForCountedInDays))]
    [MapProperty(nameof(ApplicationDuplicate.DelegationExchangeRateCalculateMethod), nameof(ApplicationBase.DelegationExchangeRateCalculateMethod))]
    [MapProperty(nameof(ApplicationDuplicate.UseDelegations), nameof(ApplicationBase.UseDelegations))]
    [MapProperty(nameof(ApplicationDuplicate.DelegationDietCurrencySource), nameof(ApplicationBase.DelegationDietCurrencySource))]
    [MapProperty(nameof(ApplicationDuplicate.OtherCostCurrencySource), nameof(ApplicationBase.OtherCostCurrencySource))]
    [MapProperty(nameof(ApplicationDuplicate.HideAccounting), nameof(ApplicationBase.HideAccounting))]
    [MapProperty(nameof(ApplicationDuplicate.RequireDelegationSettlement), nameof(ApplicationBase.RequireDelegationSettlement))]
    [MapProperty(nameof(ApplicationDuplicate.RequireDelegationSettlementOnlyOnAdvanceTaken), nameof(ApplicationBase.RequireDelegationSettlementOnlyOnAdvanceTaken))]
    [MapProperty(nameof(ApplicationDuplicate.DelegationTimeToExpensesSettle), nameof(ApplicationBase.DelegationTimeToExpensesSettle))]
    [MapProperty(nameof(ApplicationDuplicate.DelegationSettlementMessage), nameof(ApplicationBase.DelegationSettlementMessage))]
    [MapProperty(nameof(ApplicationDuplicate.DelegationShowDetails), nameof(ApplicationBase.DelegationShowDetails))]
    [MapProperty(nameof(ApplicationDuplicate.ApplicationHrItemType), nameof(ApplicationBase.ApplicationHrItemType))]
    [MapProperty(nameof(ApplicationDuplicate.ApplicationHrItemRangeMode), nameof(ApplicationBase.ApplicationHrItemRangeMode))]
    [MapProperty(nameof(ApplicationDuplicate.ApplicationHrItemUseGlobalDatePickers), nameof(ApplicationBase.ApplicationHrItemUseGlobalDatePickers))]
    [MapProperty(nameof(ApplicationDuplicate.VacationMaxBalanceId), nameof(ApplicationBase.VacationMaxBalanceId))]
    [MapProperty(nameof(ApplicationDuplicate.VacationMaxBalanceParentId), nameof(ApplicationBase.VacationMaxBalanceParentId))]
    [MapProperty(nameof(ApplicationDuplicate.CheckMinContinuityDays), nameof(ApplicationBase.CheckMinContinuityDays))]
    [MapProperty(nameof(ApplicationDuplicate.ValidateApplicationOfChildcare), nameof(ApplicationBase.ValidateApplicationOfChildcare))]
    [MapProperty(nameof(ApplicationDuplicate.MinContinuityDays), nameof(ApplicationBase.MinContinuityDays))]
    [MapProperty(nameof(ApplicationDuplicate.DelegationAllowAddingOnlyWorkTime), nameof(ApplicationBase.DelegationAllowAddingOnlyWorkTime))]
    [MapProperty(nameof(ApplicationDuplicate.DelegationRoleThatLeadsSettlementId), nameof(ApplicationBase.DelegationRoleThatLeadsSettlementId))]
    [MapProperty(nameof(ApplicationDuplicate.DelegationDictionaryId), nameof(ApplicationBase.DelegationDictionaryId))]
    [MapProperty(nameof(ApplicationDuplicate.DelegationDictionary), nameof(ApplicationBase.DelegationDictionary))]
    [MapProperty(nameof(ApplicationDuplicate.DelegationProjectDictionaryId), nameof(ApplicationBase.DelegationProjectDictionaryId))]
    [MapProperty(nameof(ApplicationDuplicate.DelegationProjectDictionary), nameof(ApplicationBase.DelegationProjectDictionary))]
    [MapProperty(nameof(ApplicationDuplicate.DelegationAdditionalKey), nameof(ApplicationBase.DelegationAdditionalKey))]
    [MapProperty(nameof(ApplicationDuplicate.DelegationAdditionalDictionaryId), nameof(ApplicationBase.DelegationAdditionalDictionaryId))]
    [MapProperty(nameof(ApplicationDuplicate.DelegationAdditionalDictionary), nameof(ApplicationBase.DelegationAdditionalDictionary))]
    [MapProperty(nameof(ApplicationDuplicate.DelegationFormatNumber), nameof(ApplicationBase.DelegationFormatNumber))]
    [MapProperty(nameof(ApplicationDuplicate.DelegationMpkNumberParentId), nameof(ApplicationBase.DelegationMpkNumberParentId))]
    [MapProperty(nameof(ApplicationDuplicate.DelegationMpkNumberElementId), nameof(ApplicationBase.DelegationMpkNumberElementId))]
    [MapProperty(nameof(ApplicationDuplicate.DeputyIgnoreAbsenceValidation), nameof(ApplicationBase.DeputyIgnoreAbsenceValidation))]
    [MapProperty(nameof(ApplicationDuplicate.UseEmailService), nameof(ApplicationBase.UseEmailService))]
    [MapProperty(nameof(ApplicationDuplicate.SmsFallback), nameof(ApplicationBase.SmsFallback))]
    [MapProperty(nameof(ApplicationDuplicate.HourlyRestriction), nameof(ApplicationBase.HourlyRestriction))]
    [MapProperty(nameof(ApplicationDuplicate.HourlyRestrictionOnlyHours), nameof(ApplicationBase.HourlyRestrictionOnlyHours))]
    [MapProperty(nameof(ApplicationDuplicate.Color), nameof(ApplicationBase.Color))]
    [MapProperty(nameof(ApplicationDuplicate.UsePrint), nameof(ApplicationBase.UsePrint))]
    [MapProperty(nameof(ApplicationDuplicate.RequireAllPrints), nameof(ApplicationBase.RequireAllPrints))]
    [MapProperty(nameof(ApplicationDuplicate.DisablePrintingBeforeCreation), nameof(ApplicationBase.DisablePrintingBeforeCreation))]
    [MapProperty(nameof(ApplicationDuplicate.PrintType), nameof(ApplicationBase.PrintType))]
    [MapProperty(nameof(ApplicationDuplicate.PrintAccess), nameof(ApplicationBase.PrintAccess))]
    [MapProperty(nameof(ApplicationDuplicate.PrintAsAttachment), nameof(ApplicationBase.PrintAsAttachment))]
    [MapProperty(nameof(ApplicationDuplicate.PrintOnlySingleAttachment), nameof(ApplicationBase.PrintOnlySingleAttachment))]
    [MapProperty(nameof(ApplicationDuplicate.BlockInvalidContinuity), nameof(ApplicationBase.BlockInvalidContinuity))]
    [MapProperty(nameof(ApplicationDuplicate.PrintOnlyAccepted), nameof(ApplicationBase.PrintOnlyAccepted))]
    [MapProperty(nameof(ApplicationDuplicate.PrintAsAttachmentResourceId), nameof(ApplicationBase.PrintAsAttachmentResourceId))]
    [MapProperty(nameof(ApplicationDuplicate.AllowToPrintAfterCreate), nameof(ApplicationBase.AllowToPrintAfterCreate))]
    [MapProperty(nameof(ApplicationDuplicate.PrintTermsTitle), nameof(ApplicationBase.PrintTermsTitle))]
    [MapProperty(nameof(ApplicationDuplicate.HrValuesToUpperCase), nameof(ApplicationBase.HrValuesToUpperCase))]
    [MapProperty(nameof(ApplicationDuplicate.R2EventSubType), nameof(ApplicationBase.R2EventSubType))]
    [MapProperty(nameof(ApplicationDuplicate.UseBenefits), nameof(ApplicationBase.UseBenefits))]
    [MapProperty(nameof(ApplicationDuplicate.BenefitIncomeCertificateApplicationId), nameof(ApplicationBase.BenefitIncomeCertificateApplicationId))]
    [MapProperty(nameof(ApplicationDuplicate.ResourceOperationType), nameof(ApplicationBase.ResourceOperationType))]
    [MapProperty(nameof(ApplicationDuplicate.ResourceBlockingMode), nameof(ApplicationBase.ResourceBlockingMode))]
    [MapProperty(nameof(ApplicationDuplicate.CancelApplicationMinMonth), nameof(ApplicationBase.CancelApplicationMinMonth))]
    [MapProperty(nameof(ApplicationDuplicate.CancelApplicationDays), nameof(ApplicationBase.CancelApplicationDays))]
    [MapProperty(nameof(ApplicationDuplicate.DeputyAcceptanceRequired), nameof(ApplicationBase.DeputyAcceptanceRequired))]
    [MapProperty(nameof(ApplicationDuplicate.IgnoreDeputyAcceptance), nameof(ApplicationBase.IgnoreDeputyAcceptance))]
    [MapProperty(nameof(ApplicationDuplicate.HideDeputyHrData), nameof(ApplicationBase.HideDeputyHrData))]
    [MapProperty(nameof(ApplicationDuplicate.RestrictDeputyToGroups), nameof(ApplicationBase.RestrictDeputyToGroups))]
    [MapProperty(nameof(ApplicationDuplicate.ShowMap), nameof(ApplicationBase.ShowMap))]
    [MapProperty(nameof(ApplicationDuplicate.AllowManualAddressInput), nameof(ApplicationBase.AllowManualAddressInput))]
    [MapProperty(nameof(ApplicationDuplicate.SubstantiationDescription), nameof(ApplicationBase.SubstantiationDescription))]
    [MapProperty(nameof(ApplicationDuplicate.AllowCreateConversation), nameof(ApplicationBase.AllowCreateConversation))]
    [MapProperty(nameof(ApplicationDuplicate.DeleteConversationAfterAccept), nameof(ApplicationBase.DeleteConversationAfterAccept))]
    [MapProperty(nameof(ApplicationDuplicate.FilterNoWorkTimeEvent), nameof(ApplicationBase.FilterNoWorkTimeEvent))]
    [MapProperty(nameof(ApplicationDuplicate.HideCountOfDaysWidget), nameof(ApplicationBase.HideCountOfDaysWidget))]
    [MapProperty(nameof(ApplicationDuplicate.HideAttachmentFromDeputy), nameof(ApplicationBase.HideAttachmentFromDeputy))]
    [MapProperty(nameof(ApplicationDuplicate.HideBalanceFromDeputy), nameof(ApplicationBase.HideBalanceFromDeputy))]
    [MapProperty(nameof(ApplicationDuplicate.ShowNameOnCompanyCalendar), nameof(ApplicationBase.ShowNameOnCompanyCalendar))]
    [MapProperty(nameof(ApplicationDuplicate.IncludeInCompanyCalendar), nameof(ApplicationBase.IncludeInCompanyCalendar))]
    [MapProperty(nameof(ApplicationDuplicate.AllowGroupApplicationIssuing), nameof(ApplicationBase.AllowGroupApplicationIssuing))]
    [MapProperty(nameof(ApplicationDuplicate.TurnOffSuggestingDefaultHours), nameof(ApplicationBase.TurnOffSuggestingDefaultHours))]
    [MapProperty(nameof(ApplicationDuplicate.TurnOffSuggestingDefaultDays), nameof(ApplicationBase.TurnOffSuggestingDefaultDays))]
    [MapProperty(nameof(ApplicationDuplicate.AllowPeriodicApplications), nameof(ApplicationBase.AllowPeriodicApplications))]
    [MapProperty(nameof(ApplicationDuplicate.PeriodicApplicationOnlyInWorkDays), nameof(ApplicationBase.PeriodicApplicationOnlyInWorkDays))]
    [MapProperty(nameof(ApplicationDuplicate.DisablePeriodicOccurrences), nameof(ApplicationBase.DisablePeriodicOccurrences))]
    [MapProperty(nameof(ApplicationDuplicate.EnableOnlyInitialAcceptationRestriction), nameof(ApplicationBase.EnableOnlyInitialAcceptationRestriction))]
    [MapProperty(nameof(ApplicationDuplicate.DateType), nameof(ApplicationBase.DateType))]
    [MapProperty(nameof(ApplicationDuplicate.SubstantiationAccess), nameof(ApplicationBase.SubstantiationAccess))]
    [MapProperty(nameof(ApplicationDuplicate.DeputyAccess), nameof(ApplicationBase.DeputyAccess))]
    [MapProperty(nameof(ApplicationDuplicate.DeputiesGetUserListAccess), nameof(ApplicationBase.DeputiesGetUserListAccess))]
    [MapProperty(nameof(ApplicationDuplicate.AutoAcceptInterval), nameof(ApplicationBase.AutoAcceptInterval))]
    [MapProperty(nameof(ApplicationDuplicate.DontIncludeOvertime), nameof(ApplicationBase.DontIncludeOvertime))]
    [MapProperty(nameof(ApplicationDuplicate.AllowCreateForArchivalUsers), nameof(ApplicationBase.AllowCreateForArchivalUsers))]
    [MapProperty(nameof(ApplicationDuplicate.HrElementDefinitionId), nameof(ApplicationBase.HrElementDefinitionId))]
    [MapProperty(nameof(ApplicationDuplicate.CrossAllowedGroupsSkipStructure), nameof(ApplicationBase.CrossAllowedGroupsSkipStructure))]
    [MapProperty(nameof(ApplicationDuplicate.CalculateLocalDelegationLumpLimitByDateDifference), nameof(ApplicationBase.CalculateLocalDelegationLumpLimitByDateDifference))]
    [MapProperty(nameof(ApplicationDuplicate.DefaultVisibility), nameof(ApplicationBase.DefaultVisibility))]
    [MapProperty(nameof(ApplicationDuplicate.WorkTimeAcceptanceQueue), nameof(ApplicationBase.WorkTimeAcceptanceQueue))]
    [MapProperty(nameof(ApplicationDuplicate.AdditionalAcceptanceQueue), nameof(ApplicationBase.AdditionalAcceptanceQueue))]
    [MapProperty(nameof(ApplicationDuplicate.AcceptanceQueue), nameof(ApplicationBase.AcceptanceQueue))]
    [MapProperty(nameof(ApplicationDuplicate.IsBonusApplication), nameof(ApplicationBase.IsBonusApplication))]
    [MapProperty(nameof(ApplicationDuplicate.AttachmentDefinitions), nameof(ApplicationBase.AttachmentDefinitions))]
    [MapProperty(nameof(ApplicationDuplicate.RequireCancellationApplication), nameof(ApplicationBase.RequireCancellationApplication))]
    public static partial void ApplyDuplicatedData([MappingTarget] this Domain.Application target, ApplicationDuplicate source);

    /// <summary>
    /// Element mapping for the work-time acceptance queue. The attribute tells nullable analysis
    /// that a non-null source always yields a non-null result, so the list helper can add the
    /// result without a null check. The mapper fills in the body; which properties are copied
    /// follows the same case-insensitive, by-name rules as the main method, so renaming a property
    /// on either type changes what is copied.
    /// </summary>
    [return: global::System.Diagnostics.CodeAnalysis.NotNullIfNotNullAttribute(nameof(source))]
    private static partial ApplicationDelegationWorkTimeAcceptanceRoleQueue? MapToApplicationDelegationWorkTimeAcceptanceRoleQueue(
        ApplicationDelegationWorkTimeAcceptanceRoleQueueDuplicate? source
    );

    /// <summary>
    /// Builds a new List from the duplicate's collection, one element per source item and in the
    /// same order. Duplicates are kept, and an empty source gives an empty list. The result is a
    /// new list, so the request type does not share the list instance held by the duplicate.
    /// </summary>
    private static partial System.Collections.Generic.List<ApplicationDelegationWorkTimeAcceptanceRoleQueue> MapToListOfApplicationDelegationWorkTimeAcceptanceRoleQueue(
        System.Collections.Generic.ICollection<ApplicationDelegationWorkTimeAcceptanceRoleQueueDuplicate> source
    );

    /// <summary>
    /// Element mapping for the additional acceptance queue. It shares the name Apply with the
    /// acceptance-queue overload below; the two are told apart only by parameter type. Changing
    /// either parameter type can make the calls ambiguous or send them to the wrong overload. A
    /// non-null source always gives a non-null result.
    /// </summary>
    [return: global::System.Diagnostics.CodeAnalysis.NotNullIfNotNullAttribute(nameof(source))]
    private static partial ApplicationAdditionalAcceptanceRoleQueue? Apply(ApplicationAdditionalAcceptanceRoleQueueDuplicate? source);

    /// <summary>
    /// Builds a new list of additional-queue entries in source order, one per item, using the Apply
    /// overload above. An empty source gives an empty list, never null.
    /// </summary>
    private static partial System.Collections.Generic.List<ApplicationAdditionalAcceptanceRoleQueue> MapToListOfApplicationAdditionalAcceptanceRoleQueue(
        System.Collections.Generic.ICollection<ApplicationAdditionalAcceptanceRoleQueueDuplicate> source
    );

    /// <summary>
    /// Element mapping for the main acceptance queue, picked by overload resolution on the
    /// duplicate type. A non-null source always yields a non-null entry, which the list helper
    /// relies on.
    /// </summary>
    [return: global::System.Diagnostics.CodeAnalysis.NotNullIfNotNullAttribute(nameof(source))]
    private static partial ApplicationAcceptanceQueue? Apply(ApplicationAcceptanceQueueDuplicate? source);

    /// <summary>
    /// Builds a new acceptance-queue list in source order, one entry per item. The relative order
    /// of the duplicate's entries is kept unchanged in the result.
    /// </summary>
    private static partial System.Collections.Generic.List<ApplicationAcceptanceQueue> MapToListOfApplicationAcceptanceQueue(
        System.Collections.Generic.ICollection<ApplicationAcceptanceQueueDuplicate> source
    );

    /// <summary>
    /// Element mapping for a single attachment definition. A non-null source always gives a
    /// non-null definition, and each call builds a new instance.
    /// </summary>
    [return: global::System.Diagnostics.CodeAnalysis.NotNullIfNotNullAttribute(nameof(source))]
    private static partial AttachmentDefinition? MapToAttachmentDefinition(AttachmentDefinitionDuplicate? source);

    /// <summary>
    /// Builds a new list of attachment definitions from the duplicate, one per item and in the same
    /// order. An empty source clears the request type's definitions by assigning an empty list.
    /// </summary>
    private static partial System.Collections.Generic.List<AttachmentDefinition> MapToListOfAttachmentDefinition(
        System.Collections.Generic.ICollection<AttachmentDefinitionDuplicate> source
    );
}

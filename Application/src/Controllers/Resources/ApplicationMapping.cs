/*
 * Copies an edited application definition form (ApplicationResource) onto an existing
 * Domain.Application entity in place, using the Mapperly source generator. ApplyUpdate is the
 * entry point. Mapperly builds its body from the attribute list: plain settings are copied
 * directly, the e-mail "Disabled" flags are inverted through NegateBool, the bonus fields are
 * folded into one object by MapBonusConfiguration, and each collection goes through a private
 * helper that builds a new list of relation entities from ids or resource items. The helpers are
 * static and keep no state between calls, so they can run in any order. The queue and role-path
 * helpers turn each item's position in the incoming list into its Order, so the order of the
 * form's list decides the order of the steps.
 */
using Domain;
using DevExtreme.AspNet.Data.Helpers;
using Domain.ApplicationModel;
using Riok.Mapperly.Abstractions;

namespace Application.Controllers.Resources;

/// <summary>
/// Maps incoming application resources to domain models.
/// </summary>
[Mapper]
public static partial class ApplicationMapping
{
    /// <summary>
    /// Maps <see cref="ApplicationResource"/> to an existing <see cref="Domain.Application"/> entity.
    /// </summary>
    [MapProperty(nameof(ApplicationResource.EmailAcceptanceButtonsDisabled), nameof(Domain.Application.EmailAcceptanceButtonsDisabled), Use = nameof(NegateBool))]
    [MapProperty(nameof(ApplicationResource.EmailShowApplicationButtonDisabled), nameof(Domain.Application.EmailShowApplicationButtonDisabled), Use = nameof(NegateBool))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlRemovedFromErpSubTitle), nameof(Domain.Application.EmailHtmlRemovedFromErpSubTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlRemovedFromErpTitle), nameof(Domain.Application.EmailHtmlRemovedFromErpTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlRemovedFromErp), nameof(Domain.Application.EmailHtmlRemovedFromErp))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlRemovedFromErpDisabled), nameof(Domain.Application.EmailHtmlRemovedFromErpDisabled), Use = nameof(NegateBool))]
    [MapProperty(nameof(ApplicationResource.SmsRemovedFromErpMessage), nameof(Domain.Application.SmsRemovedFromErpMessage))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlErpErrorSubTitle), nameof(Domain.Application.EmailHtmlErpErrorSubTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlErpErrorTitle), nameof(Domain.Application.EmailHtmlErpErrorTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlErpError), nameof(Domain.Application.EmailHtmlErpError))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlErpErrorDisabled), nameof(Domain.Application.EmailHtmlErpErrorDisabled), Use = nameof(NegateBool))]
    [MapProperty(nameof(ApplicationResource.SmsErpErrorMessage), nameof(Domain.Application.SmsErpErrorMessage))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAcceptanceDeputyForceSubTitle), nameof(Domain.Application.EmailHtmlAcceptanceDeputyForceSubTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAcceptanceDeputyForceTitle), nameof(Domain.Application.EmailHtmlAcceptanceDeputyForceTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAcceptanceDeputyForce), nameof(Domain.Application.EmailHtmlAcceptanceDeputyForce))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAcceptanceDeputyForceDisabled), nameof(Domain.Application.EmailHtmlAcceptanceDeputyForceDisabled), Use = nameof(NegateBool))]
    [MapProperty(nameof(ApplicationResource.SmsAcceptanceDeputyForceMessage), nameof(Domain.Application.SmsAcceptanceDeputyForceMessage))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAcceptanceDeputySubTitle), nameof(Domain.Application.EmailHtmlAcceptanceDeputySubTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAcceptanceDeputyTitle), nameof(Domain.Application.EmailHtmlAcceptanceDeputyTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAcceptanceDeputy), nameof(Domain.Application.EmailHtmlAcceptanceDeputy))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAcceptanceDeputyDisabled), nameof(Domain.Application.EmailHtmlAcceptanceDeputyDisabled), Use = nameof(NegateBool))]
    [MapProperty(nameof(ApplicationResource.SmsAcceptanceDeputyMessage), nameof(Domain.Application.SmsAcceptanceDeputyMessage))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAcceptanceUserTitle), nameof(Domain.Application.EmailHtmlAcceptanceUserTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAcceptanceUserSubTitle), nameof(Domain.Application.EmailHtmlAcceptanceUserSubTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAcceptanceUser), nameof(Domain.Application.EmailHtmlAcceptanceUser))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAcceptanceUserDisabled), nameof(Domain.Application.EmailHtmlAcceptanceUserDisabled), Use = nameof(NegateBool))]
    [MapProperty(nameof(ApplicationResource.SmsAcceptanceUserMessage), nameof(Domain.Application.SmsAcceptanceUserMessage))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonTitle), nameof(Domain.Application.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonSubTitle), nameof(Domain.Application.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonSubTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAcceptanceUserWithoutLastAcceptancePerson), nameof(Domain.Application.EmailHtmlAcceptanceUserWithoutLastAcceptancePerson))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonDisabled), nameof(Domain.Application.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonDisabled), Use = nameof(NegateBool))]
    [MapProperty(nameof(ApplicationResource.SmsAcceptanceUserWithoutLastAcceptancePersonMessage), nameof(Domain.Application.SmsAcceptanceUserWithoutLastAcceptancePersonMessage))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlOwnerStartSubTitle), nameof(Domain.Application.EmailHtmlOwnerStartSubTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlOwnerStartTitle), nameof(Domain.Application.EmailHtmlOwnerStartTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlOwnerStart), nameof(Domain.Application.EmailHtmlOwnerStart))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlOwnerStartDisabled), nameof(Domain.Application.EmailHtmlOwnerStartDisabled), Use = nameof(NegateBool))]
    [MapProperty(nameof(ApplicationResource.SmsOwnerStartMessage), nameof(Domain.Application.SmsOwnerStartMessage))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlOwnerStartNoDeputySubTitle), nameof(Domain.Application.EmailHtmlOwnerStartNoDeputySubTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlOwnerStartNoDeputyTitle), nameof(Domain.Application.EmailHtmlOwnerStartNoDeputyTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlOwnerStartNoDeputy), nameof(Domain.Application.EmailHtmlOwnerStartNoDeputy))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlOwnerStartNoDeputyDisabled), nameof(Domain.Application.EmailHtmlOwnerStartNoDeputyDisabled), Use = nameof(NegateBool))]
    [MapProperty(nameof(ApplicationResource.SmsOwnerStartNoDeputyMessage), nameof(Domain.Application.SmsOwnerStartNoDeputyMessage))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlOwnerEndSubTitle), nameof(Domain.Application.EmailHtmlOwnerEndSubTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlOwnerEndTitle), nameof(Domain.Application.EmailHtmlOwnerEndTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlOwnerEnd), nameof(Domain.Application.EmailHtmlOwnerEnd))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlOwnerEndDisabled), nameof(Domain.Application.EmailHtmlOwnerEndDisabled), Use = nameof(NegateBool))]
    [MapProperty(nameof(ApplicationResource.SmsOwnerEndMessage), nameof(Domain.Application.SmsOwnerEndMessage))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlSentToErpSubTitle), nameof(Domain.Application.EmailHtmlSentToErpSubTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlSentToErpTitle), nameof(Domain.Application.EmailHtmlSentToErpTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlSentToErp), nameof(Domain.Application.EmailHtmlSentToErp))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlSentToErpDisabled), nameof(Domain.Application.EmailHtmlSentToErpDisabled), Use = nameof(NegateBool))]
    [MapProperty(nameof(ApplicationResource.SmsSentToErpMessage), nameof(Domain.Application.SmsSentToErpMessage))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlRejectedSubTitle), nameof(Domain.Application.EmailHtmlRejectedSubTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlRejectedTitle), nameof(Domain.Application.EmailHtmlRejectedTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlRejected), nameof(Domain.Application.EmailHtmlRejected))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlRejectedDisabled), nameof(Domain.Application.EmailHtmlRejectedDisabled), Use = nameof(NegateBool))]
    [MapProperty(nameof(ApplicationResource.SmsRejectedMessage), nameof(Domain.Application.SmsRejectedMessage))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAttachmentUploadedSubTitle), nameof(Domain.Application.EmailHtmlAttachmentUploadedSubTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAttachmentUploadedTitle), nameof(Domain.Application.EmailHtmlAttachmentUploadedTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAttachmentUploaded), nameof(Domain.Application.EmailHtmlAttachmentUploaded))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlAttachmentUploadedDisabled), nameof(Domain.Application.EmailHtmlAttachmentUploadedDisabled), Use = nameof(NegateBool))]
    [MapProperty(nameof(ApplicationResource.SmsAttachmentUploadedMessage), nameof(Domain.Application.SmsAttachmentUploadedMessage))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlCanceledSubTitle), nameof(Domain.Application.EmailHtmlCanceledSubTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlCanceledTitle), nameof(Domain.Application.EmailHtmlCanceledTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlCanceled), nameof(Domain.Application.EmailHtmlCanceled))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlCanceledDisabled), nameof(Domain.Application.EmailHtmlCanceledDisabled), Use = nameof(NegateBool))]
    [MapProperty(nameof(ApplicationResource.SmsCanceledMessage), nameof(Domain.Application.SmsCanceledMessage))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlDeputyAcceptedSubTitle), nameof(Domain.Application.EmailHtmlDeputyAcceptedSubTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlDeputyAcceptedTitle), nameof(Domain.Application.EmailHtmlDeputyAcceptedTitle))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlDeputyAccepted), nameof(Domain.Application.EmailHtmlDeputyAccepted))]
    [MapProperty(nameof(ApplicationResource.EmailHtmlDeputyAcceptedDisabled), nameof(Domain.Application.EmailHtmlDeputyAcceptedDisabled), Use = nameof(NegateBool))]
    [MapProperty(nameof(ApplicationResource.SmsDeputyAcceptedMessage), nameof(Domain.Application.SmsDeputyAcceptedMessage))]
    [MapProperty(nameof(ApplicationResource.Name), nameof(Domain.Application.Name))]
    [MapProperty(nameof(ApplicationResource.Shortcut), nameof(Domain.Application.Shortcut))]
    [MapProperty(nameof(ApplicationResource.Description), nameof(Domain.Application.Description))]
    [MapProperty(nameof(ApplicationResource.Icon), nameof(Domain.Application.Icon))]
    [MapProperty(nameof(ApplicationResource.CategoryId), nameof(Domain.Application.CategoryId))]
    [MapProperty(nameof(ApplicationResource.ImportScheduleName), nameof(Domain.Application.ImportScheduleName))]
    [MapProperty(nameof(ApplicationResource.TimeRequired), nameof(Domain.Application.TimeRequired))]
    [MapProperty(nameof(ApplicationResource.AllowHoursOnlyInsideSchedules), nameof(Domain.Application.AllowHoursOnlyInsideSchedules))]
    [MapProperty(nameof(ApplicationResource.AllowHoursOnlyOutsideSchedules), nameof(Domain.Application.AllowHoursOnlyOutsideSchedules))]
    [MapProperty(nameof(ApplicationResource.NumberOfDaysBack), nameof(Domain.Application.NumberOfDaysBack))]
    [MapProperty(nameof(ApplicationResource.NotEarlierThanTheCurrentMonth), nameof(Domain.Application.NotEarlierThanTheCurrentMonth))]
    [MapProperty(nameof(ApplicationResource.VacationBalanceId), nameof(Domain.Application.VacationBalanceId))]
    [MapProperty(nameof(ApplicationResource.VacationBalanceParentId), nameof(Domain.Application.VacationBalanceParentId))]
    [MapProperty(nameof(ApplicationResource.AddToVacationBalance), nameof(Domain.Application.AddToVacationBalance))]
    [MapProperty(nameof(ApplicationResource.HideBalanceForNextYear), nameof(Domain.Application.HideBalanceForNextYear))]
    [MapProperty(nameof(ApplicationResource.DisableForNextYear), nameof(Domain.Application.DisableForNextYear))]
    [MapProperty(nameof(ApplicationResource.DecreaseTimeBalance), nameof(Domain.Application.DecreaseTimeBalance))]
    [MapProperty(nameof(ApplicationResource.DecreaseTimeBalanceLimit), nameof(Domain.Application.DecreaseTimeBalanceLimit))]
    [MapProperty(nameof(ApplicationResource.StartDateFilter), nameof(Domain.Application.StartDateFilter))]
    [MapProperty(nameof(ApplicationResource.ShowValueField), nameof(Domain.Application.ShowValueField))]
    [MapProperty(nameof(ApplicationResource.BlockMonday), nameof(Domain.Application.BlockMonday))]
    [MapProperty(nameof(ApplicationResource.BlockTuesday), nameof(Domain.Application.BlockTuesday))]
    [MapProperty(nameof(ApplicationResource.BlockWednesday), nameof(Domain.Application.BlockWednesday))]
    [MapProperty(nameof(ApplicationResource.BlockThursday), nameof(Domain.Application.BlockThursday))]
    [MapProperty(nameof(ApplicationResource.BlockFriday), nameof(Domain.Application.BlockFriday))]
    [MapProperty(nameof(ApplicationResource.BlockSaturday), nameof(Domain.Application.BlockSaturday))]
    [MapProperty(nameof(ApplicationResource.BlockSunday), nameof(Domain.Application.BlockSunday))]
    [MapProperty(nameof(ApplicationResource.ShowOnQuickAccessBar), nameof(Domain.Application.ShowOnQuickAccessBar))]
    [MapProperty(nameof(ApplicationResource.ApplicationHeader), nameof(Domain.Application.ApplicationHeader))]
    [MapProperty(nameof(ApplicationResource.ApplicationFooter), nameof(Domain.Application.ApplicationFooter))]
    [MapProperty(nameof(ApplicationResource.AllowChangeDates), nameof(Domain.Application.AllowChangeDates))]
    [MapProperty(nameof(ApplicationResource.DailyWorkingTimeNormElementId), nameof(Domain.Application.DailyWorkingTimeNormElementId))]
    [MapProperty(nameof(ApplicationResource.DailyWorkingTimeNormParentId), nameof(Domain.Application.DailyWorkingTimeNormParentId))]
    [MapProperty(nameof(ApplicationResource.CalculationType), nameof(Domain.Application.CalculationType))]
    [MapProperty(nameof(ApplicationResource.ShowConflicts), nameof(Domain.Application.ShowConflicts))]
    [MapProperty(nameof(ApplicationResource.WorkTimeConflict), nameof(Domain.Application.WorkTimeConflict))]
    [MapProperty(nameof(ApplicationResource.NoteAcceptance), nameof(Domain.Application.NoteAcceptance))]
    [MapProperty(nameof(ApplicationResource.NoteReject), nameof(Domain.Application.NoteReject))]
    [MapProperty(nameof(ApplicationResource.UseSettlements), nameof(Domain.Application.UseSettlements))]
    [MapProperty(nameof(ApplicationResource.OmitScheduleCheckForCountedInDays), nameof(Domain.Application.OmitScheduleCheckForCountedInDays))]
    [MapProperty(nameof(ApplicationResource.DelegationExchangeRateCalculateMethod), nameof(Domain.Application.DelegationExchangeRateCalculateMethod))]
    [MapProperty(nameof(ApplicationResource.UseDelegations), nameof(Domain.Application.UseDelegations))]
    [MapProperty(nameof(ApplicationResource.DelegationDietCurrencySource), nameof(Domain.Application.DelegationDietCurrencySource))]
    [MapProperty(nameof(ApplicationResource.OtherCostCurrencySource), nameof(Domain.Application.OtherCostCurrencySource))]
    [MapProperty(nameof(ApplicationResource.HideAccounting), nameof(Domain.Application.HideAccounting))]
    [MapProperty(nameof(ApplicationResource.RequireDelegationSettlement), nameof(Domain.Application.RequireDelegationSettlement))]
    [MapProperty(nameof(ApplicationResource.RequireDelegationSettlementOnlyOnAdvanceTaken), nameof(Domain.Application.RequireDelegationSettlementOnlyOnAdvanceTaken))]
    [MapProperty(nameof(ApplicationResource.DelegationTimeToExpensesSettle), nameof(Domain.Application.DelegationTimeToExpensesSettle))]
    [MapProperty(nameof(ApplicationResource.DelegationSettlementMessage), nameof(Domain.Application.DelegationSettlementMessage))]
    [MapProperty(nameof(ApplicationResource.DelegationShowDetails), nameof(Domain.Application.DelegationShowDetails))]
    [MapProperty(nameof(ApplicationResource.DelegationAdvancePaymentAcceptanceApplicationId), nameof(Domain.Application.DelegationAdvancePaymentAcceptanceApplicationId))]
    [MapProperty(nameof(ApplicationResource.HrDataType), nameof(Domain.Application.ApplicationHrItemType))]
    [MapProperty(nameof(ApplicationResource.CollectiveDataInput), nameof(Domain.Application.ApplicationHrItemRangeMode))]
    [MapProperty(nameof(ApplicationResource.ApplicationHrItemUseGlobalDatePickers), nameof(Domain.Application.ApplicationHrItemUseGlobalDatePickers))]
    [MapProperty(nameof(ApplicationResource.VacationMaxBalanceId), nameof(Domain.Application.VacationMaxBalanceId))]
    [MapProperty(nameof(ApplicationResource.VacationMaxBalanceParentId), nameof(Domain.Application.VacationMaxBalanceParentId))]
    [MapProperty(nameof(ApplicationResource.CheckMinContinuityDays), nameof(Domain.Application.CheckMinContinuityDays))]
    [MapProperty(nameof(ApplicationResource.ValidateApplicationOfChildcare), nameof(Domain.Application.ValidateApplicationOfChildcare))]
    [MapProperty(nameof(ApplicationResource.MinContinuityDays), nameof(Domain.Application.MinContinuityDays))]
    [MapProperty(nameof(ApplicationResource.DelegationAllowAddingOnlyWorkTime), nameof(Domain.Application.DelegationAllowAddingOnlyWorkTime))]
    [MapProperty(nameof(ApplicationResource.DelegationRoleThatLeadsSettlementId), nameof(Domain.Application.DelegationRoleThatLeadsSettlementId))]
    [MapProperty(nameof(ApplicationResource.BankAccountElementId), nameof(Domain.Application.BankAccountElementId))]
    [MapProperty(nameof(ApplicationResource.BankAccountParentId), nameof(Domain.Application.BankAccountParentId))]
    [MapProperty(nameof(ApplicationResource.BankNameElementId), nameof(Domain.Application.BankNameElementId))]
    [MapProperty(nameof(ApplicationResource.BankNameParentId), nameof(Domain.Application.BankNameParentId))]
    [MapProperty(nameof(ApplicationResource.DelegationDictionaryId), nameof(Domain.Application.DelegationDictionaryId))]
    [MapProperty(nameof(ApplicationResource.DelegationProjectDictionaryId), nameof(Domain.Application.DelegationProjectDictionaryId))]
    [MapProperty(nameof(ApplicationResource.DelegationAdditionalKey), nameof(Domain.Application.DelegationAdditionalKey))]
    [MapProperty(nameof(ApplicationResource.DelegationAdditionalDictionaryId), nameof(Domain.Application.DelegationAdditionalDictionaryId))]
    [MapProperty(nameof(ApplicationResource.DelegationFormatNumber), nameof(Domain.Application.DelegationFormatNumber))]
    [MapProperty(nameof(ApplicationResource.DelegationMpkNumberParentId), nameof(Domain.Application.DelegationMpkNumberParentId))]
    [MapProperty(nameof(ApplicationResource.DelegationMpkNumberElementId), nameof(Domain.Application.DelegationMpkNumberElementId))]
    [MapProperty(nameof(ApplicationResource.DeputyIgnoreAbsenceValidation), nameof(Domain.Application.DeputyIgnoreAbsenceValidation))]
    [MapProperty(nameof(ApplicationResource.UseEmailService), nameof(Domain.Application.UseEmailService))]
    [MapProperty(nameof(ApplicationResource.SmsFallback), nameof(Domain.Application.SmsFallback))]
    [MapProperty(nameof(ApplicationResource.HourlyRestriction), nameof(Domain.Application.HourlyRestriction))]
    [MapProperty(nameof(ApplicationResource.HourlyRestrictionOnlyHours), nameof(Domain.Application.HourlyRestrictionOnlyHours))]
    [MapProperty(nameof(ApplicationResource.Color), nameof(Domain.Application.Color))]
    [MapProperty(nameof(ApplicationResource.UsePrint), nameof(Domain.Application.UsePrint))]
    [MapProperty(nameof(ApplicationResource.RequireAllPrints), nameof(Domain.Application.RequireAllPrints))]
    [MapProperty(nameof(ApplicationResource.DisablePrintingBeforeCreation), nameof(Domain.Application.DisablePrintingBeforeCreation))]
    [MapProperty(nameof(ApplicationResource.PrintType), nameof(Domain.Application.PrintType))]
    [MapProperty(nameof(ApplicationResource.PrintAccess), nameof(Domain.Application.PrintAccess))]
    [MapProperty(nameof(ApplicationResource.PrintAsAttachment), nameof(Domain.Application.PrintAsAttachment))]
    [MapProperty(nameof(ApplicationResource.PrintOnlySingleAttachment), nameof(Domain.Application.PrintOnlySingleAttachment))]
    [MapProperty(nameof(ApplicationResource.BlockInvalidContinuity), nameof(Domain.Application.BlockInvalidContinuity))]
    [MapProperty(nameof(ApplicationResource.PrintOnlyAccepted), nameof(Domain.Application.PrintOnlyAccepted))]
    [MapProperty(nameof(ApplicationResource.PrintAsAttachmentResourceId), nameof(Domain.Application.PrintAsAttachmentResourceId))]
    [MapProperty(nameof(ApplicationResource.AllowToPrintAfterCreate), nameof(Domain.Application.AllowToPrintAfterCreate))]
    [MapProperty(nameof(ApplicationResource.PrintTermsTitle), nameof(Domain.Application.PrintTermsTitle))]
    [MapProperty(nameof(ApplicationResource.HrValuesToUpperCase), nameof(Domain.Application.HrValuesToUpperCase))]
    [MapProperty(nameof(ApplicationResource.R2EventSubType), nameof(Domain.Application.R2EventSubType))]
    [MapProperty(nameof(ApplicationResource.UseBenefits), nameof(Domain.Application.UseBenefits))]
    [MapProperty(nameof(ApplicationResource.BenefitIncomeCertificateApplicationId), nameof(Domain.Application.BenefitIncomeCertificateApplicationId))]
    [MapProperty(nameof(ApplicationResource.BenefitRoles), nameof(Domain.Application.BenefitRoles))]
    [MapProperty(nameof(ApplicationResource.ResourceOperationType), nameof(Domain.Application.ResourceOperationType))]
    [MapProperty(nameof(ApplicationResource.ResourceBlockingMode), nameof(Domain.Application.ResourceBlockingMode))]
    [MapProperty(nameof(ApplicationResource.CancelApplicationMinMonth), nameof(Domain.Application.CancelApplicationMinMonth))]
    [MapProperty(nameof(ApplicationResource.CancelApplicationDays), nameof(Domain.Application.CancelApplicationDays))]
    [MapProperty(nameof(ApplicationResource.DeputyAcceptanceRequired), nameof(Domain.Application.DeputyAcceptanceRequired))]
    [MapProperty(nameof(ApplicationResource.IgnoreDeputyAcceptance), nameof(Domain.Application.IgnoreDeputyAcceptance))]
    [MapProperty(nameof(ApplicationResource.HideDeputyHrData), nameof(Domain.Application.HideDeputyHrData))]
    [MapProperty(nameof(ApplicationResource.RestrictDeputyToGroups), nameof(Domain.Application.RestrictDeputyToGroups))]
    [MapProperty(nameof(ApplicationResource.ShowMap), nameof(Domain.Application.ShowMap))]
    [MapProperty(nameof(ApplicationResource.AllowManualAddressInput), nameof(Domain.Application.AllowManualAddressInput))]
    [MapProperty(nameof(ApplicationResource.SubstantiationDescription), nameof(Domain.Application.SubstantiationDescription))]
    [MapProperty(nameof(ApplicationResource.AllowCreateConversation), nameof(Domain.Application.AllowCreateConversation))]
    [MapProperty(nameof(ApplicationResource.DeleteConversationAfterAccept), nameof(Domain.Application.DeleteConversationAfterAccept))]
    [MapProperty(nameof(ApplicationResource.FilterNoWorkTimeEvent), nameof(Domain.Application.FilterNoWorkTimeEvent))]
    [MapProperty(nameof(ApplicationResource.HideCountOfDaysWidget), nameof(Domain.Application.HideCountOfDaysWidget))]
    [MapProperty(nameof(ApplicationResource.HideAttachmentFromDeputy), nameof(Domain.Application.HideAttachmentFromDeputy))]
    [MapProperty(nameof(ApplicationResource.HideBalanceFromDeputy), nameof(Domain.Application.HideBalanceFromDeputy))]
    [MapProperty(nameof(ApplicationResource.ShowNameOnCompanyCalendar), nameof(Domain.Application.ShowNameOnCompanyCalendar))]
    [MapProperty(nameof(ApplicationResource.IncludeInCompanyCalendar), nameof(Domain.Application.IncludeInCompanyCalendar))]
    [MapProperty(nameof(ApplicationResource.AllowGroupApplicationIssuing), nameof(Domain.Application.AllowGroupApplicationIssuing))]
    [MapProperty(nameof(ApplicationResource.TurnOffSuggestingDefaultHours), nameof(Domain.Application.TurnOffSuggestingDefaultHours))]
    [MapProperty(nameof(ApplicationResource.TurnOffSuggestingDefaultDays), nameof(Domain.Application.TurnOffSuggestingDefaultDays))]
    [MapProperty(nameof(ApplicationResource.AllowPeriodicApplications), nameof(Domain.Application.AllowPeriodicApplications))]
    [MapProperty(nameof(ApplicationResource.PeriodicApplicationOnlyInWorkDays), nameof(Domain.Application.PeriodicApplicationOnlyInWorkDays))]
    [MapProperty(nameof(ApplicationResource.DisablePeriodicOccurrences), nameof(Domain.Application.DisablePeriodicOccurrences))]
    [MapProperty(nameof(ApplicationResource.EnableOnlyInitialAcceptationRestriction), nameof(Domain.Application.EnableOnlyInitialAcceptationRestriction))]
    [MapProperty(nameof(ApplicationResource.DateType), nameof(Domain.Application.DateType))]
    [MapProperty(nameof(ApplicationResource.SubstantiationAccess), nameof(Domain.Application.SubstantiationAccess))]
    [MapProperty(nameof(ApplicationResource.DeputyAccess), nameof(Domain.Application.DeputyAccess))]
    [MapProperty(nameof(ApplicationResource.DeputiesGetUserListAccess), nameof(Domain.Application.DeputiesGetUserListAccess))]
    [MapProperty(nameof(ApplicationResource.AutoAcceptInterval), nameof(Domain.Application.AutoAcceptInterval))]
    [MapProperty(nameof(ApplicationResource.DontIncludeOvertime), nameof(Domain.Application.DontIncludeOvertime))]
    [MapProperty(nameof(ApplicationResource.HrEventDefinitionId), nameof(Domain.Application.HrEventDefinitionId))]
    [MapProperty(nameof(ApplicationResource.AllowCreateForArchivalUsers), nameof(Domain.Application.AllowCreateForArchivalUsers))]
    [MapProperty(nameof(ApplicationResource.HrElementDefinitionId), nameof(Domain.Application.HrElementDefinitionId))]
    [MapProperty(nameof(ApplicationResource.CrossAllowedGroupsSkipStructure), nameof(Domain.Application.CrossAllowedGroupsSkipStructure))]
    [MapProperty(nameof(ApplicationResource.CalculateLocalDelegationLumpLimitByDateDifference), nameof(Domain.Application.CalculateLocalDelegationLumpLimitByDateDifference))]
    [MapProperty(nameof(ApplicationResource.DefaultVisibility), nameof(Domain.Application.DefaultVisibility))]
    [MapProperty(nameof(ApplicationResource.IsBonusApplication), nameof(Domain.Application.IsBonusApplication))]
    [MapProperty(nameof(ApplicationResource.RequireCancellationApplication), nameof(Domain.Application.RequireCancellationApplication))]
    [MapPropertyFromSource(nameof(Domain.Application.BonusConfiguration), Use = nameof(MapBonusConfiguration))]
    [MapProperty(nameof(source.ApplicationRelatedBalances), nameof(Domain.Application.ApplicationRelatedBalances), Use = nameof(MapRelatedBalanceApplications))]
    [MapProperty(nameof(source.HideAccountingRoles), nameof(Domain.Application.HideAccountingRoles), Use = nameof(MapHideAccountingRoles))]
    [MapProperty(nameof(ApplicationResource.DelegationCountries), nameof(Domain.Application.DelegationCountries), Use = nameof(MapDelegationCountries))]
    [MapProperty(nameof(ApplicationResource.DelegationDiets), nameof(Domain.Application.DelegationDiets), Use = nameof(MapDelegationDiets))]
    [MapProperty(nameof(ApplicationResource.DelegationKmAmounts), nameof(Domain.Application.DelegationKmAmounts), Use = nameof(MapDelegationKmAmounts))]
    [MapProperty(nameof(ApplicationResource.WorkTimeRoleIds), nameof(Domain.Application.WorkTimeAcceptanceRolePath), Use = nameof(MapDelegationWorkTimeRoles))]
    [MapProperty(nameof(ApplicationResource.WorkTimeAcceptanceQueue), nameof(Domain.Application.WorkTimeAcceptanceQueue), Use = nameof(MapWorkTimeAcceptanceQueueResources))]
    [MapProperty(nameof(ApplicationResource.AdditionalRoleIds), nameof(Domain.Application.AdditionalAcceptanceRolePath), Use = nameof(MapAdditionalRoles))]
    [MapProperty(nameof(ApplicationResource.AdditionalAcceptanceQueue), nameof(Domain.Application.AdditionalAcceptanceQueue), Use = nameof(MapAdditionalAcceptanceQueueResources))]
    [MapProperty(nameof(ApplicationResource.RoleIds), nameof(Domain.Application.AcceptanceRolePath), Use = nameof(MapRoles))]
    [MapProperty(nameof(ApplicationResource.AcceptanceQueue), nameof(Domain.Application.AcceptanceQueue), Use = nameof(MapAcceptanceQueueResources))]
    [MapProperty(nameof(ApplicationResource.ApplicationMultipleCreateConfiguration), nameof(Domain.Application.ApplicationMultipleCreateConfigurations), Use = nameof(MapMultiCompany))]
    [MapProperty(nameof(ApplicationResource.CrossAllowedGroups), nameof(Domain.Application.CrossAllowedGroups), Use = nameof(MapCrossAllowedApplicationGroups))]
    [MapProperty(nameof(ApplicationResource.OnlyInitialAcceptationRoles), nameof(Domain.Application.OnlyInitialAcceptationRoles), Use = nameof(MapOnlyInitialAcceptationRoles))]
    [MapProperty(nameof(ApplicationResource.RoleCreationPermits), nameof(Domain.Application.RoleCreationPermits), Use = nameof(MapApplicationRoleCreationPermit))]
    [MapProperty(nameof(ApplicationResource.RoleCreationRestrictions), nameof(Domain.Application.RoleCreationRestrictions), Use = nameof(MapApplicationRoleCreationRestriction))]
    [MapperIgnoreTarget(nameof(Domain.Application.ResourcesSkippingApplicationRequirement))]
    // The single kilometre rates are obsolete on the definition; the rates travel in DelegationKmAmounts.
    [MapperIgnoreTarget("DelegationKmCarSmallerAmount")]
    [MapperIgnoreTarget("DelegationKmCarBiggerAmount")]
    [MapperIgnoreTarget("DelegationKmMotorcycleAmount")]
    [MapperIgnoreTarget("DelegationKmMopedAmount")]
    public static partial void ApplyUpdate([MappingTarget] this Domain.Application target, ApplicationResource source);

    /// <summary>
    /// Every property mapped through this is stored inverted: a true from the form is saved as
    /// false on the entity, and false as true. Only the e-mail "...Disabled" flags in the attribute
    /// list above use it. Reusing it elsewhere would flip that property's stored meaning.
    /// </summary>
    [UserMapping(Default = false)]
    private static bool NegateBool(bool value)
        => !value;

    /// <summary>
    /// Builds the bonus settings from the flat bonus fields of the form. These four fields reach
    /// the entity only through this method, not through the property-by-property mapping.
    /// </summary>
    private static ApplicationBonusConfiguration? MapBonusConfiguration(ApplicationResource source)
    {
        // For a request type that is not a bonus request, the result is null, so any bonus
        // settings already stored on the entity are replaced by null. The bonus fields sent in the
        // form are then ignored.
        if (!source.IsBonusApplication)
        {
            // A form with IsBonusApplication false still yields null here even when an external
            // URL or HR elements were filled in. Code that reads BonusConfiguration afterwards
            // must therefore allow null.
            return null;
        }

        // Always a new object, never an update of the existing one. Fields of the stored
        // configuration that are not set here do not carry over.
        return new ApplicationBonusConfiguration
        {
            AllowBonusAcceptanceFinalizationByHr = source.AllowBonusAcceptanceFinalizationByHr,
            ExternalUrlForBonusAcceptanceSystem = source.ExternalUrlForBonusAcceptanceSystem,
            MaxEngagementHrElement = source.MaxEngagementHrElement ?? new(default, default),
            AcceptedBonusAmountHrElement = source.AcceptedBonusAmountHrElement ?? new(default, default),
        };
    }

    /// <summary>
    /// One relation per role id, in input order. Duplicate ids produce duplicate relations, and an
    /// empty list yields an empty collection.
    /// </summary>
    private static ICollection<ApplicationRoleOnlyInitRelation> MapOnlyInitialAcceptationRoles(List<int> roleIds)
        => roleIds
            .Select(x => new ApplicationRoleOnlyInitRelation { RoleId = x })
            .ToList();

    /// <summary>
    /// One permit relation per role id. Input order and duplicates are kept.
    /// </summary>
    private static ICollection<ApplicationRoleCreationPermitRelation> MapApplicationRoleCreationPermit(List<int> roleIds)
        => roleIds
            .Select(x => new ApplicationRoleCreationPermitRelation { RoleId = x })
            .ToList();

    /// <summary>
    /// One restriction relation per role id. Input order and duplicates are kept.
    /// </summary>
    private static ICollection<ApplicationRoleCreationRestrictionRelation> MapApplicationRoleCreationRestriction(List<int> roleIds)
        => roleIds
            .Select(x => new ApplicationRoleCreationRestrictionRelation { RoleId = x })
            .ToList();

    /// <summary>
    /// One relation per group id. Input order and duplicates are kept, and an empty list yields an
    /// empty collection.
    /// </summary>
    private static ICollection<CrossAllowedApplicationGroup> MapCrossAllowedApplicationGroups(List<int> groups)
        => groups.Select(x => new CrossAllowedApplicationGroup() { GroupId = x }).ToList();

    /// <summary>
    /// Turns each related request type id into one balance relation. The returned list becomes the
    /// entity's collection, so ids missing from the form are no longer linked.
    /// </summary>
    private static ICollection<ApplicationRelatedBalance> MapRelatedBalanceApplications(ICollection<int> applicationRelatedBalances)
    {
        // A new list is built on each call instead of editing the entity's current relations. Each
        // element starts with only RelatedApplicationId set, and every other property keeps its
        // default.
        var collection = new List<ApplicationRelatedBalance>();

        // An empty input gives a fresh empty list, not null, so the entity ends up with no related
        // balances.
        if (applicationRelatedBalances.Count == 0)
        {
            // The same new, empty list is returned. The caller always gets a collection it can
            // enumerate, even when the form sent no related balances.
            return collection;
        }

        // The relations are built in whatever order the incoming collection enumerates. Nothing
        // here sorts, filters or removes duplicates, so the input [5, 5] gives two relations that
        // both point at 5.
        foreach (var relation in applicationRelatedBalances)
        {
            // Only the related application id is set on the new relation. No link back to the
            // owning entity and no key of its own is assigned in this method.
            collection.Add(new ApplicationRelatedBalance() { RelatedApplicationId = relation });
        }

        // The result holds exactly one relation per input element. An input of [5, 9] gives two
        // relations with RelatedApplicationId 5 and 9.
        return collection;
    }

    /// <summary>
    /// Turns each role id into one hide-accounting relation. Duplicates and input order are kept.
    /// </summary>
    private static ICollection<ApplicationHideAccountingRole> MapHideAccountingRoles(ICollection<int> hideAccountingRoleIds)
    {
        // This is a new list for each call. Relations already on the entity are not reused or
        // edited here, and only RoleId is set on each new element.
        var collection = new List<ApplicationHideAccountingRole>();

        // An empty input still gives an empty list, never null.
        if (hideAccountingRoleIds.Count == 0)
        {
            // The empty list is returned as it is, so callers can iterate without a null check. A
            // form with no hide-accounting roles leaves the mapped collection empty.
            return collection;
        }

        // Elements are processed in the order the collection enumerates them. A role id that
        // appears twice produces two relations.
        foreach (var relation in hideAccountingRoleIds)
        {
            // Each new relation gets only the role id. For example, [2, 8] produces RoleId 2 and
            // RoleId 8, and all other properties keep their defaults.
            collection.Add(new ApplicationHideAccountingRole() { RoleId = relation });
        }

        // The count of the result always equals the count of the input, because every element adds
        // exactly one relation and none is skipped.
        return collection;
    }

    /// <summary>
    /// Only ApplicationId is taken from each entry. Any other data on the entry is not mapped.
    /// </summary>
    private static ICollection<ApplicationMultipleCreateConfiguration> MapMultiCompany(IList<MultiCompany> multiCompanies)
    {
        // A new list collects one configuration per incoming entry. The configurations already on
        // the entity are not edited in place.
        var model = new List<ApplicationMultipleCreateConfiguration>();

        // An empty input gives an empty list, never null.
        if (multiCompanies.Count == 0)
        {
            // If the form sent no entries, the result is an empty list rather than null, and the
            // entity ends up with no multiple-create configurations.
            return model;
        }

        // The loop walks the entries in list order, and nothing is filtered out. Two entries with
        // the same ApplicationId become two configurations.
        foreach (var c in multiCompanies)
        {
            // For example, entries with ApplicationId 10 and 12 give two configurations carrying
            // 10 and 12. No other property of the new configuration is set.
            model.Add(new ApplicationMultipleCreateConfiguration()
            {
                ApplicationId = c.ApplicationId,
            });
        }

        // The result has one configuration per incoming MultiCompany, in the same order as the
        // input.
        return model;
    }

    /// <summary>
    /// The position in the incoming list becomes the step's Order, starting at 0. For example,
    /// types [A, B, C] become Order 0, 1 and 2. Reordering the form's list therefore reorders the
    /// queue.
    /// </summary>
    private static ICollection<ApplicationDelegationWorkTimeAcceptanceRoleQueue> MapWorkTimeAcceptanceQueueResources(IList<ApplicationAcceptanceQueueResource> acceptanceQueueResources)
    {
        // A new list of work-time queue steps is built. The existing steps on the entity are not
        // reused, so every step comes out with a freshly computed Order.
        var model = new List<ApplicationDelegationWorkTimeAcceptanceRoleQueue>();

        // This check reads Count directly, so the method expects a list object. A null argument
        // would throw before any step is built.
        if (acceptanceQueueResources.Count == 0)
        {
            // An empty form queue yields an empty step list. The entity then has no work-time
            // acceptance queue steps.
            return model;
        }

        // The short counter is assigned straight to Order, so Order holds a short.
        for (short i = 0; i < acceptanceQueueResources.Count; i++)
        {
            // Only Type is read from each resource item. Any other data on the item does not reach
            // the new step.
            model.Add(new ApplicationDelegationWorkTimeAcceptanceRoleQueue()
            {
                Order = i,
                Type = acceptanceQueueResources[i].Type,
            });
        }

        // The steps come back with Order values 0 up to Count minus 1, with no gaps. For example,
        // three incoming items give Order 0, 1 and 2.
        return model;
    }

    /// <summary>
    /// Same scheme as the work-time queue: Order is the zero-based index in the form's list, and
    /// only Type is copied from each item.
    /// </summary>
    private static ICollection<ApplicationAdditionalAcceptanceRoleQueue> MapAdditionalAcceptanceQueueResources(IList<ApplicationAcceptanceQueueResource> additionalAcceptanceQueue)
    {
        // A new list receives the additional queue steps. Earlier steps on the entity are neither
        // reused nor merged.
        var model = new List<ApplicationAdditionalAcceptanceRoleQueue>();

        // Count is read without a null check, so a list must be passed, even when it is empty.
        if (additionalAcceptanceQueue.Count == 0)
        {
            // No items means no additional acceptance steps, and the empty list is returned rather
            // than null.
            return model;
        }

        // Here the short counter is assigned straight to Order, as in the other queue maps. The
        // index in the form's list becomes the step's position.
        for (short i = 0; i < additionalAcceptanceQueue.Count; i++)
        {
            // Each step copies only Type from the resource item at index i. For example, item
            // types [X, Y] become X with Order 0 and Y with Order 1.
            model.Add(new ApplicationAdditionalAcceptanceRoleQueue()
            {
                Order = i,
                Type = additionalAcceptanceQueue[i].Type,
            });
        }

        // The steps come back in input order, and their Order values are consecutive from 0.
        return model;
    }

    /// <summary>
    /// This is the main acceptance queue. Order is the zero-based list index, so the first entry
    /// gets Order 0.
    /// </summary>
    private static ICollection<ApplicationAcceptanceQueue> MapAcceptanceQueueResources(IList<ApplicationAcceptanceQueueResource> acceptanceQueue)
    {
        // A new list is built for the main acceptance queue. Each step is a new object, so the
        // Order values are recomputed rather than kept from before.
        var model = new List<ApplicationAcceptanceQueue>();

        // Count is read directly from the argument, so this method, like the other queue maps,
        // needs a list that is not null.
        if (acceptanceQueue.Count == 0)
        {
            // An empty incoming queue produces an empty list, so the entity ends up with no main
            // acceptance steps.
            return model;
        }

        // The short counter is assigned directly to Order.
        for (short i = 0; i < acceptanceQueue.Count; i++)
        {
            // The item at index i becomes a step with Order i and the same Type. For example, [A,
            // B] gives A at Order 0 and B at Order 1. Nothing else is copied from the item.
            model.Add(new ApplicationAcceptanceQueue()
            {
                Order = i,
                Type = acceptanceQueue[i].Type,
            });
        }

        // The list comes back in input order with Order values 0 up to Count minus 1. Moving an
        // item in the form changes its step's Order.
        return model;
    }

    /// <summary>
    /// The acceptance role path follows list order. For example, roles [7, 3] become RoleId 7 with
    /// Order 0 and RoleId 3 with Order 1. The same role may appear more than once, each time at its
    /// own position.
    /// </summary>
    private static ICollection<ApplicationAcceptanceRolePath> MapRoles(IList<ApplicationRoleQueueResource> roleIds)
    {
        // A new list is built for the acceptance role path. Each role entry becomes one path
        // element, and nothing is carried over from the path already stored.
        var relative = new List<ApplicationAcceptanceRolePath>();

        // Count is read directly, so a list object is expected. An empty list yields an empty role
        // path.
        if (roleIds.Count == 0)
        {
            // An empty incoming list leaves no acceptance roles, and the empty list is returned
            // rather than null.
            return relative;
        }

        // This loop uses an int counter, unlike the queue maps. Order receives the index as an
        // int.
        for (var i = 0; i < roleIds.Count; i++)
        {
            // The resource item supplies both RoleId and FinalAcceptationQueueSkip. Any other data
            // on it is ignored.
            var role = roleIds[i];
            // FinalAcceptationQueueSkip is carried per entry, so each step keeps its own setting.
            relative.Add(new ApplicationAcceptanceRolePath()
            {
                RoleId = role.RoleId,
                Order = i,
                FinalAcceptationQueueSkip = role.FinalAcceptationQueueSkip,
            });
        }

        // The path length always equals the number of incoming role entries. Nothing is skipped or
        // merged, even when two entries share a RoleId.
        return relative;
    }

    /// <summary>
    /// Maps the work-time role ids to a path whose Order is each id's zero-based index. An empty
    /// list gives an empty path.
    /// </summary>
    private static ICollection<ApplicationAcceptanceDelegationWorkTimeRolePath> MapDelegationWorkTimeRoles(IList<int> roleIds)
    {
        // A new list receives the work-time role path. Its elements are built from bare ids, so
        // there is no per-step skip flag here as there is in MapRoles.
        var relative = new List<ApplicationAcceptanceDelegationWorkTimeRolePath>();

        // Like the other helpers, this check reads Count directly, so a list must be passed.
        if (roleIds.Count == 0)
        {
            // No work-time role ids means the work-time role path ends up empty.
            return relative;
        }

        // The loop index becomes Order, so the path follows the order of the form's list.
        for (var i = 0; i < roleIds.Count; i++)
        {
            // Each element of the input is the role id itself rather than a resource item.
            int role = roleIds[i];
            // For example, the ids [4, 4, 9] give RoleId 4 with Order 0, RoleId 4 with Order 1 and
            // RoleId 9 with Order 2. A repeated id keeps each of its positions.
            relative.Add(new ApplicationAcceptanceDelegationWorkTimeRolePath()
            {
                RoleId = role,
                Order = i,
            });
        }

        // The path has exactly one element per incoming id, with Order values running from 0.
        return relative;
    }

    /// <summary>
    /// Maps the additional acceptance role ids the same way: Order is the zero-based index, and
    /// duplicates are kept.
    /// </summary>
    private static ICollection<ApplicationAcceptanceAdditionalRolePath> MapAdditionalRoles(IList<int> roleIds)
    {
        // A new list receives the additional acceptance role path. No element of the path already
        // stored is reused.
        var roles = new List<ApplicationAcceptanceAdditionalRolePath>();

        // Count is read directly, so a list object is needed. An empty list is handled by the
        // early return below.
        if (roleIds.Count == 0)
        {
            // An empty input leaves the additional role path empty, and the empty list is returned
            // rather than null.
            return roles;
        }

        // The zero-based loop index gives each role its Order, so the first id in the form gets
        // Order 0.
        for (var i = 0; i < roleIds.Count; i++)
        {
            // The element is a plain role id. No other per-step data is available in this input.
            var role = roleIds[i];
            // For example, the ids [6, 2] give RoleId 6 with Order 0 and RoleId 2 with Order 1,
            // and the path keeps that order.
            roles.Add(new ApplicationAcceptanceAdditionalRolePath()
            {
                RoleId = role,
                Order = i,
            });
        }

        // The result has one path element per input id, in input order.
        return roles;
    }

    /// <summary>
    /// Each diet rate keeps its own expiry date, converted from the form's date value with
    /// ToDateTime. List order is preserved, and no sorting or de-duplication is done.
    /// </summary>
    private static ICollection<ApplicationDelegationDiet> MapDelegationDiets(IList<ApplicationDelegationDietResource> delegationDiets)
        => delegationDiets.Select(d => new ApplicationDelegationDiet()
        {
            ExpiryDate = d.ExpiryDate.ToDateTime(),
            DelegationDietAmount = d.DelegationDietAmount,
        }).ToList();

    /// <summary>
    /// One country relation per country id. Duplicates are kept, and an empty input gives an empty
    /// list.
    /// </summary>
    private static ICollection<ApplicationCountry> MapDelegationCountries(ICollection<int> delegationCountries)
    {
        // A new list receives the country relations. Each relation carries only CountryId.
        var countries = new List<ApplicationCountry>();

        // Count is read directly, so the collection passed in must not be null.
        if (delegationCountries.Count == 0)
        {
            // An empty input leaves the entity with no delegation countries, and the empty list is
            // returned rather than null.
            return countries;
        }

        // Countries are added in the order the input collection enumerates them, without sorting
        // or removing duplicates.
        foreach (var c in delegationCountries)
        {
            // For example, the ids [1, 1, 3] give three relations with CountryId 1, 1 and 3. No
            // other property of the relation is set.
            countries.Add(new ApplicationCountry()
            {
                CountryId = c,
            });
        }

        // The count of the result always equals the count of the input, because each country id
        // adds exactly one relation.
        return countries;
    }

    /// <summary>
    /// Each mileage rate entry copies all four vehicle-class amounts together with its converted
    /// expiry date. List order is preserved.
    /// </summary>
    private static ICollection<ApplicationDelegationKmAmount> MapDelegationKmAmounts(IList<ApplicationDelegationKmAmountResource> delegationKmAmounts)
        => delegationKmAmounts.Select(d => new ApplicationDelegationKmAmount()
        {
            ExpiryDate = d.ExpiryDate.ToDateTime(),
            DelegationKmMopedAmount = d.DelegationKmMopedAmount,
            DelegationKmMotorcycleAmount = d.DelegationKmMotorcycleAmount,
            DelegationKmCarBiggerAmount = d.DelegationKmCarBiggerAmount,
            DelegationKmCarSmallerAmount = d.DelegationKmCarSmallerAmount,
        }).ToList();

    /// <summary>
    /// Mapperly generates this method. Because source is nullable, a null source returns null. Only
    /// Type and HrComponent are mapped explicitly.
    /// </summary>
    [MapProperty(nameof(ApplicationDecisionUserDataPreviewResource.Type), nameof(ApplicationDecisionUserDataPreview.Type))]
    [MapProperty(nameof(ApplicationDecisionUserDataPreviewResource.HrComponent), nameof(ApplicationDecisionUserDataPreview.HrComponent))]
    private static partial ApplicationDecisionUserDataPreview? MapToApplicationDecisionUserDataPreview(ApplicationDecisionUserDataPreviewResource? source);
}

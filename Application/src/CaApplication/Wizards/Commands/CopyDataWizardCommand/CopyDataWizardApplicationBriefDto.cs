/*
 * Carries an application's settings through the copy-data wizard, using AutoMapper in both
 * directions. Mapping registers two maps. The first reads a Domain.Application into this DTO: most
 * members copy by matching name, and four are spelled out because their names or paths differ. The
 * second writes a DTO back onto a Domain.Application, but skips its key, its reference ids and
 * several role and visibility collections. Those members on the destination are left untouched, so
 * this map copies behaviour settings without re-pointing the target at the source's related
 * records.
 */
using System.Collections.Generic;
using AutoMapper;
using Domain;
using Domain.Abstractions;

namespace Application.CaApplication.Wizards.Commands.CopyDataWizardCommand
{
    /// <summary>
    /// Implementing IMapFrom&lt;Domain.Application&gt; gives the class its Mapping(Profile) hook.
    /// The element types of the collection members below need their own maps in the same
    /// configuration for the collections to be copied.
    /// </summary>
    public class CopyDataWizardApplicationBriefDto : IMapFrom<Domain.Application>
    {
        /// <summary>
        /// Read from the source on the way in, but ignored on the way back, so mapping onto an
        /// existing Application never changes its Id.
        /// </summary>
        public int Id { get; set; }
        public short Order { get; set; }
        public string Name { get; set; }
        public string Shortcut { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
        /// <summary>
        /// Flattened from Category.Name by the explicit MapFrom in the first map. AutoMapper guards
        /// the member chain in such expressions, so a source with no Category yields null here
        /// instead of throwing.
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// This id pair, like the bank account, bank name and daily norm pairs and
        /// HrEventDefinitionId below, is filled by the first map and explicitly ignored by the
        /// second. The destination keeps its own references whatever values these hold.
        /// </summary>
        public int? VacationBalanceId { get; set; }
        public int? VacationBalanceParentId { get; set; }

        public int? BankAccountElementId { get; set; }
        public int? BankAccountParentId { get; set; }

        public int? BankNameElementId { get; set; }
        public int? BankNameParentId { get; set; }

        public int? DailyWorkingTimeNormElementId { get; set; }
        public int? DailyWorkingTimeNormParentId { get; set; }

        /// <summary>
        /// HrEventDefinitionId is ignored on the way back, and HrEventDefinitionName is only ever
        /// read, from HrEventDefinition.Name. No path in either map sets the destination's event
        /// definition.
        /// </summary>
        public int? HrEventDefinitionId { get; set; }
        public string HrEventDefinitionName { get; set; }

        public string ImportScheduleName { get; set; }
        public bool TimeRequired { get; set; }
        public bool AllowHoursOnlyInsideSchedules { get; set; }
        public int? NumberOfDaysBack { get; set; }
        public bool NotEarlierThanTheCurrentMonth { get; set; }
        public bool HideBalanceForNextYear { get; set; }
        public bool DisableForNextYear { get; set; }
        public bool DecreaseTimeBalance { get; set; }
        /// <summary>
        /// Plain int, unlike NumberOfDaysBack and StartDateFilter, so it defaults to 0 rather than
        /// null when the source gives nothing.
        /// </summary>
        public int DecreaseTimeBalanceLimit { get; set; }
        public int? StartDateFilter { get; set; }
        public bool ShowValueField { get; set; }
        public bool BlockMonday { get; set; }
        public bool BlockTuesday { get; set; }
        public bool BlockWednesday { get; set; }
        public bool BlockThursday { get; set; }
        public bool BlockFriday { get; set; }
        public bool BlockSaturday { get; set; }
        public bool BlockSunday { get; set; }
        public bool AllowChangeDates { get; set; }
        /// <summary>
        /// Enum members such as this one and the note, print, date and access options copy by value
        /// under the same member name in both maps.
        /// </summary>
        public ApplicationCalculationType CalculationType { get; set; }

        public bool ShowConflicts { get; set; }

        public bool WorkTimeConflict { get; set; }

        public NoteFieldOptions NoteAcceptance { get; set; }

        public NoteFieldOptions NoteReject { get; set; }

        public bool UseSettlements { get; set; }

        public bool OmitScheduleCheckForCountedInDays { get; set; }

        public bool UseDelegations { get; set; }

        public bool RequireDelegationSettlement { get; set; }
        public bool RequireDelegationSettlementOnlyOnAdvanceTaken { get; set; }
        public int DelegationTimeToExpensesSettle { get; set; }
        public string DelegationSettlementMessage { get; set; }
        public bool DelegationShowDetails { get; set; }

        public bool UseHrItem { get; set; }
        public bool HrItemSettlementModule { get; set; }
        public bool HrItemDefaultValue { get; set; }

        /// <summary>
        /// The 14 applies only to a DTO built with new and not yet mapped. The first map assigns
        /// the source value even when it is null. For example, a source with MinContinuityDays =
        /// null leaves null here, not 14. A source with 30 gives 30.
        /// </summary>
        public int? MinContinuityDays { get; set; } = 14;
        /// <summary>
        /// Paired with MinContinuityDays; the flag is copied separately, so 14 can sit here while
        /// the check is off.
        /// </summary>
        public bool CheckMinContinuityDays { get; set; }
        public bool ValidateApplicationOfChildcare { get; set; }

        /// <summary>
        /// Collections start as empty lists, so code reading a new DTO does not meet null. The
        /// first map fills this one from the source's HrItems by name. The second map ignores
        /// HrItems, so the target's items are not replaced.
        /// </summary>
        public ICollection<CopyDataWizardApplicationHrItem> HrItems { get; set; } = new List<CopyDataWizardApplicationHrItem>();
        /// <summary>
        /// Not in the second map's ignore list, so diets are copied by name in both directions, as
        /// are the four per-kilometre amounts below.
        /// </summary>
        public ICollection<CopyDataWizardApplicationDelegationDietBriefDto> DelegationDiets { get; set; } = new List<CopyDataWizardApplicationDelegationDietBriefDto>();
        public decimal DelegationKmCarSmallerAmount { get; set; }
        public decimal DelegationKmCarBiggerAmount { get; set; }
        public decimal DelegationKmMotorcycleAmount { get; set; }
        public decimal DelegationKmMopedAmount { get; set; }

        public bool DeputyIgnoreAbsenceValidation { get; set; }

        /// <summary>
        /// Ignored on the way back. WorkTimeAcceptanceQueue on the next line is not, so it is
        /// mapped by matching name like the other unlisted members.
        /// </summary>
        public ICollection<CopyDataWizardApplicationAcceptanceDelegationWorkTimeRolePath> WorkTimeAcceptanceRolePath { get; set; } = new List<CopyDataWizardApplicationAcceptanceDelegationWorkTimeRolePath>();
        public ICollection<CopyDataWizardApplicationDelegationWorkTimeAcceptanceRoleQueue> WorkTimeAcceptanceQueue { get; set; } = new List<CopyDataWizardApplicationDelegationWorkTimeAcceptanceRoleQueue>();
        /// <summary>
        /// Ignored on the way back, like WorkTimeAcceptanceRolePath and AcceptanceRolePaths' source
        /// member AcceptanceRolePath.
        /// </summary>
        public ICollection<CopyDataWizardApplicationAcceptanceAdditionalRolePath> AdditionalAcceptanceRolePath { get; set; } = new List<CopyDataWizardApplicationAcceptanceAdditionalRolePath>();
        /// <summary>
        /// The plural name differs from the source member AdditionalAcceptanceQueue, so the first
        /// map binds it explicitly with MapFrom.
        /// </summary>
        public ICollection<CopyDataWizardApplicationAdditionalAcceptanceRoleQueue> AdditionalAcceptanceQueues { get; set; } = new List<CopyDataWizardApplicationAdditionalAcceptanceRoleQueue>();
        /// <summary>
        /// Bound to the source's singular AcceptanceRolePath by MapFrom for the same reason. The
        /// second map ignores AcceptanceRolePath on the destination, so role paths flow only from
        /// entity to DTO.
        /// </summary>
        public ICollection<CopyDataWizardApplicationAcceptanceRolePath> AcceptanceRolePaths { get; set; } = new List<CopyDataWizardApplicationAcceptanceRolePath>();
        public ICollection<CopyDataWizardApplicationAcceptanceQueue> AcceptanceQueue { get; set; } = new List<CopyDataWizardApplicationAcceptanceQueue>();
        /// <summary>
        /// Group and role visibility are read from the source but ignored by the second map, so the
        /// target keeps its own visibility rules.
        /// </summary>
        public ICollection<CopyDataWizardApplicationGroupVisibility> GroupVisibility { get; set; } = new List<CopyDataWizardApplicationGroupVisibility>();
        public ICollection<CopyDataWizardApplicationRoleVisibility> RoleVisibility { get; set; } = new List<CopyDataWizardApplicationRoleVisibility>();
        /// <summary>
        /// Attachment definitions are absent from the ignore list and are therefore mapped by
        /// matching name in both directions.
        /// </summary>
        public ICollection<CopyDataWizardAttachmentDefinition> AttachmentDefinitions { get; set; } = new List<CopyDataWizardAttachmentDefinition>();
        
        public bool UseEmailService { get; set; }
        public bool EmailAcceptanceButtonsDisabled { get; set; }
        public bool EmailShowApplicationButtonDisabled { get; set; }

        public string Color { get; set; }

        public string PrintHtml { get; set; }
        public bool UsePrint { get; set; }
        public ApplicationPrintType PrintType { get; set; }
        public ApplicationFieldAccess PrintAccess { get; set; }
        public string PrintTermsTitle { get; set; }
        
        /// <summary>
        /// From here on, each notification event has up to five members: subtitle, title, HTML
        /// body, a Disabled flag and an SMS text. All of them map by matching name in both
        /// directions. A new event needs a same-named member on Domain.Application, or neither map
        /// will carry it.
        /// </summary>
        public string EmailHtmlRemovedFromErpSubTitle { get; set; }
        public string EmailHtmlRemovedFromErpTitle { get; set; }
        public string EmailHtmlRemovedFromErp { get; set; }
        public bool EmailHtmlRemovedFromErpDisabled { get; set; }
        public string SmsRemovedFromErpMessage { get; set; }
        
        public string EmailHtmlErpErrorSubTitle { get; set; }
        public string EmailHtmlErpErrorTitle { get; set; }
        public string EmailHtmlErpError { get; set; }
        public bool EmailHtmlErpErrorDisabled { get; set; }
        public string SmsErpErrorMessage { get; set; }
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
        public string EmailHtmlAcceptanceUserTitle { get; set; }
        public string EmailHtmlAcceptanceUserSubTitle { get; set; }
        public string EmailHtmlAcceptanceUser { get; set; }
        public bool EmailHtmlAcceptanceUserDisabled { get; set; }
        public string SmsAcceptanceUserMessage { get; set; }
        public string EmailHtmlAcceptanceUserWithoutLastAcceptancePersonTitle { get; set; }
        public string EmailHtmlAcceptanceUserWithoutLastAcceptancePersonSubTitle { get; set; }
        public string EmailHtmlAcceptanceUserWithoutLastAcceptancePerson { get; set; }
        public bool EmailHtmlAcceptanceUserWithoutLastAcceptancePersonDisabled { get; set; }
        public string SmsAcceptanceUserWithoutLastAcceptancePersonMessage { get; set; }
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
        public string EmailHtmlAttachmentUploadedSubTitle { get; set; }
        public string EmailHtmlAttachmentUploadedTitle { get; set; }
        public string EmailHtmlAttachmentUploaded { get; set; }
        public bool EmailHtmlAttachmentUploadedDisabled { get; set; }
        public string SmsAttachmentUploadedMessage { get; set; }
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

        /// <summary>
        /// The deputy, map, conversation, visibility and calendar flags from here down are plain
        /// booleans copied by name both ways.
        /// </summary>
        public bool DeputyAcceptanceRequired { get; set; }
        public bool IgnoreDeputyAcceptance { get; set; }
        public bool RestrictDeputyToGroups { get; set; }

        public bool ShowMap { get; set; }
        public bool AllowCreateConversation { get; set; }
        public bool DeleteConversationAfterAccept { get; set; }

        public bool FilterNoWorkTimeEvent { get; set; }
        public bool HideCountOfDaysWidget { get; set; }
        public bool HideAttachmentFromDeputy { get; set; }
        public bool HideBalanceFromDeputy { get; set; }
        
        public bool ShowNameOnCompanyCalendar { get; set; }
        public bool IncludeInCompanyCalendar { get; set; }

        public ApplicationDateType DateType { get; set; }

        public ApplicationFieldAccess SubstantiationAccess { get; set; }
        public ApplicationFieldAccess DeputyAccess { get; set; }
        public ApplicationDeputyAccess DeputiesGetUserListAccess { get; set; }
        
        /// <summary>
        /// Null comes through unchanged in both maps; it is never replaced by a default.
        /// </summary>
        public int? AutoAcceptInterval { get; set; }

        /// <summary>
        /// Registers both directions on the given profile. Both maps must be registered for copying
        /// to work: the first builds the wizard's view of an application, and the second applies
        /// that view onto an Application.
        /// </summary>
        public void Mapping(Profile profile)
        {
            // Only the members that cannot be matched by name are configured here. These are two
            // flattened names and two renamed collections; every other member relies on
            // AutoMapper's same-name convention.
            profile.CreateMap<Domain.Application, CopyDataWizardApplicationBriefDto>()
                .ForMember(d => d.CategoryName, opt => opt.MapFrom(s => s.Category.Name))
                .ForMember(d => d.HrEventDefinitionName, opt => opt.MapFrom(src => src.HrEventDefinition.Name))
                .ForMember(d => d.AcceptanceRolePaths, opt => opt.MapFrom(src => src.AcceptanceRolePath))
                .ForMember(d => d.AdditionalAcceptanceQueues, opt => opt.MapFrom(src => src.AdditionalAcceptanceQueue));

            // Each Ignore leaves that destination member as it was before the map ran, so it is
            // unchanged when mapping onto an existing entity and at its initial value when
            // AutoMapper creates a new one. Members not listed are overwritten from the DTO,
            // including nulls and empty collections.
            profile.CreateMap<CopyDataWizardApplicationBriefDto, Domain.Application>()
                .ForMember(dest => dest.Id, opt => opt.Ignore())
                .ForMember(dest => dest.VacationBalanceId, opt => opt.Ignore())
                .ForMember(dest => dest.VacationBalanceParentId, opt => opt.Ignore())
                .ForMember(dest => dest.HrItems, opt => opt.Ignore())
                .ForMember(dest => dest.BankAccountElementId, opt => opt.Ignore())
                .ForMember(dest => dest.BankAccountParentId, opt => opt.Ignore())
                .ForMember(dest => dest.BankNameElementId, opt => opt.Ignore())
                .ForMember(dest => dest.BankNameParentId, opt => opt.Ignore())
                .ForMember(dest => dest.HrEventDefinitionId, opt => opt.Ignore())
                .ForMember(dest => dest.DailyWorkingTimeNormElementId, opt => opt.Ignore())
                .ForMember(dest => dest.DailyWorkingTimeNormParentId, opt => opt.Ignore())
                .ForMember(dest => dest.WorkTimeAcceptanceRolePath, opt => opt.Ignore())
                .ForMember(dest => dest.AdditionalAcceptanceRolePath, opt => opt.Ignore())
                .ForMember(dest => dest.AcceptanceRolePath, opt => opt.Ignore())
                .ForMember(dest => dest.GroupVisibility, opt => opt.Ignore())
                .ForMember(dest => dest.RoleVisibility, opt => opt.Ignore());
        }
    }
}

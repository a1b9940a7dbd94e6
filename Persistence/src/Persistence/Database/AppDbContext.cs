/*
 * Defines the Entity Framework Core context that maps the application's domain entities. It
 * extends the ASP.NET Core Identity tables for ApplicationUser and exposes the entities to the
 * application layer through IAppDbContext. Each DbSet property registers an entity type and,
 * unless configured otherwise, names its table. Conventions attach value converters to two domain
 * value types across the whole model. On each asynchronous save the context first takes and clears
 * the domain events raised by tracked entities, then publishes them one by one through MediatR,
 * and only after that writes all tracked changes, so changes handlers make to tracked entities go
 * into that same write.
 */
using Application.Abstractions;
using Domain;
using MediatR;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Domain.Abstractions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using PayrollValue = Domain.PayrollValue;

namespace Persistence.Database;

public partial class AppDbContext : IdentityDbContext<ApplicationUser>, IAppDbContext
{
    /// <summary>
    /// Being readonly, it can only be assigned during construction, so the context keeps one
    /// mediator for its whole lifetime.
    /// </summary>
    private readonly IMediator _mediator;

    /// <summary>
    /// The options are handed straight to IdentityDbContext, which takes provider and connection
    /// settings from them. The generic DbContextOptions&lt;AppDbContext&gt; ties those options to
    /// this context type.
    /// </summary>
    public AppDbContext(DbContextOptions<AppDbContext> options, IMediator mediator)
        : base(options)
    {
        // No null check is made here. A null mediator would only fail when SaveChangesAsync
        // publishes its first event, and a save with no pending events never uses it.
        _mediator = mediator;
    }
    
    /// <summary>
    /// EF Core finds entity types through these public DbSet properties. When a table name is not
    /// configured explicitly, it comes from the property name rather than the entity type. Renaming
    /// a property is therefore a schema change that needs a migration. Removing a set whose type no
    /// navigation reaches takes the type out of the model, and the next migration would drop its
    /// table.
    /// </summary>
    public DbSet<UserApplicationUsedBalance> UserApplicationUsedBalances { get; set; }
    public DbSet<UserApplicationDelegationAdvancePayment> UserApplicationDelegationAdvancePayments { get; set; }
    public DbSet<UserApplicationDelegationAdvancePaymentChangelog> UserApplicationDelegationAdvancePaymentChangelogs { get; set; }

    public DbSet<ApplicationHrItemDefaultValueRuleAdditionalParameterValue> ApplicationHrItemDefaultValueRuleAdditionalParameterValues { get; set; }
    public DbSet<ApplicationHrItemDefaultValue> ApplicationHrItemDefaultValues { get; set; }
    public DbSet<ApplicationHrItemDefaultValueRule> ApplicationHrItemDefaultValueRules { get; set; }
    public DbSet<ApplicationHrItemDefaultValueRuleAdditionalParameter> ApplicationHrItemDefaultValueRuleAdditionalParameters { get; set; }
    public DbSet<CurrencyRequestLog> CurrencyRequestLogs { get; set; }

    public DbSet<Currency> Currencies { get; set; }
    public DbSet<Country> Countries { get; set; }
    public DbSet<CountryDelegationOption> CountryDelegationOptions { get; set; }
    public DbSet<CountryCurrencyOption> CountryCurrencyOptions { get; set; }
    public DbSet<CurrencyRate> CurrencyRates { get; set; }
    public DbSet<UserPhoto> UserPhotos { get; set; }
    public DbSet<Company> Companies { get; set; }
    public DbSet<OrderedPermission> OrderedPermissions { get; set; }
    public DbSet<ApplicationRole> ApplicationRoles { get; set; }
    public DbSet<ApplicationCountry> ApplicationCountries { get; set; }
    public DbSet<AdditionalUserPermission> AdditionalUserPermissions { get; set; }
    /// <summary>
    /// Some sets name their types with the Domain prefix or a Domain sub-namespace. Sub-namespaces
    /// such as Domain.Translations are not among the usings, so those types are reachable only
    /// through the qualified name.
    /// </summary>
    public DbSet<Domain.Translations.Translation> Translations { get; set; }
    public DbSet<Domain.Group> Groups { get; set; }
    public DbSet<Domain.Log> Logs { get; set; }
    public DbSet<PasswordHistory> PasswordHistories { get; set; }
    
    public DbSet<PasswordConfig> PasswordConfigs { get; set; }

    public DbSet<License> Licenses { get; set; }
    public DbSet<UserForeignId> UserForeignIds { get; set; }        
    /// <summary>
    /// The singular property name becomes the default table name, so keep it as is unless the
    /// mapping sets the table name explicitly.
    /// </summary>
    public DbSet<ApplicationUserGroup> ApplicationUserGroup { get; set; }
    
    /// <summary>
    /// HrComponentModel is stored under HrComponents, so the set name drops the Model suffix of its
    /// type.
    /// </summary>
    public DbSet<HrComponentModel> HrComponents { get; set; }
    /// <summary>
    /// The null-forgiving initializer only silences nullable warnings. EF Core assigns every public
    /// settable DbSet property when the context is created, so this set and the ones without an
    /// initializer are populated the same way.
    /// </summary>
    public DbSet<Domain.Hr.HrComponentRatingDescription> HrComponentRatingDescriptions { get; set; } = null!;
    /// <summary>
    /// HrComponentUser and HrComponentContact use the type name unchanged, unlike the plural
    /// HrComponentContactGroups next to them, and any default table name follows that singular
    /// spelling. The same holds for HrComponentUserValue, HrComponentDictionaryValue and
    /// HrAttributeToElement further down.
    /// </summary>
    public DbSet<HrComponentUser> HrComponentUser { get; set; }
    public DbSet<HrComponentContact> HrComponentContact { get; set; }
    public DbSet<HrComponentContactGroup> HrComponentContactGroups { get; set; }
    public DbSet<HrComponentDictionary> HrComponentDictionaries { get; set; }
    
    public DbSet<ApplicationRoleApplicationUser> ApplicationRoleApplicationUser { get; set; }

    /// <summary>
    /// The Domain qualifier is needed here. A bare Application would resolve to the root
    /// Application namespace imported above, not to the entity.
    /// </summary>
    public DbSet<Domain.Application> Applications { get; set; }

    public DbSet<ApplicationHideAccountingRole> ApplicationHideAccountingRoles { get; set; }

    public DbSet<ApplicationDelegationKmAmount> ApplicationDelegationKmAmounts { get; set; }
    
    public DbSet<ApplicationNotification> ApplicationNotifications { get; set; }
    
    public DbSet<ApplicationHrItem> ApplicationHrItems { get; set; }
    public DbSet<ApplicationHrItemAttribute> ApplicationHrItemAttributes { get; set; }
    
    public DbSet<ApplicationCategory> ApplicationCategories { get; set; }
    
    public DbSet<HrComponentUserValue> HrComponentUserValue { get; set; }

    public DbSet<HrEventDefinition> HrEventDefinitions { get; set; }

    public DbSet<HrEventDefinitionConflict> HrEventDefinitionConflicts { get; set; }

    public DbSet<UserApplication> UserApplications { get; set; }
    public DbSet<Domain.UserApplications.UserApplicationExternalReference> UserApplicationExternalReferences { get; set; }
    
    public DbSet<UserApplicationHrValue> UserApplicationHrValues { get; set; }
    
    public DbSet<UserApplicationHrValueAttachment> UserApplicationHrValueAttachments { get; set; }
    
    /// <summary>
    /// The set name places Log after the plural, which differs from the type
    /// UserApplicationHrValueLog. Queries and any default table name use this spelling.
    /// </summary>
    public DbSet<UserApplicationHrValueLog> UserApplicationHrValuesLog { get; set; }

    public DbSet<Domain.UserApplications.AcceptanceHistory> AcceptanceHistories { get; set; }
    
    public DbSet<WorkTime> WorkTimes { get; set; }
    /// <summary>
    /// DeletedWorkTimesToExport holds Domain.WorkTimes.DeletedWorkTimeToExport, with the plural
    /// placed inside the name, so look it up by this spelling.
    /// </summary>
    public DbSet<Domain.WorkTimes.DeletedWorkTimeToExport> DeletedWorkTimesToExport { get; set; }         
    public DbSet<ApplicationEmailActivity> ApplicationEmailActivity { get; set; }
    
    public DbSet<UserApplicationAttachment> UserApplicationAttachments { get; set; }
    
    public DbSet<AttachmentViewHistory> AttachmentViewHistories { get; set; }
    
    public DbSet<Attachment> Attachments { get; set; }
    public DbSet<AttachmentDefinition> AttachmentDefinitions { get; set; }

    /// <summary>
    /// The set name does not match the entity type AttachmentDefinitionAcceptanceRolePath. Code
    /// that queries that type goes through AttachmentDefinitionRoles, and the default table name
    /// follows this property.
    /// </summary>
    public DbSet<AttachmentDefinitionAcceptanceRolePath> AttachmentDefinitionRoles { get; set; }

    public DbSet<Settlement> Settlements { get; set; }

    public DbSet<ApplicationUserCompany> ApplicationUserCompany { get; set; }

    public DbSet<ApplicationUserDeputy> ApplicationUserDeputy { get; set; }

    public DbSet<ApplicationUserDeputyGroup> ApplicationUserDeputyGroups { get; set; }
    
    public DbSet<UserApplicationDeputyGroup> UserApplicationDeputyGroups { get; set; }
    
    public DbSet<UserApplicationEmailToken> UserApplicationEmailToken { get; set; }            
    /// <summary>
    /// This set holds Domain.WorkTimes.WorkTimeImport entities under the name WorkTimeBackground.
    /// By convention the table name follows this property, not the type name.
    /// </summary>
    public DbSet<Domain.WorkTimes.WorkTimeImport> WorkTimeBackground { get; set; }
    public DbSet<WorkTimeImportConfiguration> WorkTimeImportConfigurations { get; set; }
    public DbSet<PatternPeriod> PatternPeriods { get; set; }
    public DbSet<PatternPeriodApplicationUser> PatternPeriodApplicationUser { get; set; }
    public DbSet<PatternDay> PatternDays { get; set; }
    public DbSet<PatternDayTimeDefinition> PatternDayTimeDefinition { get; set; }
    public DbSet<WorkTimeConfiguration> WorkTimeConfigurations { get; set; }
    public DbSet<WorkTimeValidatorRole> WorkTimeValidatorRoles { get; set; }
    public DbSet<WorkTimeValidatorGroup> WorkTimeValidatorGroups { get; set; }
    public DbSet<WorkTimeConfigurationValidatorApplicationRole> WorkTimeConfigurationValidatorApplicationRoles { get; set; }        
    public DbSet<WorkTimeConfigurationValidatorApplicationGroup> WorkTimeConfigurationValidatorApplicationGroups { get; set; }
    public DbSet<WorkTimeChangeHistory> WorkTimeChangeHistories { get; set; }
    
    public DbSet<ApplicationAdditionalAcceptanceRoleQueue> ApplicationAdditionalAcceptanceRoleQueue { get; set; }
    
    public DbSet<FileManager> FileManagers { get; set; }
    public DbSet<Domain.File> Files { get; set; }
    public DbSet<FileHistory> FileHistories { get; set; }

    public DbSet<Delegation> Delegations { get; set; }
    public DbSet<DelegationTrip> DelegationTrips { get; set; }
    public DbSet<Domain.Delegations.DelegationTripOther> DelegationTripOthers { get; set; }

    public DbSet<Domain.Delegations.DelegationTripWorkTime> DelegationTripWorkTime { get; set; }

    public DbSet<CommutingExpense> CommutingExpenses { get; set; }
    public DbSet<HrComponentDictionaryValue> HrComponentDictionaryValue { get; set; }

    public DbSet<Domain.CalendarConfigurations.CalendarTableConfiguration> CalendarTableConfigurations { get; set; }
    public DbSet<Domain.CalendarConfigurations.CalendarReportConfiguration> CalendarReportConfigurations { get; set; }
    public DbSet<Domain.Dinners.Dinner> Dinners { get; set; }
    public DbSet<DelegationAttachment> DelegationAttachments { get; set; }
    public DbSet<DelegationAttachmentFile> DelegationAttachmentFiles { get; set; }
    public DbSet<Domain.SalaryConfigurations.SalaryConfigurationSection> SalaryConfigurationSections { get; set; }
    /// <summary>
    /// This set holds SalaryConfigurationRowElement entities. Queries for row elements must use
    /// SalaryConfigurationColumnElements, and its default table name comes from this property.
    /// </summary>
    public DbSet<Domain.SalaryConfigurations.SalaryConfigurationRowElement> SalaryConfigurationColumnElements { get; set; }
    public DbSet<Domain.SalaryConfigurations.SalaryConfigurationColumn> SalaryConfigurationColumns { get; set; }
    public DbSet<Domain.SalaryConfigurations.SalaryConfigurationRow> SalaryConfigurationRows { get; set; }
    /// <summary>
    /// PayrollValue resolves through the using alias to Domain.PayrollValue. The alias fixes which
    /// type binds if another PayrollValue is in scope, so removing it can change or break this
    /// mapping.
    /// </summary>
    public DbSet<PayrollValue> PayrollValues { get; set; }
    public DbSet<PayrollValueDictionary> PayrollValueDictionaries { get; set; }
    public DbSet<PayrollValuePeriodDictionary> PayrollValuePeriodDictionaries { get; set; }
    public DbSet<TwoFactorAuthenticationToken> TwoFactorAuthenticationTokens { get; set; }
    public DbSet<Domain.Twilio.TwilioResponse> TwilioResponses { get; set; }
    public DbSet<ApplicationUserPasswordNotification> ApplicationUserPasswordNotifications { get; set; }
    public DbSet<SmsEagleResponse> SmsEagleResponses { get; set; }
    public DbSet<PayrollLog> PayrollLogs { get; set; }
    public DbSet<OvertimeSummary> OvertimeSummaries { get; set; }
    public DbSet<Overtime> Overtimes { get; set; }
    /// <summary>
    /// Singular set names such as BearerTokenBlacklist, MigrationHelper and ReportAccess give
    /// singular default table names. Turning any of them plural renames its table and needs a
    /// migration.
    /// </summary>
    public DbSet<BearerTokenBlacklist> BearerTokenBlacklist { get; set; }
    
    public DbSet<CompanyOvertimeConfiguration> CompanyOvertimeConfigurations { get; set; }
    
    public DbSet<CompanyLocalization> CompanyLocalizations { get; set; }

    public DbSet<ApplicationUserLocation> ApplicationUserLocations { get; set; }

    public DbSet<Domain.Chats.ChatConversation> ChatConversations { get; set; }
    public DbSet<ChatMessage> ChatMessages { get; set; }
    public DbSet<Domain.Chats.ChatConversationParticipant> ChatConversationParticipants { get; set; }

    public DbSet<Job> Jobs { get; set; }
    public DbSet<Domain.Jobs.JobQueue> JobQueues { get; set; }
    
    public DbSet<MigrationHelper> MigrationHelper { get; set; }

    public DbSet<Domain.Jobs.JobCron> JobCrons { get; set; }
    
    public DbSet<HrAttributeToElement> HrAttributeToElement { get; set; }
    
    public DbSet<UserApplicationHrItem> UserApplicationHrItems { get; set; }
    
    public DbSet<UserApplicationHrItemChangeHistory> UserApplicationHrItemChangeHistories { get; set; }
    
    public DbSet<UserApplicationHrItemAcceptanceQueue> UserApplicationHrItemAcceptanceQueues { get; set; }
    
    public DbSet<UserApplicationHrItemAcceptanceHistory> UserApplicationHrItemAcceptanceHistories { get; set; }
    
    public DbSet<Domain.Common.GuidCodePair> GuidCodePairs { get; set; }

    public DbSet<OvertimeCollect> OvertimeCollects { get; set; }
    public DbSet<FileManagerDirectoryConfiguration> FileManagerDirectoryConfigurations { get; set; }

    public DbSet<Domain.WorkTimes.WorkTimeSchedule> WorkTimeSchedules { get; set; }
    public DbSet<Domain.WorkTimes.WorkTimeScheduleValue> WorkTimeScheduleValues { get; set; }
    public DbSet<Domain.WorkTimes.WorkTimeScheduleConfiguration> WorkTimeScheduleConfigurations { get; set; }
    public DbSet<Domain.WorkTimes.WorkTimeScheduleConfigurationElement> WorkTimeScheduleConfigurationElements { get; set; }
    public DbSet<Domain.WorkTimes.WorkTimeScheduleConfigurationElementRestrictionPattern> WorkTimeScheduleConfigurationElementRestrictionPatterns { get; set; }
    public DbSet<Domain.WorkTimes.WorkTimeScheduleConfigurationElementRestrictionProject> WorkTimeScheduleConfigurationElementRestrictionProjects { get; set; }
    public DbSet<Domain.WorkTimes.WorkTimeScheduleConfigurationElementRestrictionWorkType> WorkTimeScheduleConfigurationElementRestrictionWorkTypes { get; set; }
    public DbSet<Domain.WorkTimes.WorkTimeScheduleConfigurationElementRestrictionAttribute> WorkTimeScheduleConfigurationElementRestrictionAttributes { get; set; }
    
    public DbSet<Domain.Dinners.DinnerConfiguration> DinnerConfigurations { get; set; }
    
    public DbSet<ApplicationHrItemSnapshot> ApplicationHrItemSnapshots { get; set; }
    public DbSet<ApplicationHrItemDefaultValueSnapshot> ApplicationHrItemDefaultValueSnapshots { get; set; }        
    
    public DbSet<Domain.WorkTimes.WorkTimeExportedNightHours> WorkTimeExportedNightHours { get; set; }
    public DbSet<Wizard> Wizards { get; set; }
    
    public DbSet<Domain.WorkTimes.WorkTimeNotification> WorkTimeNotifications { get; set; }
    public DbSet<GuardToken> GuardTokens { get; set; }
    public DbSet<CalendarDay> CalendarDays { get; set; }
    public DbSet<ScheduleOption> ScheduleOptions { get; set; }
    
    public DbSet<ApplicationUserWorkScheme> ApplicationUserWorkSchemes { get; set; }
    public DbSet<ApplicationUserRcpSettings> ApplicationUserRcpSettings { get; set; }
    
    public DbSet<CompanyRcpSettings> CompanyRcpSettings { get; set; }
    
    public DbSet<Report> Reports { get; set; }
    public DbSet<ReportAccessGroup> ReportAccessGroups { get; set; }
    public DbSet<ReportItem> ReportItems { get; set; }
    public DbSet<ReportAccess> ReportAccess { get; set; }
    
    public DbSet<Notification> Notifications { get; set; }
    public DbSet<Domain.NotificationContent> NotificationContents { get; set; }
    
    public DbSet<Domain.WorkTimeTicket> WorkTimeTickets { get; set; }
    
    public DbSet<Domain.WorkTimeScheduleConfigurationCardReader> WorkTimeScheduleConfigurationCardReaders { get; set; }
    
    public DbSet<Domain.HrComponentNotification> HrComponentNotifications { get; set; }
    public DbSet<Domain.HrComponentNotificationDaysToSend> HrComponentNotificationDaysToSends { get; set; }
    public DbSet<Domain.HrComponentNotificationRole> HrComponentNotificationRoles { get; set; }
    public DbSet<Domain.HrComponentNotificationRoleToSend> HrComponentNotificationRolesToSend { get; set; }
    public DbSet<Domain.HrComponentNotificationExcludedUser> HrComponentNotificationExcludedUsers { get; set; }
    public DbSet<Domain.HrComponentNotificationElementDictionaryValue> HrComponentNotificationElementDictionaryValues { get; set; }
    public DbSet<Domain.EventNotificationContent> EventNotificationContents { get; set; }
    
    public DbSet<Domain.CancelApplicationRole> CancelApplicationRoles { get; set; }
    
    public DbSet<Domain.ApplicationPrint> ApplicationPrints { get; set; }
    /// <summary>
    /// The set for ApplicationPrintTerm is spelled ApplicationPrintsTerms, with the plural on the
    /// first word, and queries must use that spelling.
    /// </summary>
    public DbSet<Domain.ApplicationPrintTerm> ApplicationPrintsTerms { get; set; }
    
    public DbSet<Domain.News> News { get; set; }
    public DbSet<Domain.NewsAttachment> NewsAttachments { get; set; }
    public DbSet<Domain.NewsImage> NewsImages { get; set; }
    public DbSet<Domain.NewsComment> NewsComments { get; set; }
    public DbSet<Domain.ApplicationModel.CrossAllowedApplicationGroup> CrossAllowedApplicationGroups { get; set; }
    
    /// <summary>
    /// These three relation sets drop the Relation suffix and reorder the words of their types.
    /// OnlyInitAcceptationRolesApplication holds ApplicationRoleOnlyInitRelation, and the next two
    /// hold the creation permit and creation restriction relations.
    /// </summary>
    public DbSet<Domain.ApplicationModel.ApplicationRoleOnlyInitRelation> OnlyInitAcceptationRolesApplication { get; set; }
    
    public DbSet<Domain.ApplicationModel.ApplicationRoleCreationPermitRelation> ApplicationRoleCreationPermit { get; set; }
    
    public DbSet<Domain.ApplicationModel.ApplicationRoleCreationRestrictionRelation> ApplicationRoleCreationRestriction { get; set; }
    
    public DbSet<Domain.NewsWatched> NewsWatched { get; set; }
    
    public DbSet<Domain.PredefinedReportColumnsConfiguration> PredefinedReportColumnsConfiguration { get; set; }
    
    public DbSet<Domain.ResourceType> ResourceTypes { get; set; }
    public DbSet<Domain.ResourceGroup> ResourceGroups { get; set; }
    public DbSet<Domain.Resource> Resources { get; set; }
    public DbSet<Domain.AdditionalResourceField> AdditionalResourceFields { get; set; }
    public DbSet<Domain.AdditionalResourceFieldValue> AdditionalResourceFieldValues { get; set; }
    public DbSet<Domain.UserResource> UserResources { get; set; }
    public DbSet<Domain.ResourceLog> ResourceLogs { get; set; }
    public DbSet<Domain.ResourceImage> ResourceImages { get; set; }
    public DbSet<Domain.UserApplicationOvertimeBalance> UserApplicationOvertimeBalances { get; set; }
    public DbSet<Domain.Overtimes.UserApplicationOvertimeCollect> UserApplicationOvertimeCollects { get; set; }
    public DbSet<Domain.Loan> Loans { get; set; }
    public DbSet<Domain.Installment> Installments { get; set; }
    
    public DbSet<Domain.CompanyAddress> CompanyAddresses { get; set; }
    
    public DbSet<Domain.NewsRoleAccess> NewsRoleAccesses { get; set; }
    public DbSet<Domain.NewsGroupAccess> NewsGroupAccesses { get; set; }
    public DbSet<Domain.NewsUserAccess> NewsUserAccesses { get; set; }
    public DbSet<Domain.NewsLinkClick> NewsLinkClicks { get; set; }
    public DbSet<Domain.NewsUserPersonalization> NewsUserPersonalizations { get; set; }
    public DbSet<Domain.CalendarConfiguration> CalendarConfigurations { get; set; }

    public DbSet<Domain.CompanyRcpGenerationRole> CompanyRcpGenerationRoles { get; set; }

    public DbSet<Domain.Helpers.HrComponentModelExportConfiguration> HrComponentModelExportConfigurations { get; set; }

    public DbSet<Domain.UserApplicationOvertimeExportConfiguration> UserApplicationOvertimeExportConfigurations { get; set; }

    public DbSet<Domain.Broker.BrokerClient> BrokerClients { get; set; }

    public DbSet<Domain.Broker.NodeMessage> NodeMessages { get; set; }

    public DbSet<Domain.Broker.BrokerNews> BrokerNews { get; set; }

    public DbSet<Domain.Broker.BrokerUserRecipient> BrokerUserRecipients { get; set; }

    public DbSet<Domain.Broker.BrokerUserInbox> BrokerUserInbox { get; set; }

    public DbSet<Domain.Broker.AdditionalBrokerEmailRecipients> AdditionalBrokerEmailRecipients { get; set; }

    public DbSet<Domain.CompanyRcpColor> CompanyRcpColors { get; set; }

    public DbSet<Domain.MedicalExams.MedicalExam> MedicalExams { get; set; }

    public DbSet<Domain.ApplicationBonusConfiguration> ApplicationBonusConfigurations { get; set; }

    public DbSet<Domain.ApplicationDecisionUserDataPreview> ApplicationDecisionUserDataPreviews { get; set; }

    public DbSet<Domain.BonusWorkflow.BonusWorkflowData> BonusWorkflowData { get; set; }
    public DbSet<Domain.BonusWorkflow.BonusWorkflowLine> BonusWorkflowLines { get; set; }
    public DbSet<Domain.BonusWorkflow.BonusWorkflowLineAttachment> BonusWorkflowLineAttachments { get; set; }
    public DbSet<Domain.BonusWorkflow.BonusWorkflowHistory> BonusWorkflowHistories { get; set; }
    /// <summary>
    /// UserApplicationAcceptedBonuses holds UserApplicationAcceptedBonusData entities, so the set
    /// name and the type name differ.
    /// </summary>
    public DbSet<Domain.UserApplications.UserApplicationAcceptedBonusData> UserApplicationAcceptedBonuses { get; set; }
    public DbSet<PushDeviceToken> PushDeviceTokens { get; set; }

    /// <summary>
    /// Value types of the domain that have no column type of their own are stored as numbers.
    /// </summary>
    protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
    {
        // Registering the converter in ConfigureConventions applies it to every UnixTimestamp
        // property on any entity, so no per-property mapping is needed. A property configured
        // explicitly during model building keeps its own setting.
        configurationBuilder.Properties<Domain.Common.UnixTimestamp>().HaveConversion<Converters.UnixTimestampConverter>();
        // The same holds for Percentage. The stored form comes from
        // Converters.PercentageConverter, so changing that converter changes how existing rows are
        // read and written.
        configurationBuilder.Properties<Percentage>().HaveConversion<Converters.PercentageConverter>();
    }

    /// <summary>
    /// Publishes the domain events of the tracked entities before the changes are written, so
    /// what their handlers change is saved by the same call.
    /// </summary>
    public override async Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
    {
        // All events are taken and cleared before any publishing. Handlers run one after another,
        // in change tracker order and then in each entity's raise order, and each is awaited
        // before the next. Events that handlers raise while running stay on their entities and are
        // not published in this call. If a handler throws, the exception escapes before
        // base.SaveChangesAsync, nothing is written, and the events already taken are no longer on
        // their entities.
        foreach (var change in GetDomainMessageChanges())
            foreach (var message in change.DomainMessages)
                await _mediator.Publish(message, cancellationToken);

        // This runs only after every handler has finished, so entities that handlers added or
        // changed on this context are written with the original changes and counted in the
        // returned number of state entries written. EF Core's SaveChangesAsync(CancellationToken)
        // overload calls this one with acceptAllChangesOnSuccess set to true, so both asynchronous
        // forms pass through the publishing above.
        return await base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
    }

    /// <summary>
    /// Takes the domain events raised by tracked entities, clearing them from each entity.
    /// </summary>
    public List<(IEntity Entity, List<BaseEvent> DomainMessages)> GetDomainMessageChanges()
    {
        // Entries<IEntity>() returns tracked entries in any state, including Added and Deleted, so
        // an entity being deleted still has its events taken. The inner ToList copies each event
        // list. The outer ToList runs the query now, because a deferred query would only be
        // evaluated after the clearing below and would find no events. Example: if entity A holds
        // two events and entity B none, the result is one pair, A with its two events.
        var changes = ChangeTracker.Entries<IEntity>()
            .Where(e => e.Entity.DomainEvents.Count > 0)
            .Select(e => (e.Entity, DomainMessages: e.Entity.DomainEvents.ToList()))
            .ToList();
        // Clearing after the copies leaves the returned list as the only holder of these events. A
        // second call made before new events are raised returns an empty list.
        foreach (var change in changes)
            change.Entity.ClearDomainEvents();
        // Because the method is public, a caller can take the events this way without publishing
        // them, and a later SaveChangesAsync will not find them on the entities.
        return changes;
    }
}

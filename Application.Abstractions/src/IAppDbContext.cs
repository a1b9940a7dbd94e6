/*
 * Describes the database session that application code works with: one get-only EF Core DbSet for
 * each domain entity it persists, followed by a subset of DbContext members for change tracking,
 * adding, removing, finding, saving and disposal. Callers query or change entities through the set
 * properties or Set<TEntity>(). Those changes collect in ChangeTracker, and nothing reaches the
 * database until SaveChanges or SaveChangesAsync runs. The interface extends IDisposable and also
 * declares DisposeAsync, so each instance should be disposed by whoever obtained it, as the
 * IAppDbContextFactory contract requires for the instances it creates.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Domain;
using Domain.ApplicationModel;
using Domain.BonusWorkflow;
using Domain.Broker;
using Domain.CalendarConfigurations;
using Domain.Chats;
using Domain.Common;
using Domain.Delegations;
using Domain.Dinners;
using Domain.Helpers;
using Domain.Hr;
using Domain.Jobs;
using Domain.MedicalExams;
using Domain.Overtimes;
using Domain.SalaryConfigurations;
using Domain.Translations;
using Domain.Twilio;
using Domain.UserApplications;
using Domain.WorkTimes;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Application.Abstractions;

/// <summary>
/// Abstrakcja kontekstu bazy danych aplikacji.
/// </summary>
public interface IAppDbContext : IDisposable
{
    // =====================
    // DbSet-y
    // =====================

    DbSet<ApplicationUser> Users { get; }
    /// <summary>
    /// Uses the ASP.NET Core Identity role type, written fully qualified because no using directive
    /// for Microsoft.AspNetCore.Identity appears here; it is a separate property from
    /// ApplicationRoles, which exposes the domain ApplicationRole type.
    /// </summary>
    DbSet<Microsoft.AspNetCore.Identity.IdentityRole> Roles { get; }
    DbSet<BonusWorkflowData> BonusWorkflowData { get; }
    DbSet<BonusWorkflowLine> BonusWorkflowLines { get; }
    DbSet<BonusWorkflowLineAttachment> BonusWorkflowLineAttachments { get; }
    DbSet<BonusWorkflowHistory> BonusWorkflowHistories { get; }
    DbSet<UserApplicationUsedBalance> UserApplicationUsedBalances { get; }
    DbSet<UserApplicationDelegationAdvancePayment> UserApplicationDelegationAdvancePayments { get; }
    DbSet<UserApplicationDelegationAdvancePaymentChangelog> UserApplicationDelegationAdvancePaymentChangelogs { get; }
    DbSet<ApplicationHrItemDefaultValueRuleAdditionalParameterValue> ApplicationHrItemDefaultValueRuleAdditionalParameterValues { get; }
    DbSet<ApplicationHrItemDefaultValue> ApplicationHrItemDefaultValues { get; }
    DbSet<ApplicationHrItemDefaultValueRule> ApplicationHrItemDefaultValueRules { get; }
    DbSet<ApplicationHrItemDefaultValueRuleAdditionalParameter> ApplicationHrItemDefaultValueRuleAdditionalParameters { get; }
    DbSet<CurrencyRequestLog> CurrencyRequestLogs { get; }
    DbSet<Currency> Currencies { get; }
    DbSet<Country> Countries { get; }
    DbSet<CountryDelegationOption> CountryDelegationOptions { get; }
    DbSet<CountryCurrencyOption> CountryCurrencyOptions { get; }
    DbSet<CurrencyRate> CurrencyRates { get; }
    DbSet<UserPhoto> UserPhotos { get; }
    DbSet<Company> Companies { get; }
    DbSet<OrderedPermission> OrderedPermissions { get; }
    DbSet<ApplicationRole> ApplicationRoles { get; }
    DbSet<ApplicationCountry> ApplicationCountries { get; }
    DbSet<AdditionalUserPermission> AdditionalUserPermissions { get; }
    DbSet<Translation> Translations { get; }
    DbSet<Group> Groups { get; }
    DbSet<Log> Logs { get; }
    DbSet<PasswordHistory> PasswordHistories { get; }
    DbSet<PasswordConfig> PasswordConfigs { get; }
    DbSet<License> Licenses { get; }
    DbSet<UserForeignId> UserForeignIds { get; }
    DbSet<ApplicationUserGroup> ApplicationUserGroup { get; }
    DbSet<HrComponentModel> HrComponents { get; }
    DbSet<HrComponentRatingDescription> HrComponentRatingDescriptions { get; }
    DbSet<HrComponentUser> HrComponentUser { get; }
    DbSet<HrComponentContact> HrComponentContact { get; }
    DbSet<HrComponentContactGroup> HrComponentContactGroups { get; }
    DbSet<HrComponentDictionary> HrComponentDictionaries { get; }
    DbSet<ApplicationRoleApplicationUser> ApplicationRoleApplicationUser { get; }
    /// <summary>
    /// Domain.Application must be written in full: inside namespace Application.Abstractions the
    /// simple name Application resolves to the enclosing Application namespace before any using
    /// directive is consulted, so the bare name would not bind to the domain type.
    /// </summary>
    DbSet<Domain.Application> Applications { get; }
    DbSet<ApplicationHideAccountingRole> ApplicationHideAccountingRoles { get; }
    DbSet<ApplicationDelegationKmAmount> ApplicationDelegationKmAmounts { get; }
    DbSet<ApplicationNotification> ApplicationNotifications { get; }
    DbSet<ApplicationHrItem> ApplicationHrItems { get; }
    DbSet<ApplicationHrItemAttribute> ApplicationHrItemAttributes { get; }
    DbSet<ApplicationCategory> ApplicationCategories { get; }
    DbSet<HrComponentUserValue> HrComponentUserValue { get; }
    DbSet<HrEventDefinition> HrEventDefinitions { get; }
    DbSet<HrEventDefinitionConflict> HrEventDefinitionConflicts { get; }
    DbSet<UserApplication> UserApplications { get; }
    DbSet<UserApplicationExternalReference> UserApplicationExternalReferences { get; }
    DbSet<UserApplicationHrValue> UserApplicationHrValues { get; }
    DbSet<UserApplicationHrValueAttachment> UserApplicationHrValueAttachments { get; }
    DbSet<UserApplicationHrValueLog> UserApplicationHrValuesLog { get; }
    DbSet<AcceptanceHistory> AcceptanceHistories { get; }
    DbSet<WorkTime> WorkTimes { get; }
    DbSet<DeletedWorkTimeToExport> DeletedWorkTimesToExport { get; }
    DbSet<ApplicationEmailActivity> ApplicationEmailActivity { get; }
    DbSet<UserApplicationAttachment> UserApplicationAttachments { get; }
    DbSet<AttachmentViewHistory> AttachmentViewHistories { get; }
    DbSet<Attachment> Attachments { get; }
    DbSet<AttachmentDefinition> AttachmentDefinitions { get; }
    /// <summary>
    /// The property name ends in Roles but the element type is
    /// AttachmentDefinitionAcceptanceRolePath, so code reaching these rows through
    /// Set&lt;AttachmentDefinitionAcceptanceRolePath&gt;() and through this property works with the
    /// same entity type.
    /// </summary>
    DbSet<AttachmentDefinitionAcceptanceRolePath> AttachmentDefinitionRoles { get; }
    DbSet<Settlement> Settlements { get; }
    DbSet<ApplicationUserCompany> ApplicationUserCompany { get; }
    DbSet<ApplicationUserDeputy> ApplicationUserDeputy { get; }
    DbSet<UserApplicationEmailToken> UserApplicationEmailToken { get; }
    /// <summary>
    /// Named WorkTimeBackground while holding WorkTimeImport entities; search by the type rather
    /// than the property name when tracing where imports are read or written.
    /// </summary>
    DbSet<WorkTimeImport> WorkTimeBackground { get; }
    DbSet<WorkTimeImportConfiguration> WorkTimeImportConfigurations { get; }
    DbSet<PatternPeriod> PatternPeriods { get; }
    DbSet<PatternPeriodApplicationUser> PatternPeriodApplicationUser { get; }
    DbSet<PatternDay> PatternDays { get; }
    DbSet<PatternDayTimeDefinition> PatternDayTimeDefinition { get; }
    DbSet<WorkTimeConfiguration> WorkTimeConfigurations { get; }
    DbSet<WorkTimeValidatorRole> WorkTimeValidatorRoles { get; }
    DbSet<WorkTimeValidatorGroup> WorkTimeValidatorGroups { get; }
    DbSet<WorkTimeConfigurationValidatorApplicationRole> WorkTimeConfigurationValidatorApplicationRoles { get; }
    DbSet<WorkTimeConfigurationValidatorApplicationGroup> WorkTimeConfigurationValidatorApplicationGroups { get; }
    DbSet<WorkTimeChangeHistory> WorkTimeChangeHistories { get; }
    DbSet<ApplicationAdditionalAcceptanceRoleQueue> ApplicationAdditionalAcceptanceRoleQueue { get; }
    DbSet<FileManager> FileManagers { get; }
    /// <summary>
    /// Qualified as Domain.File so the domain entity is named explicitly rather than depending on
    /// which File type the imported namespaces happen to supply.
    /// </summary>
    DbSet<Domain.File> Files { get; }
    DbSet<FileHistory> FileHistories { get; }
    DbSet<Delegation> Delegations { get; }
    DbSet<DelegationTrip> DelegationTrips { get; }
    DbSet<DelegationTripOther> DelegationTripOthers { get; }
    DbSet<DelegationTripWorkTime> DelegationTripWorkTime { get; }
    DbSet<CommutingExpense> CommutingExpenses { get; }
    DbSet<HrComponentDictionaryValue> HrComponentDictionaryValue { get; }
    DbSet<CalendarTableConfiguration> CalendarTableConfigurations { get; }
    DbSet<CalendarReportConfiguration> CalendarReportConfigurations { get; }
    DbSet<Dinner> Dinners { get; }
    DbSet<DelegationAttachment> DelegationAttachments { get; }
    DbSet<DelegationAttachmentFile> DelegationAttachmentFiles { get; }
    DbSet<SalaryConfigurationSection> SalaryConfigurationSections { get; }
    /// <summary>
    /// Holds SalaryConfigurationRowElement entities although the property name says Column; the
    /// sets for columns and rows follow it, so match by element type when wiring queries.
    /// </summary>
    DbSet<SalaryConfigurationRowElement> SalaryConfigurationColumnElements { get; }
    DbSet<SalaryConfigurationColumn> SalaryConfigurationColumns { get; }
    DbSet<SalaryConfigurationRow> SalaryConfigurationRows { get; }
    DbSet<PayrollValue> PayrollValues { get; }
    DbSet<PayrollValueDictionary> PayrollValueDictionaries { get; }
    DbSet<PayrollValuePeriodDictionary> PayrollValuePeriodDictionaries { get; }
    DbSet<TwoFactorAuthenticationToken> TwoFactorAuthenticationTokens { get; }
    DbSet<TwilioResponse> TwilioResponses { get; }
    DbSet<ApplicationUserPasswordNotification> ApplicationUserPasswordNotifications { get; }
    DbSet<SmsEagleResponse> SmsEagleResponses { get; }
    DbSet<PayrollLog> PayrollLogs { get; }
    DbSet<OvertimeSummary> OvertimeSummaries { get; }
    DbSet<Overtime> Overtimes { get; }
    DbSet<BearerTokenBlacklist> BearerTokenBlacklist { get; }
    DbSet<CompanyOvertimeConfiguration> CompanyOvertimeConfigurations { get; }
    DbSet<CompanyLocalization> CompanyLocalizations { get; }
    DbSet<ApplicationUserLocation> ApplicationUserLocations { get; }
    DbSet<ChatConversation> ChatConversations { get; }
    DbSet<ChatMessage> ChatMessages { get; }
    DbSet<ChatConversationParticipant> ChatConversationParticipants { get; }
    DbSet<Job> Jobs { get; }
    DbSet<JobQueue> JobQueues { get; }
    DbSet<MigrationHelper> MigrationHelper { get; }
    DbSet<JobCron> JobCrons { get; }
    DbSet<HrAttributeToElement> HrAttributeToElement { get; }
    DbSet<UserApplicationHrItem> UserApplicationHrItems { get; }
    DbSet<UserApplicationHrItemChangeHistory> UserApplicationHrItemChangeHistories { get; }
    DbSet<UserApplicationHrItemAcceptanceQueue> UserApplicationHrItemAcceptanceQueues { get; }
    DbSet<UserApplicationHrItemAcceptanceHistory> UserApplicationHrItemAcceptanceHistories { get; }
    DbSet<GuidCodePair> GuidCodePairs { get; }
    DbSet<OvertimeCollect> OvertimeCollects { get; }
    DbSet<FileManagerDirectoryConfiguration> FileManagerDirectoryConfigurations { get; }
    DbSet<WorkTimeSchedule> WorkTimeSchedules { get; }
    DbSet<WorkTimeScheduleValue> WorkTimeScheduleValues { get; }
    DbSet<WorkTimeScheduleConfiguration> WorkTimeScheduleConfigurations { get; }
    DbSet<WorkTimeScheduleConfigurationElement> WorkTimeScheduleConfigurationElements { get; }
    DbSet<WorkTimeScheduleConfigurationElementRestrictionPattern> WorkTimeScheduleConfigurationElementRestrictionPatterns { get; }
    DbSet<WorkTimeScheduleConfigurationElementRestrictionProject> WorkTimeScheduleConfigurationElementRestrictionProjects { get; }
    DbSet<WorkTimeScheduleConfigurationElementRestrictionWorkType> WorkTimeScheduleConfigurationElementRestrictionWorkTypes { get; }
    DbSet<WorkTimeScheduleConfigurationElementRestrictionAttribute> WorkTimeScheduleConfigurationElementRestrictionAttributes { get; }
    DbSet<DinnerConfiguration> DinnerConfigurations { get; }
    DbSet<ApplicationHrItemSnapshot> ApplicationHrItemSnapshots { get; }
    DbSet<ApplicationHrItemDefaultValueSnapshot> ApplicationHrItemDefaultValueSnapshots { get; }
    DbSet<WorkTimeExportedNightHours> WorkTimeExportedNightHours { get; }
    DbSet<Wizard> Wizards { get; }
    DbSet<WorkTimeNotification> WorkTimeNotifications { get; }
    DbSet<GuardToken> GuardTokens { get; }
    DbSet<CalendarDay> CalendarDays { get; }
    DbSet<ScheduleOption> ScheduleOptions { get; }
    DbSet<ApplicationUserWorkScheme> ApplicationUserWorkSchemes { get; }
    DbSet<ApplicationUserRcpSettings> ApplicationUserRcpSettings { get; }
    DbSet<CompanyRcpSettings> CompanyRcpSettings { get; }
    DbSet<Report> Reports { get; }
    DbSet<ReportAccessGroup> ReportAccessGroups { get; }
    DbSet<ReportItem> ReportItems { get; }
    DbSet<ReportAccess> ReportAccess { get; }
    DbSet<Notification> Notifications { get; }
    DbSet<NotificationContent> NotificationContents { get; }
    DbSet<WorkTimeTicket> WorkTimeTickets { get; }
    DbSet<WorkTimeScheduleConfigurationCardReader> WorkTimeScheduleConfigurationCardReaders { get; }
    DbSet<HrComponentNotification> HrComponentNotifications { get; }
    DbSet<HrComponentNotificationDaysToSend> HrComponentNotificationDaysToSends { get; }
    DbSet<HrComponentNotificationRole> HrComponentNotificationRoles { get; }
    DbSet<HrComponentNotificationRoleToSend> HrComponentNotificationRolesToSend { get; }
    DbSet<HrComponentNotificationExcludedUser> HrComponentNotificationExcludedUsers { get; }
    DbSet<HrComponentNotificationElementDictionaryValue> HrComponentNotificationElementDictionaryValues { get; }
    DbSet<EventNotificationContent> EventNotificationContents { get; }
    DbSet<CancelApplicationRole> CancelApplicationRoles { get; }
    DbSet<ApplicationPrint> ApplicationPrints { get; }
    DbSet<ApplicationPrintTerm> ApplicationPrintsTerms { get; }
    DbSet<News> News { get; }
    DbSet<NewsAttachment> NewsAttachments { get; }
    DbSet<NewsImage> NewsImages { get; }
    DbSet<NewsComment> NewsComments { get; }
    DbSet<CrossAllowedApplicationGroup> CrossAllowedApplicationGroups { get; }
    /// <summary>
    /// Property name and element type differ here and in the two sets after it: each exposes a
    /// relation entity (ApplicationRoleOnlyInitRelation, ApplicationRoleCreationPermitRelation,
    /// ApplicationRoleCreationRestrictionRelation) under a shorter name.
    /// </summary>
    DbSet<ApplicationRoleOnlyInitRelation> OnlyInitAcceptationRolesApplication { get; }
    DbSet<ApplicationRoleCreationPermitRelation> ApplicationRoleCreationPermit { get; }
    DbSet<ApplicationRoleCreationRestrictionRelation> ApplicationRoleCreationRestriction { get; }
    DbSet<NewsWatched> NewsWatched { get; }
    DbSet<PredefinedReportColumnsConfiguration> PredefinedReportColumnsConfiguration { get; }
    DbSet<ResourceType> ResourceTypes { get; }
    DbSet<ResourceGroup> ResourceGroups { get; }
    DbSet<Resource> Resources { get; }
    DbSet<AdditionalResourceField> AdditionalResourceFields { get; }
    DbSet<AdditionalResourceFieldValue> AdditionalResourceFieldValues { get; }
    DbSet<UserResource> UserResources { get; }
    DbSet<ResourceLog> ResourceLogs { get; }
    DbSet<ResourceImage> ResourceImages { get; }
    DbSet<UserApplicationOvertimeBalance> UserApplicationOvertimeBalances { get; }
    DbSet<UserApplicationOvertimeCollect> UserApplicationOvertimeCollects { get; }
    DbSet<Loan> Loans { get; }
    DbSet<Installment> Installments { get; }
    DbSet<CompanyAddress> CompanyAddresses { get; }
    DbSet<NewsRoleAccess> NewsRoleAccesses { get; }
    DbSet<NewsGroupAccess> NewsGroupAccesses { get; }
    DbSet<NewsUserAccess> NewsUserAccesses { get; }
    DbSet<NewsLinkClick> NewsLinkClicks { get; }
    DbSet<NewsUserPersonalization> NewsUserPersonalizations { get; }
    DbSet<CalendarConfiguration> CalendarConfigurations { get; }
    DbSet<UserApplicationOvertimeExportConfiguration> UserApplicationOvertimeExportConfigurations { get; }
    DbSet<HrComponentModelExportConfiguration> HrComponentModelExportConfigurations { get; }
    DbSet<BrokerClient> BrokerClients { get; }
    DbSet<NodeMessage> NodeMessages { get; }
    DbSet<AdditionalBrokerEmailRecipients> AdditionalBrokerEmailRecipients { get; }
    DbSet<BrokerNews> BrokerNews { get; }
    DbSet<BrokerUserRecipient> BrokerUserRecipients { get; }
    DbSet<BrokerUserInbox> BrokerUserInbox { get; }
    DbSet<CompanyRcpColor> CompanyRcpColors { get; }
    DbSet<MedicalExam> MedicalExams { get; }
    DbSet<CompanyRcpGenerationRole> CompanyRcpGenerationRoles { get; }
    DbSet<ApplicationBonusConfiguration> ApplicationBonusConfigurations { get; }
    DbSet<ApplicationDecisionUserDataPreview> ApplicationDecisionUserDataPreviews { get; }
    /// <summary>
    /// Exposes UserApplicationAcceptedBonusData entities under the name
    /// UserApplicationAcceptedBonuses, so generic lookups must use the Data type.
    /// </summary>
    DbSet<UserApplicationAcceptedBonusData> UserApplicationAcceptedBonuses { get; }
    DbSet<PushDeviceToken> PushDeviceTokens { get; }

    // =====================
    // Metody EF Core
    // =====================

    DatabaseFacade Database { get; }
    /// <summary>
    /// Holds every entity the instance currently tracks together with its state; Add, Attach,
    /// Remove and tracking queries feed it, and SaveChanges turns its Added, Modified and Deleted
    /// entries into database commands.
    /// </summary>
    ChangeTracker ChangeTracker { get; }
    /// <summary>
    /// Writes all pending tracked changes and returns the number of state entries written, so with
    /// nothing pending it returns 0; on relational EF Core providers the batch runs in a
    /// transaction by default, so a failure leaves none of it applied.
    /// </summary>
    int SaveChanges();
    /// <summary>
    /// Asynchronous form of SaveChanges; if the save fails or is cancelled, tracked states are not
    /// reset, so a retry on the same instance sends the same changes again.
    /// </summary>
    Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes plain objects so entities of different types can be queued in one call; each becomes
    /// Added and is inserted only on the next save.
    /// </summary>
    void AddRange(System.Collections.Generic.IEnumerable<object> entities);
    /// <summary>
    /// The async variant matters only for key value generators that may need the database, such as
    /// EF Core's HiLo; for other keys AddRange does the same work without awaiting.
    /// </summary>
    Task AddRangeAsync(System.Collections.Generic.IEnumerable<object> entities, CancellationToken cancellationToken = default);

    /// <summary>
    /// Marks the entity Deleted for the next save; on EF Core an entity still in Added state is
    /// detached instead, so it is never inserted at all.
    /// </summary>
    EntityEntry<TEntity> Remove<TEntity>(TEntity entity) where TEntity : class;
    /// <summary>
    /// Applies the same rule as Remove to each element; the non-generic signature allows entities
    /// of mixed types in one call.
    /// </summary>
    void RemoveRange(System.Collections.Generic.IEnumerable<object> entities);

    /// <summary>
    /// Looks up by primary key, returning an already tracked instance without a query when one
    /// exists and querying otherwise; the result is null when no row matches. Pass key values in
    /// key property order, all parts for a composite key; since there is no CancellationToken
    /// parameter, any extra argument is read as one more key value.
    /// </summary>
    ValueTask<TEntity?> FindAsync<TEntity>(params object[] keyValues) where TEntity : class;

    /// <summary>
    /// Non-generic Add for callers that hold only an object; the returned entry exposes state and
    /// properties without knowing the entity type.
    /// </summary>
    EntityEntry Add(object entity);
    /// <summary>
    /// Returns a ValueTask, which must be awaited only once; like AddRangeAsync it only makes a
    /// difference for key generators that reach the database.
    /// </summary>
    ValueTask<EntityEntry<TEntity>> AddAsync<TEntity>(TEntity entity, CancellationToken cancellationToken = default) where TEntity : class;

    /// <summary>
    /// Gives the set for any mapped entity type, including types without a property above; the type
    /// must be part of the context's model or using the returned set fails.
    /// </summary>
    DbSet<TEntity> Set<TEntity>() where TEntity : class;
    /// <summary>
    /// Returns the tracking entry for an entity, through which its state, original and current
    /// values, and navigation loading can be read or changed.
    /// </summary>
    EntityEntry<TEntity> Entry<TEntity>(TEntity entity) where TEntity : class;
    /// <summary>
    /// Starts tracking an entity as Unchanged so that later property changes become an update; on
    /// EF Core, entities reachable from it whose generated key is unset are tracked as Added
    /// instead.
    /// </summary>
    EntityEntry<TEntity> Attach<TEntity>(TEntity entity) where TEntity : class;

    /// <summary>
    /// Declared explicitly because the interface extends IDisposable but not IAsyncDisposable;
    /// callers holding only IAppDbContext reach asynchronous disposal through this member.
    /// </summary>
    ValueTask DisposeAsync();
}

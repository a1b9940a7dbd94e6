/*
 * Defines the application's EF Core context on top of ASP.NET Core Identity's user store. It
 * exposes a DbSet per entity and adds key, relationship and index rules for bonus workflow
 * history, accepted bonus data and push device tokens after the Identity model is built. Both save
 * overloads declared here pass through a pre-save hook, and a separate method runs raw SQL. The
 * mediator passed to the constructor is kept in a field. AppDbContextFactory creates instances
 * from options built for a given connection string.
 */
using Application.Abstractions;
using Domain;
using Domain.Abandonments;
using Domain.Avatars;
using Domain.BonusWorkflow;
using Domain.BonusWorkflowProcess;
using Domain.ComplexTypes;
using Domain.CurrencyRecalculation;
using Domain.HrComponents;
using Domain.ImportedFiles;
using Domain.Interfaces;
using Domain.OrganizationalChart;
using Domain.PushIntegration;
using Domain.UserApplications;
using MediatR;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace Persistence.Database;

public partial class AppDbContext(DbContextOptions<AppDbContext> options, IMediator mediator)
    : IdentityDbContext<ApplicationUser>(options), IAppDbContext {
    public DbSet<AcceptedDelegationSnapshot> AcceptedDelegationSnapshots { get; set; }
    public DbSet<AcceptedUserApplicationSnapshot> AcceptedUserApplicationSnapshots { get; set; }
    public DbSet<AcceptedSnapshotStorageConfiguration> AcceptedSnapshotStorageConfiguration { get; set; }
    public DbSet<DataConstraint> DataConstraints { get; set; }
    public DbSet<ApplicationHrItemDefaultValueRule> HrItemDefaultValueRules { get; set; }
    public DbSet<ApplicationHrItemDefaultValueRuleAdditionalParameter> ApplicationHrItemDefaultValueRuleAdditionalParameters { get; set; }
    public DbSet<Country> Countries { get; set; }
    public DbSet<CountryDelegationOption> CountryDelegationOptions { get; set; }
    public DbSet<CountryCurrencyOption> CountryCurrencyOptions { get; set; }
    public DbSet<Currency> Currencies { get; set; }
    public new DbSet<CompanyAddress> CompanyAddresses { get; set; }
    public DbSet<CurrencyType01RecalculationStatus> CurrencyType01RecalculationStatuses { get; set; }
    public DbSet<CurrencyRequestLog> CurrencyRequestLogs { get; set; }
    public DbSet<CurrencyRecalculationHeader> CurrencyRecalculationHeaders { get; set; }
    public DbSet<CurrencyRecalculationItem> CurrencyRecalculationItems { get; set; }
    public DbSet<Employee> Employees { get; set; }
    public DbSet<HrComponentRelation> HrComponentRelations { get; set; }
    public DbSet<HrComponentRelationRule> HrComponentRelationRules { get; set; }
    public DbSet<Holiday> Holidays { get; set; }
    public DbSet<AdditionalParameter> AdditionalParameters { get; set; }
    public DbSet<Location> Locations { get; set; }
    public DbSet<Report> Reports { get; set; }
    public DbSet<UserGroup> UserGroups { get; set; }
    public DbSet<UserGroupBudget> UserGroupBudgets { get; set; }
    public DbSet<Message> Messages { get; set; }
    public DbSet<UserAvatar> UserAvatars { get; set; }
    public DbSet<ApplicationUserRelation> ApplicationUserRelations { get; set; }
    public DbSet<UserResource> UserResources { get; set; }
    public DbSet<Notification> Notifications { get; set; }
    public DbSet<NotificationMessageTemplate> NotificationMessageTemplates { get; set; }
    public DbSet<ApplicationHrItemDefaultValueRuleResourcePercentage> ApplicationHrItemDefaultValueRuleResourcePercentages { get; set; }
    /// <summary>
    /// This is the same entity type as Reports, so both properties query and track the same Report
    /// set.
    /// </summary>
    public DbSet<Report> ProcessReports { get; set; }
    public DbSet<ReportItem> ProcessReportItems { get; set; }
    public DbSet<NotificationProcessTemplate> NotificationProcessTemplates { get; set; }
    public DbSet<NotificationProcessTemplateDescription> NotificationProcessTemplateDescriptions { get; set; }
    public DbSet<QueryParameterValues> QueryParameterValues { get; set; }
    public DbSet<ScriptExecutionLog> ScriptExecutionLogs { get; set; }
    public DbSet<DataProcess> DataProcesses { get; set; }
    public DbSet<MigrationHelper> MigrationHelpers { get; set; }
    public DbSet<UserAbandonmentSettings> UserAbandonmentSettings { get; set; }
    public DbSet<BonusWorkflowData> BonusWorkflowData { get; set; }
    public DbSet<BonusWorkflowHistory> BonusWorkflowHistories { get; set; }
    public DbSet<ImportedFile> ImportedFiles { get; set; }
    public DbSet<UserApplicationAcceptedBonusData> UserAppAcceptedBonusData { get; set; }
    public DbSet<OrganizationalChart> OrganizationalCharts { get; set; }
    public DbSet<UserWorkTimeSchedule> UserWorkTimeSchedules { get; set; }
    public DbSet<PushDeviceToken> PushDeviceTokens { get; set; }
    public DbSet<PushDeviceRegistrationCandidate> PushDeviceRegistrationCandidates { get; set; }
    public DbSet<PushProcessedMessageMarker> PushProcessedMessageMarkers { get; set; }
    public DbSet<PushNotificationChange> PushNotificationChanges { get; set; }
    public DbSet<PushNotificationDispatch> PushNotificationDispatches { get; set; }

    private readonly IMediator _mediator = mediator;

    protected override void OnModelCreating(ModelBuilder builder) {
        // The base call runs first so that Identity's tables, keys and relationships are in the
        // model before the entity rules below add to it.
        base.OnModelCreating(builder);

        builder.Entity<BonusWorkflowHistory>(entity => {
            entity.HasKey(e => e.Id);

            // Each history entry belongs to one bonus workflow record, linked through
            // BonusWorkflowDataUserApplicationId. Deleting that record deletes its history.
            entity.HasOne(e => e.BonusWorkflowData)
                  .WithMany(e => e.History)
                  .HasForeignKey(e => e.BonusWorkflowDataUserApplicationId)
                  .OnDelete(DeleteBehavior.Cascade);

            // Restrict means a user referenced as PerformedByUser cannot be deleted while such
            // history rows exist. WithMany() has no argument, so the user has no navigation back
            // to these rows.
            entity.HasOne(e => e.PerformedByUser)
                .WithMany()
                .HasForeignKey(e => e.PerformedByUserId)
                .OnDelete(DeleteBehavior.Restrict);

            // Caps the foreign key column to the user at 450 characters.
            entity.Property(e => e.PerformedByUserId)
                .HasMaxLength(450);
        });


        builder.Entity<UserApplicationAcceptedBonusData>(entity => {
            // The composite key allows one row per pair of user application and user id.
            entity.HasKey(e => new { e.UserApplicationId, e.UserId });

            // This is one-to-one with the user application through UserApplicationId, which is
            // also part of the key. Deleting the application deletes its accepted bonus row.
            entity.HasOne(e => e.UserApplication)
                .WithOne(e => e.AcceptedBonus)
                .HasForeignKey<UserApplicationAcceptedBonusData>(e => e.UserApplicationId)
                .OnDelete(DeleteBehavior.Cascade);

            entity.Property(e => e.UserId)
                .HasMaxLength(512);

            // The bonus has 8 digits with 4 after the point, so values go up to 9999.9999.
            entity.Property(e => e.Bonus)
                .HasPrecision(8, 4);

            // HrComponent is a complex type: its fields are stored as columns of this entity's
            // table, and a value must be present.
            entity.ComplexProperty(e => e.HrComponent)
                .IsRequired();
        });


        builder.Entity<PushDeviceToken>(entity => {
            // Token is required and at most 1024 characters. The unique index below stops the same
            // token being stored twice, across all users.
            entity.Property(x => x.Token)
                .HasMaxLength(1024)
                .IsRequired();

            entity.HasIndex(x => x.Token)
                .IsUnique();

            // Supports queries that filter by user together with invalidation time. The next index
            // supports queries on last-seen time.
            entity.HasIndex(x => new { x.UserId, x.InvalidatedAtUtc });

            entity.HasIndex(x => x.LastSeenAtUtc);
        });
    }
    /// <summary>
    /// Runs OnBeforeSaving, then the base save, which returns the number of state entries written.
    /// When acceptAllChangesOnSuccess is true, tracked entries are reset to unchanged after a
    /// successful save.
    /// </summary>
    public int SaveChanges(bool acceptAllChangesOnSuccess) {
        OnBeforeSaving();
        return base.SaveChanges(acceptAllChangesOnSuccess);
    }

    /// <summary>
    /// In this async counterpart the hook runs synchronously before the base save starts, and the
    /// returned task completes with the count of written entries.
    /// </summary>
    public new Task<int> SaveChangesAsync(CancellationToken cancellationToken = new()) {
        OnBeforeSaving();
        return base.SaveChangesAsync(cancellationToken);
    }

    /// <summary>
    /// With an empty body, both save methods give the same result as the base saves.
    /// </summary>
    private void OnBeforeSaving() { }

    /// <summary>
    /// Sends sql as written, and each item of parameters binds in list order to a {0}, {1}, …
    /// placeholder as a database parameter. The method returns the affected-row count the database
    /// reports, which can be -1 for statements that report none.
    /// </summary>
    public async Task<int> ExecuteScript(string sql, List<object> parameters) {
        return await Database.ExecuteSqlRawAsync(sql, parameters);
    }
}

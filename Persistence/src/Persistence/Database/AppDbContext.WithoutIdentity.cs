/*
 * Maps the application's domain model onto a relational database through Entity Framework Core, on
 * top of ASP.NET Core Identity's user and role tables. Each DbSet property registers an entity
 * type and gives queries an entry point. OnModelCreating first lets the Identity base class
 * configure its own tables, then adds fluent settings for the entities whose conventions are not
 * enough: composite keys, unique and clustered indexes, foreign keys with explicit delete
 * behavior, list-to-column conversions and a field-only column. Index filters and clustering
 * options are SQL Server features, so the model assumes that provider.
 */
namespace Persistence.Database
{
    using Application.Abstractions;
    using Domain;
    using Domain.ApplicationModel;
    using Domain.Costs;
    using Domain.Logs;
    using Domain.Onivers;
    using Domain.Overtimes;
    using Domain.RolesModel;
    using Domain.UserApplications;
    using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore;
    using System.Collections.Generic;

    public partial class AppDbContext : IdentityDbContext<ApplicationUser>, IAppDbContext
    {
        public virtual DbSet<ApplicationCategory> ApplicationCategories { get; set; }

        public virtual DbSet<Application> Applications { get; set; }

        public virtual DbSet<ApplicationParameter> ApplicationParameters { get; set; }

        public virtual DbSet<Config> Config { get; set; }

        public virtual DbSet<CrossAllowedApplicationGroup> CrossAllowedApplicationGroups { get; set; }

        public virtual DbSet<Grant> Grants { get; set; }

        public virtual DbSet<Group> Groups { get; set; }

        public virtual DbSet<RecruitmentSetting> RecruitmentSettings { get; set; }

        public virtual DbSet<RoleScheduleOption> RoleScheduleOptions { get; set; }

        public virtual DbSet<ScheduleOption> ScheduleOptions { get; set; }

        public virtual DbSet<ScheduleOptionCrossAllowedGroup> ScheduleOptionCrossAllowedGroups { get; set; }

        public virtual DbSet<ScheduleOptionForward> ScheduleOptionForwards { get; set; }

        public virtual DbSet<ScheduleOptionForwardGroup> ScheduleOptionForwardGroups { get; set; }

        public virtual DbSet<ScheduleOptionForwardRole> ScheduleOptionForwardRoles { get; set; }

        public virtual DbSet<Domain.Settings.Acceptance> Acceptances { get; set; }

        public virtual DbSet<Domain.Settings.Employment> Employments { get; set; }

        public virtual DbSet<EmploymentDetail> EmploymentDetails { get; set; }

        public virtual DbSet<EmploymentDetailApplication> EmploymentDetailApplications { get; set; }

        public virtual DbSet<EmploymentDetailGroup> EmploymentDetailGroups { get; set; }

        public virtual DbSet<Role> Roles { get; set; }

        public virtual DbSet<Task> Tasks { get; set; }

        public virtual DbSet<UserConfig> UserConfigs { get; set; }

        public virtual DbSet<Domain.Settings.Duration> Durations { get; set; }

        public virtual DbSet<Domain.Settings.Guest> Guests { get; set; }

        public virtual DbSet<GuestDetail> GuestDetails { get; set; }

        public virtual DbSet<GuestDetailApplication> GuestDetailApplications { get; set; }

        public virtual DbSet<GuestDetailGroup> GuestDetailGroups { get; set; }

        public virtual DbSet<RoleApplication> RoleApplications { get; set; }

        public virtual DbSet<RoleGroup> RoleGroups { get; set; }

        /// <summary>
        /// Same entity type as Durations, so both properties query and save the same table; neither
        /// one creates a second table.
        /// </summary>
        public virtual DbSet<Domain.Settings.Duration> Timeline { get; set; }

        public virtual DbSet<UserApplication> UserApplications { get; set; }

        public virtual DbSet<UserApplicationExternalReference> UserApplicationExternalReferences { get; set; }

        public virtual DbSet<UserApplicationGroup> UserApplicationGroups { get; set; }

        public virtual DbSet<UserApplicationHistory> UserApplicationHistories { get; set; }

        public virtual DbSet<UserApplicationType> UserApplicationTypes { get; set; }

        public virtual DbSet<UserConfigGroup> UserConfigGroups { get; set; }

        public virtual DbSet<UserConfigUser> UserConfigUsers { get; set; }

        public virtual DbSet<UserFieldImage> UploadedImages { get; set; }

        public virtual DbSet<PatternWeekDay> PatternWeekDays { get; set; }

        public virtual DbSet<Pattern> Patterns { get; set; }

        public virtual DbSet<PatternDay> PatternDays { get; set; }

        public virtual DbSet<Pool> Pools { get; set; }

        public virtual DbSet<RosterShift> RosterShift { get; set; }

        public virtual DbSet<CalendarDay> CalendarDays { get; set; }

        public virtual DbSet<RawTimeMark> RawTimeMarks { get; set; }

        public virtual DbSet<CompanyOvertimeConfiguration> CompanyOvertimeConfigurations { get; set; }

        public virtual DbSet<Domain.Overtime> Overtimes { get; set; }

        public virtual DbSet<OvertimeCollect> OvertimeCollects { get; set; }

        public virtual DbSet<OvertimeRequest> OvertimeRequests { get; set; }

        public virtual DbSet<OvertimeSummary> OvertimeSummaries { get; set; }

        public virtual DbSet<UserApplicationHistoryLog> UserApplicationHistoryLogs { get; set; }

        public virtual DbSet<SurveySendUser> SurveySendUsers { get; set; }

        public virtual DbSet<EmploymentDetailGroupWorkingHours> EmploymentDetailGroupWorkingHours { get; set; }

        public virtual DbSet<EmploymentDetailUser> EmploymentDetailUsers { get; set; }

        public virtual DbSet<EmploymentDetailUserWorkingHours> EmploymentDetailUserWorkingHours { get; set; }

        public virtual DbSet<HrComponent> HrComponents { get; set; }

        public virtual DbSet<HrComponentModel> HrComponentModels { get; set; }

        public virtual DbSet<HrComponentUser> HrComponentUsers { get; set; }

        public virtual DbSet<HrComponentUserModel> HrComponentUserModels { get; set; }

        public virtual DbSet<HrComponentUserModelDetail> HrComponentUserModelDetails { get; set; }

        public virtual DbSet<FileManager> FileManagers { get; set; }

        public virtual DbSet<ApplicationTerm> ApplicationTerms { get; set; }

        public virtual DbSet<ApplicationPrint> ApplicationPrints { get; set; }

        public virtual DbSet<ApplicationPrintTerm> ApplicationPrintTerms { get; set; }

        public virtual DbSet<HolidayLunchBreakLog> HolidayLunchBreakLogs { get; set; }

        public virtual DbSet<HolidayValue> HolidayValues { get; set; }

        public virtual DbSet<News> News { get; set; }

        public virtual DbSet<NewsAttachment> NewsAttachments { get; set; }

        public virtual DbSet<NewsComment> NewsComments { get; set; }

        public virtual DbSet<NewsGroupAccess> NewsGroupAccesses { get; set; }

        public virtual DbSet<NewsImage> NewsImages { get; set; }

        public virtual DbSet<NewsRoleAccess> NewsRoleAccesses { get; set; }

        public virtual DbSet<NewsUserAccess> NewsUserAccesses { get; set; }

        public virtual DbSet<NewsUserPersonalization> NewsUserPersonalizations { get; set; }

        public virtual DbSet<NewsLinkClick> NewsLinkClicks { get; set; }

        public virtual DbSet<NewsWatched> NewsWatcheds { get; set; }

        public virtual DbSet<AdditionalResourceField> AdditionalResourceFields { get; set; }

        public virtual DbSet<AdditionalResourceFieldValue> AdditionalResourceFieldValues { get; set; }

        public virtual DbSet<Resource> Resources { get; set; }

        public virtual DbSet<ResourceType> ResourceTypes { get; set; }

        public virtual DbSet<ResourceGroup> ResourceGroups { get; set; }

        public virtual DbSet<ResourceImage> ResourceImages { get; set; }

        public virtual DbSet<ScheduleOptionForwardResource> ScheduleOptionForwardResources { get; set; }

        public virtual DbSet<ScheduleOptionResource> ScheduleOptionResources { get; set; }

        public virtual DbSet<UserResource> UserResources { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Must run first: IdentityDbContext configures keys and relationships for the Identity
            // tables here, and without it those entities have no keys and building the model
            // fails.
            base.OnModelCreating(modelBuilder);

            modelBuilder.Entity<UserApplicationExternalReference>(entity =>
            {
                // A given external id from one source system can be linked only once per company;
                // a second insert with the same triple fails at SaveChanges.
                entity.HasIndex(x => new { x.CompanyId, x.SourceSystem, x.ExternalId }).IsUnique();
                entity.HasIndex(x => x.UserApplicationId);

                // Cascade at the database level: deleting a UserApplication removes its external
                // references even when they are not loaded into the context.
                entity.HasOne(x => x.UserApplication)
                    .WithMany(x => x.ExternalReferences)
                    .HasForeignKey(x => x.UserApplicationId)
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity<PatternDay>(entity =>
            {
                // A plain, non-unique index: it speeds lookups by shortcut but does not stop two
                // rows from sharing a value.
                entity.HasIndex(p => p.UniqueShortcut);
            });

            modelBuilder.Entity<HrComponentUser>(entity =>
            {
                // At most one row per user and HR component model.
                entity.HasIndex(x => new { x.ApplicationUserId, x.HrComponentModelId }).IsUnique();
            });

            modelBuilder.Entity<FileManager>(entity =>
            {
                // HasFilter(null) removes the IS NOT NULL filter EF would otherwise add for
                // nullable columns, so null values take part in uniqueness; SQL Server treats
                // nulls as equal here, so if ParentId is nullable, two items named the same for
                // one company and user, both with ParentId null, collide.
                entity.HasIndex(x => new { x.Name, x.CompanyId, x.UserId, x.ParentId }).IsUnique().HasFilter(null);
                entity.HasIndex(x => x.CreatedDate);
            });

            modelBuilder.Entity<CrossAllowedApplicationGroup>(entity =>
            {
                // Composite key: one row per application and group pair, so no surrogate id is
                // needed.
                entity.HasKey(e => new { e.ApplicationId, e.GroupId });

                // ClientCascade deletes these rows only when they are tracked by the context while
                // the Application is deleted; the database foreign key has no cascade, so
                // untracked rows make the delete fail.
                entity.HasOne(e => e.Application)
                    .WithMany(e => e.CrossAllowedGroups)
                    .HasForeignKey(e => e.ApplicationId)
                    .OnDelete(DeleteBehavior.ClientCascade);

                entity.HasOne(e => e.Group)
                    .WithMany(e => e.CrossAllowedApplicationGroups)
                    .HasForeignKey(e => e.GroupId)
                    .OnDelete(DeleteBehavior.ClientCascade);
            });

            modelBuilder.Entity<CompanyOvertimeConfiguration>(entity =>
            {
                // Enforces at most one overtime configuration per company.
                entity.HasIndex(e => e.CompanyId).IsUnique();
            });

            modelBuilder.Entity<CalendarDay>(entity =>
            {
                // The primary key is made nonclustered so that the table's clustered index can be
                // the one below.
                entity.HasKey(x => x.Id).IsClustered(false);
                // Rows are stored in company then day order, so scanning a date range for one
                // company reads neighbouring pages.
                entity.HasIndex(x => new { x.CompanyId, x.Day }).IsClustered();
                // One calendar row per user, per day, per company.
                entity.HasIndex(x => new { x.CompanyId, x.Day, x.UserId }).IsUnique();
            });

            modelBuilder.Entity<OvertimeSummary>(entity =>
            {
                // One overtime summary per company, date and user; writing a second one for the
                // same day fails at SaveChanges.
                entity.HasIndex(x => new { x.CompanyId, x.Date, x.UserId }).IsUnique();
            });

            modelBuilder.Entity<Domain.Overtime>(entity =>
            {
                // Same uniqueness as the summary, but the index columns lead with Date, so it also
                // serves queries filtered by date alone.
                entity.HasIndex(x => new { x.Date, x.UserId, x.CompanyId }).IsUnique();
            });

            modelBuilder.Entity<OvertimeCollect>(entity =>
            {
                // A given source and destination pair can be recorded only once per user
                // application.
                entity.HasIndex(x => new { x.SourceId, x.DestinationId, x.UserApplicationId }).IsUnique();
            });

            modelBuilder.Entity<ScheduleOptionForwardRole>(entity =>
            {
                // The key contains ScheduleOptionForwardId, so that column cannot be null.
                entity.HasKey(e => new { e.ApplicationRoleId, e.ScheduleOptionForwardId });

                // No foreign key or delete behavior is given: EF uses ScheduleOptionForwardId by
                // convention, and because that column is required, deletes cascade by default.
                entity.HasOne(e => e.ScheduleOptionForward)
                    .WithMany(e => e.Roles);
            });

            modelBuilder.Entity<ApplicationPrint>(entity =>
            {
                entity.HasKey(e => e.Id);

                entity.HasOne(e => e.Application)
                    .WithMany(e => e.ApplicationPrints)
                    .HasForeignKey(e => e.ApplicationId);

                // The converter stores the int list in a single column. The value comparer tells
                // the change tracker how to snapshot and compare the list; EF's default compares
                // by reference, which would miss in-place edits such as adding an id.
                entity.Property(e => e.RoleIds).HasConversion(Converters.Converters.IntListConverter)
                    .Metadata.SetValueComparer(Converters.Converters.IntListComparer);

                entity.Property(e => e.GroupIds).HasConversion(Converters.Converters.IntListConverter)
                    .Metadata.SetValueComparer(Converters.Converters.IntListComparer);
            });

            modelBuilder.Entity<ApplicationPrintTerm>(entity =>
            {
                entity.HasKey(e => e.Id);

                entity.HasOne(e => e.UserApplication)
                    .WithMany(e => e.TermsAcceptedContents)
                    .HasForeignKey(e => e.UserApplicationId);

                // Uses the same converter and comparer pair as ApplicationPrint, so both tables
                // store role and group lists in the same format.
                entity.Property(e => e.RoleIds).HasConversion(Converters.Converters.IntListConverter)
                    .Metadata.SetValueComparer(Converters.Converters.IntListComparer);

                entity.Property(e => e.GroupIds).HasConversion(Converters.Converters.IntListConverter)
                    .Metadata.SetValueComparer(Converters.Converters.IntListComparer);
            });

            modelBuilder.Entity<News>(entity =>
            {
                entity.HasKey(e => e.Id);

                // All News children below cascade in the database: deleting a News row removes its
                // attachments, image, comments, access rows and personalizations.
                entity.HasMany(e => e.Attachments)
                    .WithOne(a => a.News)
                    .HasForeignKey(a => a.NewsId)
                    .OnDelete(DeleteBehavior.Cascade);

                // One-to-one relationship with the foreign key on NewsImage, so a news item has at
                // most one image row.
                entity.HasOne(e => e.Image)
                    .WithOne(e => e.News)
                    .HasForeignKey<NewsImage>(e => e.NewsId)
                    .OnDelete(DeleteBehavior.Cascade);

                entity.HasMany(e => e.Comments)
                    .WithOne(e => e.News)
                    .HasForeignKey(e => e.NewsId)
                    .OnDelete(DeleteBehavior.Cascade);

                entity.HasMany(e => e.AccessGroups)
                    .WithOne(e => e.News)
                    .HasForeignKey(e => e.NewsId)
                    .OnDelete(DeleteBehavior.Cascade);

                entity.HasMany(e => e.AccessRoles)
                    .WithOne(e => e.News)
                    .HasForeignKey(e => e.NewsId)
                    .OnDelete(DeleteBehavior.Cascade);

                entity.HasMany(e => e.AccessUsers)
                    .WithOne(e => e.News)
                    .HasForeignKey(e => e.NewsId)
                    .OnDelete(DeleteBehavior.Cascade);

                entity.HasMany(e => e.UserPersonalizations)
                    .WithOne(e => e.News)
                    .HasForeignKey(e => e.NewsId)
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity<NewsUserPersonalization>(entity =>
            {
                // One personalization per user per news item.
                entity.HasKey(e => new { e.NewsId, e.UserId });
                entity.HasIndex(e => e.NewsId);

                // 450 is the length SQL Server gives string key columns such as the Identity user
                // Id, so the foreign key column matches the column it references.
                entity.Property(e => e.UserId).HasMaxLength(450);

                // Repeats the relationship configured from the News side; both sides must keep the
                // same key and delete behavior, or the last one applied wins.
                entity.HasOne(e => e.News)
                    .WithMany(e => e.UserPersonalizations)
                    .HasForeignKey(e => e.NewsId)
                    .OnDelete(DeleteBehavior.Cascade);

                // Restrict: a user who still has personalization rows cannot be deleted until
                // those rows are removed.
                entity.HasOne(e => e.User)
                    .WithMany()
                    .HasForeignKey(e => e.UserId)
                    .OnDelete(DeleteBehavior.Restrict);
            });

            modelBuilder.Entity<NewsLinkClick>(entity =>
            {
                // The key holds one click record per company, news item and user, so repeated
                // clicks by the same user must update that row rather than insert a new one.
                entity.HasKey(e => new { e.CompanyId, e.NewsId, e.UserId });
                // These two indexes serve lookups by company plus news and by company plus user,
                // which the key's column order does not cover on its own.
                entity.HasIndex(e => new { e.CompanyId, e.NewsId });
                entity.HasIndex(e => new { e.CompanyId, e.UserId });

                entity.Property(e => e.UserId).HasMaxLength(450);

                // No navigation collection is declared on News, so clicks are reached only through
                // this set; they still cascade when the news item is deleted.
                entity.HasOne(e => e.News)
                    .WithMany()
                    .HasForeignKey(e => e.NewsId)
                    .OnDelete(DeleteBehavior.Cascade);

                entity.HasOne(e => e.User)
                    .WithMany()
                    .HasForeignKey(e => e.UserId)
                    .OnDelete(DeleteBehavior.Restrict);
            });

            modelBuilder.Entity<NewsWatched>(entity =>
            {
                // Composite key: a user is marked as having watched a news item at most once.
                entity.HasKey(e => new { e.NewsId, e.UserId });

                // Both relationships use ClientCascade, so watched rows are removed only when
                // tracked; untracked rows block deletion of the news item or the user.
                entity.HasOne(e => e.News)
                    .WithMany(e => e.Watched)
                    .HasForeignKey(f => f.NewsId)
                    .OnDelete(DeleteBehavior.ClientCascade);

                entity.HasOne(e => e.User)
                    .WithMany(e => e.NewsWatched)
                    .HasForeignKey(e => e.UserId)
                    .OnDelete(DeleteBehavior.ClientCascade);
            });

            modelBuilder.Entity<Resource>(entity =>
            {
                // Restrict on type and company: neither can be deleted while any resource still
                // refers to it.
                entity.HasOne(e => e.Type)
                    .WithMany(x => x.Resources)
                    .HasForeignKey(e => e.TypeId)
                    .OnDelete(DeleteBehavior.Restrict);

                entity.HasOne(e => e.Company)
                    .WithMany(e => e.Resources)
                    .HasForeignKey(e => e.CompanyId)
                    .OnDelete(DeleteBehavior.Restrict);

                // Field values cascade only on the client: they must be loaded for a Resource
                // delete to remove them.
                entity.HasMany(e => e.AdditionalResourceFieldValues)
                    .WithOne(e => e.Resource)
                    .HasForeignKey(f => f.ResourceId)
                    .OnDelete(DeleteBehavior.ClientCascade);

                // Restrict: a resource with transfer history cannot be deleted. UserResource
                // configures the same relationship from its side with the same behavior.
                entity.HasMany(e => e.Transfers)
                    .WithOne(e => e.Resource)
                    .HasForeignKey(f => f.ResourceId)
                    .OnDelete(DeleteBehavior.Restrict);

                entity.HasMany(e => e.Images)
                    .WithOne(e => e.Resource)
                    .HasForeignKey(f => f.ResourceId)
                    .OnDelete(DeleteBehavior.Cascade);

                // Many-to-many relationship with no entity class: EF uses a property-bag join
                // table with ApplicationId and ResourceId columns. The first lambda configures the
                // Application side and the second the Resource side, and deleting either one
                // removes its join rows.
                entity.HasMany(e => e.SkipApplications)
                    .WithMany(e => e.ResourcesSkippingApplicationRequirement)
                    .UsingEntity<Dictionary<string, object>>(
                        "SkippedApplicationResourceOperations",
                        r => r.HasOne<Application>()
                            .WithMany()
                            .HasForeignKey("ApplicationId")
                            .OnDelete(DeleteBehavior.Cascade),
                        l => l.HasOne<Resource>()
                            .WithMany()
                            .HasForeignKey("ResourceId")
                            .OnDelete(DeleteBehavior.Cascade));

                // The filter leaves rows with a null UniquePhysicalId out of the index, so any
                // number of resources can have no physical id while every non-null id must be
                // unique.
                entity.HasIndex(e => e.UniquePhysicalId).IsUnique().HasFilter("[UniquePhysicalId] IS NOT NULL");
            });

            modelBuilder.Entity<ResourceType>(entity =>
            {
                entity.HasOne(e => e.Company)
                    .WithMany(e => e.ResourceTypes)
                    .HasForeignKey(f => f.CompanyId)
                    .OnDelete(DeleteBehavior.Restrict);

                entity.HasMany(e => e.AdditionalResourceFields)
                    .WithOne(x => x.ResourceType)
                    .HasForeignKey(f => f.ResourceTypeId)
                    .OnDelete(DeleteBehavior.ClientCascade);

                // Type names are unique within a company; two companies can use the same name.
                entity.HasIndex(e => new { e.Name, e.CompanyId }).IsUnique();

                // Maps a private field with no public property to the LockPasswordHash column.
                // Field access mode makes EF read and write the field directly, and queries must
                // reach it by name through EF.Property.
                entity.Property<string>("_lockPasswordHash")
                    .HasField("_lockPasswordHash")
                    .UsePropertyAccessMode(PropertyAccessMode.Field)
                    .HasColumnName("LockPasswordHash")
                    .IsRequired(false);
            });

            modelBuilder.Entity<ResourceGroup>(entity =>
            {
                // A non-unique lookup index: the same group name may appear more than once in a
                // company.
                entity.HasIndex(e => new { e.Name, e.CompanyId });
            });

            modelBuilder.Entity<UserResource>(entity =>
            {
                entity.HasOne(e => e.Resource)
                    .WithMany(e => e.Transfers)
                    .HasForeignKey(f => f.ResourceId)
                    .OnDelete(DeleteBehavior.Restrict);

                // No OnDelete is set for the transferor or owner relationship, so EF's default
                // applies: Cascade if the foreign key is required, ClientSetNull if it is
                // nullable.
                entity.HasOne(e => e.Transferor)
                    .WithMany(e => e.TransferredResources)
                    .HasForeignKey(f => f.TransferorId);

                entity.HasOne(e => e.Owner)
                    .WithMany(e => e.OwnedResources)
                    .HasForeignKey(f => f.OwnerId);
            });
        }
    }
}

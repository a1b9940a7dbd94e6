/*
 * Describes to EF Core the SQL Server model the database should match once this migration has run:
 * every entity type with its columns, facets, keys, indexes and table, then every relationship
 * with its delete behaviour. BuildTargetModel fills the given ModelBuilder in two passes. The
 * first sets each type's scalar shape, and the second re-opens the same types by name to add their
 * foreign keys. Types and properties are named by string literals with explicit CLR types, so this
 * model does not follow later edits to the entity classes. EF Core reads the result through
 * Migration.TargetModel.
 */
namespace ePracownik.Migrations
{
    using System;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Persistence.Database;

    public partial class ChatModels : Migration
    {
        /// <summary>
        /// Builds the model by plain calls on the ModelBuilder and keeps no state of its own.
        /// Nothing is left to be inferred. Each index on a foreign key, each identity annotation
        /// and each table name is written out, even where EF Core conventions would have produced
        /// the same result.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // These annotations apply to the whole model. ProductVersion records which EF Core
            // tooling described it. MaxIdentifierLength 128 matches SQL Server's limit for object
            // names, so generated key and index names are shortened to fit. The IdentityColumn
            // default makes integer keys marked ValueGeneratedOnAdd become IDENTITY columns.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Holds the ASP.NET Core Identity roles in AspNetRoles. Role claims, user-role links,
            // additional permissions, ordered permissions and application role permissions further
            // down all point at this key.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRole", b =>
                {
                    // A string key with no length set becomes nvarchar(450) on SQL Server, because
                    // an nvarchar(max) column cannot be part of a key or index.
                    // ValueGeneratedOnAdd without an identity annotation means the database
                    // assigns nothing, so the value has to be present when the row is inserted.
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    // As a concurrency token, the original value is added to the WHERE clause of
                    // each UPDATE and DELETE of the row. If another writer changed the stamp
                    // first, no row matches and SaveChanges throws DbUpdateConcurrencyException
                    // instead of overwriting that change.
                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken();

                    b.Property<string>("Name")
                        .HasMaxLength(256);

                    b.Property<string>("NormalizedName")
                        .HasMaxLength(256);

                    b.HasKey("Id");

                    // Unique index on the normalised role name, filtered so that NULL names are
                    // left out. Without the filter, SQL Server treats NULL as one value in a
                    // unique index and rejects a second role with no NormalizedName. Two roles
                    // both normalised to ADMIN still collide.
                    b.HasIndex("NormalizedName")
                        .IsUnique()
                        .HasName("RoleNameIndex")
                        .HasFilter("[NormalizedName] IS NOT NULL");

                    b.ToTable("AspNetRoles");
                });

            // Claims attached to a role. The surrogate key means nothing stops the same claim type
            // and value from being stored twice for one role.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    // Integer surrogate key that SQL Server numbers on insert through IDENTITY. A
                    // new entity's Id is known only after SaveChanges has read the generated value
                    // back.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ClaimType");

                    b.Property<string>("ClaimValue");

                    // IsRequired on the string foreign key makes the column NOT NULL. Together
                    // with the cascading relationship declared later, this makes each claim a
                    // required dependent of its role.
                    b.Property<string>("RoleId")
                        .IsRequired();

                    b.HasKey("Id");

                    // Index on the foreign key, so lookups by RoleId and cascade deletes from
                    // AspNetRoles can seek directly instead of scanning all role claims.
                    b.HasIndex("RoleId");

                    b.ToTable("AspNetRoleClaims");
                });

            // Same shape as the role claims, but UserId is tied by the later relationship to
            // ApplicationUser in AspNetUsers rather than to a role.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ClaimType");

                    b.Property<string>("ClaimValue");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetUserClaims");
                });

            // External login records with no surrogate Id. The provider name and provider key
            // together form the primary key, so one external account can be linked to only one
            // user row.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
                {
                    b.Property<string>("LoginProvider");

                    b.Property<string>("ProviderKey");

                    b.Property<string>("ProviderDisplayName");

                    b.Property<string>("UserId")
                        .IsRequired();

                    // Rows are ordered by LoginProvider first, so a lookup by provider and key
                    // seeks on this key. The separate UserId index serves lookups of all logins
                    // for one user.
                    b.HasKey("LoginProvider", "ProviderKey");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetUserLogins");
                });

            // Many-to-many join between users and Identity roles. The key (UserId, RoleId) makes
            // giving the same role twice to one user fail with a duplicate key error.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("RoleId");

                    b.HasKey("UserId", "RoleId");

                    // UserId leads the key and already serves lookups and cascades by user. Only
                    // RoleId needs its own index, for finding all users in a role and for cascades
                    // from AspNetRoles.
                    b.HasIndex("RoleId");

                    b.ToTable("AspNetUserRoles");
                });

            // Tokens stored per user, provider and token name. Writing a token whose (UserId,
            // LoginProvider, Name) already exists has to update the existing row, because
            // inserting a second one breaks the key.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("LoginProvider");

                    b.Property<string>("Name");

                    b.Property<string>("Value");

                    // No UserId index is declared because UserId leads this three-column key,
                    // which already supports lookups and cascades by user.
                    b.HasKey("UserId", "LoginProvider", "Name");

                    b.ToTable("AspNetUserTokens");
                });

            // Audit row for one acceptance step on a delegation, recording who acted, in which
            // role, with what status and note, and when.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // DateTime maps to datetime2 and is stored as given, with no time-zone offset
                    // kept alongside it.
                    b.Property<DateTime>("DateTime");

                    b.Property<int>("DelegationId");

                    // Capped at nvarchar(255). SQL Server rejects a longer note with a truncation
                    // error rather than shortening it.
                    b.Property<string>("Note")
                        .HasMaxLength(255);

                    // Nullable, so an entry may carry no role. The matching relationship later is
                    // optional and has no cascade.
                    b.Property<int?>("RoleId");

                    // Status is a plain NOT NULL int. No check constraint limits which values it
                    // may hold.
                    b.Property<int>("Status");

                    // Required user reference. The relationship later cascades, so deleting that
                    // user deletes this user's delegation history entries.
                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("DelegationId");

                    b.HasIndex("RoleId");

                    b.HasIndex("UserId");

                    b.ToTable("AcceptanceDelegationHistory");
                });

            // Same layout as the delegation history, but kept in AcceptanceHistories and tied
            // through ApplicationId to a submitted UserApplication.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Despite its name, the relationship declared later points ApplicationId at a
                    // UserApplication row, not at an Application definition.
                    b.Property<int>("ApplicationId");

                    b.Property<DateTime>("DateTime");

                    b.Property<string>("Note")
                        .HasMaxLength(255);

                    b.Property<int?>("RoleId");

                    b.Property<int>("Status");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("RoleId");

                    b.HasIndex("UserId");

                    b.ToTable("AcceptanceHistories");
                });

            // Grants an Identity role to a user within one company. All three foreign keys are
            // required and cascade, so the row disappears when the user, the company or the role
            // is deleted.
            modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    // A Guid maps to uniqueidentifier. As a non-nullable value type it is NOT NULL
                    // without an IsRequired call.
                    b.Property<Guid>("CompanyId");

                    b.Property<string>("IdentityRoleId")
                        .IsRequired();

                    b.Property<bool>("IsParent");

                    // Name is optional and capped at 255 characters. Nothing makes it unique per
                    // user or company.
                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.HasIndex("CompanyId");

                    b.HasIndex("IdentityRoleId");

                    b.ToTable("AdditionalUserPermissions");
                });

            // Definition of an application type, kept in Applications. It holds acceptance rules,
            // blocked weekdays, delegation rates and per-event e-mail templates. Submissions in
            // UserApplications, role paths, queues, visibility rows and several configuration
            // tables point back at it.
            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // AcceptanceType, CalculationType, DateType and the other plain int settings
                    // are NOT NULL codes. The schema puts no limit on their values.
                    b.Property<int>("AcceptanceType");

                    // One NOT NULL bit per weekday, so every row stores an explicit true or false
                    // for all seven days.
                    b.Property<bool>("BlockFriday");

                    b.Property<bool>("BlockMonday");

                    b.Property<bool>("BlockSaturday");

                    b.Property<bool>("BlockSunday");

                    b.Property<bool>("BlockThursday");

                    b.Property<bool>("BlockTuesday");

                    b.Property<bool>("BlockWednesday");

                    b.Property<int>("CalculationType");

                    b.Property<bool>("CantCreateForMySelf");

                    b.Property<int>("CategoryId");

                    b.Property<string>("Color");

                    // Nullable int columns such as these element and parent ids have no
                    // relationship or index in this model. The database does not check that they
                    // point at any row.
                    b.Property<int?>("DailyWorkingTimeNormElementId");

                    b.Property<int?>("DailyWorkingTimeNormParentId");

                    b.Property<int>("DateType");

                    b.Property<int?>("DelegationAdditionalDictionaryId");

                    b.Property<string>("DelegationAdditionalKey");

                    b.Property<int?>("DelegationDictionaryId");

                    // decimal(18, 4) keeps four fractional and fourteen integer digits. For
                    // example, 0.83585 is stored as 0.8359, and a value of 10^14 or more overflows
                    // and is rejected.
                    b.Property<decimal>("DelegationDietAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<int?>("DelegationElementId");

                    b.Property<decimal>("DelegationKmCarBiggerAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<decimal>("DelegationKmCarSmallerAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<decimal>("DelegationKmMopedAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<decimal>("DelegationKmMotorcycleAmount")
                        .HasColumnType("decimal(18, 4)");

                    // DeputiesGetUserListAccess, DeputyAccess, NoteAcceptance, NoteReject and
                    // SubstantiationAccess are further int codes, each NOT NULL with no range
                    // check.
                    b.Property<int>("DeputiesGetUserListAccess");

                    b.Property<bool>("DeputyAcceptanceRequired");

                    b.Property<int>("DeputyAccess");

                    // Description, Icon and Shortcut are capped at 254 characters. Name shares
                    // that cap and is also required. The remaining text columns carry no length
                    // and become nvarchar(max).
                    b.Property<string>("Description")
                        .HasMaxLength(254);

                    // The e-mail template columns repeat one pattern per event: an HTML body, a
                    // NOT NULL Disabled bit, and a Title and SubTitle. The text parts are nullable
                    // nvarchar(max), so a template can be absent while its flag is still set.
                    b.Property<string>("EmailHtmlAcceptanceDeputy");

                    b.Property<bool>("EmailHtmlAcceptanceDeputyDisabled");

                    b.Property<string>("EmailHtmlAcceptanceDeputyForce");

                    b.Property<bool>("EmailHtmlAcceptanceDeputyForceDisabled");

                    b.Property<string>("EmailHtmlAcceptanceDeputyForceSubTitle");

                    b.Property<string>("EmailHtmlAcceptanceDeputyForceTitle");

                    b.Property<string>("EmailHtmlAcceptanceDeputySubTitle");

                    b.Property<string>("EmailHtmlAcceptanceDeputyTitle");

                    b.Property<string>("EmailHtmlAcceptanceUser");

                    b.Property<bool>("EmailHtmlAcceptanceUserDisabled");

                    b.Property<string>("EmailHtmlAcceptanceUserSubTitle");

                    b.Property<string>("EmailHtmlAcceptanceUserTitle");

                    b.Property<string>("EmailHtmlAcceptanceUserWithoutLastAcceptancePerson");

                    b.Property<bool>("EmailHtmlAcceptanceUserWithoutLastAcceptancePersonDisabled");

                    b.Property<string>("EmailHtmlAcceptanceUserWithoutLastAcceptancePersonSubTitle");

                    b.Property<string>("EmailHtmlAcceptanceUserWithoutLastAcceptancePersonTitle");

                    b.Property<string>("EmailHtmlCanceled");

                    b.Property<bool>("EmailHtmlCanceledDisabled");

                    b.Property<string>("EmailHtmlCanceledSubTitle");

                    b.Property<string>("EmailHtmlCanceledTitle");

                    b.Property<string>("EmailHtmlDeputyAccepted");

                    b.Property<bool>("EmailHtmlDeputyAcceptedDisabled");

                    b.Property<string>("EmailHtmlDeputyAcceptedSubTitle");

                    b.Property<string>("EmailHtmlDeputyAcceptedTitle");

                    b.Property<string>("EmailHtmlOwnerEnd");

                    b.Property<bool>("EmailHtmlOwnerEndDisabled");

                    b.Property<string>("EmailHtmlOwnerEndSubTitle");

                    b.Property<string>("EmailHtmlOwnerEndTitle");

                    b.Property<string>("EmailHtmlOwnerStart");

                    b.Property<bool>("EmailHtmlOwnerStartDisabled");

                    b.Property<string>("EmailHtmlOwnerStartNoDeputy");

                    b.Property<bool>("EmailHtmlOwnerStartNoDeputyDisabled");

                    b.Property<string>("EmailHtmlOwnerStartNoDeputySubTitle");

                    b.Property<string>("EmailHtmlOwnerStartNoDeputyTitle");

                    b.Property<string>("EmailHtmlOwnerStartSubTitle");

                    b.Property<string>("EmailHtmlOwnerStartTitle");

                    b.Property<string>("EmailHtmlRejected");

                    b.Property<bool>("EmailHtmlRejectedDisabled");

                    b.Property<string>("EmailHtmlRejectedSubTitle");

                    b.Property<string>("EmailHtmlRejectedTitle");

                    b.Property<string>("EmailHtmlRemovedFromErp");

                    b.Property<bool>("EmailHtmlRemovedFromErpDisabled");

                    b.Property<string>("EmailHtmlRemovedFromErpSubTitle");

                    b.Property<string>("EmailHtmlRemovedFromErpTitle");

                    b.Property<string>("EmailHtmlSentToErp");

                    b.Property<bool>("EmailHtmlSentToErpDisabled");

                    b.Property<string>("EmailHtmlSentToErpSubTitle");

                    b.Property<string>("EmailHtmlSentToErpTitle");

                    b.Property<int?>("HrEventDefinitionId");

                    b.Property<string>("Icon")
                        .HasMaxLength(254);

                    b.Property<string>("ImportScheduleName");

                    // The only required string on this entity. An Application row cannot be saved
                    // without a name of at most 254 characters.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(254);

                    b.Property<bool>("NotEarlierThanTheCurrentMonth");

                    b.Property<int>("NoteAcceptance");

                    b.Property<int>("NoteReject");

                    // Nullable int, so an unset value is stored as NULL and stays distinct from 0.
                    // StartDateFilter, VacationBalanceId and the other int? columns here follow
                    // the same rule.
                    b.Property<int?>("NumberOfDaysBack");

                    b.Property<string>("PrintHtml");

                    b.Property<string>("Shortcut")
                        .HasMaxLength(254);

                    b.Property<bool>("ShowConflicts");

                    b.Property<bool>("ShowMap");

                    b.Property<bool>("ShowValueField");

                    b.Property<int?>("StartDateFilter");

                    b.Property<int>("SubstantiationAccess");

                    b.Property<bool>("TimeRequired");

                    b.Property<bool>("UseDelegations");

                    b.Property<bool>("UseEmailService");

                    b.Property<bool>("UsePrint");

                    b.Property<bool>("UseSettlements");

                    b.Property<int?>("VacationBalanceId");

                    b.Property<int?>("VacationBalanceParentId");

                    b.Property<bool>("WorkTimeConflict");

                    // Besides the key, only the four foreign keys are indexed: the required
                    // CategoryId plus the optional dictionary and event-definition references.
                    b.HasKey("Id");

                    b.HasIndex("CategoryId");

                    b.HasIndex("DelegationAdditionalDictionaryId");

                    b.HasIndex("DelegationDictionaryId");

                    b.HasIndex("HrEventDefinitionId");

                    b.ToTable("Applications");
                });

            // Ordered list of roles that accept delegations for one application type. Order is
            // plain data and not part of the key.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationRolePath", b =>
                {
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    b.Property<int>("Order");

                    // The composite key (ApplicationId, RoleId) lets a role appear only once in
                    // one application's path. For example, (5, 3, Order 1) and (5, 3, Order 2)
                    // conflict even though their Order values differ.
                    b.HasKey("ApplicationId", "RoleId");

                    // ApplicationId leads the key and already serves lookups by application, so
                    // only RoleId gets its own index.
                    b.HasIndex("RoleId");

                    b.ToTable("ApplicationAcceptanceDelegationRolePath");
                });

            // Same key and index shape as the delegation role path, but for the work-time
            // acceptance path, kept in its own table.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", b =>
                {
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    b.Property<int>("Order");

                    b.HasKey("ApplicationId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("ApplicationAcceptanceDelegationWorkTimeRolePath");
                });

            // Acceptance queue entries per application type. Unlike the role paths it uses an
            // identity key, so one application may hold several entries with the same Type and
            // Order.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    // short maps to smallint, so Order must lie between -32768 and 32767.
                    b.Property<short>("Order");

                    b.Property<int>("Type");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.ToTable("ApplicationAcceptanceQueue");
                });

            // The general acceptance role path, with the same (ApplicationId, RoleId) rule that
            // stops a role from appearing twice for one application.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
                {
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    b.Property<int>("Order");

                    b.HasKey("ApplicationId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("ApplicationAcceptanceRolePath");
                });

            // Categories group application types per company. Name is required and capped at 254
            // characters, but nothing makes it unique, so a company may hold two categories with
            // the same name.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationCategory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<bool>("Active");

                    b.Property<Guid>("CompanyId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(254);

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("ApplicationCategories");
                });

            // Delegation acceptance queue. ApplicationRoleId is nullable and is tied later to
            // ApplicationRole without a navigation on this side.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationAcceptanceRoleQueue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    b.Property<int?>("ApplicationRoleId");

                    b.Property<short>("Order");

                    b.Property<int>("Type");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("ApplicationRoleId");

                    b.ToTable("ApplicationDelegationAcceptanceRoleQueue");
                });

            // Work-time counterpart of the delegation queue, with the same identity key, smallint
            // Order and int Type, but no role column.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationWorkTimeAcceptanceRoleQueue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    b.Property<short>("Order");

                    b.Property<int>("Type");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.ToTable("ApplicationDelegationWorkTimeAcceptanceRoleQueue");
                });

            // Log of e-mails tied to one user application, holding body, note, sender, creation
            // time and sending details.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    b.Property<string>("Body");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<string>("Note");

                    b.Property<int>("Type");

                    b.Property<string>("UserId");

                    // WasSendDate and WasSendTo are nullable, so a row can exist before either one
                    // is filled in.
                    b.Property<DateTime?>("WasSendDate");

                    b.Property<string>("WasSendTo");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("UserId");

                    b.ToTable("ApplicationEmailActivity");
                });

            // Links application types to the groups that may see them. The surrogate key and plain
            // indexes allow the same (ApplicationId, GroupId) pair to be inserted twice.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationGroupVisibility", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    b.Property<int>("GroupId");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("GroupId");

                    b.ToTable("ApplicationGroupVisibility");
                });

            // Links one Application row to another through two required keys, ApplicationId and
            // ApplicationRefId, both pointing at Applications. Their delete behaviours differ, as
            // set in the relationship later.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationMultipleCreateConfiguration", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    b.Property<int>("ApplicationRefId");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("ApplicationRefId");

                    b.ToTable("ApplicationMultipleCreateConfiguration");
                });

            // Company-scoped roles of the application, kept apart from Identity roles. Join tables
            // below tie them to users, Identity roles, HR components, visibility rows and
            // acceptance paths.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<bool>("CanCopyToDeputy");

                    b.Property<Guid>("CompanyId");

                    b.Property<string>("ErpName")
                        .HasMaxLength(255);

                    b.Property<bool>("IsActive");

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    // NormalizedName has no index here. Unlike AspNetRoles, the database does not
                    // enforce unique role names in this table.
                    b.Property<string>("NormalizedName")
                        .HasMaxLength(255);

                    b.Property<string>("Shortcut")
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("ApplicationRoles");
                });

            // Join between application roles and users. The two-column key rejects linking the
            // same user to the same role twice, and ApplicationUserId, as the second key column,
            // gets its own index.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<string>("ApplicationUserId");

                    b.HasKey("ApplicationRoleId", "ApplicationUserId");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("ApplicationRoleApplicationUser");
                });

            // HR components that a role may access. ParentId is an int with no relationship in
            // this model.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<int>("HrComponentModelId");

                    b.Property<int>("ParentId");

                    // With ParentId in the three-part key, a role and a component can be linked
                    // several times as long as ParentId differs. For example, (1, 7, 0) and (1, 7,
                    // 4) both fit, but a second (1, 7, 0) does not.
                    b.HasKey("ApplicationRoleId", "HrComponentModelId", "ParentId");

                    b.HasIndex("HrComponentModelId");

                    b.ToTable("ApplicationRoleHrComponentModel");
                });

            // Maps application roles to Identity roles. IdentityRoleId is a string key column, so
            // it becomes nvarchar(450).
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<string>("IdentityRoleId");

                    b.HasKey("ApplicationRoleId", "IdentityRoleId");

                    b.HasIndex("IdentityRoleId");

                    b.ToTable("ApplicationRolePermission");
                });

            // Application roles that may see an application type. Like group visibility, it has a
            // surrogate key and no uniqueness on the pair.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleVisibility", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    b.Property<int>("ApplicationRoleId");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("ApplicationRoleId");

                    b.ToTable("ApplicationRoleVisibility");
                });

            // The Identity user, extended with company, login, blocking and profile fields, and
            // kept in AspNetUsers. Most other tables reference this key.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUser", b =>
                {
                    // String key mapped to nvarchar(450). Nothing on the database side generates
                    // it, so the value has to be present on insert.
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    // AccessFailedCount, LockoutEnabled and LockoutEnd are the standard Identity
                    // lockout fields.
                    b.Property<int>("AccessFailedCount");

                    // BirthDate is a non-nullable DateTime, so every user row must carry a date.
                    b.Property<DateTime>("BirthDate");

                    // Blocked, BlockedTo and BlockedToCount are separate from the Identity lockout
                    // fields. BlockedTo is nullable, so an unset date is NULL.
                    b.Property<bool>("Blocked");

                    b.Property<DateTime?>("BlockedTo");

                    b.Property<int>("BlockedToCount");

                    // Concurrency token like the role's stamp. An UPDATE of a user whose stamp
                    // changed since loading affects no row and makes SaveChanges throw.
                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken();

                    b.Property<bool>("DisableErpUpdate");

                    b.Property<string>("DisplayName")
                        .HasMaxLength(256);

                    b.Property<string>("DomainUser")
                        .HasMaxLength(256);

                    b.Property<string>("Email")
                        .HasMaxLength(256);

                    b.Property<bool>("EmailConfirmed");

                    b.Property<string>("FacebookId")
                        .HasMaxLength(256);

                    b.Property<DateTime?>("FirstLogin");

                    b.Property<string>("FirstName")
                        .HasMaxLength(256);

                    b.Property<string>("GoogleId")
                        .HasMaxLength(256);

                    b.Property<bool>("HasPhoto");

                    b.Property<DateTime?>("LastLogin");

                    b.Property<string>("LastName")
                        .HasMaxLength(256);

                    b.Property<bool>("LockoutEnabled");

                    // LockoutEnd is a DateTimeOffset and maps to datetimeoffset, so it keeps its
                    // offset from UTC alongside the moment.
                    b.Property<DateTimeOffset?>("LockoutEnd");

                    b.Property<string>("NormalizedEmail")
                        .HasMaxLength(256);

                    b.Property<string>("NormalizedFirstName")
                        .HasMaxLength(256);

                    b.Property<string>("NormalizedLastName")
                        .HasMaxLength(256);

                    b.Property<string>("NormalizedUserName")
                        .HasMaxLength(256);

                    // PasswordHash, Pesel, PhoneNumber and SecurityStamp carry no length and map
                    // to nvarchar(max).
                    b.Property<string>("PasswordHash");

                    b.Property<bool>("PasswordWasReset");

                    b.Property<string>("Pesel");

                    b.Property<string>("PhoneNumber");

                    b.Property<bool>("PhoneNumberConfirmed");

                    b.Property<string>("SecurityStamp");

                    b.Property<bool>("TwoFactorEnabled");

                    b.Property<string>("UserName")
                        .HasMaxLength(256);

                    b.HasKey("Id");

                    // Unique filtered index on DomainUser. Any number of users may have none, but
                    // two users with the same non-NULL DomainUser are rejected.
                    b.HasIndex("DomainUser")
                        .IsUnique()
                        .HasFilter("[DomainUser] IS NOT NULL");

                    // EmailIndex is not unique, so the database allows several users with the same
                    // normalised e-mail.
                    b.HasIndex("NormalizedEmail")
                        .HasName("EmailIndex");

                    // Unique on the normalised user name. NULLs are excluded, so users without a
                    // name do not collide with each other.
                    b.HasIndex("NormalizedUserName")
                        .IsUnique()
                        .HasName("UserNameIndex")
                        .HasFilter("[NormalizedUserName] IS NOT NULL");

                    b.ToTable("AspNetUsers");
                });

            // Membership of a user in a company, with per-company contact data and a manager. The
            // key (ApplicationUserId, CompanyId) allows one such row per user and company.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", b =>
                {
                    b.Property<string>("ApplicationUserId");

                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("DisableErpUpdate");

                    b.Property<bool>("Disabled");

                    b.Property<string>("Email");

                    b.Property<bool>("ManagerAssignedManually");

                    // ManagerId is a nullable string pointing at another user. As an indexed
                    // string it becomes nvarchar(450), and deleting the referenced manager is
                    // restricted by the relationship later.
                    b.Property<string>("ManagerId");

                    b.Property<string>("PhoneNumber");

                    b.Property<string>("UserName");

                    b.HasKey("ApplicationUserId", "CompanyId");

                    // CompanyId is the second key column, so it needs its own index.
                    // ApplicationUserId leads the key and does not.
                    b.HasIndex("CompanyId");

                    b.HasIndex("ManagerId");

                    b.ToTable("ApplicationUserCompany");
                });

            // A deputy record: a user stands in over a Start–End span, optionally tied to a user
            // application and to one user-company membership.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int?>("ApplicationId");

                    b.Property<DateTime?>("CreatedDate");

                    // Start and End are both required datetime2 values. Nothing in the schema
                    // checks that End is not earlier than Start.
                    b.Property<DateTime>("End");

                    b.Property<bool>("FromErp");

                    b.Property<DateTime>("Start");

                    // These two nullable columns together form a composite foreign key to
                    // ApplicationUserCompany's two-column key. One composite index, declared in
                    // the same column order, covers them both.
                    b.Property<string>("UserCompanyApplicationUserId");

                    b.Property<Guid?>("UserCompanyCompanyId");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("UserId");

                    b.HasIndex("UserCompanyApplicationUserId", "UserCompanyCompanyId");

                    b.ToTable("ApplicationUserDeputy");
                });

            // Membership of a user in a group, with worker and manager flags from manual and ERP
            // sources and optional deputy and manager references.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b =>
                {
                    b.Property<string>("ApplicationUserId");

                    b.Property<int>("GroupId");

                    b.Property<int?>("DeputyErpId");

                    b.Property<string>("DeputyId");

                    b.Property<bool>("Manager");

                    b.Property<bool>("ManagerAssignedManually");

                    b.Property<bool>("ManagerErp");

                    b.Property<int?>("ManagerErpId");

                    b.Property<string>("ManagerId");

                    b.Property<int?>("UserErpId");

                    b.Property<bool>("Worker");

                    b.Property<bool>("WorkerErp");

                    // The key (ApplicationUserId, GroupId) gives one membership row per user and
                    // group. GroupId, DeputyId and ManagerId each need an index of their own
                    // because none leads the key.
                    b.HasKey("ApplicationUserId", "GroupId");

                    b.HasIndex("DeputyId");

                    b.HasIndex("GroupId");

                    b.HasIndex("ManagerId");

                    b.ToTable("ApplicationUserGroup");
                });

            // Recorded positions of a user within a company. Latitude and Longitude are doubles
            // mapped to SQL Server float, so they keep binary floating-point precision, not exact
            // decimals.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserLocation", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<double>("Latitude");

                    b.Property<int>("LocationType");

                    b.Property<double>("Longitude");

                    b.Property<string>("UserId");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("UserId");

                    b.ToTable("ApplicationUserLocations");
                });

            // Per-day overtime records per user and company. UserId is nullable, and WorkTimes
            // refer back here through OvertimeId.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserOvertime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<DateTime>("Day");

                    // A double holding a millisecond count. For example, 1.5 hours is 1.5 × 3600 ×
                    // 1000 = 5400000.
                    b.Property<double>("MillisecondsToWork");

                    b.Property<string>("UserId");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("UserId");

                    b.ToTable("ApplicationUserOvertimes");
                });

            // Password notification rows per user and company, with a Deleted bit and a
            // NotificationType code. Both foreign keys are required and cascade.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserPasswordNotification", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<bool>("Deleted");

                    // IV, Key and Password are byte arrays mapped to nullable varbinary(max). The
                    // schema treats them as three independent columns with no length rules.
                    b.Property<byte[]>("IV");

                    b.Property<byte[]>("Key");

                    b.Property<int>("NotificationType");

                    b.Property<byte[]>("Password");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.HasIndex("CompanyId");

                    b.ToTable("ApplicationUserPasswordNotifications");
                });

            // Attachment content as bytes in varbinary(max), with Size as bigint. DefinitionId is
            // an optional link to the attachment definition.
            modelBuilder.Entity("ePracownik.Core.Models.Attachment", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int?>("DefinitionId");

                    b.Property<byte[]>("File");

                    b.Property<long>("Size");

                    b.Property<string>("Type");

                    b.HasKey("Id");

                    b.HasIndex("DefinitionId");

                    b.ToTable("Attachments");
                });

            // Attachment slots defined per application type. Name is required and limited to 50
            // characters, so a 51-character name is rejected. Required and Removable are NOT NULL
            // bits.
            modelBuilder.Entity("ePracownik.Core.Models.AttachmentDefinition", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    b.Property<string>("Description");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(50);

                    b.Property<bool>("Removable");

                    b.Property<bool>("Required");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.ToTable("AttachmentDefinitions");
                });

            // Records who viewed a user application attachment and when.
            // UserApplicationAttachmentId is nullable and tied later without a navigation on this
            // side.
            modelBuilder.Entity("ePracownik.Core.Models.AttachmentViewHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("DateTime");

                    b.Property<int?>("UserApplicationAttachmentId");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("UserApplicationAttachmentId");

                    b.HasIndex("UserId");

                    b.ToTable("AttachmentViewHistories");
                });

            // Tokens kept with a creation date. Token is a required nvarchar(max), which cannot be
            // indexed, and no index is declared, so finding one token means reading through the
            // table.
            modelBuilder.Entity("ePracownik.Core.Models.BearerTokenBlacklist", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("CreatedDate");

                    b.Property<string>("Token")
                        .IsRequired();

                    b.HasKey("Id");

                    b.ToTable("BearerTokenBlacklist");
                });

            // Billing periods per company, one Date each. The CompanyId index is not unique, so
            // several periods may share a company and even a date.
            modelBuilder.Entity("ePracownik.Core.Models.BillingPeriod", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<DateTime>("Date");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("BillingPeriods");
                });

            // Per-user figures within a billing period. Both ApplicationUserId and BillingPeriodId
            // are nullable, so a row can exist linked to neither.
            modelBuilder.Entity("ePracownik.Core.Models.BillingPeriodApplicationUser", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId");

                    b.Property<int?>("BillingPeriodId");

                    // A double, so signed fractional balances such as -2.5 are allowed.
                    b.Property<double>("OvertimeBalance");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.HasIndex("BillingPeriodId");

                    b.ToTable("BillingPeriodApplicationUsers");
                });

            // Named calendar report configurations per company. Name is required, up to 255
            // characters. Lp is a smallint with no uniqueness rule.
            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfiguration", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<short>("Lp");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("CalendarReportConfigurations");
                });

            // Join between report configurations and application types. The pair key lets each
            // application appear once per configuration, and ApplicationId, as the second key
            // column, gets its own index.
            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationApplication", b =>
                {
                    b.Property<int>("CalendarReportConfigurationId");

                    b.Property<int>("ApplicationId");

                    b.HasKey("CalendarReportConfigurationId", "ApplicationId");

                    b.HasIndex("ApplicationId");

                    b.ToTable("CalendarReportConfigurationApplication");
                });

            // Links one report configuration to another as parent and sub-configuration. Both
            // columns point at CalendarReportConfigurations, and the identity key allows the same
            // pair twice.
            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationRef", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ConfigurationId");

                    b.Property<int>("SubConfigurationId");

                    b.HasKey("Id");

                    b.HasIndex("ConfigurationId");

                    b.HasIndex("SubConfigurationId");

                    b.ToTable("CalendarReportConfigurationRef");
                });

            // Calendar table configuration per company, with colours, a value range, Lp and a
            // label. Shortcut is required and at most 3 characters, so ABCD is rejected.
            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfiguration", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("BackgroundColor");

                    // BottomValue and TopValue are independent NOT NULL ints. The schema does not
                    // check that BottomValue is at most TopValue.
                    b.Property<int>("BottomValue");

                    b.Property<Guid>("CompanyId");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.Property<string>("FontColor");

                    b.Property<short>("Lp");

                    b.Property<string>("Shortcut")
                        .IsRequired()
                        .HasMaxLength(3);

                    b.Property<int>("TopValue");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("CalendarTableConfigurations");
                });

            // Join of table configurations and application types, with the same pair key and
            // second-column index as the report variant.
            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfigurationApplication", b =>
                {
                    b.Property<int>("CalendarTableConfigurationId");

                    b.Property<int>("ApplicationId");

                    b.HasKey("CalendarTableConfigurationId", "ApplicationId");

                    b.HasIndex("ApplicationId");

                    b.ToTable("CalendarTableConfigurationApplication");
                });

            // Parent and sub-configuration links between table configurations. Both columns point
            // at CalendarTableConfigurations through an identity-keyed row.
            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfigurationRef", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ConfigurationId");

                    b.Property<int>("SubConfigurationId");

                    b.HasKey("Id");

                    b.HasIndex("ConfigurationId");

                    b.HasIndex("SubConfigurationId");

                    b.ToTable("CalendarTableConfigurationRef");
                });

            // A chat conversation with an identity key, a creation date, an optional additional
            // title of up to 255 characters and a PinTitleOwnerName bit. Participants and messages
            // depend on it through cascading relationships declared later.
            modelBuilder.Entity("ePracownik.Core.Models.ChatConversation", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("AdditionalTitle")
                        .HasMaxLength(255);

                    b.Property<DateTime>("CreatedDate");

                    b.Property<bool>("PinTitleOwnerName");

                    b.HasKey("Id");

                    b.ToTable("ChatConversations");
                });

            // Membership of users in conversations, with the time each one joined.
            modelBuilder.Entity("ePracownik.Core.Models.ChatConversationParticipant", b =>
                {
                    b.Property<int>("ConversationId");

                    b.Property<string>("UserId");

                    b.Property<DateTime>("CreatedDate");

                    // The key (ConversationId, UserId) lets a user be a participant of one
                    // conversation only once, so adding them again violates the key.
                    // ConversationId leads, so only UserId gets an extra index for finding one
                    // user's conversations.
                    b.HasKey("ConversationId", "UserId");

                    b.HasIndex("UserId");

                    b.ToTable("ChatConversationParticipants");
                });

            // One chat message per row in ChatMessages, with sender, conversation, type, status
            // and time.
            modelBuilder.Entity("ePracownik.Core.Models.ChatMessage", b =>
                {
                    // The key is long, so the identity column is bigint. This leaves room for more
                    // messages than an int key's ceiling of 2147483647.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ConversationId");

                    b.Property<DateTime>("CreatedDate");

                    // 4096 is above the 4000-character ceiling of a sized nvarchar, so the SQL
                    // Server provider maps this column to nvarchar(max). The stated length remains
                    // model metadata, and the database itself does not cap the text at 4096.
                    b.Property<string>("Message")
                        .HasMaxLength(4096);

                    // MessageType and Status are NOT NULL ints with no database check on their
                    // values.
                    b.Property<int>("MessageType");

                    b.Property<int>("Status");

                    // The sender is required. With the cascading relationship later, deleting a
                    // user also deletes every message that user sent.
                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    // ConversationId is indexed for loading a conversation's messages and for
                    // cascades from ChatConversations. The UserId index serves cascades from
                    // AspNetUsers.
                    b.HasIndex("ConversationId");

                    b.HasIndex("UserId");

                    b.ToTable("ChatMessages");
                });

            // Company settings: address, language flags, login and e-mail setup, connection and
            // ERP details, night hours, and optional links to a default pattern period and a
            // work-time configuration.
            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
                {
                    // A Guid key with ValueGeneratedOnAdd and no identity. EF Core generates the
                    // Guid on the client when the company is added, so the value is known before
                    // SaveChanges.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AdministrationEmail");

                    b.Property<string>("ApartmentNumber")
                        .HasMaxLength(255);

                    // Five NOT NULL bit flags, one per CanTranslate option. Each row stores all
                    // five.
                    b.Property<bool>("CanTranslateDe");

                    b.Property<bool>("CanTranslateEn");

                    b.Property<bool>("CanTranslatePl");

                    b.Property<bool>("CanTranslateRu");

                    b.Property<bool>("CanTranslateUa");

                    b.Property<string>("City")
                        .HasMaxLength(255);

                    b.Property<bool>("ClearHolidays");

                    b.Property<bool>("ContactHrElementsByGroup");

                    b.Property<bool>("ContactHrElementsCaptionFromPrint");

                    b.Property<bool>("ContactShowPhoto");

                    b.Property<int?>("DailyNormId");

                    b.Property<int?>("DailyNormParentId");

                    b.Property<int?>("DefaultPeriodPatterId");

                    b.Property<int>("DefaultWorkTimeType");

                    b.Property<string>("DinnerConnectionString");

                    b.Property<int?>("DinnerElementId");

                    b.Property<int?>("DinnerParentElementId");

                    b.Property<string>("DinnerQuery");

                    b.Property<string>("Domain")
                        .HasMaxLength(255);

                    b.Property<int>("EmailConfig");

                    // ErpPassword, ServiceHashPassword and SqlPassword each come as three
                    // byte-array columns with IV and Key suffixes. All are nullable varbinary(max)
                    // with no length rule.
                    b.Property<byte[]>("ErpPassword");

                    b.Property<byte[]>("ErpPasswordIV");

                    b.Property<byte[]>("ErpPasswordKey");

                    b.Property<string>("HouseNumber")
                        .HasMaxLength(255);

                    b.Property<int>("ImportStatus");

                    b.Property<string>("InitialCatalog")
                        .HasMaxLength(255);

                    b.Property<bool>("IsActive");

                    b.Property<DateTime?>("LastSynchronizationDate");

                    b.Property<DateTime?>("LastSynchronizationHrComponentDate");

                    b.Property<DateTime?>("LastSynchronizationScheduleDate");

                    b.Property<int>("LoginAdConfig");

                    b.Property<int>("LoginConfig");

                    b.Property<string>("LoginDomain")
                        .HasMaxLength(255);

                    b.Property<bool>("LoginForbidDetails");

                    b.Property<string>("LogoLink");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    // Nullable TimeSpans mapped to SQL Server time. A span of 24 hours or more
                    // lies outside that type's range and cannot be stored.
                    b.Property<TimeSpan?>("NightHourEnd");

                    b.Property<TimeSpan?>("NightHourStart");

                    b.Property<string>("Nip")
                        .HasMaxLength(255);

                    b.Property<string>("Password")
                        .HasMaxLength(255);

                    b.Property<string>("PasswordErp")
                        .HasMaxLength(255);

                    b.Property<int>("PasswordGenerationType");

                    b.Property<string>("PostalCode")
                        .HasMaxLength(255);

                    b.Property<string>("Server")
                        .HasMaxLength(255);

                    b.Property<string>("ServiceDisplayName");

                    b.Property<string>("ServiceEmail");

                    b.Property<bool>("ServiceEnableSsl");

                    b.Property<byte[]>("ServiceHashPassword");

                    b.Property<byte[]>("ServiceHashPasswordIV");

                    b.Property<byte[]>("ServiceHashPasswordKey");

                    b.Property<string>("ServiceHost");

                    b.Property<string>("ServicePassword");

                    b.Property<int>("ServicePort");

                    b.Property<bool>("ServiceUseDefaultCredentials");

                    b.Property<string>("ServiceUserName");

                    // Required, and with the unique index below no two companies may share a
                    // Shortcut. With no length set, an indexed string maps to nvarchar(450).
                    b.Property<string>("Shortcut")
                        .IsRequired();

                    b.Property<string>("SmsFrom");

                    b.Property<int>("SmsSender");

                    b.Property<string>("SmsSid");

                    b.Property<string>("SmsToken");

                    b.Property<byte[]>("SqlPassword");

                    b.Property<byte[]>("SqlPasswordIV");

                    b.Property<byte[]>("SqlPasswordKey");

                    b.Property<int?>("StanowiskoId");

                    b.Property<int?>("StanowiskoParentId");

                    b.Property<string>("Street")
                        .HasMaxLength(255);

                    b.Property<bool>("TwoFactorAuthentication");

                    b.Property<bool>("UseErp");

                    b.Property<string>("User")
                        .HasMaxLength(255);

                    b.Property<string>("UserErp")
                        .HasMaxLength(255);

                    b.Property<string>("UserTemplate");

                    b.Property<string>("ViewVersion")
                        .HasMaxLength(255);

                    b.Property<int?>("WorkNormId");

                    b.Property<int?>("WorkNormParentId");

                    b.Property<int?>("WorkTimeConfigurationId");

                    b.HasKey("Id");

                    b.HasIndex("DefaultPeriodPatterId");

                    // Company names must be unique across the whole table. Name is required, so no
                    // NULL filter is needed.
                    b.HasIndex("Name")
                        .IsUnique();

                    b.HasIndex("Shortcut")
                        .IsUnique();

                    // Backs the one-to-one link to WorkTimeConfiguration, whose key is held on the
                    // company side. The filter lets any number of companies have no configuration,
                    // while each configuration can be referenced by at most one company.
                    b.HasIndex("WorkTimeConfigurationId")
                        .IsUnique()
                        .HasFilter("[WorkTimeConfigurationId] IS NOT NULL");

                    b.ToTable("Companies");
                });

            // Reference positions per company, each with an int Accuracy. Several rows per company
            // are allowed.
            modelBuilder.Entity("ePracownik.Core.Models.CompanyLocalization", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("Accuracy");

                    b.Property<Guid>("CompanyId");

                    b.Property<double>("Latitude");

                    b.Property<double>("Longitude");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("CompanyLocalizations");
                });

            // Overtime configuration per company, with optional links to two application types for
            // collecting days and hours.
            modelBuilder.Entity("ePracownik.Core.Models.CompanyOvertimeConfiguration", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<int?>("DayCollectApplicationId");

                    b.Property<int?>("HourCollectApplicationId");

                    b.HasKey("Id");

                    // Unique on CompanyId, so a company has at most one overtime configuration.
                    // This backs the one-to-one relationship declared later.
                    b.HasIndex("CompanyId")
                        .IsUnique();

                    b.HasIndex("DayCollectApplicationId");

                    b.HasIndex("HourCollectApplicationId");

                    b.ToTable("CompanyOvertimeConfigurations");
                });

            // A delegation per company, with number, year, status, acceptance person and role, a
            // note with its author and date, rates and a total. Trips, queue entries, history and
            // one user application hang off it.
            modelBuilder.Entity("ePracownik.Core.Models.Delegation", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("AcceptancePersonId");

                    b.Property<int?>("AcceptanceRoleId");

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    // DelegationNumber and DelegationYear are separate ints with no unique index.
                    // The database does not stop two delegations from sharing a number in the same
                    // year.
                    b.Property<int>("DelegationNumber");

                    b.Property<int>("DelegationYear");

                    // Rates here use decimal(18, 4), as on Application, while trip amounts use
                    // decimal(18, 2). TotalCost also keeps four decimal places.
                    b.Property<decimal>("DietAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<int?>("ErpElementId");

                    b.Property<decimal>("KmCarBiggerAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<decimal>("KmCarSmallerAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<decimal>("KmMopedAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<decimal>("KmMotorcycleAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<string>("Note")
                        .HasMaxLength(255);

                    b.Property<DateTime?>("NoteCreatedDate");

                    // NoteUserId is a nullable string with no relationship or index in this model.
                    b.Property<string>("NoteUserId");

                    b.Property<int>("Status");

                    b.Property<decimal>("TotalCost")
                        .HasColumnType("decimal(18, 4)");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("Delegations");
                });

            // Acceptance queue of one delegation. Done marks an entry, Order is a smallint, and
            // QueueType and Type are int codes.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationAcceptanceQueue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("DelegationId");

                    b.Property<bool>("Done");

                    b.Property<short>("Order");

                    b.Property<int>("QueueType");

                    b.Property<int>("Type");

                    b.HasKey("Id");

                    b.HasIndex("DelegationId");

                    b.ToTable("DelegationAcceptanceQueue");
                });

            // Files attached to delegation trips. Content lives in DelegationAttachmentFiles,
            // referenced through FileId, while this row holds name, description, size, type,
            // section and creator.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachment", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("CreatedDate");

                    // CreatedUser is a required string but not a foreign key. No relationship ties
                    // it to AspNetUsers.
                    b.Property<string>("CreatedUser")
                        .IsRequired();

                    b.Property<int?>("DelegationTripId");

                    b.Property<string>("Description")
                        .HasMaxLength(255);

                    // Required key to DelegationAttachmentFiles. The relationship later cascades
                    // from the file row to this one.
                    b.Property<int>("FileId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(50);

                    b.Property<int>("Section");

                    b.Property<long>("Size");

                    b.Property<string>("Type");

                    b.HasKey("Id");

                    b.HasIndex("DelegationTripId");

                    b.HasIndex("FileId");

                    b.ToTable("DelegationAttachments");
                });

            // Holds only the file content, as a nullable nvarchar(max) string, in a table separate
            // from the attachment metadata.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentFile", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("File");

                    b.HasKey("Id");

                    b.ToTable("DelegationAttachmentFiles");
                });

            // Access history of a delegation attachment. UserId is nullable and its relationship
            // is optional.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("AttachmentId");

                    b.Property<DateTime>("DateTime");

                    b.Property<string>("UserId");

                    b.HasKey("Id");

                    b.HasIndex("AttachmentId");

                    b.HasIndex("UserId");

                    b.ToTable("DelegationAttachmentHistory");
                });

            // A trip within a delegation, with dates and times, goal, reason, transport,
            // kilometres per vehicle class, meal counts, and expenses with card-payment parts.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationTrip", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("AccommodationDays");

                    // Money on a trip uses decimal(18, 2), so 12.345 is stored as 12.35. Each
                    // CardPay bit has its own CardPayValue amount with the same precision.
                    b.Property<decimal>("AccommodationExpenses")
                        .HasColumnType("decimal(18, 2)");

                    b.Property<bool>("AccommodationExpensesCardPay");

                    b.Property<decimal>("AccommodationExpensesCardPayValue")
                        .HasColumnType("decimal(18, 2)");

                    b.Property<decimal>("AdvancePayment")
                        .HasColumnType("decimal(18, 2)");

                    b.Property<int>("BreakfastCount");

                    b.Property<DateTime>("DateEnd");

                    b.Property<DateTime>("DateStart");

                    b.Property<int>("DelegationId");

                    b.Property<int>("DinnerCount");

                    b.Property<string>("Goal")
                        .HasMaxLength(255);

                    // Kilometres per vehicle class are whole NOT NULL ints, unlike the decimal
                    // per-kilometre rates on Delegation and Application.
                    b.Property<int>("KmCarBigger");

                    b.Property<int>("KmCarSmaller");

                    b.Property<int>("KmMoped");

                    b.Property<int>("KmMotorcycle");

                    b.Property<decimal>("LocalTransportExpenses")
                        .HasColumnType("decimal(18, 2)");

                    b.Property<bool>("LocalTransportExpensesCardPay");

                    b.Property<decimal>("LocalTransportExpensesCardPayValue")
                        .HasColumnType("decimal(18, 2)");

                    b.Property<int>("LocalTransportLumpSumDays");

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    b.Property<string>("Reason")
                        .HasMaxLength(255);

                    b.Property<int>("SupperCount");

                    b.Property<decimal>("TicketPrice")
                        .HasColumnType("decimal(18, 2)");

                    b.Property<bool>("TicketPriceCardPay");

                    b.Property<decimal>("TicketPriceCardPayValue")
                        .HasColumnType("decimal(18, 2)");

                    // time(0) keeps whole seconds only, so SQL Server rounds fractional seconds.
                    // For example, 17:45:10.6 is stored as 17:45:11.
                    b.Property<TimeSpan>("TimeEnd")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan>("TimeStart")
                        .HasColumnType("time(0)");

                    b.Property<string>("TypeOfTransport")
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    b.HasIndex("DelegationId");

                    b.ToTable("DelegationTrips");
                });

            // Other costs of a trip, each with a required name and decimal(18, 2) amounts.
            // DelegationTripId is nullable and tied without a navigation on this side.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripOther", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<bool>("CardPay");

                    b.Property<decimal>("CardPayValue")
                        .HasColumnType("decimal(18, 2)");

                    b.Property<decimal>("Cost")
                        .HasColumnType("decimal(18, 2)");

                    b.Property<int?>("DelegationTripId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    b.HasIndex("DelegationTripId");

                    b.ToTable("DelegationTripOthers");
                });

            // Work-time entries during a trip, per date, with entrance and exit in whole seconds
            // and an optional link to a WorkTime row.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripWorkTime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("Date");

                    b.Property<int>("DelegationTripId");

                    b.Property<string>("Description")
                        .HasMaxLength(255);

                    b.Property<TimeSpan>("Entrance")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan>("Exit")
                        .HasColumnType("time(0)");

                    b.Property<int?>("WorkTimeId");

                    b.HasKey("Id");

                    b.HasIndex("DelegationTripId");

                    b.HasIndex("WorkTimeId");

                    b.ToTable("DelegationTripWorkTime");
                });

            // Meal orders per user and company, with cost, status, origin and three timestamps.
            // Cost is decimal(18, 4).
            modelBuilder.Entity("ePracownik.Core.Models.Dinner", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<decimal>("Cost")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<DateTime>("DateTime");

                    b.Property<DateTime>("LastModifiedDate");

                    b.Property<int>("Origin");

                    b.Property<int>("Status");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("UserId");

                    b.ToTable("Dinners");
                });

            // Stored file bytes, with a required Type of up to 255 characters and an optional
            // creator. FileManagerId has no relationship here, because the link to FileManager
            // runs the other way, through FileManager.FileId.
            modelBuilder.Entity("ePracownik.Core.Models.File", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<byte[]>("Bytes");

                    b.Property<string>("CreatedByUserId");

                    b.Property<int>("FileManagerId");

                    b.Property<bool>("Opened");

                    b.Property<string>("Type")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    b.HasIndex("CreatedByUserId");

                    b.ToTable("Files");
                });

            // Access history of a File. FileId and UserId are both required, and their delete
            // behaviours differ in the relationships later.
            modelBuilder.Entity("ePracownik.Core.Models.FileHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("DateTime");

                    b.Property<int>("FileId");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("FileId");

                    b.HasIndex("UserId");

                    b.ToTable("FileHistories");
                });

            // Tree of file-manager entries per company and user. ParentId points at another entry,
            // FileId at a stored File, and Size, Badge, Favourite and dates describe the entry.
            modelBuilder.Entity("ePracownik.Core.Models.FileManager", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("Badge");

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<bool>("Favourite");

                    b.Property<int?>("FileId");

                    b.Property<DateTime>("LastUpdated");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.Property<int?>("ParentId");

                    b.Property<long>("Size");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    // At most one entry may reference a given File. The filter lets any number of
                    // entries leave FileId NULL.
                    b.HasIndex("FileId")
                        .IsUnique()
                        .HasFilter("[FileId] IS NOT NULL");

                    b.HasIndex("ParentId");

                    b.HasIndex("UserId");

                    // Unique on (Name, CompanyId, UserId) without ParentId, so within one user and
                    // company a name is used once across the whole tree. For example, entries
                    // named report under two different parents are rejected. Because Name leads,
                    // CompanyId and UserId still need their own indexes above.
                    b.HasIndex("Name", "CompanyId", "UserId")
                        .IsUnique();

                    b.ToTable("FileManagers");
                });

            // Groups of users per company, with an optional external ForeignId, an import name, a
            // display name and a VisibleForAll bit.
            modelBuilder.Entity("ePracownik.Core.Models.Group", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<int?>("ForeignId");

                    b.Property<string>("ImportName")
                        .HasMaxLength(255);

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    // ParentGroupId is a nullable int with no index or relationship in this model.
                    b.Property<int?>("ParentGroupId");

                    b.Property<bool>("VisibleForAll");

                    b.HasKey("Id");

                    // Within a company each non-NULL ForeignId appears once, while any number of
                    // groups may have none. CompanyId leads this index, so it also serves the
                    // Company foreign key, and no separate CompanyId index is declared.
                    b.HasIndex("CompanyId", "ForeignId")
                        .IsUnique()
                        .HasFilter("[ForeignId] IS NOT NULL");

                    b.ToTable("Groups");
                });

            // Links an HR component used as an attribute to a grouped HR component, with an Lp
            // int. Both keys point at HrComponents.
            modelBuilder.Entity("ePracownik.Core.Models.HrAttributeToElement", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("AttributeId");

                    b.Property<int>("GroupedElementId");

                    b.Property<int>("Lp");

                    b.HasKey("Id");

                    b.HasIndex("AttributeId");

                    b.HasIndex("GroupedElementId");

                    b.ToTable("HrAttributeToElement");
                });

            // Places an HR component in the contact list, optionally inside a contact group, with
            // a SortIndex and last synchronisation time.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContact", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int?>("HrComponentContactGroupId");

                    b.Property<int>("HrComponentModelId");

                    b.Property<DateTime?>("LastSynchronization");

                    b.Property<int>("SortIndex");

                    b.HasKey("Id");

                    b.HasIndex("HrComponentContactGroupId");

                    // Unique on HrComponentModelId, so each HR component has at most one contact
                    // row. This backs the one-to-one relationship declared later.
                    b.HasIndex("HrComponentModelId")
                        .IsUnique();

                    b.ToTable("HrComponentContact");
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContactGroup", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<string>("Name")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("HrComponentContactGroups");
                });

            // Named value dictionaries for HR components. Their entries live in
            // HrComponentDictionaryValue, each with a required Value and a Hide bit.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionary", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("Name")
                        .IsRequired();

                    b.HasKey("Id");

                    b.ToTable("HrComponentDictionaries");
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionaryValue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<bool>("Hide");

                    b.Property<int>("HrComponentDictionaryId");

                    b.Property<string>("Value")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("HrComponentDictionaryId");

                    b.ToTable("HrComponentDictionaryValue");
                });

            // HR component definitions per company, kept in HrComponents. Each holds a name,
            // descriptions, value and display flags, and optional links to an ERP element and a
            // dictionary.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentModel", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("Currency");

                    b.Property<string>("DecimalPipe");

                    b.Property<string>("Description");

                    b.Property<int?>("DictionaryId");

                    b.Property<int?>("ElementId");

                    b.Property<int?>("HrComponentDictionaryId");

                    b.Property<bool>("Multivalue");

                    b.Property<int>("MxKdType");

                    b.Property<string>("Name")
                        .IsRequired();

                    b.Property<string>("PrintDescription");

                    b.Property<bool>("Procent");

                    b.Property<bool>("SkipRoles");

                    b.Property<bool>("SumMultivalueAmounts");

                    b.Property<bool>("TranslateValues");

                    b.Property<int>("Type");

                    b.Property<int>("ValueType");

                    b.Property<bool>("VisibleInContactList");

                    b.Property<bool>("VisibleInUserDetails");

                    b.HasKey("Id");

                    // A dictionary may back at most one HR component. Components without a
                    // dictionary keep the column NULL, excluded by the filter.
                    b.HasIndex("HrComponentDictionaryId")
                        .IsUnique()
                        .HasFilter("[HrComponentDictionaryId] IS NOT NULL");

                    // Within a company each non-NULL ElementId belongs to one component. CompanyId
                    // leads, so this index also serves the Company foreign key.
                    b.HasIndex("CompanyId", "ElementId")
                        .IsUnique()
                        .HasFilter("[ElementId] IS NOT NULL");

                    b.ToTable("HrComponents");
                });

            // Assignment of an HR component to a user. The assigned values hang off it in
            // HrComponentUserValue.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId");

                    b.Property<int>("HrComponentModelId");

                    b.HasKey("Id");

                    b.HasIndex("HrComponentModelId");

                    // One assignment per user and component. Rows with a NULL ApplicationUserId
                    // are left out of the rule, so several unassigned rows for one component are
                    // allowed. The index also serves the user foreign key, so only
                    // HrComponentModelId has a separate index.
                    b.HasIndex("ApplicationUserId", "HrComponentModelId")
                        .IsUnique()
                        .HasFilter("[ApplicationUserId] IS NOT NULL");

                    b.ToTable("HrComponentUser");
                });

            // Values of one assignment, with optional start and end dates, an optional dictionary
            // value, a ValueIndex, a Guid, a ParentId, and ERP and operation codes. None of these
            // columns is unique.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUserValue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime?>("EndDate");

                    b.Property<int>("ErpStatus");

                    b.Property<Guid>("Guid");

                    b.Property<int?>("HrComponentDictionaryValueId");

                    b.Property<int>("HrComponentUserId");

                    b.Property<int>("OperationType");

                    b.Property<int?>("ParentId");

                    b.Property<DateTime?>("StartDate");

                    b.Property<string>("Value");

                    b.Property<int>("ValueIndex");

                    b.HasKey("Id");

                    b.HasIndex("HrComponentDictionaryValueId");

                    b.HasIndex("HrComponentUserId");

                    b.ToTable("HrComponentUserValue");
                });

            // Event definitions per company, with an int ErpId and a required name and shortcut of
            // up to 254 characters each.
            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinition", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<string>("Description");

                    b.Property<int>("ErpId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(254);

                    b.Property<string>("Shortcut")
                        .IsRequired()
                        .HasMaxLength(254);

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("HrEventDefinitions");
                });

            // Conflict values per event definition. HrEventDefinitionId is nullable and tied
            // without a navigation on this side.
            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinitionConflict", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int?>("HrEventDefinitionId");

                    b.Property<int>("Value");

                    b.HasKey("Id");

                    b.HasIndex("HrEventDefinitionId");

                    b.ToTable("HrEventDefinitionConflicts");
                });

            // License files, optionally linked to a user and to a company. CompanyId is a nullable
            // Guid, so a license may belong to no company.
            modelBuilder.Entity("ePracownik.Core.Models.License", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId");

                    b.Property<Guid?>("CompanyId");

                    b.Property<string>("File");

                    b.Property<bool>("IsActive");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.HasIndex("CompanyId");

                    b.ToTable("Licenses");
                });

            // Log entries per user and company, with source, status, operation type, and optional
            // details and stack trace.
            modelBuilder.Entity("ePracownik.Core.Models.Log", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("AdditionalInformation");

                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("DateTime");

                    // An explicit nvarchar(10). An OperationType or Status longer than 10
                    // characters is rejected by SQL Server with a truncation error.
                    b.Property<string>("OperationType")
                        .IsRequired()
                        .HasColumnType("nvarchar(10)");

                    b.Property<string>("Source")
                        .IsRequired();

                    b.Property<string>("StackTrace");

                    b.Property<string>("Status")
                        .IsRequired()
                        .HasColumnType("nvarchar(10)");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.HasIndex("CompanyId");

                    b.ToTable("Logs");
                });

            // Permission tree per company, tied to Identity roles. OrderedPermissionId points at a
            // parent entry in the same table, and IsHeader and IsMain are NOT NULL bits.
            modelBuilder.Entity("ePracownik.Core.Models.OrderedPermission", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<string>("IdentityRoleId")
                        .IsRequired();

                    b.Property<bool>("IsActive");

                    b.Property<bool>("IsHeader");

                    b.Property<bool>("IsMain");

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    b.Property<int?>("OrderedPermissionId");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("IdentityRoleId");

                    b.HasIndex("OrderedPermissionId");

                    b.ToTable("OrderedPermissions");
                });

            // Password rules per company. The CompanyId index is not unique, so the database
            // allows more than one rule row per company.
            modelBuilder.Entity("ePracownik.Core.Models.PasswordConfig", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<bool>("BlockUserData");

                    b.Property<bool>("CapitalLetter");

                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("Digit");

                    b.Property<int>("LengthOfPassword");

                    b.Property<int>("NotifyDaysBeforePasswordExpiry");

                    b.Property<int>("NumberOfPasswordsBack");

                    b.Property<int>("PasswordLifeTime");

                    b.Property<bool>("SpecialCharacter");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("PasswordConfigs");
                });

            // Stored password hashes per user. Both columns are nullable.
            modelBuilder.Entity("ePracownik.Core.Models.PasswordHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId");

                    b.Property<string>("Hash");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("PasswordHistories");
                });

            // Day patterns per company, with colours, day-off, holiday, Sunday and Temp bits, and
            // an optional ErpId. Their time slots live in PatternDayTimeDefinition.
            modelBuilder.Entity("ePracownik.Core.Models.PatternDay", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("BackgroundColor");

                    b.Property<string>("Color");

                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("DayOff");

                    b.Property<int?>("ErpId");

                    b.Property<bool>("Holiday");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.Property<bool>("Sunday");

                    b.Property<bool>("Temp");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("PatternDays");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternDayDictionary", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<int?>("ErpId");

                    b.Property<bool>("Temp");

                    b.Property<string>("Value");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("PatternDayDictionary");
                });

            // Time slots of a pattern day, each with start and end, an Index, a dictionary entry
            // and optional WorkTimeTicks.
            modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("DayId");

                    b.Property<int>("DictionaryId");

                    // StartTime and EndTime use SQL Server time at default precision. A value of
                    // 24 hours or more lies outside the type's range.
                    b.Property<TimeSpan>("EndTime");

                    b.Property<int>("Index");

                    b.Property<TimeSpan>("StartTime");

                    // A nullable bigint. One TimeSpan tick is 100 nanoseconds, so 8 hours is 8 ×
                    // 3600 × 10^7 = 288000000000 ticks.
                    b.Property<long?>("WorkTimeTicks");

                    b.HasKey("Id");

                    b.HasIndex("DayId");

                    b.HasIndex("DictionaryId");

                    b.ToTable("PatternDayTimeDefinition");
                });

            // Period patterns per company, with a required name of up to 255 characters, IsActive
            // and Temp bits, an optional ErpId and a creation date.
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<int?>("ErpId");

                    b.Property<bool>("IsActive");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.Property<bool>("Temp");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("PatternPeriods");
                });

            // Assignment of a period pattern to a user from StartDate to an optional EndDate, with
            // offset, priority, ERP status and error, and an optional global range.
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodApplicationUser", b =>
                {
                    b.Property<int>("PatternPeriodId");

                    b.Property<string>("UserId");

                    b.Property<Guid>("Guid");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<DateTime?>("EndDate");

                    b.Property<string>("ErpError");

                    b.Property<int>("ErpStatus");

                    b.Property<DateTime?>("GlobalEndDate");

                    b.Property<DateTime?>("GlobalStartDate");

                    b.Property<int?>("InstanceId");

                    b.Property<int>("Offset");

                    b.Property<int>("Priority");

                    b.Property<DateTime>("StartDate");

                    b.Property<DateTime?>("SystemCreatedDate");

                    // With Guid in the key, one user can hold the same pattern several times, for
                    // example over different date ranges. Without it, a second assignment of
                    // period 2 to the same user would clash with the first.
                    b.HasKey("PatternPeriodId", "UserId", "Guid");

                    b.HasIndex("UserId");

                    b.ToTable("PatternPeriodApplicationUser");
                });

            // Days of a period pattern, each with the PatternDay it uses and an int Index.
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodPatternDay", b =>
                {
                    b.Property<int>("PatternPeriodId");

                    b.Property<int>("PatternDayId");

                    b.Property<Guid>("Guid");

                    b.Property<int>("Index");

                    // Guid in the key lets the same day appear in one period several times. For
                    // example, day 4 can sit at Index 0 and again at Index 3.
                    b.HasKey("PatternPeriodId", "PatternDayId", "Guid");

                    b.HasIndex("PatternDayId");

                    b.ToTable("PatternPeriodPatternDay");
                });

            // Records who, in ViewerId, looked at whose payroll, in UserId, and when. Both
            // references are optional.
            modelBuilder.Entity("ePracownik.Core.Models.PayrollLog", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("CreatedDate");

                    b.Property<string>("UserId");

                    b.Property<string>("ViewerId");

                    b.HasKey("Id");

                    b.HasIndex("UserId");

                    b.HasIndex("ViewerId");

                    b.ToTable("PayrollLogs");
                });

            // Payroll amount per user, company and HR component, with three period dates and a
            // period name drawn from the dictionary tables below. Value is float.
            modelBuilder.Entity("ePracownik.Core.Models.PayrollValue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("BasePeriodDateId");

                    b.Property<Guid>("CompanyId");

                    b.Property<int>("ComponentModelId");

                    b.Property<int>("PeriodId");

                    b.Property<int>("PeriodNameDictionaryId");

                    b.Property<int>("TaxPeriodDateId");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.Property<double>("Value");

                    b.Property<int>("ZusPeriodDateId");

                    b.HasKey("Id");

                    // Seven single-column indexes, one per foreign key column.
                    b.HasIndex("BasePeriodDateId");

                    b.HasIndex("CompanyId");

                    b.HasIndex("ComponentModelId");

                    b.HasIndex("PeriodNameDictionaryId");

                    b.HasIndex("TaxPeriodDateId");

                    b.HasIndex("UserId");

                    b.HasIndex("ZusPeriodDateId");

                    b.ToTable("PayrollValues");
                });

            // Shared dictionaries of period names and, below, period dates, both referenced from
            // PayrollValue.
            modelBuilder.Entity("ePracownik.Core.Models.PayrollValueDictionary", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("Value");

                    b.HasKey("Id");

                    b.ToTable("PayrollValueDictionaries");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PayrollValuePeriodDictionary", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("Period");

                    b.HasKey("Id");

                    b.ToTable("PayrollValuePeriodDictionaries");
                });

            // A salary view column inside a section. Columns hold rows, and rows hold elements,
            // each level depending on the one above.
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationColumn", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Flex is a nullable smallint, so an unset value is NULL rather than 0.
                    b.Property<short?>("Flex");

                    b.Property<short>("Order");

                    b.Property<int>("SalaryConfigurationSectionId");

                    b.HasKey("Id");

                    b.HasIndex("SalaryConfigurationSectionId");

                    b.ToTable("SalaryConfigurationColumns");
                });

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRow", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Discriminator is an ordinary nullable string here. No HasDiscriminator call
                    // configures it in this model.
                    b.Property<string>("Discriminator");

                    b.Property<short>("Order");

                    b.Property<int>("SalaryConfigurationColumnId");

                    b.Property<string>("Title");

                    b.HasKey("Id");

                    b.HasIndex("SalaryConfigurationColumnId");

                    b.ToTable("SalaryConfigurationRows");
                });

            // Element of a salary row, with type and calculation codes, an order, an optional HR
            // component and a ParentId that has no relationship in this model.
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRowElement", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("CalculateType");

                    b.Property<short?>("Flex");

                    b.Property<bool>("HideZeroValues");

                    b.Property<int?>("HrComponentId");

                    b.Property<short>("Order");

                    b.Property<int?>("ParentId");

                    b.Property<int>("SalaryConfigurationRowId");

                    b.Property<int>("Type");

                    b.HasKey("Id");

                    b.HasIndex("HrComponentId");

                    b.HasIndex("SalaryConfigurationRowId");

                    // The SalaryConfigurationRowElement entity is kept in a table named
                    // SalaryConfigurationColumnElements, so hand-written SQL must use that table
                    // name.
                    b.ToTable("SalaryConfigurationColumnElements");
                });

            // Top of the salary layout per company: a section with a Type code, Order and titles,
            // owning columns through the relationship declared later.
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationSection", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<short>("Order");

                    b.Property<string>("SubTitle");

                    b.Property<string>("Title");

                    b.Property<int>("Type");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("SalaryConfigurationSections");
                });

            // Settlements filed against a user application, with date, time range, hourly rate,
            // number, status, ERP status and acceptance state.
            modelBuilder.Entity("ePracownik.Core.Models.Settlement", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int?>("AcceptanceRoleId");

                    b.Property<string>("AcceptanceUserId");

                    b.Property<int>("ApplicationId");

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("Date");

                    b.Property<string>("Description")
                        .HasMaxLength(255);

                    b.Property<int?>("ErpId");

                    b.Property<int>("ErpStatus");

                    b.Property<string>("Number");

                    // decimal(6, 2) allows at most 9999.99. A rate of 10000 overflows and is
                    // rejected, and 45.678 is stored as 45.68.
                    b.Property<decimal>("RatePerHour")
                        .HasColumnType("decimal(6, 2)");

                    b.Property<int>("Status");

                    // time(0) start and end. The schema does not check that TimeStart comes before
                    // TimeEnd.
                    b.Property<TimeSpan>("TimeEnd")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan>("TimeStart")
                        .HasColumnType("time(0)");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("AcceptanceRoleId");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("CompanyId");

                    b.HasIndex("UserId");

                    b.ToTable("Settlements");
                });

            // Acceptance history of a settlement. RoleId is optional, and UserId is required with
            // a restricted delete.
            modelBuilder.Entity("ePracownik.Core.Models.SettlementAcceptanceHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("DateTime");

                    b.Property<int?>("RoleId");

                    b.Property<int>("SettlementId");

                    b.Property<int>("Status");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("RoleId");

                    b.HasIndex("SettlementId");

                    b.HasIndex("UserId");

                    b.ToTable("SettlementAcceptanceHistory");
                });

            // Stored results of SMS sends, with body, send time, sender, recipient, a success bit
            // and error text. The table has no foreign keys.
            modelBuilder.Entity("ePracownik.Core.Models.SmsEagleResponse", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("Body");

                    b.Property<DateTime>("DateSent");

                    b.Property<string>("Error");

                    b.Property<string>("From");

                    b.Property<bool>("IsSuccessfully");

                    b.Property<string>("To");

                    b.HasKey("Id");

                    b.ToTable("SmsEagleResponses");
                });

            // Per-company translation entries. Key and NormalizedKey are both required, with one
            // nullable text column per language and a Type code.
            modelBuilder.Entity("ePracownik.Core.Models.Translation", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<string>("Deutsch");

                    b.Property<string>("English");

                    b.Property<string>("Key")
                        .IsRequired();

                    b.Property<string>("NormalizedKey")
                        .IsRequired();

                    b.Property<string>("Polish");

                    b.Property<string>("Russian");

                    b.Property<int>("Type");

                    b.Property<string>("Ukrainian");

                    b.HasKey("Id");

                    // Only CompanyId is indexed. No unique rule covers NormalizedKey, so the
                    // database allows the same key twice within one company.
                    b.HasIndex("CompanyId");

                    b.ToTable("Translations");
                });

            // Message-send responses per user and company. Most fields are nullable strings kept
            // as returned, and ErrorCode is a nullable int.
            modelBuilder.Entity("ePracownik.Core.Models.TwilioResponse", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("AccountSid");

                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    b.Property<string>("Body");

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime?>("DateCreated");

                    b.Property<DateTime?>("DateSent");

                    b.Property<DateTime?>("DateUpdated");

                    b.Property<string>("Direction");

                    b.Property<int?>("ErrorCode");

                    b.Property<string>("ErrorMessage");

                    b.Property<string>("From");

                    b.Property<string>("MessagingServiceSid");

                    b.Property<string>("NumMedia");

                    b.Property<string>("NumSegments");

                    b.Property<string>("Price");

                    b.Property<string>("PriceUnit");

                    b.Property<string>("Sid");

                    b.Property<string>("Status");

                    b.Property<string>("To");

                    b.Property<string>("Uri");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.HasIndex("CompanyId");

                    b.ToTable("TwilioResponses");
                });

            // Two-factor codes per user, with creation and validity times and an optional reset
            // token. Nothing limits a user to one token row.
            modelBuilder.Entity("ePracownik.Core.Models.TwoFactorAuthenticationToken", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    b.Property<string>("Code")
                        .IsRequired();

                    b.Property<DateTime>("CreatedDate");

                    b.Property<string>("ResetToken");

                    b.Property<DateTime>("Validity");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("TwoFactorAuthenticationTokens");
                });

            // A user's submission of an application type, with owner, dates and times, status,
            // acceptance role and user, deputy, optional delegation and work time, and delegation
            // fields.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int?>("AcceptanceRoleId");

                    b.Property<string>("AcceptanceUserId");

                    b.Property<int>("ApplicationId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<decimal>("DelegationAdvancePayment")
                        .HasColumnType("decimal(18, 2)");

                    b.Property<bool>("DelegationAdvancePaymentRejected");

                    b.Property<string>("DelegationDestination")
                        .HasMaxLength(255);

                    b.Property<string>("DelegationGoal")
                        .HasMaxLength(255);

                    b.Property<int?>("DelegationId");

                    b.Property<string>("DelegationReason")
                        .HasMaxLength(255);

                    b.Property<string>("DelegationTypeOfTransport")
                        .HasMaxLength(255);

                    b.Property<bool>("DeputyAccepted");

                    b.Property<string>("DeputyId");

                    b.Property<string>("DisplayName");

                    b.Property<DateTime>("EndDate");

                    b.Property<string>("ErpError");

                    // ErpStatus and Status are required strings mapped to nvarchar(max), unlike
                    // the int status columns elsewhere. OwnerId is required as well.
                    b.Property<string>("ErpStatus")
                        .IsRequired();

                    // Guid is nullable on this entity, so a submission may carry none.
                    b.Property<Guid?>("Guid");

                    b.Property<double?>("Latitude");

                    b.Property<double?>("Longitude");

                    b.Property<string>("OwnerId")
                        .IsRequired();

                    b.Property<double?>("PlannedWorkDays");

                    b.Property<DateTime>("StartDate");

                    b.Property<string>("Status")
                        .IsRequired();

                    b.Property<string>("Substantiation")
                        .HasMaxLength(255);

                    b.Property<TimeSpan?>("TimeEnd")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan?>("TimeStart")
                        .HasColumnType("time(0)");

                    b.Property<int?>("WorkTimeId");

                    b.HasKey("Id");

                    b.HasIndex("AcceptanceRoleId");

                    b.HasIndex("AcceptanceUserId");

                    b.HasIndex("ApplicationId");

                    // A delegation belongs to at most one user application. Submissions without a
                    // delegation keep NULL and are left out by the filter.
                    b.HasIndex("DelegationId")
                        .IsUnique()
                        .HasFilter("[DelegationId] IS NOT NULL");

                    b.HasIndex("DeputyId");

                    b.HasIndex("OwnerId");

                    b.HasIndex("WorkTimeId");

                    b.ToTable("UserApplications");
                });

            // Per-submission acceptance queue, with the same shape as ApplicationAcceptanceQueue
            // plus a Done bit.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    b.Property<bool>("Done");

                    b.Property<short>("Order");

                    b.Property<int>("Type");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.ToTable("UserApplicationAcceptanceQueue");
                });

            // Attachment files of a user application, with a required FileName and creation date.
            // UserApplicationId is nullable and tied without a navigation on this side.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAttachment", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("AttachmentId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<string>("FileName")
                        .IsRequired();

                    b.Property<int?>("UserApplicationId");

                    b.HasKey("Id");

                    b.HasIndex("AttachmentId");

                    b.HasIndex("UserApplicationId");

                    b.ToTable("UserApplicationAttachments");
                });

            // Parent–child links between user applications. The key (ParentId, ChildId) rejects
            // the same link twice, and ChildId, the second key column, gets its own index.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", b =>
                {
                    b.Property<int>("ParentId");

                    b.Property<int>("ChildId");

                    b.HasKey("ParentId", "ChildId");

                    b.HasIndex("ChildId");

                    b.ToTable("UserApplicationChild");
                });

            // E-mail tokens, each with a Guid, a Token Guid, a type and a creation date.
            // ApplicationId is tied by the relationship later to ApplicationEmailActivity rows,
            // not to UserApplications.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<Guid>("Guid");

                    b.Property<Guid>("Token");

                    b.Property<int>("TokenType");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.ToTable("UserApplicationEmailToken");
                });

            // Maps users to external numeric ids per company, with a ForceSynchronization bit.
            modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId");

                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("ForceSynchronization");

                    b.Property<int>("ForeignId");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    // Within one company an external id maps to one row, while the same ForeignId
                    // in two companies is allowed.
                    b.HasIndex("ForeignId", "CompanyId")
                        .IsUnique();

                    b.ToTable("UserForeignIds");
                });

            // Profile photos, with Avatar, Original and ProfilePhoto as three required string
            // columns plus the time and user of the last update.
            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    b.Property<string>("Avatar")
                        .IsRequired();

                    b.Property<DateTime>("LastUpdate");

                    b.Property<string>("LastUpdateUserId")
                        .IsRequired();

                    b.Property<string>("Original")
                        .IsRequired();

                    b.Property<string>("ProfilePhoto")
                        .IsRequired();

                    b.HasKey("Id");

                    // One photo row per user, the dependent side of the one-to-one relationship
                    // declared later.
                    b.HasIndex("ApplicationUserId")
                        .IsUnique();

                    b.ToTable("UserPhotos");
                });

            // Work time records per user, company and day. Each holds edited and original entrance
            // and exit times and dates, start and end positions, status, origin and type codes,
            // and an optional overtime link.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<bool>("BusinessExit");

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<DateTime?>("Date");

                    b.Property<DateTime>("Day");

                    b.Property<bool>("EarlyExitValidated");

                    b.Property<DateTime?>("EndDate");

                    b.Property<DateTime?>("EndDateOriginal");

                    b.Property<double?>("EndLatitude");

                    b.Property<double?>("EndLongitude");

                    // Entrance, Exit and their Original copies are nullable time(0). An unset exit
                    // is NULL, and 07:59:59.6 is stored as 08:00:00.
                    b.Property<TimeSpan?>("Entrance")
                        .HasColumnType("time(0)");

                    b.Property<string>("EntranceDescription");

                    b.Property<TimeSpan?>("EntranceOriginal")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan?>("Exit")
                        .HasColumnType("time(0)");

                    b.Property<string>("ExitDescription");

                    b.Property<TimeSpan?>("ExitOriginal")
                        .HasColumnType("time(0)");

                    b.Property<DateTime?>("LastModified");

                    b.Property<int>("Origin");

                    b.Property<int?>("OvertimeId");

                    b.Property<DateTime?>("StartDate");

                    b.Property<DateTime?>("StartDateOriginal");

                    b.Property<double?>("StartLatitude");

                    b.Property<double?>("StartLongitude");

                    b.Property<int>("Status");

                    b.Property<int>("TimeType");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("OvertimeId");

                    b.HasIndex("UserId");

                    b.ToTable("WorkTimes");
                });

            // Background progress per company and module, with LastKey and LastModified. Module is
            // required, and no index or relationship is declared.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeBackground", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<string>("LastKey");

                    b.Property<DateTime>("LastModified");

                    b.Property<string>("Module")
                        .IsRequired();

                    b.HasKey("Id");

                    b.ToTable("WorkTimeBackground");
                });

            // Change history of a work-time record, with before, after and original entrance and
            // exit, each a nullable time(0).
            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeChangeHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("CreatedDate");

                    b.Property<TimeSpan?>("EntranceAfter")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan?>("EntranceBefore")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan?>("ExitAfter")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan?>("ExitBefore")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan?>("OriginalEntrance")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan?>("OriginalExit")
                        .HasColumnType("time(0)");

                    b.Property<string>("UserId");

                    b.Property<int>("WorkTimeId");

                    b.HasKey("Id");

                    b.HasIndex("UserId");

                    b.HasIndex("WorkTimeId");

                    b.ToTable("WorkTimeChangeHistories");
                });

            // Per-company work-time settings: five optional application types, each paired with a
            // NOT NULL switch bit.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeConfiguration", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int?>("AcceptanceApplicationId");

                    b.Property<bool>("AcceptanceApplicationSwitch");

                    b.Property<int?>("ChangeLocationApplicationId");

                    b.Property<bool>("ChangeLocationApplicationSwitch");

                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("EarlyExitApplicationGenerateImmediatelySwitch");

                    b.Property<int?>("EarlyExitApplicationId");

                    b.Property<bool>("EarlyExitApplicationSwitch");

                    b.Property<int?>("LatenessApplicationId");

                    b.Property<bool>("LatenessApplicationSwitch");

                    b.Property<int?>("OvertimeApplicationId");

                    b.Property<bool>("OvertimeApplicationSwitch");

                    b.HasKey("Id");

                    b.HasIndex("AcceptanceApplicationId");

                    b.HasIndex("ChangeLocationApplicationId");

                    // At most one row per CompanyId value.
                    b.HasIndex("CompanyId")
                        .IsUnique();

                    b.HasIndex("EarlyExitApplicationId");

                    b.HasIndex("LatenessApplicationId");

                    b.HasIndex("OvertimeApplicationId");

                    b.ToTable("WorkTimeConfigurations");
                });

            // From here each entity type is re-opened by name to add its relationships. Entity
            // with a known name returns the builder for the type declared above rather than
            // creating a second one.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    // Required relationship with Cascade, so deleting a role deletes its claims in
                    // the same database statement.
                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
                {
                    // Identity's user claims are tied to the application's user type. Deleting an
                    // ApplicationUser cascades to its claims, and through the next blocks to its
                    // logins, role links and tokens.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
                {
                    // Cascade from the role side: removing an Identity role removes every user's
                    // link to it.
                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Cascade from the user side as well, so the link disappears when either end
                    // is deleted.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    // Tokens cascade with their user.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", b =>
                {
                    // Delegation.Histories is the collection side, and deleting the delegation
                    // deletes these rows.
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("Histories")
                        .HasForeignKey("DelegationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // An optional relationship with no OnDelete uses EF Core's ClientSetNull
                    // default. Before deleting a role, EF sets RoleId to null on rows it has
                    // loaded. Rows not loaded still block the delete, because the database key
                    // does not cascade.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    // Deleting the acting user deletes that user's delegation history rows.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
                {
                    // UserApplication.Acceptances is the collection side. Deleting a submission
                    // deletes its acceptance history.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Acceptances")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    // Deleting the acting user deletes that user's acceptance history entries.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", b =>
                {
                    // ApplicationUser.AdditionalRoles is the collection side of these
                    // company-scoped grants.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("AdditionalRoles")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Deleting an Identity role removes every additional grant of it.
                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                        .WithMany()
                        .HasForeignKey("IdentityRoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
                {
                    // Deleting a category deletes its application types, and through them
                    // everything that cascades from Application.
                    b.HasOne("ePracownik.Core.Models.ApplicationCategory", "Category")
                        .WithMany("Applications")
                        .HasForeignKey("CategoryId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // The two dictionary references target the same table through different
                    // navigations. Both keep the ClientSetNull default, so neither cascades.
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "DelegationAdditionalDictionary")
                        .WithMany()
                        .HasForeignKey("DelegationAdditionalDictionaryId");

                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "DelegationDictionary")
                        .WithMany()
                        .HasForeignKey("DelegationDictionaryId");

                    // Optional event definition reference, also without cascade.
                    b.HasOne("ePracownik.Core.Models.HrEventDefinition", "HrEventDefinition")
                        .WithMany()
                        .HasForeignKey("HrEventDefinitionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationRolePath", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("DelegationAcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Restrict: a role cannot be deleted while it sits in any delegation role
                    // path. Companies already cascade into this table through categories and
                    // applications. A Cascade here would add a second path through
                    // ApplicationRoles, which SQL Server refuses.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationDelegationAcceptanceRolePath")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("WorkTimeAcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Same Restrict for the work-time role path, with the same second-path reason.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationWorkTimeAcceptanceRolePath")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
                {
                    // Deleting an application type deletes its role path entries.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Restrict on the role again: a role listed in any application's acceptance
                    // path must be removed from it before the role can be deleted.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationAcceptanceRolePaths")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationCategory", b =>
                {
                    // Deleting a company deletes its categories, and through them its application
                    // types.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("ApplicationCategories")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationAcceptanceRoleQueue", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("DelegationAcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // No navigation on this side.
                    // ApplicationRole.ApplicationDelegationAcceptanceRoleQueues is the collection,
                    // with the ClientSetNull default.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole")
                        .WithMany("ApplicationDelegationAcceptanceRoleQueues")
                        .HasForeignKey("ApplicationRoleId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationWorkTimeAcceptanceRoleQueue", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("WorkTimeAcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", b =>
                {
                    // UserApplication.Emails is the collection side. Deleting a submission deletes
                    // its e-mail log, and through it the e-mail tokens.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Emails")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationGroupVisibility", b =>
                {
                    // The application side is restricted and the group side cascades. Deleting a
                    // group removes its visibility rows, while an application type that still has
                    // visibility rows cannot be deleted.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("GroupVisibility")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("ePracownik.Core.Models.Group", "Group")
                        .WithMany()
                        .HasForeignKey("GroupId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationMultipleCreateConfiguration", b =>
                {
                    // Both keys point at Applications, so only one may cascade. Rows where an
                    // application is the ApplicationId block its deletion.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("ApplicationMultipleCreateConfigurationsParents")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // This key cascades. For example, deleting application 7 removes every row
                    // whose ApplicationRefId is 7.
                    b.HasOne("ePracownik.Core.Models.Application", "ApplicationRef")
                        .WithMany("ApplicationMultipleCreateConfigurations")
                        .HasForeignKey("ApplicationRefId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", b =>
                {
                    // Deleting a company deletes its application roles.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
                {
                    // The join cascades from the role side.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                        .WithMany("ApplicationRoleApplicationUser")
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // The join also cascades from the user side, so deleting either end removes
                    // the link.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("ApplicationRoleApplicationUser")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
                {
                    // HrComponents on ApplicationRole is the collection. Deleting a role removes
                    // its component links.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                        .WithMany("HrComponents")
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Restrict: an HR component still linked to any role cannot be deleted until
                    // those links are gone.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                        .WithMany("Roles")
                        .HasForeignKey("HrComponentModelId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                        .WithMany("ApplicationRolePermission")
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Deleting an Identity role removes its application role mappings.
                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                        .WithMany()
                        .HasForeignKey("IdentityRoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleVisibility", b =>
                {
                    // The application side is restricted, matching the group visibility rule.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("RoleVisibility")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Deleting an application role removes its visibility rows.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                        .WithMany()
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", b =>
                {
                    // Deleting a user removes the user's company memberships.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("ApplicationUserCompany")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Deleting a company removes all its memberships.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("ApplicationUserCompany")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // A second key to AspNetUsers that cascaded would give SQL Server two cascade
                    // paths into this table, which it refuses. With Restrict, a user recorded as
                    // manager in any membership row cannot be deleted until ManagerId is cleared
                    // there.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Manager")
                        .WithMany("CompanyRefsWhereIAmManager")
                        .HasForeignKey("ManagerId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b =>
                {
                    // Optional link to a submission, with the ClientSetNull default.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany()
                        .HasForeignKey("ApplicationId");

                    // ApplicationUser.ReplacesUsers is the collection. Deleting that user deletes
                    // these deputy records.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("ReplacesUsers")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Composite foreign key matching ApplicationUserCompany's (ApplicationUserId,
                    // CompanyId) key. SQL Server checks it only when both columns are non-NULL.
                    b.HasOne("ePracownik.Core.Models.ApplicationUserCompany", "UserCompany")
                        .WithMany("UserDeputies")
                        .HasForeignKey("UserCompanyApplicationUserId", "UserCompanyCompanyId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b =>
                {
                    // ApplicationUser.Groups is the collection. Deleting the user deletes the
                    // user's group memberships.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("Groups")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Optional deputy reference with the ClientSetNull default.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "DeputyRef")
                        .WithMany("GroupsWhereIAmDeputy")
                        .HasForeignKey("DeputyId");

                    // Deleting a group deletes its memberships.
                    b.HasOne("ePracownik.Core.Models.Group", "Group")
                        .WithMany("Users")
                        .HasForeignKey("GroupId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Restrict, like the company manager, so a user named as ManagerRef in any
                    // membership row blocks that user's deletion.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ManagerRef")
                        .WithMany("GroupsWhereIAmManager")
                        .HasForeignKey("ManagerId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserLocation", b =>
                {
                    // Deleting a company deletes its location rows.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // UserId is nullable, so this relationship is optional and does not cascade.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("UserLocations")
                        .HasForeignKey("UserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserOvertime", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Optional user link on overtime rows, without cascade.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("Overtimes")
                        .HasForeignKey("UserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserPasswordNotification", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Attachment", b =>
                {
                    // Optional link to an attachment definition, with the ClientSetNull default.
                    b.HasOne("ePracownik.Core.Models.AttachmentDefinition", "Definition")
                        .WithMany()
                        .HasForeignKey("DefinitionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentDefinition", b =>
                {
                    // Deleting an application type deletes its attachment definitions.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AttachmentDefinitions")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentViewHistory", b =>
                {
                    // A null navigation name means the relationship is reachable from
                    // UserApplicationAttachment.ViewHistories only.
                    b.HasOne("ePracownik.Core.Models.UserApplicationAttachment", null)
                        .WithMany("ViewHistories")
                        .HasForeignKey("UserApplicationAttachmentId");

                    // Deleting the viewer deletes the viewer's view history.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("AttachmentViewHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.BillingPeriod", b =>
                {
                    // Company.BillingPeriods is the collection. Deleting a company deletes its
                    // billing periods.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("BillingPeriods")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.BillingPeriodApplicationUser", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId");

                    // Optional, navigated from BillingPeriod.Users only. Deleting a period leaves
                    // these rows to the ClientSetNull behaviour.
                    b.HasOne("ePracownik.Core.Models.BillingPeriod", null)
                        .WithMany("Users")
                        .HasForeignKey("BillingPeriodId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfiguration", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationApplication", b =>
                {
                    // Deleting an application type removes it from every report configuration.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany()
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Deleting a configuration removes its application links.
                    b.HasOne("ePracownik.Core.Models.CalendarReportConfiguration", "CalendarReportConfiguration")
                        .WithMany("Applications")
                        .HasForeignKey("CalendarReportConfigurationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationRef", b =>
                {
                    // Both keys point at CalendarReportConfigurations, so only one may cascade.
                    // Rows where a configuration is the parent block its deletion.
                    b.HasOne("ePracownik.Core.Models.CalendarReportConfiguration", "Configuration")
                        .WithMany("SubConfigurations")
                        .HasForeignKey("ConfigurationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Rows where a configuration is the sub-configuration are deleted with it.
                    b.HasOne("ePracownik.Core.Models.CalendarReportConfiguration", "SubConfiguration")
                        .WithMany("Configurations")
                        .HasForeignKey("SubConfigurationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfiguration", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfigurationApplication", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany()
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Deleting a table configuration removes its application links, reached
                    // through SubApplications.
                    b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "CalendarTableConfiguration")
                        .WithMany("SubApplications")
                        .HasForeignKey("CalendarTableConfigurationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfigurationRef", b =>
                {
                    // Same parent and sub rule as report configurations: the parent side is
                    // restricted.
                    b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "Configuration")
                        .WithMany("SubConfigurations")
                        .HasForeignKey("ConfigurationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // The sub-configuration side cascades.
                    b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "SubConfiguration")
                        .WithMany("Configurations")
                        .HasForeignKey("SubConfigurationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ChatConversationParticipant", b =>
                {
                    // ChatConversation.Participants is the collection. Deleting a conversation
                    // deletes its participant rows.
                    b.HasOne("ePracownik.Core.Models.ChatConversation", "Conversation")
                        .WithMany("Participants")
                        .HasForeignKey("ConversationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Deleting a user removes that user from every conversation.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ChatMessage", b =>
                {
                    // Deleting a conversation deletes all its messages.
                    b.HasOne("ePracownik.Core.Models.ChatConversation", "Conversation")
                        .WithMany("Messages")
                        .HasForeignKey("ConversationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Messages also cascade from their sender. ChatConversations and AspNetUsers
                    // have no cascade between them, so each message has exactly one path from each
                    // parent table.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
                {
                    // Optional default pattern period with no cascade. A pattern period named here
                    // has to be unlinked before it can be deleted.
                    b.HasOne("ePracownik.Core.Models.PatternPeriod", "DefaultPeriodPatter")
                        .WithMany()
                        .HasForeignKey("DefaultPeriodPatterId");

                    // One-to-one with the key held on Company. HasForeignKey names Company as the
                    // dependent because either side of a one-to-one could hold the key. It is
                    // optional and does not cascade.
                    b.HasOne("ePracownik.Core.Models.WorkTimeConfiguration", "WorkTimeConfiguration")
                        .WithOne("Company")
                        .HasForeignKey("ePracownik.Core.Models.Company", "WorkTimeConfigurationId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.CompanyLocalization", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("Localizations")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.CompanyOvertimeConfiguration", b =>
                {
                    // One-to-one with the key held on CompanyOvertimeConfiguration. Deleting a
                    // company deletes its overtime configuration.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithOne("OvertimeConfiguration")
                        .HasForeignKey("ePracownik.Core.Models.CompanyOvertimeConfiguration", "CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Two optional references from one row to Applications. Neither cascades.
                    b.HasOne("ePracownik.Core.Models.Application", "DayCollectApplication")
                        .WithMany()
                        .HasForeignKey("DayCollectApplicationId");

                    b.HasOne("ePracownik.Core.Models.Application", "HourCollectApplication")
                        .WithMany()
                        .HasForeignKey("HourCollectApplicationId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Delegation", b =>
                {
                    // Deleting a company deletes its delegations, and through them their trips,
                    // queues, history and attachments.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAcceptanceQueue", b =>
                {
                    // Deleting a delegation deletes its acceptance queue.
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("DelegationAcceptanceQueues")
                        .HasForeignKey("DelegationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachment", b =>
                {
                    // Optional and navigated from DelegationTrip.Attachments only.
                    b.HasOne("ePracownik.Core.Models.DelegationTrip", null)
                        .WithMany("Attachments")
                        .HasForeignKey("DelegationTripId");

                    // Cascade from the file row: deleting a DelegationAttachmentFile deletes the
                    // attachment rows that point at it.
                    b.HasOne("ePracownik.Core.Models.DelegationAttachmentFile", "File")
                        .WithMany()
                        .HasForeignKey("FileId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentHistory", b =>
                {
                    // Deleting an attachment deletes its access history.
                    b.HasOne("ePracownik.Core.Models.DelegationAttachment", "Attachment")
                        .WithMany("Histories")
                        .HasForeignKey("AttachmentId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTrip", b =>
                {
                    // Deleting a delegation deletes its trips.
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("DelegationTrips")
                        .HasForeignKey("DelegationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripOther", b =>
                {
                    b.HasOne("ePracownik.Core.Models.DelegationTrip", null)
                        .WithMany("Others")
                        .HasForeignKey("DelegationTripId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripWorkTime", b =>
                {
                    // Deleting a trip deletes its work-time entries.
                    b.HasOne("ePracownik.Core.Models.DelegationTrip", "DelegationTrip")
                        .WithMany("WorkTimes")
                        .HasForeignKey("DelegationTripId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Optional link to a WorkTime, with no cascade.
                    b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany()
                        .HasForeignKey("WorkTimeId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Dinner", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.File", b =>
                {
                    // Optional creator reference, with no cascade.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "CreatedByUser")
                        .WithMany()
                        .HasForeignKey("CreatedByUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.FileHistory", b =>
                {
                    // Deleting a File deletes its access history.
                    b.HasOne("ePracownik.Core.Models.File", "File")
                        .WithMany("Histories")
                        .HasForeignKey("FileId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Restrict: a user who has any file history row cannot be deleted until those
                    // rows are gone.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("FileHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.FileManager", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // One-to-one with the key held on FileManager. It is optional, backed by the
                    // unique filtered FileId index, and does not cascade.
                    b.HasOne("ePracownik.Core.Models.File", "File")
                        .WithOne("FileManager")
                        .HasForeignKey("ePracownik.Core.Models.FileManager", "FileId");

                    // Optional self-reference without cascade. Deleting an entry that still has
                    // children fails at the database unless EF has loaded those children and set
                    // their ParentId to null.
                    b.HasOne("ePracownik.Core.Models.FileManager", "Parent")
                        .WithMany()
                        .HasForeignKey("ParentId");

                    // Deleting a user deletes that user's file-manager entries.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Group", b =>
                {
                    // Deleting a company deletes its groups, and through them memberships and
                    // visibility rows.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrAttributeToElement", b =>
                {
                    // Both keys point at HrComponents, so only one may cascade. Deleting a
                    // component removes rows where it is the Attribute.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "Attribute")
                        .WithMany("Parents")
                        .HasForeignKey("AttributeId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Rows where a component is the GroupedElement block its deletion.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "GroupedElement")
                        .WithMany("Attributes")
                        .HasForeignKey("GroupedElementId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContact", b =>
                {
                    // Optional contact group, with no cascade.
                    b.HasOne("ePracownik.Core.Models.HrComponentContactGroup", "HrComponentContactGroup")
                        .WithMany("HrComponentContacts")
                        .HasForeignKey("HrComponentContactGroupId");

                    // One-to-one with the key held on HrComponentContact. Deleting the component
                    // deletes its contact entry.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                        .WithOne("HrComponentContact")
                        .HasForeignKey("ePracownik.Core.Models.HrComponentContact", "HrComponentModelId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContactGroup", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionaryValue", b =>
                {
                    // Deleting a dictionary deletes its values.
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                        .WithMany("Values")
                        .HasForeignKey("HrComponentDictionaryId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentModel", b =>
                {
                    // Deleting a company deletes its HR components.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("HrComponents")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Optional one-to-one with the key held on HrComponentModel, backed by the
                    // unique filtered index on HrComponentDictionaryId.
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                        .WithOne("HrComponentModel")
                        .HasForeignKey("ePracownik.Core.Models.HrComponentModel", "HrComponentDictionaryId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b =>
                {
                    // Optional user reference with no cascade.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("HrComponentContactUsers")
                        .HasForeignKey("ApplicationUserId");

                    // Deleting a component deletes its user assignments.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                        .WithMany("HrComponentContactUsers")
                        .HasForeignKey("HrComponentModelId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUserValue", b =>
                {
                    // Optional dictionary value reference, with no cascade.
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionaryValue", "HrComponentDictionaryValue")
                        .WithMany()
                        .HasForeignKey("HrComponentDictionaryValueId");

                    // Deleting an assignment deletes its values.
                    b.HasOne("ePracownik.Core.Models.HrComponentUser", "HrComponentUser")
                        .WithMany("Values")
                        .HasForeignKey("HrComponentUserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinition", b =>
                {
                    // Deleting a company deletes its event definitions.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("HrEventDefinitions")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinitionConflict", b =>
                {
                    // Navigated from HrEventDefinition.Conflicts only. It is optional.
                    b.HasOne("ePracownik.Core.Models.HrEventDefinition", null)
                        .WithMany("Conflicts")
                        .HasForeignKey("HrEventDefinitionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.License", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId");

                    // Optional, navigated from Company.Licenses only, with no cascade.
                    b.HasOne("ePracownik.Core.Models.Company", null)
                        .WithMany("Licenses")
                        .HasForeignKey("CompanyId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Log", b =>
                {
                    // Logs cascade from their user.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("Logs")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Logs also cascade from their company.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("Logs")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.OrderedPermission", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                        .WithMany()
                        .HasForeignKey("IdentityRoleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Optional self-reference navigated through Permissions on the parent entry.
                    b.HasOne("ePracownik.Core.Models.OrderedPermission", null)
                        .WithMany("Permissions")
                        .HasForeignKey("OrderedPermissionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PasswordConfig", b =>
                {
                    // Deleting a company deletes its password rules.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PasswordHistory", b =>
                {
                    // Optional, with no cascade on password history.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("PasswordHistories")
                        .HasForeignKey("ApplicationUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternDay", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternDayDictionary", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", b =>
                {
                    // Deleting a day pattern deletes its time slots.
                    b.HasOne("ePracownik.Core.Models.PatternDay", "Day")
                        .WithMany("TimeDefinitions")
                        .HasForeignKey("DayId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Restrict: a dictionary entry used by any slot cannot be deleted. Days and
                    // dictionary entries both cascade from Companies, so a Cascade here would give
                    // SQL Server a second path.
                    b.HasOne("ePracownik.Core.Models.PatternDayDictionary", "Dictionary")
                        .WithMany("Definitions")
                        .HasForeignKey("DictionaryId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", b =>
                {
                    // Restrict: a company with pattern periods cannot be deleted until they are
                    // removed. Companies cascade through PatternDays into PatternPeriodPatternDay,
                    // and PatternPeriods cascade into the same table, so a Cascade here would make
                    // a second path.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("PatternPeriods")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodApplicationUser", b =>
                {
                    // Deleting a pattern period deletes its user assignments.
                    b.HasOne("ePracownik.Core.Models.PatternPeriod", "PatternPeriod")
                        .WithMany("Users")
                        .HasForeignKey("PatternPeriodId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Deleting a user deletes that user's pattern assignments.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("PatternPeriod")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodPatternDay", b =>
                {
                    // Deleting a day pattern removes it from every period.
                    b.HasOne("ePracownik.Core.Models.PatternDay", "PatternDay")
                        .WithMany("Periods")
                        .HasForeignKey("PatternDayId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Deleting a period removes its days.
                    b.HasOne("ePracownik.Core.Models.PatternPeriod", "PatternPeriod")
                        .WithMany("Days")
                        .HasForeignKey("PatternPeriodId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PayrollLog", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");

                    // Viewer and User both point at AspNetUsers. Both are optional, and neither
                    // cascades.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Viewer")
                        .WithMany()
                        .HasForeignKey("ViewerId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PayrollValue", b =>
                {
                    // BasePeriodDate, TaxPeriodDate and ZusPeriodDate are three separate
                    // navigations to PayrollValuePeriodDictionary, each declared with Cascade.
                    b.HasOne("ePracownik.Core.Models.PayrollValuePeriodDictionary", "BasePeriodDate")
                        .WithMany()
                        .HasForeignKey("BasePeriodDateId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Each payroll value is tied to one HR component through ComponentModelId,
                    // declared with Cascade.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "ComponentModel")
                        .WithMany()
                        .HasForeignKey("ComponentModelId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.PayrollValueDictionary", "PeriodNameDictionary")
                        .WithMany()
                        .HasForeignKey("PeriodNameDictionaryId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.PayrollValuePeriodDictionary", "TaxPeriodDate")
                        .WithMany()
                        .HasForeignKey("TaxPeriodDateId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.PayrollValuePeriodDictionary", "ZusPeriodDate")
                        .WithMany()
                        .HasForeignKey("ZusPeriodDateId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationColumn", b =>
                {
                    // Deleting a section deletes its columns.
                    b.HasOne("ePracownik.Core.Models.SalaryConfigurationSection", "SalaryConfigurationSection")
                        .WithMany("Columns")
                        .HasForeignKey("SalaryConfigurationSectionId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRow", b =>
                {
                    // Deleting a column deletes its rows.
                    b.HasOne("ePracownik.Core.Models.SalaryConfigurationColumn", "SalaryConfigurationColumn")
                        .WithMany("Rows")
                        .HasForeignKey("SalaryConfigurationColumnId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRowElement", b =>
                {
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponent")
                        .WithMany()
                        .HasForeignKey("HrComponentId");

                    // Deleting a row deletes its elements.
                    b.HasOne("ePracownik.Core.Models.SalaryConfigurationRow", "SalaryConfigurationRow")
                        .WithMany("Elements")
                        .HasForeignKey("SalaryConfigurationRowId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationSection", b =>
                {
                    // Deleting a company deletes its salary sections, and through them the whole
                    // layout.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Settlement", b =>
                {
                    // Optional acceptance role, with no cascade.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                        .WithMany()
                        .HasForeignKey("AcceptanceRoleId");

                    // Deleting a submission deletes its settlements.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Settlements")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.SettlementAcceptanceHistory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    // Deleting a settlement deletes its acceptance history.
                    b.HasOne("ePracownik.Core.Models.Settlement", "Settlement")
                        .WithMany("AcceptanceHistories")
                        .HasForeignKey("SettlementId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Users already cascade into this table through Settlements, so a direct
                    // Cascade would make a second path. With Restrict, a user with settlement
                    // history rows cannot be deleted until those rows are gone.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("SettlementAcceptanceHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Translation", b =>
                {
                    // Company.EDictionaries is the collection side of translations. Deleting a
                    // company deletes them.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("EDictionaries")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.TwilioResponse", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.TwoFactorAuthenticationToken", b =>
                {
                    // Deleting a user deletes that user's two-factor tokens.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("TwoFactorAuthenticationTokens")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
                {
                    // Optional acceptance role, with no cascade.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                        .WithMany()
                        .HasForeignKey("AcceptanceRoleId");

                    // Restrict: a user set as AcceptanceUser on any submission cannot be deleted.
                    // Deputy and Owner below follow the same rule.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "AcceptanceUser")
                        .WithMany("AcceptanceApplications")
                        .HasForeignKey("AcceptanceUserId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Deleting an application type deletes all its submissions. That in turn
                    // removes their acceptance history, queue entries, e-mail logs and
                    // settlements.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("Applications")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Optional one-to-one with the key held on UserApplication, backed by the
                    // unique filtered DelegationId index.
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithOne("UserApplication")
                        .HasForeignKey("ePracownik.Core.Models.UserApplication", "DelegationId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Deputy")
                        .WithMany("DeputyApplications")
                        .HasForeignKey("DeputyId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // A user who owns any submission cannot be deleted.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Owner")
                        .WithMany("UserApplications")
                        .HasForeignKey("OwnerId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Optional work-time link through WorkTime.Applications, with no cascade.
                    b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany("Applications")
                        .HasForeignKey("WorkTimeId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", b =>
                {
                    // Deleting a submission deletes its acceptance queue.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("AcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAttachment", b =>
                {
                    // Deleting an Attachment deletes the submission attachment rows that point at
                    // it.
                    b.HasOne("ePracownik.Core.Models.Attachment", "Attachment")
                        .WithMany()
                        .HasForeignKey("AttachmentId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.UserApplication", null)
                        .WithMany("Attachments")
                        .HasForeignKey("UserApplicationId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", b =>
                {
                    // Both keys point at UserApplications, so only one cascades. A submission that
                    // is a child of another cannot be deleted while that link exists.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Child")
                        .WithMany("Parents")
                        .HasForeignKey("ChildId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Deleting a parent submission removes its child links.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Parent")
                        .WithMany("Children")
                        .HasForeignKey("ParentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", b =>
                {
                    // The key named ApplicationId targets ApplicationEmailActivity, through its
                    // Tokens collection. Deleting an e-mail log row deletes its tokens.
                    b.HasOne("ePracownik.Core.Models.ApplicationEmailActivity", "Application")
                        .WithMany("Tokens")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", b =>
                {
                    // Optional, navigated from ApplicationUser.ForeignIds only.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", null)
                        .WithMany("ForeignIds")
                        .HasForeignKey("ApplicationUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b =>
                {
                    // One-to-one with the key held on UserPhoto. Deleting a user deletes the photo
                    // row.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithOne("Photo")
                        .HasForeignKey("ePracownik.Core.Models.UserPhoto", "ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTime", b =>
                {
                    // Deleting a company deletes its work-time records, and through them their
                    // change history.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Optional link to an overtime record through
                    // ApplicationUserOvertime.WorkTimes, with no cascade.
                    b.HasOne("ePracownik.Core.Models.ApplicationUserOvertime", "Overtime")
                        .WithMany("WorkTimes")
                        .HasForeignKey("OvertimeId");

                    // Deleting a user deletes that user's work-time records.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("WorkTimes")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeChangeHistory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");

                    // Deleting a work-time record deletes its change history.
                    b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany("ChangeHistories")
                        .HasForeignKey("WorkTimeId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeConfiguration", b =>
                {
                    // Five optional references to Applications from one configuration row. None
                    // cascades, so an application type named here blocks its own deletion unless
                    // EF has loaded the row and cleared the key.
                    b.HasOne("ePracownik.Core.Models.Application", "AcceptanceApplication")
                        .WithMany()
                        .HasForeignKey("AcceptanceApplicationId");

                    b.HasOne("ePracownik.Core.Models.Application", "ChangeLocationApplication")
                        .WithMany()
                        .HasForeignKey("ChangeLocationApplicationId");

                    b.HasOne("ePracownik.Core.Models.Application", "EarlyExitApplication")
                        .WithMany()
                        .HasForeignKey("EarlyExitApplicationId");

                    b.HasOne("ePracownik.Core.Models.Application", "LatenessApplication")
                        .WithMany()
                        .HasForeignKey("LatenessApplicationId");

                    b.HasOne("ePracownik.Core.Models.Application", "OvertimeApplication")
                        .WithMany()
                        .HasForeignKey("OvertimeApplicationId");
                });
#pragma warning restore 612, 618
        }
    }
}

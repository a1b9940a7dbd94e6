/*
 * Adds a non-nullable boolean ClearHolidays column to the Companies table, filling existing rows
 * with true, and removes it again on rollback. EF Core's migrator calls Up when moving the
 * database forward past this migration and Down when moving it back before it. BuildTargetModel
 * describes the whole entity model as it stands once Up has run. It first declares each entity's
 * columns, keys and indexes, then re-opens entities in a second pass to add relationships and
 * delete behaviors, so that pass only names entities already declared. The three methods share no
 * state.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <summary>
    /// DbContext binds this migration to AppDbContext, so only that context's migrator applies it.
    /// The Migration attribute gives the id under which EF Core records the migration in its
    /// history table. Migrations are ordered by comparing these ids as strings.
    /// </summary>
    [DbContext(typeof(AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20200416222307_ClearHolidays")]
    public class ClearHolidays : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Runs when the database is brought forward to this migration. AddColumn only records an
        /// operation on the builder, so nothing reaches the database until EF Core executes the
        /// queued operations after Up returns.
        /// </summary>
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // A column declared nullable: false needs a value for rows that already exist, so
            // defaultValue: true becomes the column's database default. For example, a Companies
            // table holding three rows before Up ends with ClearHolidays = 1 on all three. The
            // Company entry in the target model records no default for this property, so rows
            // inserted through the context carry whatever value the entity holds, not this
            // default.
            migrationBuilder.AddColumn<bool>(
                name: "ClearHolidays",
                table: "Companies",
                nullable: false,
                defaultValue: true);
        }

        /// <summary>
        /// Runs when the database is rolled back to the migration before this one. Dropping the
        /// column discards every stored ClearHolidays value. Rolling forward again sets true on all
        /// rows, whatever they held before.
        /// </summary>
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Only the column is named here. EF Core's SQL Server provider drops the default
            // constraint that Up attached to the column before the DROP COLUMN, and SQL Server
            // would refuse to drop a column that still has one.
            migrationBuilder.DropColumn(
                name: "ClearHolidays",
                table: "Companies");
        }

        /// <summary>
        /// Builds the model as it should look after Up. Entities are named by strings instead of
        /// CLR types, so this description does not depend on the current model classes. It changes
        /// nothing in the database on its own; EF Core can read it as this migration's target
        /// model.
        /// </summary>
        protected override void BuildTargetModel(Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            // The first annotation records the EF Core build this model was described with.
            // MaxIdentifierLength 128 matches SQL Server's identifier limit, so longer table,
            // index or constraint names get shortened. IdentityColumn makes SQL Server IDENTITY
            // the default for integer keys generated on add, and each int Id below also repeats
            // the annotation on its own property.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Role table for ASP.NET Core Identity. Its string Id is the primary key, so on SQL
            // Server it maps to nvarchar(450) instead of nvarchar(max), which lets it be indexed
            // and referenced. No IDENTITY annotation is set because IDENTITY only applies to
            // numeric columns.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRole", b =>
            {
                b.Property<string>("Id").ValueGeneratedOnAdd();

                // As a concurrency token, the original ConcurrencyStamp value is added to the
                // WHERE clause of each UPDATE and DELETE EF Core issues for a role. If another
                // writer changed the stamp in between, zero rows match and SaveChanges throws
                // DbUpdateConcurrencyException instead of overwriting.
                b.Property<string>("ConcurrencyStamp")
                    .IsConcurrencyToken();

                b.Property<string>("Name")
                    .HasMaxLength(256);

                b.Property<string>("NormalizedName")
                    .HasMaxLength(256);

                b.HasKey("Id");

                // The unique index is filtered to non-null values. Without the filter, SQL Server
                // would treat NULL as one value, and only one role could then lack a
                // NormalizedName. With it, any number of null names are allowed, but two equal
                // non-null names are rejected.
                b.HasIndex("NormalizedName")
                    .IsUnique()
                    .HasName("RoleNameIndex")
                    .HasFilter("[NormalizedName] IS NOT NULL");

                b.ToTable("AspNetRoles");
            });

            // Each role claim gets an IDENTITY int key, so the database numbers rows 1, 2, 3 and
            // so on as they are inserted. ClaimType and ClaimValue have no length limit, so they
            // map to nvarchar(max).
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ClaimType");

                b.Property<string>("ClaimValue");

                // RoleId is required, so a claim row cannot exist without a role. The cascade
                // declared in the relationship pass deletes a role's claims together with the
                // role.
                b.Property<string>("RoleId")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("RoleId");

                b.ToTable("AspNetRoleClaims");
            });

            // Same shape as the role claims table, but keyed to users through a required UserId.
            // Deleting a user cascades to their claims.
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

            // External login records for a user. The key is the pair LoginProvider and
            // ProviderKey, not an Id column.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
            {
                b.Property<string>("LoginProvider");

                b.Property<string>("ProviderKey");

                b.Property<string>("ProviderDisplayName");

                b.Property<string>("UserId")
                    .IsRequired();

                // Because of the composite key, one provider can map a given ProviderKey to only
                // one row. A second user cannot register the same external account. The separate
                // UserId index serves lookups of all logins for a user.
                b.HasKey("LoginProvider", "ProviderKey");

                b.HasIndex("UserId");

                b.ToTable("AspNetUserLogins");
            });

            // Many-to-many link between users and roles. It holds no columns beyond the two keys.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
            {
                b.Property<string>("UserId");

                b.Property<string>("RoleId");

                // The composite key (UserId, RoleId) stops a user from holding the same role
                // twice. Its index, led by UserId, already serves lookups by user, so only RoleId
                // needs the extra index at the next step.
                b.HasKey("UserId", "RoleId");

                b.HasIndex("RoleId");

                b.ToTable("AspNetUserRoles");
            });

            // Tokens are keyed by user, provider and token name together. Storing a second value
            // for the same triple collides with the existing row instead of adding a row. Value
            // has no length limit.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
            {
                b.Property<string>("UserId");

                b.Property<string>("LoginProvider");

                b.Property<string>("Name");

                b.Property<string>("Value");

                b.HasKey("UserId", "LoginProvider", "Name");

                b.ToTable("AspNetUserTokens");
            });

            // History rows attached to a Delegation through a required DelegationId. Each row also
            // holds a required UserId, a timestamp, an int Status, an optional Note of up to 255
            // characters and an optional RoleId. The three indexes back the foreign keys declared
            // in the relationship pass.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<DateTime>("DateTime");

                b.Property<int>("DelegationId");

                b.Property<string>("Note")
                    .HasMaxLength(255);

                // RoleId is nullable, so a history row can exist without a role. Its relationship
                // to ApplicationRole leaves the delete behavior at EF Core's default for optional
                // relationships, which does not cascade in the database.
                b.Property<int?>("RoleId");

                b.Property<int>("Status");

                b.Property<string>("UserId")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("DelegationId");

                b.HasIndex("RoleId");

                b.HasIndex("UserId");

                b.ToTable("AcceptanceDelegationHistory");
            });

            // Same column shape as AcceptanceDelegationHistory. The relationship pass points
            // ApplicationId at UserApplication, not at the Application definition table, despite
            // the column name.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

            // Links a user, a company and an Identity role. All three foreign keys are required:
            // two through IsRequired, and CompanyId because a Guid cannot be null. All three
            // cascade, so deleting any one parent removes the row.
            modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ApplicationUserId")
                    .IsRequired();

                // CompanyId is a non-nullable Guid. Every permission row must name an existing
                // company once the foreign key declared later is in place.
                b.Property<Guid>("CompanyId");

                b.Property<string>("IdentityRoleId")
                    .IsRequired();

                b.Property<bool>("IsParent");

                b.Property<string>("Name")
                    .HasMaxLength(255);

                b.HasKey("Id");

                b.HasIndex("ApplicationUserId");

                b.HasIndex("CompanyId");

                b.HasIndex("IdentityRoleId");

                b.ToTable("AdditionalUserPermissions");
            });

            // Definition rows carrying many configuration columns. Strings without HasMaxLength,
            // such as Color, ImportScheduleName, PrintHtml and all EmailHtml columns, map to
            // nvarchar(max) on SQL Server. Only Description, Icon and Name are length-limited,
            // each at 254.
            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("AcceptanceType");

                // Seven non-nullable bit columns, one per weekday name. With no default
                // configured, an insert writes the entity's value, which is false for an unset
                // bool.
                b.Property<bool>("BlockFriday");

                b.Property<bool>("BlockMonday");

                b.Property<bool>("BlockSaturday");

                b.Property<bool>("BlockSunday");

                b.Property<bool>("BlockThursday");

                b.Property<bool>("BlockTuesday");

                b.Property<bool>("BlockWednesday");

                // CalculationType and CategoryId are non-nullable ints. CategoryId is the required
                // foreign key to ApplicationCategories declared in the relationship pass.
                b.Property<int>("CalculationType");

                b.Property<int>("CategoryId");

                b.Property<string>("Color");

                // DailyWorkingTimeNormElementId and DailyWorkingTimeNormParentId are nullable ints
                // with no foreign key declared anywhere in this model. The database does not check
                // them against any table. The same holds for DelegationElementId,
                // VacationBalanceId and VacationBalanceParentId.
                b.Property<int?>("DailyWorkingTimeNormElementId");

                b.Property<int?>("DailyWorkingTimeNormParentId");

                b.Property<int>("DateType");

                // decimal(18, 4) holds 18 digits in total, 4 of them after the point. Values up to
                // 99999999999999.9999 fit. The same type is used for each Delegation*Amount column
                // here and for the matching amounts on Delegation.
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

                // DeputyAcceptanceRequired is a bit column, while DeputyAccess, like
                // NoteAcceptance, NoteReject and SubstantiationAccess further on, is a
                // non-nullable int. Any enum meaning those ints carry is not recorded in the
                // database.
                b.Property<bool>("DeputyAcceptanceRequired");

                b.Property<int>("DeputyAccess");

                b.Property<string>("Description")
                    .HasMaxLength(254);

                // Each EmailHtml message kind has the same four columns: a body, a Disabled bit, a
                // Title and a SubTitle. All text columns are nvarchar(max) and nullable, so a kind
                // can be switched off through its Disabled flag while its text stays null.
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

                // HrEventDefinitionId is nullable. The optional relationship declared later keeps
                // EF Core's default delete behavior, so deleting an event definition that an
                // Application still references is not cascaded by the database.
                b.Property<int?>("HrEventDefinitionId");

                b.Property<string>("Icon")
                    .HasMaxLength(254);

                b.Property<string>("ImportScheduleName");

                // Name is the only required string on Application. It is stored as nvarchar(254)
                // NOT NULL, so an insert with a null or longer name fails in the database.
                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(254);

                b.Property<bool>("NotEarlierThanTheCurrentMonth");

                b.Property<int>("NoteAcceptance");

                b.Property<int>("NoteReject");

                // NumberOfDaysBack and StartDateFilter are nullable ints, so no value and zero are
                // different states in the database.
                b.Property<int?>("NumberOfDaysBack");

                b.Property<string>("PrintHtml");

                b.Property<bool>("ShowConflicts");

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

                // Beyond the key, only CategoryId and HrEventDefinitionId are indexed. These are
                // the two columns this entity uses as foreign keys.
                b.HasKey("Id");

                b.HasIndex("CategoryId");

                b.HasIndex("HrEventDefinitionId");

                b.ToTable("Applications");
            });

            // Join rows between an Application and an ApplicationRole. The composite key
            // (ApplicationId, RoleId) lets a role appear at most once in one application's path.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationRolePath", b =>
            {
                b.Property<int>("ApplicationId");

                b.Property<int>("RoleId");

                // Order is not part of the key, so the database does not stop two roles in the
                // same path from sharing an Order value. Any sequencing by Order has to be kept by
                // the code that writes these rows.
                b.Property<int>("Order");

                b.HasKey("ApplicationId", "RoleId");

                b.HasIndex("RoleId");

                b.ToTable("ApplicationAcceptanceDelegationRolePath");
            });

            // Same shape and key rule as ApplicationAcceptanceDelegationRolePath, stored in its
            // own table. It has a separate navigation on both Application and ApplicationRole.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", b =>
            {
                b.Property<int>("ApplicationId");

                b.Property<int>("RoleId");

                b.Property<int>("Order");

                b.HasKey("ApplicationId", "RoleId");

                b.HasIndex("RoleId");

                b.ToTable("ApplicationAcceptanceDelegationWorkTimeRolePath");
            });

            // Unlike the role paths, queue rows get their own IDENTITY Id. Nothing in this model
            // stops the same ApplicationId from repeating with the same Type and Order.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("ApplicationId");

                // short maps to smallint, so Order ranges from -32768 to 32767. Storing a larger
                // value fails before it reaches the database, because the C# property cannot hold
                // it.
                b.Property<short>("Order");

                b.Property<int>("Type");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.ToTable("ApplicationAcceptanceQueue");
            });

            // Third role path table, again keyed on (ApplicationId, RoleId) with a non-key Order.
            // Its Role relationship is Restrict, like the other two path tables.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
            {
                b.Property<int>("ApplicationId");

                b.Property<int>("RoleId");

                b.Property<int>("Order");

                b.HasKey("ApplicationId", "RoleId");

                b.HasIndex("RoleId");

                b.ToTable("ApplicationAcceptanceRolePath");
            });

            // Categories belong to one company through a required CompanyId Guid. Name is required
            // and up to 254 characters, and there is no unique index on it, so two categories of
            // one company may share a name.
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

            // Queue rows with an extra optional ApplicationRoleId. Its relationship has no
            // navigation on this side and no delete behavior set, so deleting a referenced role is
            // not cascaded here.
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

            // Same shape as ApplicationAcceptanceQueue, in its own table, with a cascade from
            // Application.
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

            // Email activity rows. The relationship pass points ApplicationId at UserApplication,
            // not at the Application definition table. Body, Note, WasSendTo and UserId are all
            // optional.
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

                // WasSendDate is nullable while CreatedDate is not, so a row can exist with a
                // creation time and no send time.
                b.Property<DateTime?>("WasSendDate");

                b.Property<string>("WasSendTo");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.HasIndex("UserId");

                b.ToTable("ApplicationEmailActivity");
            });

            // Visibility link from an Application to a Group. It has its own IDENTITY Id and no
            // unique index on (ApplicationId, GroupId), so the same pair can be stored more than
            // once.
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

            // Links two Application rows, ApplicationId and ApplicationRefId, both pointing at the
            // Applications table. The relationship pass gives them different delete behaviors.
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

            // Company-scoped roles, separate from the Identity roles in AspNetRoles.
            // NormalizedName has no index here, unlike the Identity role table, so its uniqueness
            // is not enforced in the database.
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

                b.Property<string>("NormalizedName")
                    .HasMaxLength(255);

                b.Property<string>("Shortcut")
                    .HasMaxLength(255);

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.ToTable("ApplicationRoles");
            });

            // Many-to-many link between ApplicationRole and ApplicationUser. Its composite key
            // stops a user from being linked to the same role twice.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
            {
                b.Property<int>("ApplicationRoleId");

                b.Property<string>("ApplicationUserId");

                b.HasKey("ApplicationRoleId", "ApplicationUserId");

                b.HasIndex("ApplicationUserId");

                b.ToTable("ApplicationRoleApplicationUser");
            });

            // The key includes ParentId as well as the two linked ids. The same role and HR
            // component pair may appear once for each distinct ParentId. ParentId has no foreign
            // key in this model.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
            {
                b.Property<int>("ApplicationRoleId");

                b.Property<int>("HrComponentModelId");

                b.Property<int>("ParentId");

                b.HasKey("ApplicationRoleId", "HrComponentModelId", "ParentId");

                b.HasIndex("HrComponentModelId");

                b.ToTable("ApplicationRoleHrComponentModel");
            });

            // Links an ApplicationRole to an Identity role. The composite key allows each pair
            // once, and both sides cascade on delete.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", b =>
            {
                b.Property<int>("ApplicationRoleId");

                b.Property<string>("IdentityRoleId");

                b.HasKey("ApplicationRoleId", "IdentityRoleId");

                b.HasIndex("IdentityRoleId");

                b.ToTable("ApplicationRolePermission");
            });

            // Role visibility has its own IDENTITY Id and no unique index on (ApplicationId,
            // ApplicationRoleId). It mirrors ApplicationGroupVisibility but keys to roles instead
            // of groups.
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

            // The user entity extends the Identity user and is stored in AspNetUsers. It has the
            // standard Identity columns (UserName, NormalizedUserName, Email, PasswordHash,
            // SecurityStamp, lockout fields) plus extra name, login and flag columns. Its string
            // Id is the key that every UserId and ApplicationUserId column in this model points
            // at.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUser", b =>
            {
                b.Property<string>("Id")
                    .ValueGeneratedOnAdd();

                b.Property<int>("AccessFailedCount");

                b.Property<DateTime>("BirthDate");

                b.Property<bool>("Blocked");

                // As for roles, ConcurrencyStamp guards updates: an UPDATE whose original stamp no
                // longer matches affects zero rows, and EF Core raises a concurrency exception.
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

                b.Property<string>("InitialPassword");

                b.Property<DateTime?>("LastLogin");

                b.Property<string>("LastName")
                    .HasMaxLength(256);

                b.Property<bool>("LockoutEnabled");

                // LockoutEnd is a nullable DateTimeOffset, stored as datetimeoffset, so the offset
                // stays with the value. Null means no lockout end is set.
                b.Property<DateTimeOffset?>("LockoutEnd");

                b.Property<string>("NormalizedEmail")
                    .HasMaxLength(256);

                b.Property<string>("NormalizedFirstName")
                    .HasMaxLength(256);

                b.Property<string>("NormalizedLastName")
                    .HasMaxLength(256);

                b.Property<string>("NormalizedUserName")
                    .HasMaxLength(256);

                b.Property<string>("PasswordHash");

                b.Property<bool>("PasswordWasReset");

                b.Property<string>("PhoneNumber");

                b.Property<bool>("PhoneNumberConfirmed");

                b.Property<string>("SecurityStamp");

                b.Property<bool>("TwoFactorEnabled");

                b.Property<string>("UserName")
                    .HasMaxLength(256);

                b.HasKey("Id");

                // DomainUser is unique only among non-null values. Any number of users may have no
                // domain account, but two users cannot share the same one.
                b.HasIndex("DomainUser")
                    .IsUnique()
                    .HasFilter("[DomainUser] IS NOT NULL");

                // EmailIndex is not unique, so two users may share a NormalizedEmail in the
                // database. Only NormalizedUserName below is enforced unique, and only for
                // non-null values.
                b.HasIndex("NormalizedEmail")
                    .HasName("EmailIndex");

                b.HasIndex("NormalizedUserName")
                    .IsUnique()
                    .HasName("UserNameIndex")
                    .HasFilter("[NormalizedUserName] IS NOT NULL");

                b.ToTable("AspNetUsers");
            });

            // Per-company membership for a user. The composite key (ApplicationUserId, CompanyId)
            // gives one row per user and company, and the pair is also the target of
            // ApplicationUserDeputy's two-column foreign key.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", b =>
            {
                b.Property<string>("ApplicationUserId");

                b.Property<Guid>("CompanyId");

                b.Property<bool>("DisableErpUpdate");

                b.Property<bool>("Disabled");

                b.Property<string>("Email");

                b.Property<bool>("ManagerAssignedManually");

                // ManagerId is an optional string pointing back at AspNetUsers. The Restrict
                // relationship later means deleting a user who is still someone's manager here
                // fails.
                b.Property<string>("ManagerId");

                b.Property<string>("UserName");

                b.HasKey("ApplicationUserId", "CompanyId");

                b.HasIndex("CompanyId");

                b.HasIndex("ManagerId");

                b.ToTable("ApplicationUserCompany");
            });

            // Deputy rows for a user. UserId is required, while ApplicationId and the UserCompany
            // pair are optional, so a deputy row can exist without being tied to a user
            // application or a company membership.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("ApplicationId");

                b.Property<DateTime?>("CreatedDate");

                b.Property<DateTime>("End");

                b.Property<bool>("FromErp");

                b.Property<DateTime>("Start");

                // UserCompanyApplicationUserId and UserCompanyCompanyId together form one foreign
                // key to ApplicationUserCompany's composite key. The reference is checked only
                // when both are set; if either is null, the database skips the check.
                b.Property<string>("UserCompanyApplicationUserId");

                b.Property<Guid?>("UserCompanyCompanyId");

                b.Property<string>("UserId")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.HasIndex("UserId");

                // One index covers both columns of that composite foreign key, in the same order
                // as the target key.
                b.HasIndex("UserCompanyApplicationUserId", "UserCompanyCompanyId");

                b.ToTable("ApplicationUserDeputy");
            });

            // Group membership keyed on (ApplicationUserId, GroupId), so a user appears once per
            // group. The same row also names an optional manager and deputy, each another
            // ApplicationUser.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b =>
            {
                b.Property<string>("ApplicationUserId");

                b.Property<int>("GroupId");

                // DeputyErpId, ManagerErpId and UserErpId are nullable ints with no foreign key in
                // this model. Only DeputyId and ManagerId are string foreign keys to AspNetUsers.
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

                b.HasKey("ApplicationUserId", "GroupId");

                b.HasIndex("DeputyId");

                b.HasIndex("GroupId");

                b.HasIndex("ManagerId");

                b.ToTable("ApplicationUserGroup");
            });

            // Attachment rows carry their content inline: File is varbinary(max), Size is a bigint
            // and Type is nvarchar(max). DefinitionId is optional.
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

            // Attachment definitions belong to an Application and cascade with it. Name is
            // required and limited to 50 characters, which is shorter than most names in this
            // model.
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

            // View history rows reference a UserApplicationAttachment through an optional id with
            // no navigation on this side, and a required user. Deleting the user cascades to these
            // rows.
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

            // Company row keyed by a Guid generated on add. For Guid keys, EF Core fills the value
            // on the client when the entity has none, since no IDENTITY applies. Most other
            // entities reference this key through a CompanyId column.
            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
            {
                b.Property<Guid>("Id")
                    .ValueGeneratedOnAdd();

                b.Property<string>("ApartmentNumber")
                    .HasMaxLength(255);

                b.Property<bool>("CanTranslateDe");

                b.Property<bool>("CanTranslateEn");

                b.Property<bool>("CanTranslatePl");

                b.Property<bool>("CanTranslateRu");

                b.Property<bool>("CanTranslateUa");

                b.Property<string>("City")
                    .HasMaxLength(255);

                // Model side of the column that Up adds. It is a non-nullable bool with no default
                // recorded in the model, so only rows present when Up ran got the database default
                // of true.
                b.Property<bool>("ClearHolidays");

                b.Property<bool>("ContactHrElementsByGroup");

                b.Property<bool>("ContactHrElementsCaptionFromPrint");

                b.Property<bool>("ContactShowPhoto");

                b.Property<string>("DinnerConnectionString");

                b.Property<int?>("DinnerElementId");

                b.Property<string>("DinnerQuery");

                b.Property<string>("Domain")
                    .HasMaxLength(255);

                b.Property<int>("EmailConfig");

                b.Property<string>("HouseNumber")
                    .HasMaxLength(255);

                b.Property<int>("ImportStatus");

                b.Property<string>("InitialCatalog")
                    .HasMaxLength(255);

                b.Property<bool>("IsActive");

                b.Property<DateTime?>("LastSynchronizationDate");

                b.Property<DateTime?>("LastSynchronizationHrComponentDate");

                b.Property<int>("LoginAdConfig");

                b.Property<int>("LoginConfig");

                b.Property<string>("LoginDomain")
                    .HasMaxLength(255);

                b.Property<string>("LogoLink");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(255);

                b.Property<string>("Nip")
                    .HasMaxLength(255);

                b.Property<string>("Password")
                    .HasMaxLength(255);

                b.Property<string>("PasswordErp")
                    .HasMaxLength(255);

                b.Property<string>("PostalCode")
                    .HasMaxLength(255);

                b.Property<string>("Server")
                    .HasMaxLength(255);

                b.Property<string>("ServiceDisplayName");

                b.Property<string>("ServiceEmail");

                b.Property<bool>("ServiceEnableSsl");

                b.Property<string>("ServiceHost");

                b.Property<string>("ServicePassword");

                b.Property<int>("ServicePort");

                b.Property<bool>("ServiceUseDefaultCredentials");

                b.Property<string>("ServiceUserName");

                // Shortcut is required and has no explicit length. Because the unique index below
                // covers it, SQL Server maps it to nvarchar(450) instead of nvarchar(max), so
                // values longer than 450 characters are rejected.
                b.Property<string>("Shortcut")
                    .IsRequired();

                b.Property<int?>("StanowiskoId");

                b.Property<DateTime?>("StanowiskoLastSync");

                b.Property<int?>("StanowiskoParentId");

                b.Property<string>("Street")
                    .HasMaxLength(255);

                b.Property<bool>("UseErp");

                b.Property<string>("User")
                    .HasMaxLength(255);

                b.Property<string>("UserErp")
                    .HasMaxLength(255);

                b.Property<string>("UserTemplate");

                b.Property<string>("ViewVersion")
                    .HasMaxLength(255);

                b.Property<int?>("WorkTimeConfigurationId");

                b.HasKey("Id");

                // Name and Shortcut are each unique across all companies. Creating a second
                // company with an existing name or shortcut fails at the database even if every
                // other field differs.
                b.HasIndex("Name")
                    .IsUnique();

                b.HasIndex("Shortcut")
                    .IsUnique();

                // This filtered unique index enforces the one-to-one link to
                // WorkTimeConfiguration. Many companies may have no configuration (null), but a
                // configuration id can be assigned to only one company.
                b.HasIndex("WorkTimeConfigurationId")
                    .IsUnique()
                    .HasFilter("[WorkTimeConfigurationId] IS NOT NULL");

                b.ToTable("Companies");
            });

            // Delegation has no foreign key columns of its own in this model. AcceptancePersonId,
            // AcceptanceRoleId, ErpElementId and NoteUserId are plain values the database does not
            // check. Its children reference it instead.
            modelBuilder.Entity("ePracownik.Core.Models.Delegation", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("AcceptancePersonId");

                b.Property<int?>("AcceptanceRoleId");

                b.Property<DateTime>("CreatedDate");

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

                b.Property<string>("NoteUserId");

                b.Property<int>("Status");

                // TotalCost uses the same decimal(18, 4) as the per-kilometre and diet amounts, so
                // a total of up to 14 integer digits keeps 4 fractional digits.
                b.Property<decimal>("TotalCost")
                    .HasColumnType("decimal(18, 4)");

                b.HasKey("Id");

                b.ToTable("Delegations");
            });

            // Acceptance queue rows for a Delegation, with a Done bit and both QueueType and Type
            // ints. The IDENTITY key allows repeated Order values for one delegation.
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

            // Trip rows under a Delegation. Money columns here use decimal(18, 2), two fractional
            // digits, unlike the four used on Delegation, while distances and counts are plain
            // ints.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationTrip", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("AccommodationDays");

                b.Property<decimal>("AccommodationExpenses")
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

                b.Property<int>("KmCarBigger");

                b.Property<int>("KmCarSmaller");

                b.Property<int>("KmMoped");

                b.Property<int>("KmMotorcycle");

                b.Property<decimal>("LocalTransportExpenses")
                    .HasColumnType("decimal(18, 2)");

                b.Property<int>("LocalTransportLumpSumDays");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(255);

                b.Property<string>("Reason")
                    .HasMaxLength(255);

                b.Property<int>("SupperCount");

                b.Property<decimal>("TicketPrice")
                    .HasColumnType("decimal(18, 2)");

                // time(0) keeps whole seconds only, so a TimeSpan of 08:30:15.700 does not survive
                // to the database with its fraction. Dates and times are split across the
                // DateStart/DateEnd and TimeStart/TimeEnd columns.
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

            // Extra cost lines for a trip. DelegationTripId is nullable and its relationship sets
            // no delete behavior, so deleting a trip does not cascade here in the database.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripOther", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

            // Per-day entrance and exit times for a trip. DelegationTripId is required and
            // cascades, while WorkTimeId is an optional link to a WorkTime row.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripWorkTime", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<DateTime>("Date");

                b.Property<int>("DelegationTripId");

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

            // Dinner rows require both a company and a user, and both relationships cascade.
            // Deleting either parent removes the user's dinner rows.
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

            // File content sits inline in Bytes (varbinary(max)). FileManagerId is a plain int
            // with no foreign key: the File–FileManager one-to-one is carried by
            // FileManager.FileId instead.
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

            // Access history for a file. FileId cascades with the file, while the required UserId
            // is Restrict, so a user with file history rows cannot be deleted until those rows are
            // gone.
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

            // Tree of file manager entries per company and user. ParentId points at another
            // FileManager row, and FileId optionally at one File.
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

                // The filtered unique index on FileId makes each file belong to at most one entry.
                // Entries without a file, where FileId is null, are not limited.
                b.HasIndex("FileId")
                    .IsUnique()
                    .HasFilter("[FileId] IS NOT NULL");

                b.HasIndex("ParentId");

                b.HasIndex("UserId");

                // Name must be unique per company and user. For example, two entries named Reports
                // for the same user and company are rejected, even under different parents, since
                // ParentId is not part of the index.
                b.HasIndex("Name", "CompanyId", "UserId")
                    .IsUnique();

                b.ToTable("FileManagers");
            });

            // Groups per company. Name and ImportName are optional, up to 255 characters.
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

                // ParentGroupId is a nullable int with no foreign key in this model, so a parent
                // group reference is not checked by the database.
                b.Property<int?>("ParentGroupId");

                b.Property<bool>("VisibleForAll");

                b.HasKey("Id");

                // ForeignId is unique within one company when set. Two companies may use the same
                // ForeignId, and any number of groups may have none.
                b.HasIndex("CompanyId", "ForeignId")
                    .IsUnique()
                    .HasFilter("[ForeignId] IS NOT NULL");

                b.ToTable("Groups");
            });

            // Links two HrComponentModel rows: AttributeId and GroupedElementId both point at
            // HrComponents. Lp is a plain int that the database does not keep unique.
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

            // One contact row per HR component model, enforced by the unique index on
            // HrComponentModelId. The contact group is optional.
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

                b.HasIndex("HrComponentModelId")
                    .IsUnique();

                b.ToTable("HrComponentContact");
            });

            // Contact groups belong to a company and cascade with it. Name is required, with no
            // length limit.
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

            // Dictionaries hold a required name, and their values live in
            // HrComponentDictionaryValue rows that cascade with the dictionary.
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

            // HR component definitions per company. Name is required, and the remaining flags are
            // non-nullable bits.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentModel", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<bool>("Currency");

                b.Property<string>("DecimalPipe");

                b.Property<string>("Description");

                // DictionaryId is a plain nullable int with no foreign key. The relationship to
                // HrComponentDictionary uses the separate HrComponentDictionaryId column.
                b.Property<int?>("DictionaryId");

                b.Property<int?>("ElementId");

                b.Property<int?>("HrComponentDictionaryId");

                b.Property<bool>("Multivalue");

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

                // The filtered unique index makes the dictionary link one-to-one: a dictionary can
                // back at most one component model.
                b.HasIndex("HrComponentDictionaryId")
                    .IsUnique()
                    .HasFilter("[HrComponentDictionaryId] IS NOT NULL");

                // ElementId is unique within a company when set. The same ElementId may appear in
                // different companies, and any number of components may have none.
                b.HasIndex("CompanyId", "ElementId")
                    .IsUnique()
                    .HasFilter("[ElementId] IS NOT NULL");

                b.ToTable("HrComponents");
            });

            // Links a user to an HR component model. The unique index, filtered to rows with a
            // user, allows one row per user and model, while rows with a null user are not
            // limited.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ApplicationUserId");

                b.Property<int>("HrComponentModelId");

                b.HasKey("Id");

                b.HasIndex("HrComponentModelId");

                b.HasIndex("ApplicationUserId", "HrComponentModelId")
                    .IsUnique()
                    .HasFilter("[ApplicationUserId] IS NOT NULL");

                b.ToTable("HrComponentUser");
            });

            // Value rows per HrComponentUser, ordered by the plain ValueIndex int. StartDate and
            // EndDate are both optional, so an open-ended value has a null EndDate.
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

                // ParentId is a nullable int with no foreign key in this model, and the database
                // does not check it.
                b.Property<int?>("ParentId");

                b.Property<DateTime?>("StartDate");

                b.Property<string>("Value");

                b.Property<int>("ValueIndex");

                b.HasKey("Id");

                b.HasIndex("HrComponentDictionaryValueId");

                b.HasIndex("HrComponentUserId");

                b.ToTable("HrComponentUserValue");
            });

            // Event definitions per company. Name and Shortcut are required, up to 254 characters,
            // and have no unique index, so duplicates within a company are not rejected.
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

            // Conflict rows hang off an event definition through an optional foreign key with no
            // navigation on this side. Value is a plain int.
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

            // CompanyId and ApplicationUserId are both optional. A license row can exist without a
            // company or user, and neither relationship cascades in the database.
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

            // Log rows require both a user and a company, and both relationships cascade. Deleting
            // either parent deletes its logs.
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

                // OperationType and Status are fixed to nvarchar(10) through an explicit column
                // type rather than HasMaxLength. A value longer than 10 characters is rejected by
                // SQL Server on insert.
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

            // Ordered permission entries per company, each tied to a required Identity role.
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

                // OrderedPermissionId points at another OrderedPermission row, forming a
                // parent–child list. The relationship has no navigation on the child side and no
                // cascade.
                b.Property<int?>("OrderedPermissionId");

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.HasIndex("IdentityRoleId");

                b.HasIndex("OrderedPermissionId");

                b.ToTable("OrderedPermissions");
            });

            // Password rules per company. The CompanyId index is not unique, so the database
            // allows several configs for one company.
            modelBuilder.Entity("ePracownik.Core.Models.PasswordConfig", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

            // Stored password hashes per user. ApplicationUserId is optional and its relationship
            // sets no cascade.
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

            // Day templates per company. Name is required, and ErpId is optional.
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

            // Dictionary entries per company. Definitions reference them through Restrict, so an
            // entry still in use by a time definition cannot be deleted.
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

            // Time ranges within a PatternDay, tied to a dictionary entry. Both DayId and
            // DictionaryId are required.
            modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("DayId");

                b.Property<int>("DictionaryId");

                // StartTime and EndTime carry no explicit column type, so they use the provider's
                // default time mapping rather than the time(0) set elsewhere. WorkTimeTicks is a
                // nullable bigint.
                b.Property<TimeSpan>("EndTime");

                b.Property<int>("Index");

                b.Property<TimeSpan>("StartTime");

                b.Property<long?>("WorkTimeTicks");

                b.HasKey("Id");

                b.HasIndex("DayId");

                b.HasIndex("DictionaryId");

                b.ToTable("PatternDayTimeDefinition");
            });

            // Named periods per company. Their Company relationship is Restrict, so a company that
            // still has periods cannot be deleted.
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

            // Assigns a pattern period to a user over a date range. The required StartDate and
            // optional EndDate, GlobalStartDate and GlobalEndDate are stored alongside the
            // assignment.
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

                // Guid is part of the key, so the same user can hold the same period several
                // times, each row told apart by its Guid. For example, period 5 for one user can
                // appear twice with different date ranges.
                b.HasKey("PatternPeriodId", "UserId", "Guid");

                b.HasIndex("UserId");

                b.ToTable("PatternPeriodApplicationUser");
            });

            // Places a PatternDay in a PatternPeriod at an Index. Including Guid in the key lets
            // the same day appear in the same period more than once.
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodPatternDay", b =>
            {
                b.Property<int>("PatternPeriodId");

                b.Property<int>("PatternDayId");

                b.Property<Guid>("Guid");

                b.Property<int>("Index");

                b.HasKey("PatternPeriodId", "PatternDayId", "Guid");

                b.HasIndex("PatternDayId");

                b.ToTable("PatternPeriodPatternDay");
            });

            // Reset tokens per user, each with a Released time and a WasUsed flag. Token has no
            // index, so looking one up by value scans the table.
            modelBuilder.Entity("ePracownik.Core.Models.ResetPasswordToken", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ApplicationUserId");

                b.Property<DateTime>("Released");

                b.Property<string>("Token");

                b.Property<bool>("WasUsed");

                b.HasKey("Id");

                b.HasIndex("ApplicationUserId");

                b.ToTable("ResetPasswordTokens");
            });

            // The relationship to Company is carried by the nullable Guid CompanyId1. The string
            // CompanyId column takes no part in any foreign key.
            modelBuilder.Entity("ePracownik.Core.Models.Security", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<bool>("CanDownloadPdf");

                b.Property<string>("CompanyId");

                b.Property<Guid?>("CompanyId1");

                b.Property<bool>("TablePaymantModule");

                b.HasKey("Id");

                b.HasIndex("CompanyId1");

                b.ToTable("Securities");
            });

            // Settlement rows belong to a UserApplication, through the column named ApplicationId,
            // and to a required user. The acceptance role and acceptance user are optional.
            modelBuilder.Entity("ePracownik.Core.Models.Settlement", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("AcceptanceRoleId");

                b.Property<string>("AcceptanceUserId");

                b.Property<int>("ApplicationId");

                b.Property<DateTime>("Date");

                b.Property<string>("Description")
                    .HasMaxLength(255);

                b.Property<int?>("ErpId");

                b.Property<int>("ErpStatus");

                b.Property<string>("Number");

                // decimal(6, 2) allows at most four integer digits, so 9999.99 is the largest rate
                // that fits, and a rate of 10000 is rejected by SQL Server.
                b.Property<decimal>("RatePerHour")
                    .HasColumnType("decimal(6, 2)");

                b.Property<int>("Status");

                b.Property<TimeSpan>("TimeEnd")
                    .HasColumnType("time(0)");

                b.Property<TimeSpan>("TimeStart")
                    .HasColumnType("time(0)");

                b.Property<string>("UserId")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("AcceptanceRoleId");

                b.HasIndex("ApplicationId");

                b.HasIndex("UserId");

                b.ToTable("Settlements");
            });

            // Acceptance history for a settlement. The settlement side cascades, while the
            // required user side is Restrict.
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

            // One translation row per key and company, with a column per language. Key and
            // NormalizedKey are required, up to 255 characters, but nothing indexes them as
            // unique.
            modelBuilder.Entity("ePracownik.Core.Models.Translation", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<string>("Deutsch")
                    .HasMaxLength(255);

                b.Property<string>("English")
                    .HasMaxLength(255);

                b.Property<string>("Key")
                    .IsRequired()
                    .HasMaxLength(255);

                b.Property<string>("NormalizedKey")
                    .IsRequired()
                    .HasMaxLength(255);

                b.Property<string>("Polish")
                    .HasMaxLength(255);

                b.Property<string>("Russian")
                    .HasMaxLength(255);

                b.Property<int>("Type");

                b.Property<string>("Ukrainian")
                    .HasMaxLength(255);

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.ToTable("Translations");
            });

            // A user's submitted application. It requires an owner and references an Application
            // definition, and may point to a delegation, a work time row, a deputy and an
            // accepting user or role.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("AcceptanceRoleId");

                b.Property<string>("AcceptanceUserId");

                b.Property<int>("ApplicationId");

                b.Property<DateTime>("CreatedDate");

                b.Property<int?>("DelegationId");

                b.Property<bool>("DeputyAccepted");

                b.Property<string>("DeputyId");

                b.Property<string>("DisplayName");

                b.Property<DateTime>("EndDate");

                b.Property<string>("ErpError");

                // ErpStatus and Status are required strings, stored as nvarchar(max). The database
                // checks only that they are non-null, not which values they hold.
                b.Property<string>("ErpStatus")
                    .IsRequired();

                b.Property<Guid?>("Guid");

                b.Property<string>("OwnerId")
                    .IsRequired();

                // PlannedWorkDays is a nullable double, stored as float, so fractional days such
                // as 0.5 fit.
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

                // The filtered unique index makes the Delegation link one-to-one. Each delegation
                // belongs to at most one user application, and applications without a delegation
                // are not limited.
                b.HasIndex("DelegationId")
                    .IsUnique()
                    .HasFilter("[DelegationId] IS NOT NULL");

                b.HasIndex("DeputyId");

                b.HasIndex("OwnerId");

                b.HasIndex("WorkTimeId");

                b.ToTable("UserApplications");
            });

            // Per-application acceptance queue with a Done bit. Rows cascade with their
            // UserApplication.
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

            // Links a stored Attachment to a UserApplication under a required FileName.
            // AttachmentId cascades, while UserApplicationId is optional with no cascade.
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

            // Self-referencing link between two UserApplication rows. The key (ParentId, ChildId)
            // allows each pair once.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", b =>
            {
                b.Property<int>("ParentId");

                b.Property<int>("ChildId");

                b.HasKey("ParentId", "ChildId");

                b.HasIndex("ChildId");

                b.ToTable("UserApplicationChild");
            });

            // Email tokens holding two Guids and an int type. The relationship pass points the
            // column named ApplicationId at ApplicationEmailActivity rows.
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

            // Maps a user to an external int id per company. ApplicationUserId is optional.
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

                // ForeignId is unique per company: two users of one company cannot share it, while
                // another company may reuse the number.
                b.HasIndex("ForeignId", "CompanyId")
                    .IsUnique();

                b.ToTable("UserForeignIds");
            });

            // One photo row per user. ApplicationUserId is required and unique, and all image
            // columns are required nvarchar(max) strings.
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

                b.HasIndex("ApplicationUserId")
                    .IsUnique();

                b.ToTable("UserPhotos");
            });

            // Daily time records per user and company. Entrance and Exit are nullable time(0), so
            // a day can be stored with only one side filled.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTime", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<bool>("BusinessExit");

                b.Property<Guid>("CompanyId");

                b.Property<DateTime>("Date");

                b.Property<bool>("EarlyExitValidated");

                b.Property<TimeSpan?>("Entrance")
                    .HasColumnType("time(0)");

                b.Property<string>("EntranceDescription");

                // EntranceOriginal and ExitOriginal sit beside Entrance and Exit as separate
                // nullable columns. The database does not link or compare the pairs.
                b.Property<TimeSpan?>("EntranceOriginal")
                    .HasColumnType("time(0)");

                b.Property<TimeSpan?>("Exit")
                    .HasColumnType("time(0)");

                b.Property<string>("ExitDescription");

                b.Property<TimeSpan?>("ExitOriginal")
                    .HasColumnType("time(0)");

                b.Property<DateTime?>("LastModified");

                b.Property<int>("Status");

                b.Property<string>("Type")
                    .IsRequired()
                    .HasMaxLength(255);

                b.Property<string>("UserId")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.HasIndex("UserId");

                b.ToTable("WorkTimes");
            });

            // Rows keyed only by IDENTITY, with a required Module string. CompanyId has no index
            // or foreign key here, so the database does not check it.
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

            // Before and after times for a WorkTime row. It cascades with that row, while the
            // optional user link does not cascade.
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

            // Per-company work time settings. Each of the four application ids is optional and
            // points at an Application definition.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeConfiguration", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("AcceptanceApplicationId");

                b.Property<bool>("AcceptanceApplicationSwitch");

                b.Property<Guid>("CompanyId");

                b.Property<int?>("EarlyExitApplicationId");

                b.Property<bool>("EarlyExitApplicationSwitch");

                b.Property<int?>("LatenessApplicationId");

                b.Property<bool>("LatenessApplicationSwitch");

                b.Property<int?>("OvertimeApplicationId");

                b.Property<bool>("OvertimeApplicationSwitch");

                b.Property<bool>("RoundingBackward");

                b.Property<bool>("RoundingForward");

                b.HasKey("Id");

                b.HasIndex("AcceptanceApplicationId");

                // The unique CompanyId index allows one configuration per company. This is
                // separate from Company's own unique WorkTimeConfigurationId link, and the
                // database does not check that the two agree.
                b.HasIndex("CompanyId")
                    .IsUnique();

                b.HasIndex("EarlyExitApplicationId");

                b.HasIndex("LatenessApplicationId");

                b.HasIndex("OvertimeApplicationId");

                b.ToTable("WorkTimeConfigurations");
            });

            // Relationship pass. Each block re-opens an entity declared above and adds its foreign
            // keys. Cascade makes SQL Server delete dependent rows with the principal. Restrict
            // and an unset behavior on an optional key both leave the database refusing to delete
            // a still-referenced principal, but EF Core nulls tracked dependents' keys in the
            // unset case.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
            {
                b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                    .WithMany()
                    .HasForeignKey("RoleId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
            {
                // User claims, logins, tokens and user roles all cascade from the user. Deleting
                // an AspNetUsers row through the database removes those Identity rows in the same
                // statement.
                b.HasOne("ePracownik.Core.Models.ApplicationUser")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationUser")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
            {
                // User roles cascade from both sides. Deleting either the role or the user removes
                // the link row.
                b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                    .WithMany()
                    .HasForeignKey("RoleId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationUser")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", b =>
            {
                // Deleting a Delegation cascades to its histories. Together with the acceptance
                // queues and trips below, a single delegation delete also removes those rows, and
                // the trips take their DelegationTripWorkTime rows with them.
                b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                    .WithMany("Histories")
                    .HasForeignKey("DelegationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // An optional relationship with no delete behavior set. Deleting a role that
                // history rows still reference is refused by the database, unless EF Core has the
                // rows tracked and nulls their RoleId first.
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                    .WithMany()
                    .HasForeignKey("RoleId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
            {
                // Deleting a UserApplication cascades to its acceptance histories. Deleting an
                // Application definition cascades to its UserApplications and from there to those
                // histories.
                b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                    .WithMany("Acceptances")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                    .WithMany()
                    .HasForeignKey("RoleId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", b =>
            {
                // All three of this permission's parents cascade. Deleting the company, the user
                // or the Identity role removes the row.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany("AdditionalRoles")
                    .HasForeignKey("ApplicationUserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                    .WithMany()
                    .HasForeignKey("IdentityRoleId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
            {
                // Category deletes cascade to Applications, so removing a company cascades Company
                // to ApplicationCategories to Applications to each user application and onward.
                // The chain stops with an error wherever it meets a Restrict row, such as a group
                // visibility row.
                b.HasOne("ePracownik.Core.Models.ApplicationCategory", "Category")
                    .WithMany("Applications")
                    .HasForeignKey("CategoryId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // The HrEventDefinition reference is optional and sets no delete behavior, so it
                // never cascades into Applications.
                b.HasOne("ePracownik.Core.Models.HrEventDefinition", "HrEventDefinition")
                    .WithMany()
                    .HasForeignKey("HrEventDefinitionId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationRolePath", b =>
            {
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("DelegationAcceptanceRolePath")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // Restrict on the role side: a role still listed in any application's delegation
                // path cannot be deleted, while deleting the application removes its path rows.
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                    .WithMany("ApplicationDelegationAcceptanceRolePath")
                    .HasForeignKey("RoleId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", b =>
            {
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("WorkTimeAcceptanceRolePath")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // Same split as the delegation path: cascade from Application, Restrict from
                // ApplicationRole.
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                    .WithMany("ApplicationWorkTimeAcceptanceRolePath")
                    .HasForeignKey("RoleId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b =>
            {
                // Queue rows are owned by their Application and deleted with it.
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("AcceptanceQueue")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
            {
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("AcceptanceRolePath")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // Again cascade from Application and Restrict from ApplicationRole. A role used in
                // an acceptance path blocks its own deletion.
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                    .WithMany("ApplicationAcceptanceRolePaths")
                    .HasForeignKey("RoleId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationCategory", b =>
            {
                // Deleting a company cascades to its categories, and from there to their
                // Applications.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("ApplicationCategories")
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationAcceptanceRoleQueue", b =>
            {
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("DelegationAcceptanceQueue")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // This optional role link has no navigation on the queue side and no delete
                // behavior, so a role referenced here cannot be deleted by the database alone.
                b.HasOne("ePracownik.Core.Models.ApplicationRole")
                    .WithMany("ApplicationDelegationAcceptanceRoleQueues")
                    .HasForeignKey("ApplicationRoleId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationWorkTimeAcceptanceRoleQueue", b =>
            {
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("WorkTimeAcceptanceQueue")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", b =>
            {
                // Email activity rows cascade with their UserApplication, while the optional user
                // link does not.
                b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                    .WithMany("Emails")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationGroupVisibility", b =>
            {
                // Restrict from Application, Cascade from Group. Deleting an application with
                // visibility rows fails until the rows are removed, while deleting a group clears
                // them.
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("GroupVisibility")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                b.HasOne("ePracownik.Core.Models.Group", "Group")
                    .WithMany()
                    .HasForeignKey("GroupId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationMultipleCreateConfiguration", b =>
            {
                // Both foreign keys target Applications. SQL Server rejects two cascade paths from
                // the same table into one table, so only ApplicationRefId cascades. Deleting an
                // Application that is referenced through ApplicationId fails while such rows
                // remain.
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("ApplicationMultipleCreateConfigurationsParents")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                b.HasOne("ePracownik.Core.Models.Application", "ApplicationRef")
                    .WithMany("ApplicationMultipleCreateConfigurations")
                    .HasForeignKey("ApplicationRefId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", b =>
            {
                // Application roles cascade with their company.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
            {
                // The role–user link cascades from both sides, so deleting either one removes the
                // membership.
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                    .WithMany("ApplicationRoleApplicationUser")
                    .HasForeignKey("ApplicationRoleId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany("ApplicationRoleApplicationUser")
                    .HasForeignKey("ApplicationUserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                    .WithMany("HrComponents")
                    .HasForeignKey("ApplicationRoleId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // Restrict on the HR component side: a component model still linked to a role
                // cannot be deleted, while deleting the role removes the link rows.
                b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                    .WithMany("Roles")
                    .HasForeignKey("HrComponentModelId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", b =>
            {
                // Both sides cascade, so deleting the application role or the Identity role
                // removes the permission link.
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                    .WithMany("ApplicationRolePermission")
                    .HasForeignKey("ApplicationRoleId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                    .WithMany()
                    .HasForeignKey("IdentityRoleId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleVisibility", b =>
            {
                // Restrict from Application, Cascade from ApplicationRole, mirroring group
                // visibility.
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("RoleVisibility")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                    .WithMany()
                    .HasForeignKey("ApplicationRoleId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", b =>
            {
                // Company membership cascades from both the user and the company.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany("ApplicationUserCompany")
                    .HasForeignKey("ApplicationUserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("ApplicationUserCompany")
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // The manager link is Restrict, and it is the second foreign key from this table
                // to AspNetUsers. A user who is still listed as manager on any membership row
                // cannot be deleted.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "Manager")
                    .WithMany("CompanyRefsWhereIAmManager")
                    .HasForeignKey("ManagerId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b =>
            {
                // The UserApplication link is optional with no delete behavior, so a user
                // application still referenced by a deputy row is not cascaded.
                b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                    .WithMany()
                    .HasForeignKey("ApplicationId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("ReplacesUsers")
                    .HasForeignKey("UserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // The two-column foreign key to ApplicationUserCompany is optional and sets no
                // delete behavior. Deleting a membership row does not cascade into deputy rows.
                b.HasOne("ePracownik.Core.Models.ApplicationUserCompany", "UserCompany")
                    .WithMany("UserDeputies")
                    .HasForeignKey("UserCompanyApplicationUserId", "UserCompanyCompanyId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b =>
            {
                // Group membership cascades from the user and from the group. DeputyRef has no
                // delete behavior, and ManagerRef is Restrict, so only one path from AspNetUsers
                // cascades into this table.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany("Groups")
                    .HasForeignKey("ApplicationUserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "DeputyRef")
                    .WithMany("GroupsWhereIAmDeputy")
                    .HasForeignKey("DeputyId");

                b.HasOne("ePracownik.Core.Models.Group", "Group")
                    .WithMany("Users")
                    .HasForeignKey("GroupId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ManagerRef")
                    .WithMany("GroupsWhereIAmManager")
                    .HasForeignKey("ManagerId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
            });

            modelBuilder.Entity("ePracownik.Core.Models.Attachment", b =>
            {
                // The definition link is optional with no cascade. Deleting a definition that
                // attachments still reference is refused by the database unless EF Core nulls
                // tracked rows first.
                b.HasOne("ePracownik.Core.Models.AttachmentDefinition", "Definition")
                    .WithMany()
                    .HasForeignKey("DefinitionId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentDefinition", b =>
            {
                // Attachment definitions are deleted with their Application.
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("AttachmentDefinitions")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentViewHistory", b =>
            {
                // The attachment link has no navigation on this side and no cascade, while the
                // user link cascades.
                b.HasOne("ePracownik.Core.Models.UserApplicationAttachment")
                    .WithMany("ViewHistories")
                    .HasForeignKey("UserApplicationAttachmentId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("AttachmentViewHistories")
                    .HasForeignKey("UserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
            {
                // One-to-one with the foreign key on Company. WithOne together with the unique
                // filtered index on WorkTimeConfigurationId keeps each configuration on at most
                // one company.
                b.HasOne("ePracownik.Core.Models.WorkTimeConfiguration", "WorkTimeConfiguration")
                    .WithOne("Company")
                    .HasForeignKey("ePracownik.Core.Models.Company", "WorkTimeConfigurationId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAcceptanceQueue", b =>
            {
                // Delegation acceptance queues are deleted with their delegation.
                b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                    .WithMany("DelegationAcceptanceQueues")
                    .HasForeignKey("DelegationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTrip", b =>
            {
                // Trips are deleted with their delegation.
                b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                    .WithMany("DelegationTrips")
                    .HasForeignKey("DelegationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripOther", b =>
            {
                // The optional trip link sets no delete behavior, so other-cost rows are not
                // removed by the database when a trip is deleted through cascade.
                b.HasOne("ePracownik.Core.Models.DelegationTrip")
                    .WithMany("Others")
                    .HasForeignKey("DelegationTripId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripWorkTime", b =>
            {
                // Trip work time rows cascade with their trip. Their optional WorkTime link below
                // does not cascade.
                b.HasOne("ePracownik.Core.Models.DelegationTrip", "DelegationTrip")
                    .WithMany("WorkTimes")
                    .HasForeignKey("DelegationTripId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                    .WithMany()
                    .HasForeignKey("WorkTimeId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.Dinner", b =>
            {
                // Dinner rows cascade from both company and user.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.File", b =>
            {
                // The creator link is optional with no cascade. A user referenced as creator of a
                // file cannot be deleted by the database alone.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "CreatedByUser")
                    .WithMany()
                    .HasForeignKey("CreatedByUserId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.FileHistory", b =>
            {
                // File history rows go with their file, but the Restrict user link means deleting
                // a user with history rows fails.
                b.HasOne("ePracownik.Core.Models.File", "File")
                    .WithMany("Histories")
                    .HasForeignKey("FileId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("FileHistories")
                    .HasForeignKey("UserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
            });

            modelBuilder.Entity("ePracownik.Core.Models.FileManager", b =>
            {
                // Entries cascade from both company and user. The File link is a one-to-one with
                // the key on this side.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.File", "File")
                    .WithOne("FileManager")
                    .HasForeignKey("ePracownik.Core.Models.FileManager", "FileId");

                // The Parent self-reference sets no delete behavior. Deleting a parent entry that
                // still has children is refused by the database unless EF Core nulls tracked
                // children first.
                b.HasOne("ePracownik.Core.Models.FileManager", "Parent")
                    .WithMany()
                    .HasForeignKey("ParentId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.Group", b =>
            {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrAttributeToElement", b =>
            {
                // Both keys point at HrComponents. Only the Attribute side cascades, since SQL
                // Server refuses two cascade paths into one table, and the GroupedElement side is
                // Restrict.
                b.HasOne("ePracownik.Core.Models.HrComponentModel", "Attribute")
                    .WithMany("Parents")
                    .HasForeignKey("AttributeId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.HrComponentModel", "GroupedElement")
                    .WithMany("Attributes")
                    .HasForeignKey("GroupedElementId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContact", b =>
            {
                // The contact group link is optional. The component link is a cascading
                // one-to-one, so deleting a component model removes its single contact row.
                b.HasOne("ePracownik.Core.Models.HrComponentContactGroup", "HrComponentContactGroup")
                    .WithMany("HrComponentContacts")
                    .HasForeignKey("HrComponentContactGroupId");

                b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                    .WithOne("HrComponentContact")
                    .HasForeignKey("ePracownik.Core.Models.HrComponentContact", "HrComponentModelId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContactGroup", b =>
            {
                // Contact groups cascade with their company.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionaryValue", b =>
            {
                // Dictionary values cascade with their dictionary.
                b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                    .WithMany("Values")
                    .HasForeignKey("HrComponentDictionaryId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentModel", b =>
            {
                // HR component models cascade with their company. Their optional one-to-one
                // dictionary link sets no delete behavior.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("HrComponents")
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                    .WithOne("HrComponentModel")
                    .HasForeignKey("ePracownik.Core.Models.HrComponentModel", "HrComponentDictionaryId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b =>
            {
                // The user link is optional with no cascade, while the component model link
                // cascades. Deleting a model removes its user rows, and those cascade to their
                // values below.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany("HrComponentContactUsers")
                    .HasForeignKey("ApplicationUserId");

                b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                    .WithMany("HrComponentContactUsers")
                    .HasForeignKey("HrComponentModelId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUserValue", b =>
            {
                // The dictionary value link is optional with no cascade, while values cascade with
                // their HrComponentUser.
                b.HasOne("ePracownik.Core.Models.HrComponentDictionaryValue", "HrComponentDictionaryValue")
                    .WithMany()
                    .HasForeignKey("HrComponentDictionaryValueId");

                b.HasOne("ePracownik.Core.Models.HrComponentUser", "HrComponentUser")
                    .WithMany("Values")
                    .HasForeignKey("HrComponentUserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinition", b =>
            {
                // Event definitions cascade with their company.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("HrEventDefinitions")
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinitionConflict", b =>
            {
                // Conflicts reference their event definition with no navigation on this side and
                // no cascade.
                b.HasOne("ePracownik.Core.Models.HrEventDefinition")
                    .WithMany("Conflicts")
                    .HasForeignKey("HrEventDefinitionId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.License", b =>
            {
                // Both license links are optional and set no delete behavior, so neither a user
                // nor a company delete reaches licenses through the database.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany()
                    .HasForeignKey("ApplicationUserId");

                b.HasOne("ePracownik.Core.Models.Company")
                    .WithMany("Licenses")
                    .HasForeignKey("CompanyId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.Log", b =>
            {
                // Logs cascade from both the user and the company.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany("Logs")
                    .HasForeignKey("ApplicationUserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("Logs")
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.OrderedPermission", b =>
            {
                // Ordered permissions cascade with their company and their Identity role. The
                // self-reference through OrderedPermissionId does not cascade.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                    .WithMany()
                    .HasForeignKey("IdentityRoleId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.OrderedPermission")
                    .WithMany("Permissions")
                    .HasForeignKey("OrderedPermissionId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.PasswordConfig", b =>
            {
                // Password configs cascade with their company.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.PasswordHistory", b =>
            {
                // Password history links to its user without cascade, since the foreign key is
                // optional.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany("PasswordHistories")
                    .HasForeignKey("ApplicationUserId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.PatternDay", b =>
            {
                // Pattern days and dictionary entries each cascade with their company.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.PatternDayDictionary", b =>
            {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", b =>
            {
                // Time definitions cascade with their day but Restrict against their dictionary
                // entry, so an entry in use cannot be deleted.
                b.HasOne("ePracownik.Core.Models.PatternDay", "Day")
                    .WithMany("TimeDefinitions")
                    .HasForeignKey("DayId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.PatternDayDictionary", "Dictionary")
                    .WithMany("Definitions")
                    .HasForeignKey("DictionaryId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
            });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", b =>
            {
                // Restrict here means deleting a company fails while any PatternPeriod still
                // belongs to it, even though most other company-owned tables cascade.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("PatternPeriods")
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
            });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodApplicationUser", b =>
            {
                // Period assignments cascade from both the period and the user.
                b.HasOne("ePracownik.Core.Models.PatternPeriod", "PatternPeriod")
                    .WithMany("Users")
                    .HasForeignKey("PatternPeriodId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("PatternPeriod")
                    .HasForeignKey("UserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodPatternDay", b =>
            {
                // Period–day rows cascade from both the day and the period.
                b.HasOne("ePracownik.Core.Models.PatternDay", "PatternDay")
                    .WithMany("Periods")
                    .HasForeignKey("PatternDayId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.PatternPeriod", "PatternPeriod")
                    .WithMany("Days")
                    .HasForeignKey("PatternPeriodId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ResetPasswordToken", b =>
            {
                // Reset tokens link to their user without cascade.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany()
                    .HasForeignKey("ApplicationUserId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.Security", b =>
            {
                // The company link uses CompanyId1 and is optional with no cascade.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId1");
            });

            modelBuilder.Entity("ePracownik.Core.Models.Settlement", b =>
            {
                // The acceptance role link is optional. The UserApplication link cascades, so
                // settlements and, through them, their acceptance histories are removed with the
                // application.
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                    .WithMany()
                    .HasForeignKey("AcceptanceRoleId");

                b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                    .WithMany("Settlements")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.SettlementAcceptanceHistory", b =>
            {
                // The settlement side cascades and the required user side is Restrict, so a user
                // with settlement acceptance history cannot be deleted.
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                    .WithMany()
                    .HasForeignKey("RoleId");

                b.HasOne("ePracownik.Core.Models.Settlement", "Settlement")
                    .WithMany("AcceptanceHistories")
                    .HasForeignKey("SettlementId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("SettlementAcceptanceHistories")
                    .HasForeignKey("UserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
            });

            modelBuilder.Entity("ePracownik.Core.Models.Translation", b =>
            {
                // Translations cascade with their company.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("EDictionaries")
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
            {
                // The optional acceptance role does not cascade. The three user links,
                // AcceptanceUser, Deputy and Owner, are all Restrict, so a user who owns,
                // deputizes for or accepts any user application cannot be deleted until those rows
                // change.
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                    .WithMany()
                    .HasForeignKey("AcceptanceRoleId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "AcceptanceUser")
                    .WithMany("AcceptanceApplications")
                    .HasForeignKey("AcceptanceUserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                // This is the only cascading link into UserApplications from a definition.
                // Deleting an Application removes every user application created from it.
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("Applications")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // One-to-one with the key on UserApplication. With the filtered unique
                // DelegationId index, each delegation maps to at most one user application.
                b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                    .WithOne("UserApplication")
                    .HasForeignKey("ePracownik.Core.Models.UserApplication", "DelegationId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "Deputy")
                    .WithMany("DeputyApplications")
                    .HasForeignKey("DeputyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "Owner")
                    .WithMany("UserApplications")
                    .HasForeignKey("OwnerId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                // The WorkTime link is optional with no cascade, so deleting a WorkTime that a
                // user application references is refused by the database alone.
                b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                    .WithMany("Applications")
                    .HasForeignKey("WorkTimeId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", b =>
            {
                // Queue rows cascade with their UserApplication.
                b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                    .WithMany("AcceptanceQueue")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAttachment", b =>
            {
                // Attachment link rows cascade with the attachment. Their optional UserApplication
                // link does not cascade.
                b.HasOne("ePracownik.Core.Models.Attachment", "Attachment")
                    .WithMany()
                    .HasForeignKey("AttachmentId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.UserApplication")
                    .WithMany("Attachments")
                    .HasForeignKey("UserApplicationId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", b =>
            {
                // Both keys point at UserApplications. Deleting a parent removes its child link
                // rows, while Restrict on ChildId means an application still listed as someone's
                // child cannot be deleted.
                b.HasOne("ePracownik.Core.Models.UserApplication", "Child")
                    .WithMany("Parents")
                    .HasForeignKey("ChildId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                b.HasOne("ePracownik.Core.Models.UserApplication", "Parent")
                    .WithMany("Children")
                    .HasForeignKey("ParentId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", b =>
            {
                // Tokens cascade with the ApplicationEmailActivity row they point at, so deleting
                // a UserApplication reaches them through Emails.
                b.HasOne("ePracownik.Core.Models.ApplicationEmailActivity", "Application")
                    .WithMany("Tokens")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", b =>
            {
                // External id rows link to their user without a navigation on this side and
                // without cascade.
                b.HasOne("ePracownik.Core.Models.ApplicationUser")
                    .WithMany("ForeignIds")
                    .HasForeignKey("ApplicationUserId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b =>
            {
                // A cascading one-to-one: deleting a user deletes their photo row, and the unique
                // index allows only one.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithOne("Photo")
                    .HasForeignKey("ePracownik.Core.Models.UserPhoto", "ApplicationUserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTime", b =>
            {
                // Work time rows cascade from both company and user. From there, their change
                // histories cascade too.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("WorkTimes")
                    .HasForeignKey("UserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeChangeHistory", b =>
            {
                // The user link on change history is optional and does not cascade. The WorkTime
                // link does.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId");

                b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                    .WithMany("ChangeHistories")
                    .HasForeignKey("WorkTimeId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeConfiguration", b =>
            {
                // All four application links are optional and set no delete behavior, so an
                // Application used by any of them cannot be deleted through the database while the
                // reference stays set.
                b.HasOne("ePracownik.Core.Models.Application", "AcceptanceApplication")
                    .WithMany()
                    .HasForeignKey("AcceptanceApplicationId");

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
        }
    }
}

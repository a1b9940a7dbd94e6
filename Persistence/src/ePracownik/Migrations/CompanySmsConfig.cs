/*
 * Adds three nullable text columns, SmsFrom, SmsSid and SmsToken, to the Companies table when
 * applied, and drops the same three when rolled back. The attributes tie the migration to
 * AppDbContext and give it the id under which EF Core records it as applied. BuildTargetModel
 * describes the complete model as it stands after Up, not just the new columns. It works in two
 * passes: first each entity's properties, keys, indexes and table name, then a second block per
 * entity that adds its relationships and delete behaviour. Up and Down are exact inverses in
 * structure, but Down discards any values stored in the dropped columns.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    /// <summary>
    /// DbContext binds this migration to AppDbContext, so migration commands run against that
    /// context find it. The Migration id orders it among the context's migrations and is the value
    /// written to the migrations history table after Up succeeds. If the id changed, a database
    /// that already ran this migration would see it as pending and try to add columns that already
    /// exist.
    /// </summary>
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20200720183337_CompanySmsConfig")]
    public class CompanySmsConfig : Migration
    {
        /// <summary>
        /// Up runs the three AddColumn operations in the order written. No max length and no
        /// default are given, so on SQL Server each column becomes nvarchar(max) NULL. Existing
        /// company rows get NULL in all three, which the nullable string properties in the model
        /// accept. On SQL Server each migration runs in a transaction, so if one operation fails,
        /// none of the three columns is left behind.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column name must match the Company property SmsFrom declared in
            // BuildTargetModel, because the model maps each property to a column of the same name
            // by convention. A renamed property would no longer line up with this column until
            // another migration renamed it.
            migrationBuilder.AddColumn<string>(
                name: "SmsFrom",
                table: "Companies",
                nullable: true);

            // nullable: true keeps the column optional, so a company with no SMS settings holds
            // NULL here. The model below declares SmsSid as a plain string with no IsRequired, and
            // this column definition matches that.
            migrationBuilder.AddColumn<string>(
                name: "SmsSid",
                table: "Companies",
                nullable: true);

            // Like the other two, SmsToken has no length limit and no required flag in the model.
            // If either were added to the Company property later, the next migration would show it
            // as an AlterColumn on this column.
            migrationBuilder.AddColumn<string>(
                name: "SmsToken",
                table: "Companies",
                nullable: true);
        }

        /// <summary>
        /// Down undoes Up by dropping the same three columns from Companies. Dropping a column
        /// deletes its data. If the database is rolled back past this migration and then migrated
        /// forward again, every company starts with NULL SMS settings.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // No index, key or foreign key in the model refers to the three SMS columns, so they
            // can be dropped in any order without first removing a constraint.
            migrationBuilder.DropColumn(
                name: "SmsFrom",
                table: "Companies");

            // SmsSid is dropped on its own, like the other two columns. The only object that
            // depends on it in this model is the Company property, which disappears from the model
            // once the database is rolled back below this migration.
            migrationBuilder.DropColumn(
                name: "SmsSid",
                table: "Companies");

            // After this last drop, the Companies table has the same shape it had before Up ran.
            // The other Company columns listed in BuildTargetModel stay untouched.
            migrationBuilder.DropColumn(
                name: "SmsToken",
                table: "Companies");
        }

        /// <summary>
        /// Builds the full model as it stands once Up has run; EF Core reads it through the
        /// migration's TargetModel. Entities are identified by their type-name strings rather than
        /// by CLR types. Calling modelBuilder.Entity with the same name twice returns the same
        /// entity builder. That lets the relationship pass near the end add foreign keys to
        /// entities whose properties, keys and indexes were declared earlier.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // These annotations apply to the whole model. MaxIdentifierLength 128 matches the SQL
            // Server limit on identifier length, so EF Core shortens any generated key, index or
            // constraint name that would be longer. The IdentityColumn strategy makes integer keys
            // marked ValueGeneratedOnAdd into IDENTITY columns, so the database assigns their
            // values on insert.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // IdentityRole is the ASP.NET Core Identity role type, stored in AspNetRoles. Its key
            // is a string, so the IdentityColumn strategy does not apply. Role ids are never
            // assigned by an IDENTITY column, unlike the int keys of most entities below.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRole", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    // Because ConcurrencyStamp is a concurrency token, EF Core puts its original
                    // value in the WHERE clause of UPDATE and DELETE statements for a role. If
                    // another write changed the stamp first, no row matches and SaveChanges throws
                    // DbUpdateConcurrencyException instead of silently overwriting that write.
                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken();

                    // Name and NormalizedName are limited to 256 characters, so both become
                    // nvarchar(256). A longer role name is rejected by SQL Server when the role is
                    // saved.
                    b.Property<string>("Name")
                        .HasMaxLength(256);

                    b.Property<string>("NormalizedName")
                        .HasMaxLength(256);

                    b.HasKey("Id");

                    // The filter limits uniqueness to rows that have a value. Any number of roles
                    // may have NormalizedName NULL, but two roles whose names normalize to the
                    // same text cannot both exist. The second insert fails with a duplicate key
                    // error on RoleNameIndex.
                    b.HasIndex("NormalizedName")
                        .IsUnique()
                        .HasName("RoleNameIndex")
                        .HasFilter("[NormalizedName] IS NOT NULL");

                    b.ToTable("AspNetRoles");
                });

            // A role claim has an identity int key and a required RoleId. RoleId becomes NOT NULL,
            // so every claim must point at an existing role. The cascade declared in the
            // relationship pass removes a role's claims when the role itself is deleted.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ClaimType");

                    b.Property<string>("ClaimValue");

                    // IsRequired on a string turns the column into NOT NULL. A claim saved without
                    // a RoleId fails at the database rather than being stored without an owner.
                    b.Property<string>("RoleId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("RoleId");

                    b.ToTable("AspNetRoleClaims");
                });

            // User claims follow the same shape as role claims, but UserId points at
            // ApplicationUser in AspNetUsers, not at the stock Identity user type. That link is
            // set up in the relationship pass further down.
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

            // The login table has no surrogate key. A login is identified by the pair
            // LoginProvider and ProviderKey, so one external account can belong to only one user.
            // Linking the same provider key to a second user fails on the primary key.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
                {
                    b.Property<string>("LoginProvider");

                    b.Property<string>("ProviderKey");

                    b.Property<string>("ProviderDisplayName");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("LoginProvider", "ProviderKey");

                    // The primary key starts with LoginProvider, so it cannot serve lookups by
                    // user. This separate UserId index backs finding all external logins of one
                    // user, and it also supports the cascade delete from users.
                    b.HasIndex("UserId");

                    b.ToTable("AspNetUserLogins");
                });

            // UserRoles is the join table between users and roles. Its composite key means a user
            // holds a given role at most once: adding the same pair again fails instead of
            // creating a duplicate membership.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("RoleId");

                    b.HasKey("UserId", "RoleId");

                    // The key (UserId, RoleId) already covers lookups by user. This index on
                    // RoleId covers the other direction, such as listing the users of one role or
                    // cascading a role delete to its memberships.
                    b.HasIndex("RoleId");

                    b.ToTable("AspNetUserRoles");
                });

            // A user token is identified by the user, the login provider and the token name
            // together. A user can therefore keep one value per provider and name: for example,
            // two tokens with the same provider but different names are two rows, while a repeated
            // triple collides with the key.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("LoginProvider");

                    b.Property<string>("Name");

                    b.Property<string>("Value");

                    b.HasKey("UserId", "LoginProvider", "Name");

                    b.ToTable("AspNetUserTokens");
                });

            // A delegation's acceptance history: each row records one status change on a
            // Delegation at a point in time. DelegationId and UserId are required. RoleId is
            // nullable, so a history row can be written without any ApplicationRole attached.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<System.DateTime>("DateTime");

                    b.Property<int>("DelegationId");

                    // The note is limited to 255 characters and maps to nvarchar(255). A
                    // 256-character note makes the save fail, so callers must trim or validate
                    // note text before storing it.
                    b.Property<string>("Note")
                        .HasMaxLength(255);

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

            // Despite its name, ApplicationId here refers to a UserApplication row, not to an
            // Application definition. The relationship pass links it through a navigation called
            // Application to UserApplication.Acceptances, and the table is AcceptanceHistories.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    b.Property<System.DateTime>("DateTime");

                    b.Property<string>("Note")
                        .HasMaxLength(255);

                    b.Property<int?>("RoleId");

                    b.Property<int>("Status");

                    // The acting user is required. Together with the cascade declared later,
                    // deleting a user also removes that user's acceptance history rows rather than
                    // leaving them with a dangling UserId.
                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("RoleId");

                    b.HasIndex("UserId");

                    b.ToTable("AcceptanceHistories");
                });

            // Each row grants a user an extra Identity role within a particular company. The user,
            // the company and the role are all required, and each has an index that backs its
            // foreign key. A user's collection of these rows is exposed as AdditionalRoles.
            modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    // CompanyId is a non-nullable Guid, so it maps to uniqueidentifier NOT NULL.
                    // Every row is tied to exactly one company, and the cascade from Company
                    // removes these grants when that company is deleted.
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

            // Application holds the configuration of one application type. Only four of its id
            // columns are real foreign keys: CategoryId, DelegationAdditionalDictionaryId,
            // DelegationDictionaryId and HrEventDefinitionId. Other int and int? id columns, such
            // as VacationBalanceId or DelegationElementId, are plain values with no relationship
            // in this model.
            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("AcceptanceType");

                    // There is one bit column per weekday, Monday through Sunday. Each is a
                    // non-nullable bool, so every Application row stores an explicit true or false
                    // for each day rather than a single combined flags value.
                    b.Property<bool>("BlockFriday");

                    b.Property<bool>("BlockMonday");

                    b.Property<bool>("BlockSaturday");

                    b.Property<bool>("BlockSunday");

                    b.Property<bool>("BlockThursday");

                    b.Property<bool>("BlockTuesday");

                    b.Property<bool>("BlockWednesday");

                    b.Property<int>("CalculationType");

                    // CategoryId is a required int, so every Application belongs to exactly one
                    // ApplicationCategory. The cascade declared later means deleting a category
                    // deletes all of its applications.
                    b.Property<int>("CategoryId");

                    b.Property<string>("Color");

                    b.Property<int?>("DailyWorkingTimeNormElementId");

                    b.Property<int?>("DailyWorkingTimeNormParentId");

                    b.Property<int>("DateType");

                    b.Property<int?>("DelegationAdditionalDictionaryId");

                    b.Property<string>("DelegationAdditionalKey");

                    b.Property<int?>("DelegationDictionaryId");

                    // decimal(18, 4) allows 18 digits in total, 4 of them after the decimal point.
                    // The largest value is 99,999,999,999,999.9999. A value such as 12.34567 does
                    // not keep its fifth decimal digit, so any calculation needing more precision
                    // must round before saving.
                    b.Property<decimal>("DelegationDietAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<int?>("DelegationElementId");

                    // The four per-kilometre amounts share the decimal(18, 4) type with the diet
                    // amount. Their values line up column for column with the amounts of the same
                    // names on Delegation, which uses the same precision.
                    b.Property<decimal>("DelegationKmCarBiggerAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<decimal>("DelegationKmCarSmallerAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<decimal>("DelegationKmMopedAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<decimal>("DelegationKmMotorcycleAmount")
                        .HasColumnType("decimal(18, 4)");

                    // DeputyAcceptanceRequired is a plain bool. DeputyAccess and
                    // SubstantiationAccess further down are ints, so any level or mode they encode
                    // is kept as a number in the database rather than as text.
                    b.Property<bool>("DeputyAcceptanceRequired");

                    b.Property<int>("DeputyAccess");

                    // The description is limited to 254 characters, as are Icon, Name and Shortcut
                    // below. All four become nvarchar(254), so text longer than 254 characters
                    // fails on save.
                    b.Property<string>("Description")
                        .HasMaxLength(254);

                    // Email text for each notification kind comes as a group of four columns: the
                    // body, a Disabled bool, a Title and a SubTitle. The body, title and subtitle
                    // have no length limit, so they are nvarchar(max) and can hold full HTML
                    // documents.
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

                    // The owner-start notification has a second variant, OwnerStartNoDeputy, with
                    // its own body, Disabled flag, title and subtitle. Each variant can therefore
                    // be worded or switched off independently of the other.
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

                    // The ERP-related notification kinds, RemovedFromErp and SentToErp, follow the
                    // same four-column pattern as the rest. Adding another notification kind means
                    // adding a full group of four columns to this table.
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

                    // Name is required and limited to 254 characters, so it is NOT NULL
                    // nvarchar(254). No unique index covers it here, so two applications may share
                    // a name as far as the database is concerned.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(254);

                    b.Property<bool>("NotEarlierThanTheCurrentMonth");

                    b.Property<int>("NoteAcceptance");

                    b.Property<int>("NoteReject");

                    // NumberOfDaysBack is nullable, so NULL and 0 are stored as different values.
                    // Code reading this column has to handle the missing case separately from a
                    // limit of zero days.
                    b.Property<int?>("NumberOfDaysBack");

                    b.Property<string>("PrintHtml");

                    b.Property<string>("Shortcut")
                        .HasMaxLength(254);

                    b.Property<bool>("ShowConflicts");

                    b.Property<bool>("ShowValueField");

                    // StartDateFilter is also nullable: an application may have no value here at
                    // all. This differs from the non-nullable int settings around it, which always
                    // hold a number.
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

                    // The key is the identity Id. The four indexes that follow back the four
                    // foreign keys, so that loading an application's category, dictionaries or
                    // event definition, and cascading deletes from them, can find rows without
                    // scanning the table.
                    b.HasKey("Id");

                    b.HasIndex("CategoryId");

                    b.HasIndex("DelegationAdditionalDictionaryId");

                    b.HasIndex("DelegationDictionaryId");

                    b.HasIndex("HrEventDefinitionId");

                    b.ToTable("Applications");
                });

            // This table stores a role path for delegation acceptance. Its key is (ApplicationId,
            // RoleId), so a role can appear only once in an application's path, while Order holds
            // its position. For example, role 5 followed by role 3 is two rows with different
            // Order values, but adding role 5 a second time fails on the key.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationRolePath", b =>
                {
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    b.Property<int>("Order");

                    b.HasKey("ApplicationId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("ApplicationAcceptanceDelegationRolePath");
                });

            // The work-time variant of the role path has the same columns, key and rule as the
            // delegation path but lives in its own table. The same role may therefore sit at
            // different positions in the two paths of one application.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", b =>
                {
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    b.Property<int>("Order");

                    b.HasKey("ApplicationId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("ApplicationAcceptanceDelegationWorkTimeRolePath");
                });

            // Unlike the role paths, this queue has an identity key, so the same Type may appear
            // several times for one application. Order is a short and maps to smallint, which caps
            // it at 32767.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    b.Property<short>("Order");

                    b.Property<int>("Type");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.ToTable("ApplicationAcceptanceQueue");
                });

            // The general acceptance role path repeats the rule of the delegation path: one row
            // per application and role, ordered by the int Order column. It is indexed on RoleId
            // for lookups and restricted deletes from the role side.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
                {
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    b.Property<int>("Order");

                    b.HasKey("ApplicationId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("ApplicationAcceptanceRolePath");
                });

            // Categories belong to one company through the required CompanyId. Deleting the
            // company cascades to its categories, and from each category on to its applications.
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

            // This queue can point at a role through the nullable ApplicationRoleId. The
            // relationship pass gives it no navigation property of its own; the role side exposes
            // these rows as ApplicationDelegationAcceptanceRoleQueues.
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

            // The work-time acceptance queue has the same Order and Type columns as the delegation
            // queue but no role column. Each row is tied only to its Application.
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

            // Each row records one email for a UserApplication; ApplicationId points at
            // UserApplication, not at Application. CreatedDate is required, while WasSendDate and
            // WasSendTo are nullable, so a row can exist before any sending date or recipient is
            // filled in.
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

                    b.Property<DateTime?>("WasSendDate");

                    b.Property<string>("WasSendTo");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("UserId");

                    b.ToTable("ApplicationEmailActivity");
                });

            // Visibility rows pair an application with a group under an identity key. Because no
            // unique index covers (ApplicationId, GroupId), the database accepts the same pair
            // more than once.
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

            // Both ApplicationId and ApplicationRefId reference Applications, so each row links
            // one application definition to another. The two links use different delete behaviour
            // in the relationship pass.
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

            // Application roles are scoped to a company. NormalizedName and the other text columns
            // are limited to 255 characters, but no index covers NormalizedName, so the database
            // itself does not keep role names unique within a company.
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

            // This join table links application roles to users with a composite key. A user holds
            // a given application role at most once. The index on ApplicationUserId serves lookups
            // by user, which the key order (role first) does not cover.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<string>("ApplicationUserId");

                    b.HasKey("ApplicationRoleId", "ApplicationUserId");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("ApplicationRoleApplicationUser");
                });

            // The key spans three columns, including ParentId, which has no relationship in this
            // model. The same role and component may appear once per ParentId value: for example,
            // (1, 7, 0) and (1, 7, 2) can both exist, but a second (1, 7, 0) cannot.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<int>("HrComponentModelId");

                    b.Property<int>("ParentId");

                    b.HasKey("ApplicationRoleId", "HrComponentModelId", "ParentId");

                    b.HasIndex("HrComponentModelId");

                    b.ToTable("ApplicationRoleHrComponentModel");
                });

            // This join table maps an application role onto Identity roles. The composite key lets
            // each pair exist only once, and both sides cascade, so deleting either role removes
            // the mapping.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<string>("IdentityRoleId");

                    b.HasKey("ApplicationRoleId", "IdentityRoleId");

                    b.HasIndex("IdentityRoleId");

                    b.ToTable("ApplicationRolePermission");
                });

            // Role visibility pairs an application with an application role under an identity key.
            // As with group visibility, no unique index prevents the same pair from being stored
            // twice.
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

            // ApplicationUser is stored in AspNetUsers. It adds its own columns to the standard
            // Identity user columns. Its string key is not database-generated, and most of the
            // model's other entities refer back to it.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUser", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AccessFailedCount");

                    b.Property<DateTime>("BirthDate");

                    b.Property<bool>("Blocked");

                    // As with roles, updates to a user carry the original ConcurrencyStamp in the
                    // WHERE clause. A stale copy of a user therefore fails with
                    // DbUpdateConcurrencyException instead of overwriting a newer change.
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

                    // LockoutEnd is a nullable DateTimeOffset and maps to datetimeoffset, so the
                    // stored instant keeps its UTC offset. NULL means the user has no lockout end
                    // set.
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

                    b.Property<string>("Pesel");

                    b.Property<string>("PhoneNumber");

                    b.Property<bool>("PhoneNumberConfirmed");

                    b.Property<string>("SecurityStamp");

                    b.Property<bool>("TwoFactorEnabled");

                    b.Property<string>("UserName")
                        .HasMaxLength(256);

                    b.HasKey("Id");

                    // The unique index on DomainUser applies only to non-null values. Many users
                    // may have no domain account, but two users cannot share the same domain name.
                    b.HasIndex("DomainUser")
                        .IsUnique()
                        .HasFilter("[DomainUser] IS NOT NULL");

                    // EmailIndex is not unique, so the database allows two users with the same
                    // normalized email. Any rule that emails must be unique would have to be
                    // enforced outside this table.
                    b.HasIndex("NormalizedEmail")
                        .HasName("EmailIndex");

                    // UserNameIndex is unique over non-null values. Two accounts whose user names
                    // normalize to the same text cannot both be stored, which makes lookups by
                    // normalized user name return at most one user.
                    b.HasIndex("NormalizedUserName")
                        .IsUnique()
                        .HasName("UserNameIndex")
                        .HasFilter("[NormalizedUserName] IS NOT NULL");

                    b.ToTable("AspNetUsers");
                });

            // This table links a user to a company with the key (ApplicationUserId, CompanyId), so
            // there is at most one row per user per company. It carries its own Email, PhoneNumber
            // and UserName, separate from the columns in AspNetUsers, plus an optional ManagerId
            // that points at another user.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", b =>
                {
                    b.Property<string>("ApplicationUserId");

                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("DisableErpUpdate");

                    b.Property<bool>("Disabled");

                    b.Property<string>("Email");

                    b.Property<bool>("ManagerAssignedManually");

                    b.Property<string>("ManagerId");

                    b.Property<string>("PhoneNumber");

                    b.Property<string>("UserName");

                    b.HasKey("ApplicationUserId", "CompanyId");

                    b.HasIndex("CompanyId");

                    b.HasIndex("ManagerId");

                    b.ToTable("ApplicationUserCompany");
                });

            // A deputy row reaches ApplicationUserCompany through the pair
            // UserCompanyApplicationUserId and UserCompanyCompanyId, which match that table's
            // two-column key. Both columns are nullable. SQL Server checks the reference only when
            // both are set, so a row with either one NULL is not linked to any membership.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int?>("ApplicationId");

                    b.Property<DateTime?>("CreatedDate");

                    b.Property<DateTime>("End");

                    b.Property<bool>("FromErp");

                    // Start and End are required DateTime values, while CreatedDate is nullable.
                    // ApplicationId optionally ties the deputy row to a single UserApplication.
                    b.Property<DateTime>("Start");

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

            // The composite key (ApplicationUserId, GroupId) lets a user belong to a group only
            // once. The row can also name a deputy and a manager through the string ids DeputyId
            // and ManagerId, which point at other users. The int *ErpId columns are plain values
            // with no relationship.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b =>
                {
                    b.Property<string>("ApplicationUserId");

                    b.Property<int>("GroupId");

                    b.Property<int?>("DeputyErpId");

                    b.Property<string>("DeputyId");

                    // Manager and Worker are paired with ManagerErp and WorkerErp, so each role
                    // flag exists twice per membership. ManagerAssignedManually is a separate bool
                    // stored alongside them.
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

            // Notifications are stored in AspNetUserNotifications and always belong to a user. The
            // Discriminator column is a required string, so every notification row must carry a
            // value in it. DateOfSending is nullable.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserNotification", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    b.Property<DateTime?>("DateOfSending");

                    b.Property<string>("Discriminator")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("AspNetUserNotifications");
                });

            // An attachment keeps its bytes in File, which maps to varbinary(max), and its length
            // in Size, a bigint. DefinitionId is nullable, so an attachment may exist without an
            // AttachmentDefinition.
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

            // Definitions belong to an Application. Their Name is required and limited to 50
            // characters, much shorter than most names in this model. A 51-character name fails on
            // save.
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

            // Each row records that a user viewed a UserApplicationAttachment at a given time. The
            // attachment link is nullable and has no navigation on this side, while the user is
            // required.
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

            // Calendar report configurations belong to a company. Lp is a short, so it maps to
            // smallint. Name is required and limited to 255 characters.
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

            // This join table lists the applications included in a report configuration. Its
            // composite key lets each application appear once per configuration.
            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationApplication", b =>
                {
                    b.Property<int>("CalendarReportConfigurationId");

                    b.Property<int>("ApplicationId");

                    b.HasKey("CalendarReportConfigurationId", "ApplicationId");

                    b.HasIndex("ApplicationId");

                    b.ToTable("CalendarReportConfigurationApplication");
                });

            // Ref rows link one report configuration to another, as configuration and
            // sub-configuration. The key is an identity, so the same pair of configurations may be
            // linked more than once.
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

            // Table configurations carry display colours, a required Description and two int
            // bounds, TopValue and BottomValue. The database does not enforce any ordering between
            // the two bounds.
            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfiguration", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("BackgroundColor");

                    b.Property<int>("BottomValue");

                    b.Property<Guid>("CompanyId");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.Property<string>("FontColor");

                    b.Property<short>("Lp");

                    // Shortcut is required and limited to 3 characters, so it becomes NOT NULL
                    // nvarchar(3). For example, "ABC" fits, but "ABCD" fails on save.
                    b.Property<string>("Shortcut")
                        .IsRequired()
                        .HasMaxLength(3);

                    b.Property<int>("TopValue");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("CalendarTableConfigurations");
                });

            // This join table links table configurations to applications. Its composite key works
            // the same way as in the report variant: one row per configuration and application.
            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfigurationApplication", b =>
                {
                    b.Property<int>("CalendarTableConfigurationId");

                    b.Property<int>("ApplicationId");

                    b.HasKey("CalendarTableConfigurationId", "ApplicationId");

                    b.HasIndex("ApplicationId");

                    b.ToTable("CalendarTableConfigurationApplication");
                });

            // Table configuration refs link configurations to sub-configurations under an identity
            // key, with the same delete rules as the report refs.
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

            // Company has a Guid key. Because it is ValueGeneratedOnAdd, EF Core fills in a new
            // Guid on insert when the key is left empty, rather than the database assigning it.
            // Most company-scoped entities hold this Guid as their CompanyId.
            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AdministrationEmail");

                    b.Property<string>("ApartmentNumber")
                        .HasMaxLength(255);

                    // Five CanTranslate flags cover the languages that Translation stores as
                    // separate columns. Each flag is a required bit.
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

                    b.Property<int?>("DefaultPeriodPatterId");

                    b.Property<string>("DinnerConnectionString");

                    b.Property<int?>("DinnerElementId");

                    b.Property<int?>("DinnerParentElementId");

                    b.Property<string>("DinnerQuery");

                    b.Property<string>("Domain")
                        .HasMaxLength(255);

                    // EmailConfig, LoginAdConfig, LoginConfig, PasswordGenerationType and
                    // ImportStatus are non-nullable ints. Each company row always stores a number
                    // for every one of them.
                    b.Property<int>("EmailConfig");

                    b.Property<string>("HouseNumber")
                        .HasMaxLength(255);

                    b.Property<int>("ImportStatus");

                    b.Property<string>("InitialCatalog")
                        .HasMaxLength(255);

                    b.Property<bool>("IsActive");

                    // The three LastSynchronization dates are nullable. A company that has never
                    // synchronized holds NULL rather than a placeholder date.
                    b.Property<DateTime?>("LastSynchronizationDate");

                    b.Property<DateTime?>("LastSynchronizationHrComponentDate");

                    b.Property<DateTime?>("LastSynchronizationScheduleDate");

                    b.Property<int>("LoginAdConfig");

                    b.Property<int>("LoginConfig");

                    b.Property<string>("LoginDomain")
                        .HasMaxLength(255);

                    b.Property<bool>("LoginForbidDetails");

                    b.Property<string>("LogoLink");

                    // Name is required, limited to 255 characters and backed by the unique index
                    // declared below. No two companies may have the same name.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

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

                    b.Property<string>("ServiceHost");

                    b.Property<string>("ServicePassword");

                    b.Property<int>("ServicePort");

                    b.Property<bool>("ServiceUseDefaultCredentials");

                    b.Property<string>("ServiceUserName");

                    // Shortcut is required but has no length limit, so it maps to nvarchar(max).
                    // Its unique index declared below means every company needs a shortcut and no
                    // two companies may share one.
                    b.Property<string>("Shortcut")
                        .IsRequired();

                    // SmsFrom, SmsSid and SmsToken are the properties whose columns this
                    // migration's Up adds. Their declaration here, with no length limit and no
                    // required flag, matches the nullable nvarchar(max) columns that AddColumn
                    // creates.
                    b.Property<string>("SmsFrom");

                    b.Property<string>("SmsSid");

                    b.Property<string>("SmsToken");

                    // StanowiskoId and StanowiskoParentId are plain nullable ints with no
                    // relationship in this model. StanowiskoLastSync is a nullable date stored
                    // next to them.
                    b.Property<int?>("StanowiskoId");

                    b.Property<DateTime?>("StanowiskoLastSync");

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

                    // WorkTimeConfigurationId is the foreign key side of a one-to-one link with
                    // WorkTimeConfiguration. A NULL value means the company has no configuration
                    // attached.
                    b.Property<int?>("WorkTimeConfigurationId");

                    b.HasKey("Id");

                    b.HasIndex("DefaultPeriodPatterId");

                    // With this unique index, EF Core and the database both reject a second
                    // company that has the same Name, even if its other columns differ.
                    b.HasIndex("Name")
                        .IsUnique();

                    b.HasIndex("Shortcut")
                        .IsUnique();

                    // The unique index, filtered to non-null values, is what makes the link
                    // one-to-one at the database level. Many companies may have no configuration,
                    // but a configuration id such as 4 can be set on only one company row.
                    b.HasIndex("WorkTimeConfigurationId")
                        .IsUnique()
                        .HasFilter("[WorkTimeConfigurationId] IS NOT NULL");

                    b.ToTable("Companies");
                });

            // A delegation belongs to a company and carries its own copies of the diet and
            // per-kilometre amounts at four decimal places, plus TotalCost. The only index besides
            // the key is on CompanyId, so DelegationNumber and DelegationYear are not unique in
            // the database.
            modelBuilder.Entity("ePracownik.Core.Models.Delegation", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("AcceptancePersonId");

                    b.Property<int?>("AcceptanceRoleId");

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<int>("DelegationNumber");

                    b.Property<int>("DelegationYear");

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

                    // The note comes with a nullable creation date and a nullable author id,
                    // NoteUserId. The author id has no relationship to AspNetUsers in this model.
                    b.Property<DateTime?>("NoteCreatedDate");

                    b.Property<string>("NoteUserId");

                    b.Property<int>("Status");

                    b.Property<decimal>("TotalCost")
                        .HasColumnType("decimal(18, 4)");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("Delegations");
                });

            // Each delegation has an ordered acceptance queue. Every entry has a Done flag, a
            // short Order, a QueueType and a Type, and the entries are removed along with their
            // delegation.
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

            // A delegation attachment stores its metadata here, while its contents live in a
            // separate DelegationAttachmentFile row referenced by the required FileId.
            // DelegationTripId is nullable, so an attachment need not belong to a trip.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachment", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("CreatedDate");

                    b.Property<string>("CreatedUser")
                        .IsRequired();

                    b.Property<int?>("DelegationTripId");

                    b.Property<string>("Description")
                        .HasMaxLength(255);

                    b.Property<int>("FileId");

                    // The attachment Name is required and capped at 50 characters, like
                    // AttachmentDefinition.Name. Longer file names must be shortened before
                    // saving.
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

            // The file table holds only the key and the contents, as a string without a length
            // limit. Loading attachment rows does not bring their contents along unless the File
            // navigation is included.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentFile", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("File");

                    b.HasKey("Id");

                    b.ToTable("DelegationAttachmentFiles");
                });

            // Attachment history records which user touched an attachment and when. AttachmentId
            // is required; UserId is nullable and is linked to AspNetUsers without a cascade.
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

            // A trip belongs to a delegation. Its money columns use decimal(18, 2), unlike the
            // decimal(18, 4) rates on Delegation and Application. For example, 123.456 stored in
            // AdvancePayment does not keep the third decimal digit.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationTrip", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("AccommodationDays");

                    b.Property<decimal>("AccommodationExpenses")
                        .HasColumnType("decimal(18, 2)");

                    // Several expense amounts are paired with a CardPay flag and a CardPayValue:
                    // accommodation, local transport and ticket price. Each pair lets the row keep
                    // the card-paid portion separately from the total expense.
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

                    // Kilometre counts are ints, one per vehicle kind. Their names match the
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

                    // time(0) keeps whole seconds only. A time of 08:15:30.7 does not keep its
                    // fractional part, so comparisons against times with fractions should not
                    // expect exact equality.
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

            // Other trip costs each have a required name of up to 255 characters, and the same
            // card-pay pair as the trip. DelegationTripId is nullable, and the relationship gives
            // this type no navigation back to the trip.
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

            // A trip work-time row gives one day's entrance and exit, at whole-second precision,
            // for a trip. It can optionally point at a WorkTime record through WorkTimeId.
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

            // A dinner is tied to a company and a user, both required. Cost uses decimal(18, 4).
            // Origin and Status are stored as ints.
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

            // File stores its contents in Bytes, as varbinary(max). FileManagerId is a plain int
            // here; the one-to-one link with FileManager runs through FileManager.FileId instead.
            modelBuilder.Entity("ePracownik.Core.Models.File", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<byte[]>("Bytes");

                    b.Property<string>("CreatedByUserId");

                    b.Property<int>("FileManagerId");

                    b.Property<bool>("Opened");

                    // Type is required and limited to 255 characters, so every stored file must
                    // record a type string of at most that length.
                    b.Property<string>("Type")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    b.HasIndex("CreatedByUserId");

                    b.ToTable("Files");
                });

            // File history records which user accessed or changed a file and when. Both FileId and
            // UserId are required.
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

            // FileManager entries form a tree through the nullable ParentId, which points at
            // another FileManager row. Each entry can be tied one-to-one to a File through FileId,
            // and belongs to a required company and user.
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

                    // The unique index, filtered to non-null values, makes FileId one-to-one.
                    // Entries without a file, such as folders, can all hold NULL, but a given file
                    // id can appear on only one entry.
                    b.HasIndex("FileId")
                        .IsUnique()
                        .HasFilter("[FileId] IS NOT NULL");

                    b.HasIndex("ParentId");

                    b.HasIndex("UserId");

                    // Name must be unique per company and user no matter which parent the entry
                    // sits under. For example, two entries named "a" under different parents for
                    // the same user and company are rejected, while the same name for a different
                    // user is allowed.
                    b.HasIndex("Name", "CompanyId", "UserId")
                        .IsUnique();

                    b.ToTable("FileManagers");
                });

            // Groups belong to a company. ParentGroupId is a plain nullable int with no
            // relationship in this model. ForeignId holds an external id when the group has one.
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

                    b.Property<int?>("ParentGroupId");

                    b.Property<bool>("VisibleForAll");

                    b.HasKey("Id");

                    // The unique index, filtered to non-null values, covers the pair of company
                    // and ForeignId. For example, two groups in one company cannot both have
                    // ForeignId 12, but groups without a ForeignId are unlimited, and different
                    // companies may each use 12.
                    b.HasIndex("CompanyId", "ForeignId")
                        .IsUnique()
                        .HasFilter("[ForeignId] IS NOT NULL");

                    b.ToTable("Groups");
                });

            // This table links two HrComponentModel rows, one as Attribute and one as
            // GroupedElement, with an int Lp. Its identity key allows the same pair to appear more
            // than once.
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

            // A contact row is tied one-to-one to an HrComponentModel by the unique index on
            // HrComponentModelId declared below. It may optionally belong to a contact group, and
            // SortIndex is a required int.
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

                    // This index is unique but not filtered, because HrComponentModelId is a
                    // non-nullable int. Each component can have at most one contact row.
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

            // A dictionary has only a required Name. Its values sit in HrComponentDictionaryValue,
            // and a value's Hide flag is stored per value rather than per dictionary.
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

            // HrComponentModel is stored in the HrComponents table. It has both DictionaryId and
            // HrComponentDictionaryId; only HrComponentDictionaryId takes part in a relationship,
            // the one-to-one link to a dictionary, while DictionaryId is a plain column.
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

                    // Filtering to non-null values lets many components have no dictionary, while
                    // a dictionary id can belong to at most one component. This is what enforces
                    // the one-to-one link in the database.
                    b.HasIndex("HrComponentDictionaryId")
                        .IsUnique()
                        .HasFilter("[HrComponentDictionaryId] IS NOT NULL");

                    // The pair of company and ElementId is unique only when ElementId is set. For
                    // example, one company cannot have two components with ElementId 30, but any
                    // number of components may have no ElementId.
                    b.HasIndex("CompanyId", "ElementId")
                        .IsUnique()
                        .HasFilter("[ElementId] IS NOT NULL");

                    b.ToTable("HrComponents");
                });

            // HrComponentUser links a user to a component. The unique index below, filtered to
            // rows where ApplicationUserId is set, allows at most one row per user and component,
            // while rows without a user are not limited.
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

            // Each stored value of a user's component has a Guid, an optional dictionary value, a
            // ValueIndex and optional start and end dates. ParentId is a plain nullable int with
            // no relationship.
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

            // HR event definitions belong to a company and have a required ErpId, Name and
            // Shortcut. Name and Shortcut are each capped at 254 characters.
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

            // Conflict rows hold an int Value for an event definition. The link is optional, and
            // this type has no navigation back to the definition.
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

            // A license can point at a user and at a company, both optionally. The company side
            // exposes licenses as its Licenses collection, while this type has no navigation to
            // the company.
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

                    // nvarchar(10) caps OperationType, and Status below, at 10 characters. SQL
                    // Server rejects a longer value when the log row is inserted, so values
                    // written here must stay within that length.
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

            // OrderedPermission forms a tree through the nullable OrderedPermissionId, with
            // children exposed as Permissions. Each node is tied to a company and an Identity
            // role.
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

            // Password rules are stored per company. The CompanyId index is not unique, so the
            // database allows more than one PasswordConfig row for the same company.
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

            // Password history stores hashes for a user. ApplicationUserId is optional and has no
            // cascade in this model.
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

            // Pattern days belong to a company and carry colours, an optional ErpId and several
            // flags. Their time ranges live in PatternDayTimeDefinition.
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

            // Each time definition ties a pattern day to a dictionary entry. StartTime and EndTime
            // have no column type set, so they use the provider's default time type rather than
            // the time(0) used elsewhere, and keep fractions of a second.
            modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("DayId");

                    b.Property<int>("DictionaryId");

                    b.Property<TimeSpan>("EndTime");

                    b.Property<int>("Index");

                    b.Property<TimeSpan>("StartTime");

                    // WorkTimeTicks is a nullable bigint. NULL is a different stored value from 0.
                    b.Property<long?>("WorkTimeTicks");

                    b.HasKey("Id");

                    b.HasIndex("DayId");

                    b.HasIndex("DictionaryId");

                    b.ToTable("PatternDayTimeDefinition");
                });

            // Pattern periods belong to a company through a required CompanyId. Unlike most
            // company children, they use a Restrict delete rule, declared in the relationship
            // pass.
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

            // The key is PatternPeriodId, UserId and Guid together. Including the Guid lets the
            // same user be assigned to the same period several times, for example over different
            // date ranges, with each assignment told apart by its Guid.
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

                    b.HasKey("PatternPeriodId", "UserId", "Guid");

                    b.HasIndex("UserId");

                    b.ToTable("PatternPeriodApplicationUser");
                });

            // Days are placed in a period by PatternPeriodId, PatternDayId and Guid. The same day
            // can therefore occur at several positions, each given by its Index.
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

            // A payroll value ties a user, a company and a component to three dates from
            // PayrollValuePeriodDictionary: BasePeriodDate, TaxPeriodDate and ZusPeriodDate. It
            // also refers to a period name from PayrollValueDictionary. PeriodId is a plain int.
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

                    // Value is a double and maps to float, so amounts are approximate. A decimal
                    // amount such as 0.1 is not held exactly, and summing many values can show
                    // small rounding differences.
                    b.Property<double>("Value");

                    b.Property<int>("ZusPeriodDateId");

                    b.HasKey("Id");

                    b.HasIndex("BasePeriodDateId");

                    b.HasIndex("CompanyId");

                    b.HasIndex("ComponentModelId");

                    b.HasIndex("PeriodNameDictionaryId");

                    b.HasIndex("TaxPeriodDateId");

                    b.HasIndex("UserId");

                    b.HasIndex("ZusPeriodDateId");

                    b.ToTable("PayrollValues");
                });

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

            // Reset tokens belong to a user through an optional link. Released and WasUsed record
            // when the token was issued and whether it has been used.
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

            // The salary layout is a four-level tree: a section has columns, a column has rows,
            // and a row has elements. Each level uses a short Order to sort siblings, and Flex is
            // a nullable short.
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationColumn", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

                    // Discriminator and Title on a salary row are nullable strings without a
                    // length limit.
                    b.Property<string>("Discriminator");

                    b.Property<short>("Order");

                    b.Property<int>("SalaryConfigurationColumnId");

                    b.Property<string>("Title");

                    b.HasKey("Id");

                    b.HasIndex("SalaryConfigurationColumnId");

                    b.ToTable("SalaryConfigurationRows");
                });

            // SalaryConfigurationRowElement is stored in the SalaryConfigurationColumnElements
            // table, a name that differs from the class name. ParentId is a plain nullable int,
            // and HrComponentId optionally points at a component.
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

                    b.ToTable("SalaryConfigurationColumnElements");
                });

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

            // The link from Security to Company runs through the nullable Guid column CompanyId1,
            // which is the column indexed here. The string column CompanyId takes part in no
            // relationship.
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

            // A settlement is a dated time range for a user, a company and a UserApplication. It
            // can optionally name an accepting role and user, and it has int Status and ErpStatus
            // columns.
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

                    // decimal(6, 2) allows 4 digits before the point and 2 after. The largest rate
                    // is 9999.99; a rate of 10000.00 cannot be stored.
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

                    b.HasIndex("CompanyId");

                    b.HasIndex("UserId");

                    b.ToTable("Settlements");
                });

            // Settlement acceptance history records a status change, the user who made it and an
            // optional role. The user link uses a Restrict delete rule.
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

            // A translation has a required Key and NormalizedKey, and one column per language.
            // Only CompanyId is indexed, so neither key is unique within a company at the database
            // level.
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

                    b.HasIndex("CompanyId");

                    b.ToTable("Translations");
                });

            // Two-factor codes belong to a required user and carry CreatedDate and Validity. Code
            // is a required string with no length limit.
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

                    b.Property<DateTime>("Validity");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("TwoFactorAuthenticationTokens");
                });

            // UserApplication is a single application submitted by a user. It links the owner, an
            // optional deputy and an optional acceptance user and role, and it can link to one
            // Delegation and one WorkTime.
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

                    // ErpStatus and Status are required strings here, not the ints used in most
                    // other tables. An empty status fails on save.
                    b.Property<string>("ErpStatus")
                        .IsRequired();

                    b.Property<Guid?>("Guid");

                    b.Property<string>("OwnerId")
                        .IsRequired();

                    // PlannedWorkDays is a nullable double. A fractional count such as 2.5 can be
                    // stored, and NULL means no planned count.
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

                    // The unique index, filtered to non-null values, makes DelegationId
                    // one-to-one. Many applications may have no delegation, but delegation 8 can
                    // be linked to only one UserApplication.
                    b.HasIndex("DelegationId")
                        .IsUnique()
                        .HasFilter("[DelegationId] IS NOT NULL");

                    b.HasIndex("DeputyId");

                    b.HasIndex("OwnerId");

                    b.HasIndex("WorkTimeId");

                    b.ToTable("UserApplications");
                });

            // A submitted application's acceptance queue is ordered by a short Order and tracks
            // progress with a Done flag on each entry.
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

            // Each row attaches a stored Attachment to an application under a required FileName.
            // UserApplicationId is nullable, so the row may not be tied to any application.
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

            // UserApplicationChild links one application to another as parent and child. The
            // composite key allows each parent and child pair only once.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", b =>
                {
                    b.Property<int>("ParentId");

                    b.Property<int>("ChildId");

                    b.HasKey("ParentId", "ChildId");

                    b.HasIndex("ChildId");

                    b.ToTable("UserApplicationChild");
                });

            // Despite its name, ApplicationId points at ApplicationEmailActivity, not at
            // UserApplication. Each token has a Guid, a Token Guid and an int TokenType.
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

            // UserForeignId ties an external id to a user within a company. The unique index below
            // stops two users in the same company from sharing a ForeignId.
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

                    // ForeignId is a non-nullable int, so this unique index is not filtered. The
                    // pair (15, company A) can exist once, while (15, company B) is a separate
                    // allowed row.
                    b.HasIndex("ForeignId", "CompanyId")
                        .IsUnique();

                    b.ToTable("UserForeignIds");
                });

            // The unique index on the required ApplicationUserId lets each user have at most one
            // photo row. Avatar, Original and ProfilePhoto are all required strings.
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

            // A work-time record is one day for a user and a company. Entrance and Exit and their
            // Original copies are nullable time(0) values, so whole seconds are kept and a missing
            // time is NULL.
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

                    b.Property<TimeSpan?>("EntranceOriginal")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan?>("Exit")
                        .HasColumnType("time(0)");

                    b.Property<string>("ExitDescription");

                    b.Property<TimeSpan?>("ExitOriginal")
                        .HasColumnType("time(0)");

                    b.Property<DateTime?>("LastModified");

                    b.Property<int>("Origin");

                    b.Property<int>("Status");

                    // Type is required and capped at 255 characters. The record's Origin and
                    // Status are ints.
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

            // WorkTimeBackground has no relationships and no index other than its key. CompanyId
            // is a plain Guid column here, and Module is required.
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

            // A change-history row keeps the entrance and exit before and after a change, plus the
            // original times, all at time(0). It belongs to a WorkTime and optionally to the user
            // who made the change.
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

            // The unique index on CompanyId allows at most one configuration per company id value.
            // Four optional application links, for acceptance, early exit, lateness and overtime,
            // each come with a Switch bool.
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

                    b.HasIndex("CompanyId")
                        .IsUnique();

                    b.HasIndex("EarlyExitApplicationId");

                    b.HasIndex("LatenessApplicationId");

                    b.HasIndex("OvertimeApplicationId");

                    b.ToTable("WorkTimeConfigurations");
                });

            // From here on, each block adds relationships to an entity declared above. WithMany()
            // with no name means the principal has no collection navigation for that link. Cascade
            // deletes a role's claims when the role is deleted.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Cascade means deleting a user also deletes that user's claims, both for rows EF Core
            // has loaded and through the database foreign key.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
                {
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

            // Both sides of the user-role join cascade. Deleting either a role or a user removes
            // their membership rows, so no membership is left pointing at a missing row.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
                {
                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a delegation removes its history rows, exposed as Histories. Deleting a
            // user also removes the history rows that user made.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("Histories")
                        .HasForeignKey("DelegationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // No OnDelete is given for this optional role link, so the EF Core default for
                    // optional relationships applies. The database constraint does not cascade,
                    // and EF Core sets RoleId to null only on history rows it has loaded when the
                    // role is deleted.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Acceptance history hangs off UserApplication.Acceptances and cascades from it.
            // Deleting an application instance removes its acceptance trail.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Acceptances")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // An additional permission is removed when its user, its company or its Identity role
            // is deleted. All three links cascade.
            modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("AdditionalRoles")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                        .WithMany()
                        .HasForeignKey("IdentityRoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a category cascades to its Applications. From each application it continues
            // through the other cascades, for example to acceptance queues, attachment definitions
            // and the UserApplications of that type.
            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationCategory", "Category")
                        .WithMany("Applications")
                        .HasForeignKey("CategoryId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // The two dictionary links and the event-definition link are optional and have
                    // no OnDelete. Deleting one of those rows does not cascade to the applications
                    // that refer to it.
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "DelegationAdditionalDictionary")
                        .WithMany()
                        .HasForeignKey("DelegationAdditionalDictionaryId");

                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "DelegationDictionary")
                        .WithMany()
                        .HasForeignKey("DelegationDictionaryId");

                    b.HasOne("ePracownik.Core.Models.HrEventDefinition", "HrEventDefinition")
                        .WithMany()
                        .HasForeignKey("HrEventDefinitionId");
                });

            // Deleting an application removes its delegation role path, but deleting a role that
            // still appears in a path fails because of Restrict. The path rows have to be removed
            // first.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationRolePath", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("DelegationAcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationDelegationAcceptanceRolePath")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            // The work-time role path follows the same rule: it cascades from the application,
            // while the role side is restricted.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("WorkTimeAcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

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

            // The general role path uses the same pairing of cascade from the application and
            // restrict on the role. The role exposes these rows as ApplicationAcceptanceRolePaths.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationAcceptanceRolePaths")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationCategory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("ApplicationCategories")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // The role link has no navigation on the queue side and no OnDelete. Deleting a role
            // leaves the database rows in place unless EF Core has them loaded and sets their
            // ApplicationRoleId to null.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationAcceptanceRoleQueue", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("DelegationAcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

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

            // Emails cascade from their UserApplication. The user link is optional and does not
            // cascade.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", b =>
                {
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Emails")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");
                });

            // Deleting a group removes its visibility rows. Deleting an application that still has
            // visibility rows fails because of Restrict, so those rows must be removed first.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationGroupVisibility", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("GroupVisibility")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("ePracownik.Core.Models.Group", "Group")
                        .WithMany()
                        .HasForeignKey("GroupId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Both links point at Applications. Rows where an application is ApplicationId are its
            // ApplicationMultipleCreateConfigurationsParents and block deleting it. Rows where it
            // is ApplicationRefId are its ApplicationMultipleCreateConfigurations and are deleted
            // with it.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationMultipleCreateConfiguration", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("ApplicationMultipleCreateConfigurationsParents")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("ePracownik.Core.Models.Application", "ApplicationRef")
                        .WithMany("ApplicationMultipleCreateConfigurations")
                        .HasForeignKey("ApplicationRefId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                        .WithMany("ApplicationRoleApplicationUser")
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("ApplicationRoleApplicationUser")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a role removes its component links, but deleting a component that still has
            // role links fails because of Restrict.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                        .WithMany("HrComponents")
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(DeleteBehavior.Cascade);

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

                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                        .WithMany()
                        .HasForeignKey("IdentityRoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleVisibility", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("RoleVisibility")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                        .WithMany()
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Membership rows cascade from both the user and the company. The Manager link is
            // restricted, so a user named as manager on any membership row cannot be deleted until
            // that row changes.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("ApplicationUserCompany")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("ApplicationUserCompany")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Manager")
                        .WithMany("CompanyRefsWhereIAmManager")
                        .HasForeignKey("ManagerId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            // The UserApplication link and the composite membership link are optional and have no
            // OnDelete, while deleting the deputy's user cascades. HasForeignKey lists both
            // columns in the order of the membership key.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b =>
                {
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany()
                        .HasForeignKey("ApplicationId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("ReplacesUsers")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUserCompany", "UserCompany")
                        .WithMany("UserDeputies")
                        .HasForeignKey("UserCompanyApplicationUserId", "UserCompanyCompanyId");
                });

            // Group memberships cascade from their user and their group. The manager link is
            // restricted, and the deputy link is optional without a cascade. A user who manages
            // any membership cannot be deleted until that link is cleared.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("Groups")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "DeputyRef")
                        .WithMany("GroupsWhereIAmDeputy")
                        .HasForeignKey("DeputyId");

                    b.HasOne("ePracownik.Core.Models.Group", "Group")
                        .WithMany("Users")
                        .HasForeignKey("GroupId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ManagerRef")
                        .WithMany("GroupsWhereIAmManager")
                        .HasForeignKey("ManagerId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserNotification", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Attachment", b =>
                {
                    b.HasOne("ePracownik.Core.Models.AttachmentDefinition", "Definition")
                        .WithMany()
                        .HasForeignKey("DefinitionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentDefinition", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AttachmentDefinitions")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // View history cascades from its user. The attachment link is optional, has no
            // navigation here, and does not cascade.
            modelBuilder.Entity("ePracownik.Core.Models.AttachmentViewHistory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.UserApplicationAttachment")
                        .WithMany("ViewHistories")
                        .HasForeignKey("UserApplicationAttachmentId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("AttachmentViewHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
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
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany()
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.CalendarReportConfiguration", "CalendarReportConfiguration")
                        .WithMany("Applications")
                        .HasForeignKey("CalendarReportConfigurationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a configuration removes the link rows where it is the SubConfiguration.
            // Deleting one that is still the Configuration of any link fails because of Restrict.
            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationRef", b =>
                {
                    b.HasOne("ePracownik.Core.Models.CalendarReportConfiguration", "Configuration")
                        .WithMany("SubConfigurations")
                        .HasForeignKey("ConfigurationId")
                        .OnDelete(DeleteBehavior.Restrict);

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

                    b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "CalendarTableConfiguration")
                        .WithMany("SubApplications")
                        .HasForeignKey("CalendarTableConfigurationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Table configuration refs use the same pair of rules: restrict on Configuration and
            // cascade on SubConfiguration.
            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfigurationRef", b =>
                {
                    b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "Configuration")
                        .WithMany("SubConfigurations")
                        .HasForeignKey("ConfigurationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "SubConfiguration")
                        .WithMany("Configurations")
                        .HasForeignKey("SubConfigurationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // The default period pattern is optional and does not cascade. Company holds the
            // foreign key for WorkTimeConfiguration, so Company is the dependent side of that
            // one-to-one link.
            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
                {
                    b.HasOne("ePracownik.Core.Models.PatternPeriod", "DefaultPeriodPatter")
                        .WithMany()
                        .HasForeignKey("DefaultPeriodPatterId");

                    // For a one-to-one link, HasForeignKey must name the dependent type because
                    // either side could hold the key. Here it is Company, whose column is backed
                    // by the filtered unique index declared earlier.
                    b.HasOne("ePracownik.Core.Models.WorkTimeConfiguration", "WorkTimeConfiguration")
                        .WithOne("Company")
                        .HasForeignKey("ePracownik.Core.Models.Company", "WorkTimeConfigurationId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Delegation", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAcceptanceQueue", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("DelegationAcceptanceQueues")
                        .HasForeignKey("DelegationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting an attachment file cascades to its attachment rows, and from there to their
            // histories. The trip link is optional and does not cascade.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachment", b =>
                {
                    b.HasOne("ePracownik.Core.Models.DelegationTrip")
                        .WithMany("Attachments")
                        .HasForeignKey("DelegationTripId");

                    b.HasOne("ePracownik.Core.Models.DelegationAttachmentFile", "File")
                        .WithMany()
                        .HasForeignKey("FileId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentHistory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.DelegationAttachment", "Attachment")
                        .WithMany("Histories")
                        .HasForeignKey("AttachmentId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");
                });

            // Deleting a delegation cascades to its trips and from each trip to its WorkTimes.
            // Trip Others and Attachments use optional links without OnDelete, so they are not
            // removed by that cascade.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationTrip", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("DelegationTrips")
                        .HasForeignKey("DelegationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripOther", b =>
                {
                    b.HasOne("ePracownik.Core.Models.DelegationTrip")
                        .WithMany("Others")
                        .HasForeignKey("DelegationTripId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripWorkTime", b =>
                {
                    b.HasOne("ePracownik.Core.Models.DelegationTrip", "DelegationTrip")
                        .WithMany("WorkTimes")
                        .HasForeignKey("DelegationTripId")
                        .OnDelete(DeleteBehavior.Cascade);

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
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "CreatedByUser")
                        .WithMany()
                        .HasForeignKey("CreatedByUserId");
                });

            // File history is deleted with its file. The user link is restricted, so a user with
            // file history rows cannot be deleted until those rows are removed.
            modelBuilder.Entity("ePracownik.Core.Models.FileHistory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.File", "File")
                        .WithMany("Histories")
                        .HasForeignKey("FileId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("FileHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            // The parent link is optional and does not cascade. Deleting a FileManager entry that
            // has children leaves the children's rows in the database unless EF Core has them
            // loaded and sets their ParentId to null.
            modelBuilder.Entity("ePracownik.Core.Models.FileManager", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Like Company, FileManager holds the key of this one-to-one link. That is why
                    // its FileId column carries the filtered unique index.
                    b.HasOne("ePracownik.Core.Models.File", "File")
                        .WithOne("FileManager")
                        .HasForeignKey("ePracownik.Core.Models.FileManager", "FileId");

                    b.HasOne("ePracownik.Core.Models.FileManager", "Parent")
                        .WithMany()
                        .HasForeignKey("ParentId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Group", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting the component used as Attribute removes the link. Deleting the component
            // used as GroupedElement fails while links exist.
            modelBuilder.Entity("ePracownik.Core.Models.HrAttributeToElement", b =>
                {
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "Attribute")
                        .WithMany("Parents")
                        .HasForeignKey("AttributeId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "GroupedElement")
                        .WithMany("Attributes")
                        .HasForeignKey("GroupedElementId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContact", b =>
                {
                    b.HasOne("ePracownik.Core.Models.HrComponentContactGroup", "HrComponentContactGroup")
                        .WithMany("HrComponentContacts")
                        .HasForeignKey("HrComponentContactGroupId");

                    // Contacts cascade one-to-one from their component. The contact group link is
                    // optional and does not cascade.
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
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                        .WithMany("Values")
                        .HasForeignKey("HrComponentDictionaryId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentModel", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("HrComponents")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // HrComponentModel holds the key of the one-to-one link with a dictionary,
                    // backed by its filtered unique index. Deleting a dictionary does not cascade
                    // to the component.
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                        .WithOne("HrComponentModel")
                        .HasForeignKey("ePracownik.Core.Models.HrComponentModel", "HrComponentDictionaryId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("HrComponentContactUsers")
                        .HasForeignKey("ApplicationUserId");

                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                        .WithMany("HrComponentContactUsers")
                        .HasForeignKey("HrComponentModelId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUserValue", b =>
                {
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionaryValue", "HrComponentDictionaryValue")
                        .WithMany()
                        .HasForeignKey("HrComponentDictionaryValueId");

                    // Deleting a component user removes its values. The dictionary value link is
                    // optional and does not cascade.
                    b.HasOne("ePracownik.Core.Models.HrComponentUser", "HrComponentUser")
                        .WithMany("Values")
                        .HasForeignKey("HrComponentUserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinition", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("HrEventDefinitions")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinitionConflict", b =>
                {
                    b.HasOne("ePracownik.Core.Models.HrEventDefinition")
                        .WithMany("Conflicts")
                        .HasForeignKey("HrEventDefinitionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.License", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId");

                    b.HasOne("ePracownik.Core.Models.Company")
                        .WithMany("Licenses")
                        .HasForeignKey("CompanyId");
                });

            // Log rows cascade from both their user and their company. Deleting either one removes
            // the related logs.
            modelBuilder.Entity("ePracownik.Core.Models.Log", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("Logs")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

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

                    // The self-link has no navigation on the child side and no OnDelete. Children
                    // of a deleted permission are not removed in the database.
                    b.HasOne("ePracownik.Core.Models.OrderedPermission")
                        .WithMany("Permissions")
                        .HasForeignKey("OrderedPermissionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PasswordConfig", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PasswordHistory", b =>
                {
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

            // Deleting a pattern day removes its time definitions. Deleting a dictionary entry
            // that is still referenced fails because of Restrict.
            modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", b =>
                {
                    b.HasOne("ePracownik.Core.Models.PatternDay", "Day")
                        .WithMany("TimeDefinitions")
                        .HasForeignKey("DayId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.PatternDayDictionary", "Dictionary")
                        .WithMany("Definitions")
                        .HasForeignKey("DictionaryId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            // Restrict means a company that still has pattern periods cannot be deleted until the
            // periods are removed, while most other company children here cascade.
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("PatternPeriods")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            // Assignments cascade from both the period and the user. Deleting either one removes
            // the assignment rows.
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodApplicationUser", b =>
                {
                    b.HasOne("ePracownik.Core.Models.PatternPeriod", "PatternPeriod")
                        .WithMany("Users")
                        .HasForeignKey("PatternPeriodId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("PatternPeriod")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodPatternDay", b =>
                {
                    b.HasOne("ePracownik.Core.Models.PatternDay", "PatternDay")
                        .WithMany("Periods")
                        .HasForeignKey("PatternDayId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.PatternPeriod", "PatternPeriod")
                        .WithMany("Days")
                        .HasForeignKey("PatternPeriodId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Every link of PayrollValue cascades, including the three to
            // PayrollValuePeriodDictionary. Deleting one period date removes every payroll value
            // that uses it as base, tax or ZUS date.
            modelBuilder.Entity("ePracownik.Core.Models.PayrollValue", b =>
                {
                    b.HasOne("ePracownik.Core.Models.PayrollValuePeriodDictionary", "BasePeriodDate")
                        .WithMany()
                        .HasForeignKey("BasePeriodDateId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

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

            modelBuilder.Entity("ePracownik.Core.Models.ResetPasswordToken", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId");
                });

            // The salary tree cascades level by level. Deleting a section removes its columns,
            // then their rows, then the rows' elements.
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationColumn", b =>
                {
                    b.HasOne("ePracownik.Core.Models.SalaryConfigurationSection", "SalaryConfigurationSection")
                        .WithMany("Columns")
                        .HasForeignKey("SalaryConfigurationSectionId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRow", b =>
                {
                    b.HasOne("ePracownik.Core.Models.SalaryConfigurationColumn", "SalaryConfigurationColumn")
                        .WithMany("Rows")
                        .HasForeignKey("SalaryConfigurationColumnId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRowElement", b =>
                {
                    // The element's component link is optional and does not cascade. Deleting a
                    // component leaves elements that reference it in the database unless EF Core
                    // has them loaded and sets HrComponentId to null.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponent")
                        .WithMany()
                        .HasForeignKey("HrComponentId");

                    b.HasOne("ePracownik.Core.Models.SalaryConfigurationRow", "SalaryConfigurationRow")
                        .WithMany("Elements")
                        .HasForeignKey("SalaryConfigurationRowId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationSection", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // The company link uses CompanyId1 and has no OnDelete. Because it is optional,
            // Security rows are not deleted together with a company.
            modelBuilder.Entity("ePracownik.Core.Models.Security", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId1");
                });

            // Settlements cascade from their UserApplication, their company and their user. The
            // acceptance role link is optional and does not cascade.
            modelBuilder.Entity("ePracownik.Core.Models.Settlement", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                        .WithMany()
                        .HasForeignKey("AcceptanceRoleId");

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

            // Settlement history cascades from its settlement. The user link is restricted and the
            // role link is optional.
            modelBuilder.Entity("ePracownik.Core.Models.SettlementAcceptanceHistory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    b.HasOne("ePracownik.Core.Models.Settlement", "Settlement")
                        .WithMany("AcceptanceHistories")
                        .HasForeignKey("SettlementId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("SettlementAcceptanceHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            // Translations cascade from their company, which exposes them under the collection
            // name EDictionaries.
            modelBuilder.Entity("ePracownik.Core.Models.Translation", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("EDictionaries")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.TwoFactorAuthenticationToken", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("TwoFactorAuthenticationTokens")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // The acceptance user, deputy and owner links are all restricted. A user who owns,
            // deputizes on or accepts any application cannot be deleted while those rows exist,
            // whereas deleting the Application definition cascades to them.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                        .WithMany()
                        .HasForeignKey("AcceptanceRoleId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "AcceptanceUser")
                        .WithMany("AcceptanceApplications")
                        .HasForeignKey("AcceptanceUserId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("Applications")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // UserApplication holds the key of the one-to-one link with Delegation. The
                    // filtered unique index on DelegationId keeps each delegation tied to at most
                    // one application.
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithOne("UserApplication")
                        .HasForeignKey("ePracownik.Core.Models.UserApplication", "DelegationId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Deputy")
                        .WithMany("DeputyApplications")
                        .HasForeignKey("DeputyId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Owner")
                        .WithMany("UserApplications")
                        .HasForeignKey("OwnerId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany("Applications")
                        .HasForeignKey("WorkTimeId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", b =>
                {
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("AcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAttachment", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Attachment", "Attachment")
                        .WithMany()
                        .HasForeignKey("AttachmentId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.UserApplication")
                        .WithMany("Attachments")
                        .HasForeignKey("UserApplicationId");
                });

            // Deleting a parent application removes its child links. Deleting an application that
            // is still someone's child fails because of Restrict.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", b =>
                {
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Child")
                        .WithMany("Parents")
                        .HasForeignKey("ChildId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("ePracownik.Core.Models.UserApplication", "Parent")
                        .WithMany("Children")
                        .HasForeignKey("ParentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Tokens cascade from their email activity, which in turn cascades from its
            // UserApplication. Deleting an application therefore removes its emails and their
            // tokens.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationEmailActivity", "Application")
                        .WithMany("Tokens")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany("ForeignIds")
                        .HasForeignKey("ApplicationUserId");
                });

            // The photo is deleted with its user, and the user exposes it as the single navigation
            // Photo.
            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithOne("Photo")
                        .HasForeignKey("ePracownik.Core.Models.UserPhoto", "ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTime", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Work times cascade from both their company and their user. Their change
                    // histories then cascade from each work time.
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

                    b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany("ChangeHistories")
                        .HasForeignKey("WorkTimeId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // All four application links are optional and have no OnDelete. Deleting an
            // application does not remove the configuration; EF Core only sets the matching id to
            // null on configurations it has loaded.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeConfiguration", b =>
                {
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
#pragma warning restore 612, 618
        }
    }
}

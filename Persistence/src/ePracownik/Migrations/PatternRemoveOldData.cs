/*
 * Clears every row from the PatternDays and PatternPeriods tables when this Entity Framework Core
 * migration is applied, with no per-company filter. Up issues two raw SQL DELETE statements. Down
 * is empty, so rolling back does not restore the rows. BuildTargetModel registers no SQL; it
 * describes, as metadata, every entity, column, key, index and relationship EF Core assumes exist
 * once Up has run. The delete rules declared in its Relations region decide which dependent rows
 * the two DELETE statements take with them.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to AppDbContext, so the migrator only picks it
    /// up for that context. The Migration attribute's ID string orders it among the context's
    /// migrations by ordinal comparison. The same ID is written to the migrations history table
    /// once Up completes, and that entry keeps the DELETEs from running a second time.
    /// </summary>
    [DbContext(typeof(AppDbContext))]
    [Migration("20191203143939_PatternRemoveOldData")]
    public class PatternRemoveOldData : Migration
    {
        /// <summary>
        /// Deletes run in this order: days, then periods. Under the cascade rules declared below,
        /// removing PatternDays also removes their PatternDayTimeDefinition and
        /// PatternPeriodPatternDay rows. Removing PatternPeriods then removes
        /// PatternPeriodApplicationUser rows and any join rows still left. PatternDayDictionary
        /// rows are not deleted and stay in place.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A DELETE without a WHERE clause empties the table for all companies. Unlike
            // TRUNCATE, DELETE does not reset the IDENTITY seed, so the next PatternDay insert
            // continues from the last Id handed out. For example, if the highest Id was 40, the
            // next row gets 41 or more, not 1.
            migrationBuilder.Sql("delete from PatternDays");
            // Running after the PatternDays delete means the PatternPeriodPatternDay rows tied to
            // the deleted days are already gone. Rows that referenced periods are still removed by
            // the PatternPeriod cascades on PatternPeriodPatternDay and
            // PatternPeriodApplicationUser. Because Company-to-PatternPeriod is Restrict, emptying
            // this table also removes that block on deleting companies.
            migrationBuilder.Sql("delete from PatternPeriods");
        }

        /// <summary>
        /// The empty body makes a downgrade past this migration a no-op for data. The deleted
        /// pattern rows stay gone, and only the history entry is removed.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }

        /// <summary>
        /// Builds the model EF Core treats as the database shape after Up. Entities are named by
        /// string, such as the Identity types and the Core.Models types, so it does not depend on
        /// the current CLR classes. The mapping region declares columns, keys and indexes. The
        /// relations region adds foreign keys and delete behaviour in a second pass over the same
        /// entities.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            #region "Mapping"

            // MaxIdentifierLength 128 matches the SQL Server limit on identifier names. The
            // IdentityColumn default strategy makes integer keys marked ValueGeneratedOnAdd
            // IDENTITY columns, filled by the database on insert and read back by EF Core.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // IdentityRole is the ASP.NET Core Identity role entity mapped to AspNetRoles. Its
            // string Id is the principal for role claims, user roles, AdditionalUserPermission,
            // ApplicationRolePermission and OrderedPermission.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRole", b =>
            {
                b.Property<string>("Id")
                    .ValueGeneratedOnAdd();

                // As a concurrency token, ConcurrencyStamp is added to the WHERE clause of EF Core
                // UPDATE and DELETE commands. If another writer changed it first, zero rows match
                // and SaveChanges throws DbUpdateConcurrencyException instead of overwriting.
                b.Property<string>("ConcurrencyStamp")
                    .IsConcurrencyToken();

                b.Property<string>("Name")
                    .HasMaxLength(256);

                b.Property<string>("NormalizedName")
                    .HasMaxLength(256);

                b.HasKey("Id");

                // The filter keeps the uniqueness check to non-NULL names. Many roles may have a
                // NULL NormalizedName, but two roles normalized to the same text, such as ADMIN,
                // are rejected. Without the filter, SQL Server would treat a second NULL as a
                // duplicate.
                b.HasIndex("NormalizedName")
                    .IsUnique()
                    .HasName("RoleNameIndex")
                    .HasFilter("[NormalizedName] IS NOT NULL");

                b.ToTable("AspNetRoles");
            });

            // Role claims hang off AspNetRoles through the required RoleId. The non-unique index
            // on RoleId serves lookups of all claims for one role.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
            {
                // Each integer key marked this way becomes an IDENTITY column. Callers leave Id at
                // 0 on insert and EF Core fills in the database value after SaveChanges.
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ClaimType");

                b.Property<string>("ClaimValue");

                b.Property<string>("RoleId")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("RoleId");

                b.ToTable("AspNetRoleClaims");
            });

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

            // An external login row links a provider's user key to one ApplicationUser via the
            // required UserId.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
            {
                b.Property<string>("LoginProvider");

                b.Property<string>("ProviderKey");

                b.Property<string>("ProviderDisplayName");

                b.Property<string>("UserId")
                    .IsRequired();

                // The key is the pair, not UserId. One provider key can belong to only one user,
                // while one user may have several logins, even from the same provider, as long as
                // the keys differ.
                b.HasKey("LoginProvider", "ProviderKey");

                b.HasIndex("UserId");

                b.ToTable("AspNetUserLogins");
            });

            // This join table assigns Identity roles to users. It has no own Id column.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
            {
                b.Property<string>("UserId");

                b.Property<string>("RoleId");

                // The composite key makes a user-role pair unique, so assigning the same role
                // twice fails with a key violation instead of creating a duplicate row.
                b.HasKey("UserId", "RoleId");

                b.HasIndex("RoleId");

                b.ToTable("AspNetUserRoles");
            });

            // Stores named token values per user and login provider.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
            {
                b.Property<string>("UserId");

                b.Property<string>("LoginProvider");

                b.Property<string>("Name");

                b.Property<string>("Value");

                // With all three columns in the key, a user holds at most one value per provider
                // and token name. Writing a new value means updating the row, not inserting a
                // second one.
                b.HasKey("UserId", "LoginProvider", "Name");

                b.ToTable("AspNetUserTokens");
            });

            // Records one acceptance step taken on a UserApplication. Despite its name,
            // ApplicationId references UserApplication in the relations below, not Application.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("ApplicationId");

                b.Property<System.DateTime>("DateTime");

                b.Property<string>("Note")
                    .HasMaxLength(255);

                // RoleId is nullable, so a history entry may exist without a role. Its
                // relationship below is optional, and deleting the role does not cascade to
                // history rows.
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

            // Grants a user an extra Identity role within one company. All three foreign keys are
            // required and cascade, so deleting the user, the company or the role removes the
            // grant.
            modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ApplicationUserId")
                    .IsRequired();

                b.Property<System.Guid>("CompanyId");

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

            // Application describes an application type. Filed instances live in UserApplication
            // and point back here through ApplicationId. Enum-like settings such as
            // AcceptanceType, DateType, DeputyAccess, NoteAcceptance, NoteReject and
            // SubstantiationAccess are stored as plain int columns.
            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("AcceptanceType");

                // The seven Block flags are independent, non-nullable bool columns, one per
                // weekday. Each is stored as its own bit, not as a combined mask.
                b.Property<bool>("BlockFriday");

                b.Property<bool>("BlockMonday");

                b.Property<bool>("BlockSaturday");

                b.Property<bool>("BlockSunday");

                b.Property<bool>("BlockThursday");

                b.Property<bool>("BlockTuesday");

                b.Property<bool>("BlockWednesday");

                b.Property<int>("CategoryId");

                b.Property<string>("Color");

                b.Property<int>("DateType");

                b.Property<int>("DeputyAccess");

                b.Property<string>("Description")
                    .HasMaxLength(254);

                // The EmailHtml columns repeat one pattern per notification kind: an unbounded
                // body string, a Disabled bit, and SubTitle and Title strings. Adding a
                // notification kind means adding all four columns.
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

                // HrEventDefinitionId is nullable, and its relationship below has no OnDelete. An
                // application type can exist without an HR event definition.
                b.Property<int?>("HrEventDefinitionId");

                b.Property<string>("Icon")
                    .HasMaxLength(254);

                // Name is the only required string here; the other text columns accept NULL. 254
                // is the enforced maximum, so a 255-character name is rejected by the database.
                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(254);

                b.Property<bool>("NotEarlierThanTheCurrentMonth");

                b.Property<int>("NoteAcceptance");

                b.Property<int>("NoteReject");

                // NumberOfDaysBack and StartDateFilter are nullable ints, so NULL is distinct from
                // 0 at the column level.
                b.Property<int?>("NumberOfDaysBack");

                b.Property<bool>("ShowConflicts");

                b.Property<bool>("ShowValueField");

                b.Property<int?>("StartDateFilter");

                b.Property<int>("SubstantiationAccess");

                b.Property<bool>("TimeRequired");

                b.Property<bool>("UseEmailService");

                b.Property<bool>("UseSettlements");

                b.Property<int?>("VacationBalanceId");

                b.Property<int?>("VacationBalanceParentId");

                b.HasKey("Id");

                b.HasIndex("CategoryId");

                b.HasIndex("HrEventDefinitionId");

                b.ToTable("Applications");
            });

            // Holds the per-type acceptance queue entries that belong to an Application. They are
            // removed together with their Application through the cascade below.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("ApplicationId");

                // Order is a smallint (short), so it ranges from -32768 to 32767. Type is an int
                // with no constraint in this model.
                b.Property<short>("Order");

                b.Property<int>("Type");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.ToTable("ApplicationAcceptanceQueue");
            });

            // Lists the roles that accept an application type, each with an Order value. The table
            // has no surrogate key.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
            {
                b.Property<int>("ApplicationId");

                b.Property<int>("RoleId");

                b.Property<int>("Order");

                // Keying on (ApplicationId, RoleId) allows a role only once per application type's
                // path. Order is a plain int with no uniqueness, so two roles may share the same
                // Order value.
                b.HasKey("ApplicationId", "RoleId");

                b.HasIndex("RoleId");

                b.ToTable("ApplicationAcceptanceRolePath");
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationCategory", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<bool>("Active");

                b.Property<System.Guid>("CompanyId");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(254);

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.ToTable("ApplicationCategories");
            });

            // Stores email activity for a UserApplication, with WasSendDate and WasSendTo
            // describing the send. UserApplicationEmailToken rows reference it through their
            // ApplicationId column.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("ApplicationId");

                b.Property<string>("Body");

                b.Property<System.DateTime>("CreatedDate");

                b.Property<string>("Note");

                b.Property<int>("Type");

                b.Property<string>("UserId");

                // A nullable WasSendDate allows an activity row to exist with no send date
                // recorded.
                b.Property<System.DateTime?>("WasSendDate");

                b.Property<string>("WasSendTo");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.HasIndex("UserId");

                b.ToTable("ApplicationEmailActivity");
            });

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

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<bool>("CanCopyToDeputy");

                b.Property<System.Guid>("CompanyId");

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

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
            {
                b.Property<int>("ApplicationRoleId");

                b.Property<string>("ApplicationUserId");

                b.HasKey("ApplicationRoleId", "ApplicationUserId");

                b.HasIndex("ApplicationUserId");

                b.ToTable("ApplicationRoleApplicationUser");
            });

            // Links an ApplicationRole to an HrComponentModel. ParentId is an int that takes part
            // in the key but has no relationship in this model.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
            {
                b.Property<int>("ApplicationRoleId");

                b.Property<int>("HrComponentModelId");

                b.Property<int>("ParentId");

                // Because ParentId is part of the three-column key, the same role and component
                // pair can appear several times with different ParentId values. Repeating all
                // three values is rejected.
                b.HasKey("ApplicationRoleId", "HrComponentModelId", "ParentId");

                b.HasIndex("HrComponentModelId");

                b.ToTable("ApplicationRoleHrComponentModel");
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", b =>
            {
                b.Property<int>("ApplicationRoleId");

                b.Property<string>("IdentityRoleId");

                b.HasKey("ApplicationRoleId", "IdentityRoleId");

                b.HasIndex("IdentityRoleId");

                b.ToTable("ApplicationRolePermission");
            });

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

            // ApplicationUser extends the Identity user, mapped to AspNetUsers, with name,
            // login-time, photo and external-ID columns. Its string Id is the principal for most
            // user references in this model.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUser", b =>
            {
                b.Property<string>("Id")
                    .ValueGeneratedOnAdd();

                b.Property<int>("AccessFailedCount");

                b.Property<System.DateTime>("BirthDate");

                b.Property<bool>("Blocked");

                b.Property<string>("ConcurrencyStamp")
                    .IsConcurrencyToken();

                b.Property<string>("DisplayName")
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

                // DateTimeOffset keeps the offset with the lockout end. A NULL value means no
                // lockout end is stored.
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

                // EmailIndex is not unique, so two users may share a normalized email at the
                // database level. Only the user name is kept unique.
                b.HasIndex("NormalizedEmail")
                    .HasName("EmailIndex");

                // Unique only among non-NULL values, for the same reason as RoleNameIndex: many
                // users may have a NULL NormalizedUserName, but two users with the same normalized
                // name are rejected.
                b.HasIndex("NormalizedUserName")
                    .IsUnique()
                    .HasName("UserNameIndex")
                    .HasFilter("[NormalizedUserName] IS NOT NULL");

                b.ToTable("AspNetUsers");
            });

            // Links a user to a company, with per-company Email, UserName, disabled flags and an
            // optional ManagerId that points to another ApplicationUser.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", b =>
            {
                b.Property<string>("ApplicationUserId");

                b.Property<System.Guid>("CompanyId");

                b.Property<bool>("DisableErpUpdate");

                b.Property<bool>("Disabled");

                b.Property<string>("Email");

                b.Property<bool>("ManagerAssignedManually");

                b.Property<string>("ManagerId");

                b.Property<string>("UserName");

                b.HasKey("ApplicationUserId", "CompanyId");

                b.HasIndex("CompanyId");

                b.HasIndex("ManagerId");

                b.ToTable("ApplicationUserCompany");
            });

            // Holds a deputy period between Start and End for a user. It is optionally tied to a
            // UserApplication and to one user-company membership.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("ApplicationId");

                b.Property<System.DateTime>("End");

                b.Property<bool>("FromErp");

                b.Property<System.DateTime>("Start");

                // These two nullable columns form the composite foreign key to
                // ApplicationUserCompany, whose key is (ApplicationUserId, CompanyId). Both must
                // match an existing membership for the reference to be set.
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

            // Group membership for a user, carrying role flags and optional Deputy and Manager
            // user references. The ERP variants are stored as separate int and bool columns.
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

                // With (ApplicationUserId, GroupId) as the key, a user has at most one membership
                // row per group. The Manager and Worker flags therefore live on that single row.
                b.HasKey("ApplicationUserId", "GroupId");

                b.HasIndex("DeputyId");

                b.HasIndex("GroupId");

                b.HasIndex("ManagerId");

                b.ToTable("ApplicationUserGroup");
            });

            // File holds the attachment content as varbinary(max) alongside Size and Type.
            // DefinitionId is nullable, so an attachment may exist without a definition.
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

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentViewHistory", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<System.DateTime>("DateTime");

                b.Property<int?>("UserApplicationAttachmentId");

                b.Property<string>("UserId")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("UserApplicationAttachmentId");

                b.HasIndex("UserId");

                b.ToTable("AttachmentViewHistories");
            });

            // Company is keyed by a Guid marked generated on add, with no IDENTITY annotation.
            // Most company-scoped tables reference it through CompanyId.
            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
            {
                b.Property<System.Guid>("Id")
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

                b.Property<bool>("ContactHrElementsByGroup");

                b.Property<bool>("ContactHrElementsCaptionFromPrint");

                b.Property<bool>("ContactShowPhoto");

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

                b.Property<int>("LoginConfig");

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

                b.HasKey("Id");

                // Name and Shortcut each carry their own unique index, so two companies may not
                // share either value. Shortcut is also required.
                b.HasIndex("Name")
                    .IsUnique();

                b.HasIndex("Shortcut")
                    .IsUnique();

                b.ToTable("Companies");
            });

            // Groups belong to a company and carry an int ForeignId. ParentGroupId is stored as a
            // nullable int, but this model declares no relationship on it.
            modelBuilder.Entity("ePracownik.Core.Models.Group", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<int>("ForeignId");

                b.Property<string>("ImportName")
                    .HasMaxLength(255);

                b.Property<string>("Name")
                    .HasMaxLength(255);

                b.Property<int?>("ParentGroupId");

                b.Property<bool>("VisibleForAll");

                b.HasKey("Id");

                // Uniqueness covers the pair, so the same ForeignId may repeat across companies
                // but not within one. For example, (A, 7) and (B, 7) both pass, while a second (A,
                // 7) is rejected.
                b.HasIndex("CompanyId", "ForeignId")
                    .IsUnique();

                b.ToTable("Groups");
            });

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

            // Places an HrComponentModel on a contact list with a SortIndex and an optional
            // contact group.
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

                // The unique index on HrComponentModelId backs the one-to-one relationship
                // declared below: a component has at most one contact row.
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

                b.Property<int>("HrComponentDictionaryId");

                b.Property<string>("Value")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("HrComponentDictionaryId");

                b.ToTable("HrComponentDictionaryValue");
            });

            // Describes a company's HR component: display options, value type and an optional
            // dictionary. Only HrComponentDictionaryId is used as a foreign key; DictionaryId and
            // ElementId are plain nullable ints.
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

                b.HasIndex("HrComponentDictionaryId");

                // Within a company, a non-NULL ElementId may appear only once. Rows with ElementId
                // NULL are excluded by the filter, so any number of them can coexist.
                b.HasIndex("CompanyId", "ElementId")
                    .IsUnique()
                    .HasFilter("[ElementId] IS NOT NULL");

                b.ToTable("HrComponents");
            });

            // Links a user to an HrComponentModel. Values for that pairing are stored in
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

                // The filtered unique index allows one row per user and component. Rows with no
                // user are exempt, so several of them may exist for the same component.
                b.HasIndex("ApplicationUserId", "HrComponentModelId")
                    .IsUnique()
                    .HasFilter("[ApplicationUserId] IS NOT NULL");

                b.ToTable("HrComponentUser");
            });

            // Each row is one value of a user's component, with an optional date range,
            // ValueIndex, ParentId and status ints. It may also point to a dictionary value.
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

            // Log rows need a user, a company, an operation type, a status and a source. Both
            // required foreign keys cascade, so deleting either the user or the company removes
            // the log rows.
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

                // nvarchar(10) caps OperationType, and Status below, at ten characters. SQL Server
                // rejects longer strings rather than storing them.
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

            // A pattern day belongs to a company, has a required name and a DayOff flag, and owns
            // time definitions. This is one of the two tables emptied by Up.
            modelBuilder.Entity("ePracownik.Core.Models.PatternDay", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("BackgroundColor");

                b.Property<string>("Color");

                b.Property<Guid>("CompanyId");

                b.Property<bool>("DayOff");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(255);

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

                b.Property<string>("Value");

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.ToTable("PatternDayDictionary");
            });

            // Defines start, end and work time for a pattern day, tagged with a dictionary entry.
            // These rows go with their day when PatternDays is emptied.
            modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("DayId");

                b.Property<int>("DictionaryId");

                b.Property<TimeSpan>("EndTime");

                b.Property<TimeSpan>("StartTime");

                b.Property<TimeSpan>("WorkTime");

                b.HasKey("Id");

                b.HasIndex("DayId");

                b.HasIndex("DictionaryId");

                b.ToTable("PatternDayTimeDefinition");
            });

            // A pattern period belongs to a company, has a start date, an optional end date, plus
            // Offset and Priority ints. It links to days and users through the two join tables
            // that follow.
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<System.DateTime>("CreatedDate");

                b.Property<DateTime?>("EndDate");

                b.Property<bool>("IsActive");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(255);

                b.Property<int>("Offset");

                b.Property<int>("Priority");

                b.Property<DateTime>("StartDate");

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.ToTable("PatternPeriods");
            });

            // Assigns users to a pattern period. The (PatternPeriodId, UserId) key stops the same
            // user from being assigned twice to one period.
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodApplicationUser", b =>
            {
                b.Property<int>("PatternPeriodId");

                b.Property<string>("UserId");

                b.HasKey("PatternPeriodId", "UserId");

                b.HasIndex("UserId");

                b.ToTable("PatternPeriodApplicationUser");
            });

            // Orders nothing itself; it only pairs periods with days. The composite key blocks
            // duplicate pairs, and both foreign keys cascade, so deleting either side removes the
            // pair.
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodPatternDay", b =>
            {
                b.Property<int>("PatternPeriodId");

                b.Property<int>("PatternDayId");

                b.HasKey("PatternPeriodId", "PatternDayId");

                b.HasIndex("PatternDayId");

                b.ToTable("PatternPeriodPatternDay");
            });

            modelBuilder.Entity("ePracownik.Core.Models.ResetPasswordToken", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ApplicationUserId");

                b.Property<System.DateTime>("Released");

                b.Property<string>("Token");

                b.Property<bool>("WasUsed");

                b.HasKey("Id");

                b.HasIndex("ApplicationUserId");

                b.ToTable("ResetPasswordTokens");
            });

            // The Company relationship declared below uses CompanyId1, a nullable Guid. The string
            // CompanyId column has no relationship in this model.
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

            // A settlement belongs to a UserApplication and a user, with a date, a time range, a
            // rate and status fields. AcceptanceRoleId and ErpId are nullable.
            modelBuilder.Entity("ePracownik.Core.Models.Settlement", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("AcceptanceRoleId");

                b.Property<string>("AcceptanceUserId");

                b.Property<int>("ApplicationId");

                b.Property<System.DateTime>("Date");

                b.Property<string>("Description")
                    .HasMaxLength(255);

                b.Property<int?>("ErpId");

                b.Property<int>("ErpStatus");

                b.Property<string>("Number");

                // decimal(6, 2) keeps two decimal places and at most four integer digits. 9999.99
                // is the largest value, and 12345.00 is rejected with an overflow error.
                b.Property<decimal>("RatePerHour")
                    .HasColumnType("decimal(6, 2)");

                b.Property<int>("Status");

                // time(0) stores TimeEnd and TimeStart to whole seconds only, so fractional
                // seconds from the client are not preserved.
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

            modelBuilder.Entity("ePracownik.Core.Models.SettlementAcceptanceHistory", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<System.DateTime>("DateTime");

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

            // A filed application instance, tied to an Application type and to owner, deputy and
            // acceptor users and role. Status and ErpStatus are stored as required strings, not
            // ints.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("AcceptanceRoleId");

                b.Property<string>("AcceptanceUserId");

                b.Property<int>("ApplicationId");

                b.Property<System.DateTime>("CreatedDate");

                b.Property<bool>("DeputyAccepted");

                b.Property<string>("DeputyId");

                b.Property<string>("DisplayName");

                b.Property<System.DateTime>("EndDate");

                b.Property<string>("ErpError");

                // ErpStatus and Status are required, so inserting a UserApplication with either
                // left null fails at the database.
                b.Property<string>("ErpStatus")
                    .IsRequired();

                b.Property<Guid?>("Guid");

                b.Property<string>("OwnerId")
                    .IsRequired();

                b.Property<int?>("PlannedWorkDays");

                b.Property<System.DateTime>("StartDate");

                b.Property<string>("Status")
                    .IsRequired();

                b.Property<string>("Substantiation")
                    .HasMaxLength(255);

                // Unlike Settlement, these times are nullable, so an application may carry no time
                // range at all. When present, they keep whole seconds only.
                b.Property<TimeSpan?>("TimeEnd")
                    .HasColumnType("time(0)");

                b.Property<TimeSpan?>("TimeStart")
                    .HasColumnType("time(0)");

                b.HasKey("Id");

                b.HasIndex("AcceptanceRoleId");

                b.HasIndex("AcceptanceUserId");

                b.HasIndex("ApplicationId");

                b.HasIndex("DeputyId");

                b.HasIndex("OwnerId");

                b.ToTable("UserApplications");
            });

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

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAttachment", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("AttachmentId");

                b.Property<System.DateTime>("CreatedDate");

                b.Property<string>("FileName")
                    .IsRequired();

                b.Property<int?>("UserApplicationId");

                b.HasKey("Id");

                b.HasIndex("AttachmentId");

                b.HasIndex("UserApplicationId");

                b.ToTable("UserApplicationAttachments");
            });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("ApplicationId");

                b.Property<System.DateTime>("CreatedDate");

                b.Property<Guid>("Guid");

                b.Property<Guid>("Token");

                b.Property<int>("TokenType");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.ToTable("UserApplicationEmailToken");
            });

            // Maps a user to an int ForeignId within a company, with a ForceSynchronization flag.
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

                // The unique pair (ForeignId, CompanyId) means one foreign ID can identify only
                // one row per company. The same number may recur in another company.
                b.HasIndex("ForeignId", "CompanyId")
                    .IsUnique();

                b.ToTable("UserForeignIds");
            });

            // Stores Avatar, Original and ProfilePhoto strings for one user, plus who last updated
            // them. All of these columns are required.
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

                // The unique ApplicationUserId index enforces the one-to-one relationship with
                // ApplicationUser declared below: a second photo row for the same user is
                // rejected.
                b.HasIndex("ApplicationUserId")
                    .IsUnique();

                b.ToTable("UserPhotos");
            });

            // A daily entrance and exit record per user and company. The Original columns sit
            // beside the current values, and each has its own description.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTime", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<DateTime>("Date");

                // Entrance, Exit and their Original variants are nullable time(0), so a day may
                // have either side missing. Seconds are kept whole.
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

            // Stores a LastKey and LastModified per required Module and company. CompanyId has no
            // relationship in this model, so deleting a company does not touch these rows.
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
            #endregion

            #region "Relations"

            // The Relations region reopens each entity to add its foreign keys. Cascade removes
            // dependent rows with the principal. Restrict blocks deleting a principal that still
            // has dependents. Optional relationships with no OnDelete keep EF Core's default for
            // optional relationships, which does not cascade in the database.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
            {
                b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                    .WithMany()
                    .HasForeignKey("RoleId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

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

            // Deleting a UserApplication or a user removes their acceptance history. The
            // WithMany("Acceptances") name gives UserApplication the collection navigation.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
            {
                b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                    .WithMany("Acceptances")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(DeleteBehavior.Cascade);

                // The optional Role link has no cascade. An ApplicationRole referenced by history
                // rows cannot be deleted until those rows are cleared or their RoleId is set to
                // NULL.
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                    .WithMany()
                    .HasForeignKey("RoleId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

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

            // Deleting an ApplicationCategory cascades to its application types, and from there to
            // their UserApplications through the cascade declared further below.
            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationCategory", "Category")
                    .WithMany("Applications")
                    .HasForeignKey("CategoryId")
                    .OnDelete(DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.HrEventDefinition", "HrEventDefinition")
                    .WithMany()
                    .HasForeignKey("HrEventDefinitionId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b =>
            {
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("AcceptanceQueue")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            // A path entry is removed along with its application type.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
            {
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("AcceptanceRolePath")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(DeleteBehavior.Cascade);

                // Restrict here means a role used in any acceptance path cannot be deleted. Its
                // path entries must be removed first, for example by deleting the application
                // type, which cascades to them.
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

            // Restrict on Application means an application type cannot be deleted while group
            // visibility rows point to it. Deleting the Group, by contrast, cascades to those
            // rows.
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

            // Deleting a user or a company removes their membership rows.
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

                // The manager link is Restrict, so a user named as ManagerId on any membership
                // cannot be deleted until that reference is changed. The same user may still be
                // removed as the member itself, which cascades.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "Manager")
                    .WithMany("CompanyRefsWhereIAmManager")
                    .HasForeignKey("ManagerId")
                    .OnDelete(DeleteBehavior.Restrict);
            });

            // The UserApplication link is optional with no OnDelete. Deleting the user cascades to
            // the deputy rows through UserId.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b =>
            {
                b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                    .WithMany()
                    .HasForeignKey("ApplicationId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("ReplacesUsers")
                    .HasForeignKey("UserId")
                    .OnDelete(DeleteBehavior.Cascade);

                // This composite foreign key matches the two-column ApplicationUserCompany key.
                // Because both columns are nullable, the reference is optional and does not
                // cascade.
                b.HasOne("ePracownik.Core.Models.ApplicationUserCompany", "UserCompany")
                    .WithMany("UserDeputies")
                    .HasForeignKey("UserCompanyApplicationUserId", "UserCompanyCompanyId");
            });

            // Membership rows cascade from both the member user and the group.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany("Groups")
                    .HasForeignKey("ApplicationUserId")
                    .OnDelete(DeleteBehavior.Cascade);

                // DeputyRef keeps the optional-relationship default, while ManagerRef below is
                // explicit Restrict. Neither removes the membership when that referenced user is
                // deleted.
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

            modelBuilder.Entity("ePracownik.Core.Models.Group", b =>
            {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            // Both sides point to HrComponentModel with different rules. Deleting a model cascades
            // rows where it is the Attribute, but is blocked while it is still the GroupedElement
            // of any row.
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

                // WithOne plus the dependent type name makes HrComponentContact the dependent in a
                // one-to-one relationship. Deleting the model cascades to its contact row.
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

                b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                    .WithMany()
                    .HasForeignKey("HrComponentDictionaryId");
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

            // OrderedPermission requires a company and an Identity role, and both cascade on
            // delete.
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

                // This self-reference through OrderedPermissionId builds a parent-child list
                // exposed as Permissions. It is optional with no cascade, so deleting a parent
                // does not remove its children.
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

            // The cascade from PatternDay is what makes emptying PatternDays in Up also remove the
            // time definitions.
            modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", b =>
            {
                b.HasOne("ePracownik.Core.Models.PatternDay", "Day")
                    .WithMany("TimeDefinitions")
                    .HasForeignKey("DayId")
                    .OnDelete(DeleteBehavior.Cascade);

                // Restrict on the dictionary blocks deleting an entry that time definitions still
                // use. After Up runs, those definitions are gone and the entries are no longer
                // held.
                b.HasOne("ePracownik.Core.Models.PatternDayDictionary", "Dictionary")
                    .WithMany("Definitions")
                    .HasForeignKey("DictionaryId")
                    .OnDelete(DeleteBehavior.Restrict);
            });

            // Restrict means a company with pattern periods cannot be deleted. With all periods
            // removed by Up, this no longer holds deletes back.
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", b =>
            {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("PatternPeriods")
                    .HasForeignKey("CompanyId")
                    .OnDelete(DeleteBehavior.Restrict);
            });

            // Both cascades remove a user's period assignments when either the period or the user
            // is deleted.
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

            // Both sides cascade, so the DELETE of PatternDays clears these pairs before
            // PatternPeriods is emptied.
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

            modelBuilder.Entity("ePracownik.Core.Models.ResetPasswordToken", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany()
                    .HasForeignKey("ApplicationUserId");
            });

            // The Company navigation is optional and uses CompanyId1 as its foreign key, with no
            // cascade.
            modelBuilder.Entity("ePracownik.Core.Models.Security", b =>
            {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId1");
            });

            // Deleting a UserApplication or a user cascades to settlements. The acceptance role
            // link is optional and does not cascade.
            modelBuilder.Entity("ePracownik.Core.Models.Settlement", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                    .WithMany()
                    .HasForeignKey("AcceptanceRoleId");

                b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                    .WithMany("Settlements")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            // Deleting a settlement cascades to its acceptance history.
            modelBuilder.Entity("ePracownik.Core.Models.SettlementAcceptanceHistory", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                    .WithMany()
                    .HasForeignKey("RoleId");

                b.HasOne("ePracownik.Core.Models.Settlement", "Settlement")
                    .WithMany("AcceptanceHistories")
                    .HasForeignKey("SettlementId")
                    .OnDelete(DeleteBehavior.Cascade);

                // Restrict on User means a user with settlement acceptance history cannot be
                // deleted, even though their settlements would otherwise cascade.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("SettlementAcceptanceHistories")
                    .HasForeignKey("UserId")
                    .OnDelete(DeleteBehavior.Restrict);
            });

            modelBuilder.Entity("ePracownik.Core.Models.Translation", b =>
            {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("EDictionaries")
                    .HasForeignKey("CompanyId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            // UserApplication has three links to ApplicationUser: AcceptanceUser, Deputy and
            // Owner. All three are Restrict, so a user in any of these roles on an application
            // cannot be deleted until those applications are removed or reassigned.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                    .WithMany()
                    .HasForeignKey("AcceptanceRoleId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "AcceptanceUser")
                    .WithMany("AcceptanceApplications")
                    .HasForeignKey("AcceptanceUserId")
                    .OnDelete(DeleteBehavior.Restrict);

                // Deleting an application type cascades to every UserApplication of that type.
                // From there it reaches acceptance history, emails, settlements and queue entries
                // through their own cascades.
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("Applications")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "Deputy")
                    .WithMany("DeputyApplications")
                    .HasForeignKey("DeputyId")
                    .OnDelete(DeleteBehavior.Restrict);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "Owner")
                    .WithMany("UserApplications")
                    .HasForeignKey("OwnerId")
                    .OnDelete(DeleteBehavior.Restrict);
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

            // Despite the column name, ApplicationId references ApplicationEmailActivity. Deleting
            // an email activity, or the UserApplication above it, cascades to its tokens.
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

            // This one-to-one relationship uses the unique ApplicationUserId index. Deleting the
            // user cascades to the photo row.
            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithOne("Photo")
                    .HasForeignKey("ePracownik.Core.Models.UserPhoto", "ApplicationUserId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            // Work time rows cascade from both their company and their user.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTime", b =>
            {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("WorkTimes")
                    .HasForeignKey("UserId")
                    .OnDelete(DeleteBehavior.Cascade);
            });
            #endregion
        }
    }
}

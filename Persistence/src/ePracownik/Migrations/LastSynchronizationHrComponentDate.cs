/*
 * Adds a nullable date-time column, LastSynchronizationHrComponentDate, to the Companies table,
 * and Down removes it again. EF Core's migration tooling calls Up when this migration is applied
 * and Down when the database is rolled back past it; the two must stay exact inverses so that
 * repeated apply and revert cycles leave the schema unchanged. BuildTargetModel does not touch the
 * database. It rebuilds the whole entity model as it stands once this migration is applied: first
 * every entity's columns, keys and indexes, then every relationship with its delete behaviour. The
 * migrator reads that model as this migration's target model when it generates SQL.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to AppDbContext, so only that context's
    /// migration set picks it up. The Migration attribute supplies the identifier that EF Core
    /// sorts on to order migrations, and it is the value written to the migrations history table
    /// once Up succeeds.
    /// </summary>
    [DbContext(typeof(AppDbContext))]
    [Migration("20190905133849_LastSynchronizationHrComponentDate")]
    public class LastSynchronizationHrComponentDate : Migration
    {
        /// <summary>
        /// Runs when the migration is applied. It contains a single AddColumn operation, so it
        /// creates no index, constraint or data change alongside the new column.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // With no column type given, EF Core's SQL Server provider maps DateTime to datetime2.
            // Because nullable is true, SQL Server can add the column to the existing Companies
            // rows without a default value, and every existing company holds NULL here until code
            // writes a value.
            migrationBuilder.AddColumn<DateTime>(
                name: "LastSynchronizationHrComponentDate",
                table: "Companies",
                nullable: true);
        }

        /// <summary>
        /// Runs when the database is rolled back to an earlier migration. It must undo exactly what
        /// Up added, nothing more.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every value stored in it. Applying Up again brings the
            // column back, but as NULL for all rows.
            migrationBuilder.DropColumn(
                name: "LastSynchronizationHrComponentDate",
                table: "Companies");
        }

        /// <summary>
        /// Builds the complete model this migration leaves behind. All names are strings rather
        /// than CLR types, so the method keeps compiling even if the model classes are renamed or
        /// removed later.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // MaxIdentifierLength 128 matches SQL Server's limit on identifier length. The
            // model-wide IdentityColumn strategy makes every integer key marked
            // ValueGeneratedOnAdd an IDENTITY column unless an entity states otherwise.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Describes the Identity role table. Its string key has no IDENTITY strategy
            // annotated, so the database never generates it, and it is stored as nvarchar(450)
            // because EF Core's SQL Server provider gives that size to string keys that have no
            // maximum length.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRole", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    // As a concurrency token, the value read with the row is added to the WHERE
                    // clause of every UPDATE and DELETE EF Core issues. If another writer has
                    // changed it meanwhile, zero rows are affected and SaveChanges throws
                    // DbUpdateConcurrencyException instead of overwriting the other change.
                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken();

                    // HasMaxLength(256) produces nvarchar(256). A string property with no maximum
                    // length, such as ConcurrencyStamp just above, becomes nvarchar(max) unless it
                    // is a key or indexed.
                    b.Property<string>("Name")
                        .HasMaxLength(256);

                    b.Property<string>("NormalizedName")
                        .HasMaxLength(256);

                    b.HasKey("Id");

                    // The index is unique, but the filter leaves out rows whose NormalizedName is
                    // NULL. SQL Server otherwise treats NULLs as equal in a unique index and would
                    // allow only one role without a name; with the filter, any number of those may
                    // exist while named roles stay unique.
                    b.HasIndex("NormalizedName")
                        .IsUnique()
                        .HasName("RoleNameIndex")
                        .HasFilter("[NormalizedName] IS NOT NULL");

                    // ToTable fixes the physical table name, so renaming the entity class does not
                    // rename the table unless this mapping changes too.
                    b.ToTable("AspNetRoles");
                });

            // Role claims use an int IDENTITY key, so SQL Server assigns Id on insert, and EF Core
            // reads the value back after SaveChanges.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // ClaimType and ClaimValue carry no maximum length and no index, so both
                    // become nvarchar(max) and may be NULL.
                    b.Property<string>("ClaimType");

                    b.Property<string>("ClaimValue");

                    // IsRequired makes RoleId NOT NULL. Since it is also indexed and is a foreign
                    // key, it is sized nvarchar(450) to match the role key it points to.
                    b.Property<string>("RoleId")
                        .IsRequired();

                    b.HasKey("Id");

                    // EF Core creates an index for each foreign key column by convention. This one
                    // serves the cascade delete from roles configured in the relationship section
                    // below, and lookups of claims by role.
                    b.HasIndex("RoleId");

                    b.ToTable("AspNetRoleClaims");
                });

            // Same shape as the role claims table, except that the required foreign key points at
            // users rather than roles.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ClaimType");

                    b.Property<string>("ClaimValue");

                    // A NOT NULL foreign key to users. Claims are deleted with their user through
                    // the cascade declared in the relationship section.
                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetUserClaims");
                });

            // External logins have no surrogate key. The provider name together with the
            // provider's key identifies a row, so one external identity can be linked to at most
            // one user.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
                {
                    b.Property<string>("LoginProvider");

                    b.Property<string>("ProviderKey");

                    b.Property<string>("ProviderDisplayName");

                    b.Property<string>("UserId")
                        .IsRequired();

                    // With a composite key the order of the columns matters: LoginProvider leads
                    // the clustered key, so lookups by provider plus key hit the key directly,
                    // while lookups by UserId use the separate index below.
                    b.HasKey("LoginProvider", "ProviderKey");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetUserLogins");
                });

            // Join table between users and Identity roles. The composite key rejects the same role
            // being assigned twice to one user.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("RoleId");

                    // No extra index on UserId is created, because UserId is the leading column of
                    // the key and already serves lookups by user; RoleId is not, so it gets its
                    // own index below.
                    b.HasKey("UserId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("AspNetUserRoles");
                });

            // Token rows are keyed by user, provider and token name, so each user holds at most
            // one value per token name per provider, and writing a token again must update the
            // existing row rather than insert a new one.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("LoginProvider");

                    b.Property<string>("Name");

                    b.Property<string>("Value");

                    b.HasKey("UserId", "LoginProvider", "Name");

                    b.ToTable("AspNetUserTokens");
                });

            // Records acceptance steps for a UserApplication row through ApplicationId. The note
            // is capped at 255 characters, and the user who acted is required while the role is
            // optional.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // ApplicationId here refers to the UserApplications table, not Applications;
                    // the relationship below names the navigation "Application", but its principal
                    // entity is UserApplication.
                    b.Property<int>("ApplicationId");

                    // A non-nullable DateTime becomes datetime2 NOT NULL, so every history row
                    // must carry a time.
                    b.Property<DateTime>("DateTime");

                    b.Property<string>("Note")
                        .HasMaxLength(255);

                    // The nullable int makes the relationship to ApplicationRoles optional: a
                    // history row may have no role.
                    b.Property<int?>("RoleId");

                    b.Property<int>("Status");

                    // Unlike RoleId, the acting user is required, and this history row is
                    // cascade-deleted with that user.
                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("RoleId");

                    b.HasIndex("UserId");

                    b.ToTable("AcceptanceHistories");
                });

            // Grants an Identity role to a user within one company. All three foreign keys are
            // required, and each of them cascades, so the row disappears when its user, its
            // company or its role is deleted.
            modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    // Guid foreign keys such as CompanyId map to uniqueidentifier and, being
                    // non-nullable, must always reference an existing company.
                    b.Property<Guid>("CompanyId");

                    b.Property<string>("IdentityRoleId")
                        .IsRequired();

                    // IsParent and the other plain bool columns become bit NOT NULL. A row
                    // inserted through EF Core without setting them gets false, the CLR default.
                    b.Property<bool>("IsParent");

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.HasIndex("CompanyId");

                    b.HasIndex("IdentityRoleId");

                    b.ToTable("AdditionalUserPermissions");
                });

            // The definition of an application type, linked to its category through CategoryId.
            // Its many bit flags and nvarchar(max) e-mail template columns are stored as they are
            // and carry no constraint.
            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // AcceptanceType and the other int columns with names like Access or Type hold
                    // plain integers. Nothing in the schema limits their values.
                    b.Property<int>("AcceptanceType");

                    b.Property<bool>("Attachment");

                    b.Property<int>("AttachmentsAccess");

                    b.Property<string>("AttachmentsFormat");

                    // Seven separate bit columns, one per weekday, rather than a single mask.
                    // Adding a new per-day rule means adding a column and a migration.
                    b.Property<bool>("BlockFriday");

                    b.Property<bool>("BlockMonday");

                    b.Property<bool>("BlockSaturday");

                    b.Property<bool>("BlockSunday");

                    b.Property<bool>("BlockThursday");

                    b.Property<bool>("BlockTuesday");

                    b.Property<bool>("BlockWednesday");

                    // CategoryId is a required foreign key to ApplicationCategories. Deleting a
                    // category deletes its applications through the cascade set below.
                    b.Property<int>("CategoryId");

                    b.Property<int>("CountOfAttachments");

                    b.Property<int>("DateType");

                    b.Property<int>("DeputyAccess");

                    // Description and Icon are limited to 254 characters, one less than the 255
                    // used elsewhere in the model, so values that fit other tables can overflow
                    // here.
                    b.Property<string>("Description")
                        .HasMaxLength(254);

                    // Each e-mail template has body, title and subtitle columns, all nvarchar(max)
                    // and nullable, so a template may be partly filled.
                    b.Property<string>("EmailHtmlAcceptanceDeputy");

                    b.Property<string>("EmailHtmlAcceptanceDeputyForce");

                    b.Property<string>("EmailHtmlAcceptanceDeputyForceSubTitle");

                    b.Property<string>("EmailHtmlAcceptanceDeputyForceTitle");

                    b.Property<string>("EmailHtmlAcceptanceDeputySubTitle");

                    b.Property<string>("EmailHtmlAcceptanceDeputyTitle");

                    b.Property<string>("EmailHtmlAcceptanceUser");

                    b.Property<string>("EmailHtmlAcceptanceUserSubTitle");

                    b.Property<string>("EmailHtmlAcceptanceUserTitle");

                    b.Property<string>("EmailHtmlCanceled");

                    b.Property<string>("EmailHtmlCanceledSubTitle");

                    b.Property<string>("EmailHtmlCanceledTitle");

                    b.Property<string>("EmailHtmlDeputyAccepted");

                    b.Property<string>("EmailHtmlDeputyAcceptedSubTitle");

                    b.Property<string>("EmailHtmlDeputyAcceptedTitle");

                    b.Property<string>("EmailHtmlOwnerEnd");

                    b.Property<string>("EmailHtmlOwnerEndSubTitle");

                    b.Property<string>("EmailHtmlOwnerEndTitle");

                    b.Property<string>("EmailHtmlOwnerStart");

                    b.Property<string>("EmailHtmlOwnerStartSubTitle");

                    b.Property<string>("EmailHtmlOwnerStartTitle");

                    b.Property<string>("EmailHtmlRejected");

                    b.Property<string>("EmailHtmlRejectedSubTitle");

                    b.Property<string>("EmailHtmlRejectedTitle");

                    b.Property<string>("EmailHtmlRemovedFromErp");

                    b.Property<string>("EmailHtmlRemovedFromErpSubTitle");

                    b.Property<string>("EmailHtmlRemovedFromErpTitle");

                    b.Property<string>("EmailHtmlSentToErp");

                    b.Property<string>("EmailHtmlSentToErpSubTitle");

                    b.Property<string>("EmailHtmlSentToErpTitle");

                    // HrEventDefinitionId is nullable, so an application need not point at an
                    // event definition. Deleting a definition that is still referenced falls under
                    // the default for optional relationships described in the relationship
                    // section.
                    b.Property<int?>("HrEventDefinitionId");

                    b.Property<string>("Icon")
                        .HasMaxLength(254);

                    // Name is the only required text of an application, NOT NULL and capped at 254
                    // characters.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(254);

                    b.Property<bool>("NotEarlierThanTheCurrentMonth");

                    // NumberOfDaysBack and StartDateFilter are nullable ints, so NULL, meaning no
                    // value, is distinct from zero.
                    b.Property<int?>("NumberOfDaysBack");

                    b.Property<bool>("ShowValueField");

                    b.Property<int?>("StartDateFilter");

                    b.Property<int>("SubstantiationAccess");

                    b.Property<bool>("UseEmailService");

                    b.Property<bool>("UseSettlements");

                    b.Property<int?>("VacationBalanceId");

                    b.Property<int?>("VacationBalanceParentId");

                    b.HasKey("Id");

                    // Both foreign keys are indexed by convention. The index on
                    // HrEventDefinitionId also covers its NULL entries.
                    b.HasIndex("CategoryId");

                    b.HasIndex("HrEventDefinitionId");

                    b.ToTable("Applications");
                });

            // Orders the acceptance roles for an application. Each row ties one Application to one
            // ApplicationRole and gives its position.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
                {
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    // Order is not part of the key, so the schema lets two roles of one
                    // application share the same Order value; for example roles 4 and 9 may both
                    // be at position 1.
                    b.Property<int>("Order");

                    // Keyed by ApplicationId and RoleId, so a role appears at most once in an
                    // application's path. Re-adding a role means changing its Order rather than
                    // inserting a second row.
                    b.HasKey("ApplicationId", "RoleId");

                    // Only RoleId gets its own index. ApplicationId is the leading column of the
                    // key and already serves lookups by application.
                    b.HasIndex("RoleId");

                    b.ToTable("ApplicationAcceptanceRolePath");
                });

            // A category belongs to one company. Deleting the company deletes its categories, and
            // with them their applications through the chain of cascades below.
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

            // Stores e-mails queued or sent for a UserApplication, despite the ApplicationId name.
            // Body, recipient and note are all nvarchar(max).
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    b.Property<string>("Body");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<string>("DisplayName");

                    b.Property<string>("Note");

                    b.Property<string>("To");

                    b.Property<int>("Type");

                    // WasSendDate is nullable: NULL marks a row with no send time recorded, while
                    // CreatedDate is always set.
                    b.Property<DateTime?>("WasSendDate");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.ToTable("ApplicationEmailActivity");
                });

            // A company-scoped role with its own int IDENTITY key. It is separate from the
            // Identity roles keyed by string and is linked to them through
            // ApplicationRolePermission.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("IsActive");

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    // NormalizedName has a maximum length but no index, so the schema does not
                    // stop two roles of one company from sharing a name.
                    b.Property<string>("NormalizedName")
                        .HasMaxLength(255);

                    b.Property<string>("Shortcut")
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("ApplicationRoles");
                });

            // Many-to-many join between ApplicationRoles and users. The composite key prevents
            // duplicate memberships, and both sides cascade on delete.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<string>("ApplicationUserId");

                    // The int role id leads the key, so lookups by role use the key, and the
                    // string user id gets its own index below.
                    b.HasKey("ApplicationRoleId", "ApplicationUserId");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("ApplicationRoleApplicationUser");
                });

            // Links a role to an HR component model. The three-column key lets the same role and
            // component pair appear several times as long as ParentId differs.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<int>("HrComponentModelId");

                    b.Property<int>("ParentId");

                    // ParentId is part of the key and non-nullable, so every row needs a value. It
                    // is not declared as a foreign key in this model.
                    b.HasKey("ApplicationRoleId", "HrComponentModelId", "ParentId");

                    // HrComponentModelId gets its own index because it is not the leading key
                    // column; ApplicationRoleId is, and needs none.
                    b.HasIndex("HrComponentModelId");

                    b.ToTable("ApplicationRoleHrComponentModel");
                });

            // Maps each ApplicationRole, with its int key, to Identity roles with string keys. The
            // key rejects granting the same Identity role twice to one ApplicationRole.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<string>("IdentityRoleId");

                    b.HasKey("ApplicationRoleId", "IdentityRoleId");

                    b.HasIndex("IdentityRoleId");

                    b.ToTable("ApplicationRolePermission");
                });

            // The user entity shares the AspNetUsers table with the Identity schema and adds
            // profile columns such as names, birth date and flags. Its string Id is not generated
            // by the database.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUser", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    // AccessFailedCount, LockoutEnabled and LockoutEnd form the lockout state;
                    // these are plain columns and the schema does not tie them together.
                    b.Property<int>("AccessFailedCount");

                    // BirthDate is non-nullable, so every user row must carry a date even when
                    // none is known.
                    b.Property<DateTime>("BirthDate");

                    b.Property<bool>("Blocked");

                    // Same concurrency rule as on roles: updating a user whose stamp changed since
                    // it was read fails with a concurrency exception instead of silently
                    // overwriting.
                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken();

                    b.Property<string>("Email")
                        .HasMaxLength(256);

                    b.Property<bool>("EmailConfirmed");

                    b.Property<string>("FacebookId")
                        .HasMaxLength(256);

                    // FirstLogin and LastLogin are nullable, so a user who has never logged in can
                    // be stored with NULL in both.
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

                    // A DateTimeOffset maps to datetimeoffset and keeps the offset. NULL means no
                    // lockout end is set.
                    b.Property<DateTimeOffset?>("LockoutEnd");

                    b.Property<string>("NormalizedEmail")
                        .HasMaxLength(256);

                    // Normalized first and last names are stored next to the raw ones; no index
                    // exists on them, so searching them scans the table.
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

                    // The e-mail index is not unique, so the database allows several users with
                    // the same normalized e-mail; any uniqueness rule has to be enforced outside
                    // this schema.
                    b.HasIndex("NormalizedEmail")
                        .HasName("EmailIndex");

                    // User names are unique only among rows where NormalizedUserName is not NULL,
                    // the same filtered pattern as the role name index, so several users without a
                    // user name can coexist.
                    b.HasIndex("NormalizedUserName")
                        .IsUnique()
                        .HasName("UserNameIndex")
                        .HasFilter("[NormalizedUserName] IS NOT NULL");

                    b.ToTable("AspNetUsers");
                });

            // Membership of a user in a company, keyed by both ids, so a user is linked to a given
            // company at most once. Email and UserName here are separate from the columns on
            // AspNetUsers.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", b =>
                {
                    b.Property<string>("ApplicationUserId");

                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("Disabled");

                    b.Property<string>("Email");

                    b.Property<string>("UserName");

                    // Lookups by user use the leading key column, and CompanyId gets its own index
                    // below for lookups by company.
                    b.HasKey("ApplicationUserId", "CompanyId");

                    b.HasIndex("CompanyId");

                    b.ToTable("ApplicationUserCompany");
                });

            // Places a user in a group and records ERP ids alongside the local user references for
            // deputy and manager. One row exists per user per group.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b =>
                {
                    b.Property<string>("ApplicationUserId");

                    b.Property<int>("GroupId");

                    // The nullable ints DeputyErpId, ManagerErpId and UserErpId are plain columns.
                    // Only the string DeputyId and ManagerId are foreign keys to users.
                    b.Property<int?>("DeputyErpId");

                    b.Property<string>("DeputyId");

                    b.Property<bool>("Manager");

                    b.Property<bool>("ManagerErp");

                    b.Property<int?>("ManagerErpId");

                    b.Property<string>("ManagerId");

                    b.Property<int?>("UserErpId");

                    b.Property<bool>("Worker");

                    b.Property<bool>("WorkerErp");

                    // Because of the composite key, changing a user's deputy or manager in a group
                    // updates this single row; adding a second row for the same pair fails.
                    b.HasKey("ApplicationUserId", "GroupId");

                    b.HasIndex("DeputyId");

                    b.HasIndex("GroupId");

                    b.HasIndex("ManagerId");

                    b.ToTable("ApplicationUserGroup");
                });

            // Attachment content lives in a varbinary(max) column, with its length kept separately
            // as a bigint Size. The schema does not check that Size matches the stored bytes.
            modelBuilder.Entity("ePracownik.Core.Models.Attachment", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<byte[]>("File");

                    b.Property<long>("Size");

                    b.HasKey("Id");

                    b.ToTable("Attachments");
                });

            // Records who viewed an attachment and when. The attachment link is optional and the
            // viewing user is required.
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

            // The company entity, keyed by a Guid. Many other tables reference it, and most of
            // them cascade on its deletion.
            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
                {
                    // For a Guid key with ValueGeneratedOnAdd and no database default, EF Core's
                    // SQL Server provider creates a sequential Guid on the client when the entity
                    // is added, not in SQL.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("ApartmentNumber")
                        .HasMaxLength(255);

                    // Five language flags as separate bit columns. Supporting another language
                    // means another column and a migration.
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

                    // The existing synchronization date column. The one added by this migration
                    // sits next to it with the same nullable datetime2 type.
                    b.Property<DateTime?>("LastSynchronizationDate");

                    // The property this migration adds. The model declares it as a nullable
                    // DateTime, matching the nullable column created in Up, so the model and the
                    // schema agree once Up runs.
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

                    // Shortcut is required but has no maximum length. Because it carries a unique
                    // index, EF Core sizes it nvarchar(450) instead of nvarchar(max), which SQL
                    // Server could not index.
                    b.Property<string>("Shortcut")
                        .IsRequired();

                    b.Property<string>("Street")
                        .HasMaxLength(255);

                    b.Property<bool>("UseErp");

                    b.Property<string>("User")
                        .HasMaxLength(255);

                    b.Property<string>("UserErp")
                        .HasMaxLength(255);

                    b.Property<string>("ViewVersion")
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    // Company names must be unique across all companies. Name is NOT NULL, so the
                    // index needs no NULL filter.
                    b.HasIndex("Name")
                        .IsUnique();

                    // Shortcuts are unique too, so two companies that differ only in Name still
                    // need different shortcuts.
                    b.HasIndex("Shortcut")
                        .IsUnique();

                    b.ToTable("Companies");
                });

            // Groups belong to a company. ForeignId links a group to an outside identifier, and
            // ParentGroupId is stored as a plain nullable int.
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

                    // The unique pair (CompanyId, ForeignId) lets two companies each have a group
                    // with ForeignId 7, but rejects a second group with ForeignId 7 in the same
                    // company.
                    b.HasIndex("CompanyId", "ForeignId")
                        .IsUnique();

                    b.ToTable("Groups");
                });

            // Connects an attribute component to a grouped element component. Both ends are
            // HrComponentModel rows, and Lp is a plain int column.
            modelBuilder.Entity("ePracownik.Core.Models.HrAttributeToElement", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("AttributeId");

                    b.Property<int>("GroupedElementId");

                    // Lp is not constrained or indexed, so the schema allows duplicate or missing
                    // positions within one element.
                    b.Property<int>("Lp");

                    b.HasKey("Id");

                    b.HasIndex("AttributeId");

                    b.HasIndex("GroupedElementId");

                    b.ToTable("HrAttributeToElement");
                });

            // Contact-list settings for a component. HrComponentModelId is unique, so each
            // component has at most one contact row, matching the one-to-one relationship below.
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

                    // The unique index is what enforces the one-to-one relationship in the
                    // database. Without it, a second contact for the same component would be
                    // accepted.
                    b.HasIndex("HrComponentModelId")
                        .IsUnique();

                    b.ToTable("HrComponentContact");
                });

            // A named group of contacts within a company. Contacts refer to it through an optional
            // foreign key, so a contact may be ungrouped.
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

            // Dictionaries have no company column, so the schema shares each dictionary across
            // companies.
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

            // Each value belongs to one dictionary and is deleted with it. Value is required but
            // has no maximum length and no uniqueness.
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

            // Describes an HR component of a company. Only HrComponentDictionaryId has a
            // relationship configured; DictionaryId and ElementId are plain nullable ints.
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

                    // Unique per company on ElementId, but the filter skips rows where ElementId
                    // is NULL. A company may have many components with no ElementId, yet ElementId
                    // 12 can appear only once within that company.
                    b.HasIndex("CompanyId", "ElementId")
                        .IsUnique()
                        .HasFilter("[ElementId] IS NOT NULL");

                    b.ToTable("HrComponents");
                });

            // Links a user to a component. ApplicationUserId is a nullable string, so a row may
            // exist without a user.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // A nullable string with an index becomes nvarchar(450) NULL, sized to match
                    // the user key.
                    b.Property<string>("ApplicationUserId");

                    b.Property<int>("HrComponentModelId");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.HasIndex("HrComponentModelId");

                    b.ToTable("HrComponentUser");
                });

            // One value of a user's component, with optional start and end dates. Several values
            // per component user are allowed, told apart by ValueIndex.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUserValue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime?>("EndDate");

                    b.Property<int>("ErpStatus");

                    // Guid is a non-nullable uniqueidentifier without ValueGeneratedOnAdd, so EF
                    // Core never fills it; the code that creates the row must set it.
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

            // An event definition of a company, with required Name and Shortcut capped at 254. No
            // uniqueness is enforced on either.
            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinition", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<string>("Description");

                    // ErpId is a non-nullable int without an index, so lookups by ErpId scan the
                    // table.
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

            // Conflict entries attached to an event definition. The foreign key is nullable, so an
            // entry can exist with no definition.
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

            // A license row may point at a user, a company, both, or neither, since both foreign
            // keys are nullable.
            modelBuilder.Entity("ePracownik.Core.Models.License", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId");

                    // A nullable Guid makes the company link optional, unlike most CompanyId
                    // columns in this model.
                    b.Property<Guid?>("CompanyId");

                    b.Property<string>("File");

                    b.Property<bool>("IsActive");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.HasIndex("CompanyId");

                    b.ToTable("Licenses");
                });

            // A log entry that requires both a user and a company. Source is required, and the
            // stack trace and extra information are optional nvarchar(max).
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

                    b.Property<int>("OperationType");

                    b.Property<string>("Source")
                        .IsRequired();

                    b.Property<string>("StackTrace");

                    b.Property<int>("Status");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.HasIndex("CompanyId");

                    b.ToTable("Logs");
                });

            // Permissions ordered within a company and linked to Identity roles.
            // OrderedPermissionId points at another row of the same table, so entries form a tree.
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

                    // NULL in OrderedPermissionId marks a top-level entry, and child entries name
                    // their parent's Id here.
                    b.Property<int?>("OrderedPermissionId");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("IdentityRoleId");

                    b.HasIndex("OrderedPermissionId");

                    b.ToTable("OrderedPermissions");
                });

            // Password rules per company. Lengths, lifetime and history counts are plain ints that
            // the schema does not restrict to positive values.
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

                    // The index on CompanyId is not unique, so the schema allows more than one
                    // configuration row per company.
                    b.HasIndex("CompanyId");

                    b.ToTable("PasswordConfigs");
                });

            // Stores past password hashes for a user. Without a timestamp column, the order of
            // entries can only be taken from the IDENTITY Id.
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

            // Reset tokens for a user, with issue time and a used flag. Token itself has no index
            // or uniqueness.
            modelBuilder.Entity("ePracownik.Core.Models.ResetPasswordToken", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId");

                    // Released is non-nullable, so every token row carries its issue time.
                    b.Property<DateTime>("Released");

                    b.Property<string>("Token");

                    b.Property<bool>("WasUsed");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("ResetPasswordTokens");
                });

            // Company-level options stored as bit columns. The company relationship configured
            // below uses the nullable Guid column CompanyId1.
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

            // A settlement entry under a UserApplication, with date, times, hourly rate and
            // acceptance data. Its user is required.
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

                    // decimal(6, 2) keeps six digits in total, two of them after the point, so
                    // 9999.99 is the largest rate that fits; 10000 would overflow the column and
                    // the write would fail.
                    b.Property<decimal>("RatePerHour")
                        .HasColumnType("decimal(6, 2)");

                    b.Property<int>("Status");

                    // time(0) keeps no fractional seconds, so TimeStart and TimeEnd hold at most
                    // whole seconds within a single day.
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

            // The acceptance trail of a settlement. Each row needs a user and a settlement, and
            // the role is optional.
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

            // Translation entries per company, with one column per language. Deleting the company
            // deletes its translations.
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

                    // Key and NormalizedKey are required but not indexed or unique, so the schema
                    // allows one key to appear several times in the same company.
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

                    // Only CompanyId is indexed, so looking a translation up by key reads every
                    // row of that company.
                    b.HasIndex("CompanyId");

                    b.ToTable("Translations");
                });

            // A user's submitted application: its type, dates, status and the users involved as
            // owner, deputy and acceptor. Only the owner is required.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int?>("AcceptanceRoleId");

                    b.Property<string>("AcceptanceUserId");

                    b.Property<int>("ApplicationId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<bool>("DeputyAccepted");

                    b.Property<string>("DeputyId");

                    b.Property<string>("DisplayName");

                    b.Property<DateTime>("EndDate");

                    b.Property<int>("ErpStatus");

                    b.Property<Guid?>("Guid");

                    // OwnerId is NOT NULL, while DeputyId and AcceptanceUserId are nullable, so a
                    // row can exist with no deputy or acceptor.
                    b.Property<string>("OwnerId")
                        .IsRequired();

                    b.Property<int?>("PlannedWorkDays");

                    b.Property<DateTime>("StartDate");

                    b.Property<int>("Status");

                    b.Property<string>("Substantiation")
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    b.HasIndex("AcceptanceRoleId");

                    b.HasIndex("AcceptanceUserId");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("DeputyId");

                    b.HasIndex("OwnerId");

                    b.ToTable("UserApplications");
                });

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

            // One cache row per user per company, with a bigint IDENTITY key; child tables hang
            // off it through UserCacheId.
            modelBuilder.Entity("ePracownik.Core.Models.UserCache", b =>
                {
                    // A long key with ValueGeneratedOnAdd becomes a bigint IDENTITY column under
                    // the model-wide strategy.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("UserId");

                    // The unique pair (CompanyId, UserId) allows one cache per user per company.
                    // The separate UserId index serves the foreign key, which is not the leading
                    // column of this one.
                    b.HasIndex("CompanyId", "UserId")
                        .IsUnique();

                    b.ToTable("UserCaches");
                });

            // Child rows of a cache listing user ids. ApplicationUserId is a plain nullable string
            // with no foreign key in this model.
            modelBuilder.Entity("ePracownik.Core.Models.UserCacheAvailableUser", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId");

                    b.Property<long>("UserCacheId");

                    b.HasKey("Id");

                    b.HasIndex("UserCacheId");

                    b.ToTable("UserCacheAvailableUser");
                });

            // Groups stored under a cache. GroupId is a plain int with no foreign key to Groups in
            // this model.
            modelBuilder.Entity("ePracownik.Core.Models.UserCacheGroup", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("GroupId");

                    b.Property<bool>("IsAvailable");

                    b.Property<long>("UserCacheId");

                    b.HasKey("Id");

                    b.HasIndex("UserCacheId");

                    b.ToTable("UserCacheGroup");
                });

            // Per-user entries under a cached group. The user, deputy and manager ids are plain
            // strings with no foreign keys here.
            modelBuilder.Entity("ePracownik.Core.Models.UserCacheGroupUser", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId");

                    b.Property<string>("DeputyId");

                    b.Property<int>("GroupId");

                    b.Property<bool>("IsAvailable");

                    b.Property<bool>("Manager");

                    b.Property<bool>("ManagerErp");

                    b.Property<string>("ManagerId");

                    b.Property<long>("UserCacheGroupId");

                    b.Property<int?>("ValidatedGroupId");

                    b.Property<bool>("Worker");

                    b.Property<bool>("WorkerErp");

                    b.HasKey("Id");

                    b.HasIndex("UserCacheGroupId");

                    b.ToTable("UserCacheGroupUser");
                });

            // Maps users to outside ids per company. The user link is optional, and CompanyId is
            // stored without a relationship.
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

                    // The unique pair (ForeignId, CompanyId) lets each foreign id be used once per
                    // company; the same ForeignId is allowed again in another company.
                    b.HasIndex("ForeignId", "CompanyId")
                        .IsUnique();

                    b.ToTable("UserForeignIds");
                });

            // Profile images of a user, in four required text columns. One photo row per user,
            // enforced by the unique index below.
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

                    // The unique index turns the user relationship into one-to-one in the
                    // database; a second photo for the same user fails.
                    b.HasIndex("ApplicationUserId")
                        .IsUnique();

                    b.ToTable("UserPhotos");
                });

            // Work-time records per user and company, with date, optional entrance and exit times
            // and a night shift flag.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("Date");

                    // A nullable TimeSpan maps to time and allows NULL, so a record can hold an
                    // entrance with no exit yet.
                    b.Property<TimeSpan?>("Entrance");

                    b.Property<TimeSpan?>("Exit");

                    b.Property<bool>("IsNightShift");

                    b.Property<int>("Status");

                    b.Property<int>("Type");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("UserId");

                    b.ToTable("WorkTimes");
                });

            // The relationship section starts here. Entity is called again for types already
            // described above, and those calls add foreign keys to the existing definitions
            // instead of replacing them, so all columns exist before any relationship names them.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    // HasOne is given only the principal type with no navigation name, so the
                    // relationship exists in the schema without a navigation property on either
                    // side. Cascade deletes a role's claims with the role.
                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
                {
                    // A user's claims, logins and tokens are all removed by the database when the
                    // user row is deleted.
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

            // Both ends of the user–role join cascade, so deleting either a role or a user removes
            // its membership rows.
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

            // AcceptanceHistory cascades from both its UserApplication and its user. This gives
            // only one cascade path from AspNetUsers, because every user foreign key on
            // UserApplications is set to Restrict further down.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
                {
                    // Deleting a UserApplication deletes its acceptance history, reachable through
                    // the Acceptances collection.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Acceptances")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // No OnDelete is given for this optional relationship, so EF Core's default
                    // applies: the database takes no action, and EF Core sets RoleId to NULL only
                    // on tracked history rows. Deleting a role that untracked rows still reference
                    // fails at the database.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    // The acting user's deletion removes its history rows directly.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // All three relationships of an additional permission cascade, each from a different
            // parent table, so no parent reaches this table by two cascading paths.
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

            // Deleting a category deletes its applications. The event definition link is optional
            // and uses the default delete behaviour, so it does not cascade.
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

            // The two ends of the role path are set differently because both can be reached from
            // Companies.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Restrict is needed because Companies cascade to ApplicationRoles and also,
                    // through categories and applications, to this table. Cascading from the role
                    // as well would give SQL Server two cascade paths from Companies, which it
                    // rejects; deleting a role used in a path fails instead.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationAcceptanceRolePaths")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            // Companies cascade to categories, which starts the chain Companies → categories →
            // Applications → UserApplications → settlements and acceptance histories.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationCategory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("ApplicationCategories")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // E-mail activity rows go with their UserApplication.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", b =>
                {
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Emails")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Roles are deleted with their company, and from there cascade into role memberships,
            // role permissions and role–component links.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Both ends of role membership cascade, from two different parent tables.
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

            // The role end cascades and the component end restricts, so only one cascade path
            // exists from Companies.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                        .WithMany("HrComponents")
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Companies cascade into HrComponents and into ApplicationRoles, so a second
                    // cascade here would give two paths from Companies. With Restrict, deleting a
                    // component still linked to a role fails until those links are removed.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                        .WithMany("Roles")
                        .HasForeignKey("HrComponentModelId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            // Role permissions disappear with either the ApplicationRole or the Identity role they
            // connect.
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

            // A company membership is removed when either its user or its company is deleted.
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
                });

            // Three of the group row's foreign keys point at AspNetUsers. Only the member's own
            // key cascades.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("Groups")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // SQL Server rejects more than one cascading path from the same parent table
                    // into one table. The deputy and manager references therefore use Restrict,
                    // and deleting a user who is still a deputy or manager anywhere fails until
                    // those rows are changed.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "DeputyRef")
                        .WithMany("GroupsWhereIAmDeputy")
                        .HasForeignKey("DeputyId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Groups cascade to memberships, and Companies cascade to Groups, so removing
                    // a company removes its group memberships.
                    b.HasOne("ePracownik.Core.Models.Group", "Group")
                        .WithMany("Users")
                        .HasForeignKey("GroupId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ManagerRef")
                        .WithMany("GroupsWhereIAmManager")
                        .HasForeignKey("ManagerId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            // Two relationships for view histories: an optional one to attachments and a cascading
            // one to the viewer.
            modelBuilder.Entity("ePracownik.Core.Models.AttachmentViewHistory", b =>
                {
                    // Optional with the default behaviour: deleting an attachment that untracked
                    // history rows still reference fails at the database.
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

            // Both ends point at HrComponentModel. SQL Server allows only one of them to cascade
            // from the same table, so the attribute end cascades and the grouped element end
            // restricts.
            modelBuilder.Entity("ePracownik.Core.Models.HrAttributeToElement", b =>
                {
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "Attribute")
                        .WithMany("Parents")
                        .HasForeignKey("AttributeId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // A component used as a grouped element cannot be deleted while attribute
                    // links still name it.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "GroupedElement")
                        .WithMany("Attributes")
                        .HasForeignKey("GroupedElementId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            // The contact group link is optional and does not cascade, while the component link is
            // one-to-one and cascades.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContact", b =>
                {
                    b.HasOne("ePracownik.Core.Models.HrComponentContactGroup", "HrComponentContactGroup")
                        .WithMany("HrComponentContacts")
                        .HasForeignKey("HrComponentContactGroupId");

                    // For a one-to-one relationship EF Core must be told which side holds the
                    // foreign key; passing the HrComponentContact type to HasForeignKey makes the
                    // contact the dependent, removed with its component.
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

            // Dictionary values are deleted along with their dictionary.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionaryValue", b =>
                {
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                        .WithMany("Values")
                        .HasForeignKey("HrComponentDictionaryId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Companies cascade into HrComponents, and from there into component users, their
            // values and contact rows.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentModel", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("HrComponents")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // The dictionary link is optional with the default behaviour, so deleting a
                    // dictionary still used by a component fails at the database unless those
                    // components are tracked and their key set to NULL.
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                        .WithMany()
                        .HasForeignKey("HrComponentDictionaryId");
                });

            // The user side is optional and does not cascade; the component side cascades.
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

            // Deleting a component user deletes its values. The dictionary value link is optional
            // and uses the default behaviour.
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

            // Event definitions are deleted with their company.
            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinition", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("HrEventDefinitions")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // The conflict relationship has no navigation on the conflict side, and its nullable
            // key means it does not cascade.
            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinitionConflict", b =>
                {
                    b.HasOne("ePracownik.Core.Models.HrEventDefinition")
                        .WithMany("Conflicts")
                        .HasForeignKey("HrEventDefinitionId");
                });

            // Both license relationships are optional and use the default delete behaviour, so
            // neither deletes licenses automatically.
            modelBuilder.Entity("ePracownik.Core.Models.License", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId");

                    b.HasOne("ePracownik.Core.Models.Company")
                        .WithMany("Licenses")
                        .HasForeignKey("CompanyId");
                });

            // Logs cascade from both the user and the company, two different parent tables.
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

            // OrderedPermission cascades from its company and its Identity role. The
            // self-reference is optional and does not cascade.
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

                    // Because the parent link does not cascade, deleting a parent permission that
                    // untracked child rows still reference fails at the database.
                    b.HasOne("ePracownik.Core.Models.OrderedPermission")
                        .WithMany("Permissions")
                        .HasForeignKey("OrderedPermissionId");
                });

            // Password configuration goes with its company.
            modelBuilder.Entity("ePracownik.Core.Models.PasswordConfig", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Password history and reset tokens have optional user links without cascade, so these
            // rows are not removed automatically when their user is deleted.
            modelBuilder.Entity("ePracownik.Core.Models.PasswordHistory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("PasswordHistories")
                        .HasForeignKey("ApplicationUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ResetPasswordToken", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId");
                });

            // An optional relationship on CompanyId1 with the default delete behaviour, so
            // Securities rows are not cascaded from Companies.
            modelBuilder.Entity("ePracownik.Core.Models.Security", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId1");
                });

            // Settlements cascade from their UserApplication and from their user. The acceptance
            // role link is optional.
            modelBuilder.Entity("ePracownik.Core.Models.Settlement", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                        .WithMany()
                        .HasForeignKey("AcceptanceRoleId");

                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Settlements")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // This is the only cascade path from AspNetUsers into Settlements, because the
                    // user foreign keys on UserApplications are all Restrict.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Settlement acceptance history cascades from its settlement; the direct user link
            // cannot cascade as well.
            modelBuilder.Entity("ePracownik.Core.Models.SettlementAcceptanceHistory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    b.HasOne("ePracownik.Core.Models.Settlement", "Settlement")
                        .WithMany("AcceptanceHistories")
                        .HasForeignKey("SettlementId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Users already cascade into Settlements, and Settlements cascade into this
                    // table. A second cascade straight from users would give two paths from
                    // AspNetUsers, so this one is Restrict, and deleting a user who still appears
                    // here fails until those rows are gone.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("SettlementAcceptanceHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            // Translations are deleted with their company, reached through the collection named
            // EDictionaries.
            modelBuilder.Entity("ePracownik.Core.Models.Translation", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("EDictionaries")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // UserApplication has three foreign keys to AspNetUsers and one to Applications. Only
            // the Applications one cascades.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                        .WithMany()
                        .HasForeignKey("AcceptanceRoleId");

                    // AcceptanceUser, Deputy and Owner all restrict, so a user who still owns,
                    // deputises for or must accept any application cannot be deleted until those
                    // rows are changed or removed.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "AcceptanceUser")
                        .WithMany("AcceptanceApplications")
                        .HasForeignKey("AcceptanceUserId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Deleting an application type deletes every UserApplication of that type, and
                    // with them their acceptances, e-mails and settlements.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("Applications")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Deputy")
                        .WithMany("DeputyApplications")
                        .HasForeignKey("DeputyId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // The owner is required, and Restrict keeps the user row from being deleted
                    // while any of its own applications remain.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Owner")
                        .WithMany("UserApplications")
                        .HasForeignKey("OwnerId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            // An attachment link is deleted with its Attachment row. The link to the
            // UserApplication is optional.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAttachment", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Attachment", "Attachment")
                        .WithMany()
                        .HasForeignKey("AttachmentId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Optional with the default behaviour: deleting a UserApplication that
                    // untracked attachment links still reference fails at the database.
                    b.HasOne("ePracownik.Core.Models.UserApplication")
                        .WithMany("Attachments")
                        .HasForeignKey("UserApplicationId");
                });

            // Caches cascade from both their company and their user, and from there into their
            // child tables.
            modelBuilder.Entity("ePracownik.Core.Models.UserCache", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("UserCaches")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Available users, cached groups and cached group users form a cascading chain under a
            // cache, so deleting one UserCache row clears all three levels.
            modelBuilder.Entity("ePracownik.Core.Models.UserCacheAvailableUser", b =>
                {
                    b.HasOne("ePracownik.Core.Models.UserCache", "UserCache")
                        .WithMany("AvailableUsers")
                        .HasForeignKey("UserCacheId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserCacheGroup", b =>
                {
                    b.HasOne("ePracownik.Core.Models.UserCache", "UserCache")
                        .WithMany("Groups")
                        .HasForeignKey("UserCacheId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserCacheGroupUser", b =>
                {
                    b.HasOne("ePracownik.Core.Models.UserCacheGroup", "UserCacheGroup")
                        .WithMany("Users")
                        .HasForeignKey("UserCacheGroupId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // The user link on foreign ids is optional and does not cascade.
            modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany("ForeignIds")
                        .HasForeignKey("ApplicationUserId");
                });

            // The one-to-one relationship names UserPhoto as the dependent, and cascade removes
            // the photo with its user.
            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithOne("Photo")
                        .HasForeignKey("ePracownik.Core.Models.UserPhoto", "ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Work-time records are deleted with either their company or their user.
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
#pragma warning restore 612, 618
        }
    }
}

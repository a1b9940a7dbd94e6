/*
 * Changes Groups.ForeignId from a required int to a nullable int, and keeps the pair (CompanyId,
 * ForeignId) unique only among rows where ForeignId has a value. Up and Down follow the same
 * order: drop the composite index, alter the column, then rebuild the index. SQL Server will not
 * alter a column that an index still depends on, which is why the index goes first.
 * BuildTargetModel describes the whole entity model as it stands once Up has run, so its Group
 * entity already carries the nullable ForeignId and the filtered unique index. EF Core calls Up
 * when applying this step and Down when rolling back past it.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <summary>
    /// DbContext binds the migration to AppDbContext, so tooling that works on that context picks
    /// it up. Migration supplies the identifier that EF Core sorts migrations by and writes into
    /// its history table once Up succeeds. If the identifier is renamed after the migration was
    /// applied to a database, EF Core treats it there as a new, unapplied step.
    /// </summary>
    [DbContext(typeof(AppDbContext))]
    [Migration("20200115095120_FixGroupForeignId")]
    public class FixGroupForeignId : Migration
    {
        /// <summary>
        /// Runs three steps in a fixed order: remove the index, relax the column, recreate the
        /// index with a filter. Existing rows keep their values, because turning NOT NULL into NULL
        /// cannot conflict with data already stored. What changes is the uniqueness rule: it moves
        /// from covering every row to covering only rows whose ForeignId is present.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The index must be dropped before AlterColumn, because SQL Server rejects ALTER
            // COLUMN on a column that an index includes; without this line Up fails at the next
            // statement. The name and table must match the existing index exactly, or the drop
            // itself fails.
            migrationBuilder.DropIndex("IX_Groups_CompanyId_ForeignId", "Groups");

            // oldClrType records the previous CLR type, so the change is generated as a
            // nullability change on an int column and not as a type change. nullable: true makes
            // the column accept NULL, which matches the int? Group.ForeignId declared in
            // BuildTargetModel. No default is needed, since every existing row already holds a
            // value.
            migrationBuilder.AlterColumn<int>(
                name: "ForeignId",
                table: "Groups",
                nullable: true,
                oldClrType: typeof(int));

            // The arguments after the column list are schema (null, so the default schema), unique
            // (true) and the filter. The filter leaves rows with a NULL ForeignId out of the
            // index, because a SQL Server unique index otherwise treats NULLs as equal. Example:
            // in one company, two groups with ForeignId NULL are both accepted here, whereas an
            // unfiltered index would reject the second. Two groups with ForeignId 7 in that
            // company are still rejected, while ForeignId 7 in another company is allowed.
            migrationBuilder.CreateIndex("IX_Groups_CompanyId_ForeignId", "Groups", new[]
            {
                "CompanyId",
                "ForeignId"
            }, null, true, "[ForeignId] IS NOT NULL");
        }

        /// <summary>
        /// Reverses Up in the same drop, alter, recreate order. It can only complete once the data
        /// fits the stricter shape again: every Groups row needs a ForeignId, and the values must
        /// be unique per company once the filter is gone.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropped first for the same reason as in Up: the filtered index still references
            // ForeignId and would block the ALTER COLUMN that follows.
            migrationBuilder.DropIndex("IX_Groups_CompanyId_ForeignId", "Groups");

            // nullable: false together with oldNullable: true restores the NOT NULL column. No
            // default value is passed, so any row that gained a NULL ForeignId while Up was in
            // effect makes the database refuse this change. Such rows have to be given a value or
            // removed before rolling back.
            migrationBuilder.AlterColumn<int>(
                name: "ForeignId",
                table: "Groups",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            // Recreated without a filter, so the index again covers every row; ForeignId is NOT
            // NULL by now, so no NULL rows are left to collide. The (CompanyId, ForeignId) pairs
            // are still unique, because the filtered index enforced that for all non-NULL values
            // while Up was in effect.
            migrationBuilder.CreateIndex("IX_Groups_CompanyId_ForeignId", "Groups", new[]
            {
                "CompanyId",
                "ForeignId"
            }, null, true);
        }

        /// <summary>
        /// Describes the full model as it looks after Up; EF Core exposes it as this migration's
        /// target model. Entities are named by string rather than by CLR type. Within each entity,
        /// properties come before its key, indexes and table name. All relationships are declared
        /// in a second pass further down, after every entity they point to has been declared.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // MaxIdentifierLength 128 is SQL Server's limit for identifiers, so the key and index
            // names EF Core derives are shortened to fit it. The model-wide IdentityColumn
            // strategy makes integer keys that are generated on add become IDENTITY columns; each
            // such Id below also carries the same annotation individually.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy",
                    Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // ASP.NET Core Identity's role entity, stored in AspNetRoles. ConcurrencyStamp is a
            // concurrency token: an update whose stamp no longer matches the stored row affects no
            // rows, and EF Core then raises a concurrency exception instead of overwriting the
            // newer change.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRole", b =>
            {
                b.Property<string>("Id")
                    .ValueGeneratedOnAdd();

                b.Property<string>("ConcurrencyStamp")
                    .IsConcurrencyToken();

                b.Property<string>("Name")
                    .HasMaxLength(256);

                b.Property<string>("NormalizedName")
                    .HasMaxLength(256);

                b.HasKey("Id");

                // Unique only among roles that have a NormalizedName. The filter excludes NULLs,
                // so any number of roles without one may exist, while two roles holding the same
                // NormalizedName are rejected.
                b.HasIndex("NormalizedName")
                    .IsUnique()
                    .HasName("RoleNameIndex")
                    .HasFilter("[NormalizedName] IS NOT NULL");

                b.ToTable("AspNetRoles");
            });

            // Role claims get an int IDENTITY key that SQL Server fills in on insert, so any Id
            // value EF Core holds before saving is temporary. RoleId is required and indexed to
            // back its foreign key to AspNetRoles.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ClaimType");

                b.Property<string>("ClaimValue");

                b.Property<string>("UserId")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("UserId");

                b.ToTable("AspNetUserClaims");
            });

            // External logins have no surrogate key. The pair (LoginProvider, ProviderKey)
            // identifies a row, so a given key from a given provider can be linked to only one
            // user. Both are string key columns with no max length, so EF Core's SQL Server
            // mapping gives them the nvarchar(450) width it uses for keys.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
            {
                b.Property<string>("LoginProvider");

                b.Property<string>("ProviderKey");

                b.Property<string>("ProviderDisplayName");

                b.Property<string>("UserId")
                    .IsRequired();

                b.HasKey("LoginProvider", "ProviderKey");

                b.HasIndex("UserId");

                b.ToTable("AspNetUserLogins");
            });

            // A pure link table between users and roles: the composite key (UserId, RoleId) stops
            // the same role being granted twice to one user. The separate RoleId index serves
            // lookups by role, which the key cannot serve because it is led by UserId.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
            {
                b.Property<string>("UserId");

                b.Property<string>("RoleId");

                b.HasKey("UserId", "RoleId");

                b.HasIndex("RoleId");

                b.ToTable("AspNetUserRoles");
            });

            // Tokens are keyed by user, provider and token name together, so each user holds at
            // most one value per (LoginProvider, Name) pair. A second insert with the same three
            // values is rejected.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
            {
                b.Property<string>("UserId");

                b.Property<string>("LoginProvider");

                b.Property<string>("Name");

                b.Property<string>("Value");

                b.HasKey("UserId", "LoginProvider", "Name");

                b.ToTable("AspNetUserTokens");
            });

            // One row per acceptance record of a user application; the relationships below tie
            // ApplicationId to UserApplication, not to Application. RoleId is int? and therefore
            // optional, while UserId is required. Note is capped at 255 characters. The three
            // single-column indexes back the three foreign keys declared later.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

            // Assigns an Identity role to a user within one company. ApplicationUserId and
            // IdentityRoleId are required strings and CompanyId is a non-null Guid, so all three
            // links are mandatory. The relationship section cascades each of them, so deleting the
            // user, the company or the role also deletes these rows.
            modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ApplicationUserId")
                    .IsRequired();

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

            // A configurable application type. Of its many columns, only CategoryId (required) and
            // HrEventDefinitionId (optional) become foreign keys, and only those two are indexed.
            // String properties here without HasMaxLength, such as Color and the email bodies, map
            // to nvarchar(max) on SQL Server.
            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("AcceptanceType");

                // One bool per weekday. Each maps to a non-null bit column, so every row carries
                // an explicit true or false for every day.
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

                // The email settings follow one pattern per message kind: a body string, a bool
                // ending in Disabled, a SubTitle string and a Title string.
                // EmailHtmlAcceptanceDeputy and EmailHtmlAcceptanceDeputyForce are separate kinds,
                // each with its own four columns. A new kind in the entity needs its four columns
                // added by a later migration.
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

                // HrEventDefinitionId is int?, so an application type may have no HR event
                // definition. The relationship below gives this link no OnDelete.
                b.Property<int?>("HrEventDefinitionId");

                b.Property<string>("Icon")
                    .HasMaxLength(254);

                // Name is the only required string of Application and is limited to 254
                // characters, like Description and Icon. SQL Server rejects a longer value on
                // insert or update instead of cutting it short.
                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(254);

                b.Property<bool>("NotEarlierThanTheCurrentMonth");

                b.Property<int>("NoteAcceptance");

                b.Property<int>("NoteReject");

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

            // Per-application list of acceptance steps. Order is a short, stored as smallint, so
            // it ranges from -32768 to 32767. No unique index covers (ApplicationId, Order), so
            // two steps of one application may share an Order value, and the schema then does not
            // fix their relative order.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("ApplicationId");

                b.Property<short>("Order");

                b.Property<int>("Type");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.ToTable("ApplicationAcceptanceQueue");
            });

            // Keyed by (ApplicationId, RoleId), so a role can appear at most once in one
            // application's path; its position is held in Order, a plain int with no uniqueness.
            // The extra RoleId index serves lookups from the role side, which the key, led by
            // ApplicationId, cannot serve.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
            {
                b.Property<int>("ApplicationId");

                b.Property<int>("RoleId");

                b.Property<int>("Order");

                b.HasKey("ApplicationId", "RoleId");

                b.HasIndex("RoleId");

                b.ToTable("ApplicationAcceptanceRolePath");
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationCategory", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<bool>("Active");

                b.Property<Guid>("CompanyId");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(254);

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.ToTable("ApplicationCategories");
            });

            // Email records for a user application. CreatedDate is required, while WasSendDate is
            // DateTime? and WasSendTo is a string, so both may be NULL. UserId is an optional
            // string that the relationships below tie to AspNetUsers without a cascade.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

            // Link between an application type and a Group, with its own IDENTITY key instead of a
            // composite one. Both indexes are single-column and non-unique, so the schema does not
            // stop the same (ApplicationId, GroupId) pair from being stored twice.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationGroupVisibility", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("ApplicationId");

                b.Property<int>("GroupId");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.HasIndex("GroupId");

                b.ToTable("ApplicationGroupVisibility");
            });

            // Company-scoped role. Unlike IdentityRole, it has an int IDENTITY key, and its
            // NormalizedName has no unique index, so the database lets two roles of one company
            // share a name. CompanyId is the only indexed column.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

            // Many-to-many link between ApplicationRole and ApplicationUser. The composite key
            // makes each pairing unique. ApplicationUserId is a string inside a key, so it takes
            // the nvarchar(450) key width on SQL Server.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
            {
                b.Property<int>("ApplicationRoleId");

                b.Property<string>("ApplicationUserId");

                b.HasKey("ApplicationRoleId", "ApplicationUserId");

                b.HasIndex("ApplicationUserId");

                b.ToTable("ApplicationRoleApplicationUser");
            });

            // The key spans three ints, so the same role and HR component can be linked more than
            // once as long as ParentId differs. For example, (5, 9, 0) and (5, 9, 12) can coexist,
            // while a second (5, 9, 12) is rejected. ParentId is not nullable, so every row
            // carries some int value there.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
            {
                b.Property<int>("ApplicationRoleId");

                b.Property<int>("HrComponentModelId");

                b.Property<int>("ParentId");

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
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("ApplicationId");

                b.Property<int>("ApplicationRoleId");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.HasIndex("ApplicationRoleId");

                b.ToTable("ApplicationRoleVisibility");
            });

            // Application user, stored in the Identity table AspNetUsers with extra profile
            // columns. As with roles, ConcurrencyStamp is a concurrency token, so two edits of the
            // same user that start from the same stamp cannot both succeed. BirthDate is a
            // non-nullable DateTime and needs a value in every row; FirstLogin, LastLogin and
            // LockoutEnd are nullable.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUser", b =>
            {
                b.Property<string>("Id")
                    .ValueGeneratedOnAdd();

                b.Property<int>("AccessFailedCount");

                b.Property<DateTime>("BirthDate");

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

                // EmailIndex is not unique: several users may share a NormalizedEmail, so a lookup
                // by email can return more than one row.
                b.HasIndex("NormalizedEmail")
                    .HasName("EmailIndex");

                // UserNameIndex is unique but filtered. Users without a NormalizedUserName do not
                // block each other, while a second row holding the same NormalizedUserName as an
                // existing one is rejected.
                b.HasIndex("NormalizedUserName")
                    .IsUnique()
                    .HasName("UserNameIndex")
                    .HasFilter("[NormalizedUserName] IS NOT NULL");

                b.ToTable("AspNetUsers");
            });

            // A user's membership in a company, keyed by (ApplicationUserId, CompanyId), so a user
            // belongs to a company at most once. ManagerId is a second, optional reference to
            // AspNetUsers. The per-company Email and UserName sit beside the ones on
            // ApplicationUser itself.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", b =>
            {
                b.Property<string>("ApplicationUserId");

                b.Property<Guid>("CompanyId");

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

            // Deputy period. UserId is required. UserCompanyApplicationUserId and
            // UserCompanyCompanyId together form an optional two-part reference to
            // ApplicationUserCompany, whose key has those two parts. Both are nullable, and SQL
            // Server does not check the reference while either part is NULL. The composite index
            // lists them in the same order as the target key.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("ApplicationId");

                b.Property<DateTime>("End");

                b.Property<bool>("FromErp");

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

            // A user's membership in a Group, keyed by (ApplicationUserId, GroupId). Besides the
            // owning user, it holds two more optional references to AspNetUsers, DeputyId and
            // ManagerId, each with its own index. The int? columns ending in ErpId take part in no
            // relationship in this model.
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

                b.HasKey("ApplicationUserId", "GroupId");

                b.HasIndex("DeputyId");

                b.HasIndex("GroupId");

                b.HasIndex("ManagerId");

                b.ToTable("ApplicationUserGroup");
            });

            // Stored file content. byte[] maps to varbinary(max) on SQL Server, so the file bytes
            // live in the row itself. Size is a separate non-null long, and DefinitionId is an
            // optional link to AttachmentDefinition.
            modelBuilder.Entity("ePracownik.Core.Models.Attachment", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("DefinitionId");

                b.Property<byte[]>("File");

                b.Property<long>("Size");

                b.Property<string>("Type");

                b.HasKey("Id");

                b.HasIndex("DefinitionId");

                b.ToTable("Attachments");
            });

            // Name is required and limited to 50 characters, shorter than most names in this
            // model. Each definition belongs to one Application through the required
            // ApplicationId.
            modelBuilder.Entity("ePracownik.Core.Models.AttachmentDefinition", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<DateTime>("DateTime");

                b.Property<int?>("UserApplicationAttachmentId");

                b.Property<string>("UserId")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("UserApplicationAttachmentId");

                b.HasIndex("UserId");

                b.ToTable("AttachmentViewHistories");
            });

            // Company keyed by a Guid that is marked as generated on add, with no IDENTITY column;
            // many tables store this Guid as CompanyId. Name and Shortcut are both required and
            // each gets a unique index below, so a second company with the same Name or Shortcut
            // is rejected. Name is limited to 255 characters. Shortcut has no HasMaxLength but is
            // indexed, so it takes the nvarchar(450) width used for indexed strings.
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

                b.HasIndex("Name")
                    .IsUnique();

                b.HasIndex("Shortcut")
                    .IsUnique();

                b.ToTable("Companies");
            });

            // The Group entity as it stands after Up: ForeignId is int?, matching the now nullable
            // column. ParentGroupId is a plain int? that no relationship in this model uses, so
            // the database does not check it against Groups.
            modelBuilder.Entity("ePracownik.Core.Models.Group", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<int?>("ForeignId");

                b.Property<string>("ImportName")
                    .HasMaxLength(255);

                b.Property<string>("Name")
                    .HasMaxLength(255);

                b.Property<int?>("ParentGroupId");

                b.Property<bool>("VisibleForAll");

                b.HasKey("Id");

                // The same index that Up creates: unique per (CompanyId, ForeignId), with rows
                // whose ForeignId is NULL left out. No name is given here, so the convention name
                // IX_Groups_CompanyId_ForeignId applies, which is the name Up and Down use.
                b.HasIndex("CompanyId", "ForeignId")
                    .IsUnique()
                    .HasFilter("[ForeignId] IS NOT NULL");

                b.ToTable("Groups");
            });

            // Links one HrComponentModel (AttributeId) to another (GroupedElementId), with Lp as a
            // plain int. Both references point at the same table, which is why the relationship
            // section cascades only one of them.
            modelBuilder.Entity("ePracownik.Core.Models.HrAttributeToElement", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("AttributeId");

                b.Property<int>("GroupedElementId");

                b.Property<int>("Lp");

                b.HasKey("Id");

                b.HasIndex("AttributeId");

                b.HasIndex("GroupedElementId");

                b.ToTable("HrAttributeToElement");
            });

            // The unique index on HrComponentModelId turns the link to HrComponentModel into a
            // one-to-one: each model has at most one contact row. HrComponentContactGroupId is
            // optional, so a contact may belong to no group.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContact", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContactGroup", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<string>("Name")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.ToTable("HrComponentContactGroups");
            });

            // Dictionary header with only a required Name. Its entries are
            // HrComponentDictionaryValue rows, which the relationships below delete together with
            // the dictionary.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionary", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("Name")
                    .IsRequired();

                b.HasKey("Id");

                b.ToTable("HrComponentDictionaries");
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionaryValue", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("HrComponentDictionaryId");

                b.Property<string>("Value")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("HrComponentDictionaryId");

                b.ToTable("HrComponentDictionaryValue");
            });

            // HR component definition per company. DictionaryId and HrComponentDictionaryId are
            // both int?, but only HrComponentDictionaryId is indexed and tied to
            // HrComponentDictionaries below; DictionaryId is a plain value.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentModel", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

                // Unique per company for rows that have an ElementId. Two components of one
                // company may both lack an ElementId, but ElementId 4 can occur only once per
                // company, while another company may also use 4.
                b.HasIndex("CompanyId", "ElementId")
                    .IsUnique()
                    .HasFilter("[ElementId] IS NOT NULL");

                b.ToTable("HrComponents");
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ApplicationUserId");

                b.Property<int>("HrComponentModelId");

                b.HasKey("Id");

                b.HasIndex("HrComponentModelId");

                // Unique (ApplicationUserId, HrComponentModelId) among rows that have a user, so a
                // user has at most one HrComponentUser per component. Rows with a NULL
                // ApplicationUserId are outside the index and may repeat for the same component.
                // The separate HrComponentModelId index serves lookups by component, which the
                // composite index, led by the user column, cannot.
                b.HasIndex("ApplicationUserId", "HrComponentModelId")
                    .IsUnique()
                    .HasFilter("[ApplicationUserId] IS NOT NULL");

                b.ToTable("HrComponentUser");
            });

            // Value rows of an HrComponentUser. HrComponentUserId is required and
            // HrComponentDictionaryValueId is optional. ParentId, Guid, ErpStatus and
            // OperationType are plain columns with no relationship in this model. StartDate and
            // EndDate are both nullable, so a value may lack either bound or both.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUserValue", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

            // Name and Shortcut are both required and capped at 254 characters, with no unique
            // index, so two definitions of one company may share them. ErpId is a non-null int.
            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinition", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ApplicationUserId");

                b.Property<Guid?>("CompanyId");

                b.Property<string>("File");

                b.Property<bool>("IsActive");

                b.HasKey("Id");

                b.HasIndex("ApplicationUserId");

                b.HasIndex("CompanyId");

                b.ToTable("Licenses");
            });

            // OperationType and Status use an explicit nvarchar(10) instead of the nvarchar(max)
            // that unbounded strings get, so each value must be at most 10 characters; a longer
            // one makes the insert fail. Source, ApplicationUserId and CompanyId are required, so
            // every log row names a user and a company.
            modelBuilder.Entity("ePracownik.Core.Models.Log", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("AdditionalInformation");

                b.Property<string>("ApplicationUserId")
                    .IsRequired();

                b.Property<Guid>("CompanyId");

                b.Property<DateTime>("DateTime");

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

            // Permission entries per company. OrderedPermissionId is an optional reference to
            // another OrderedPermission row, so entries can nest under other entries; a row with
            // NULL there has no parent. IdentityRoleId is required and points at AspNetRoles.
            modelBuilder.Entity("ePracownik.Core.Models.OrderedPermission", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

            // Password policy per company. Its int settings are non-nullable, so every row holds
            // explicit numbers. CompanyId is indexed but not unique, so the schema allows several
            // rows for one company.
            modelBuilder.Entity("ePracownik.Core.Models.PasswordConfig", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ApplicationUserId");

                b.Property<string>("Hash");

                b.HasKey("Id");

                b.HasIndex("ApplicationUserId");

                b.ToTable("PasswordHistories");
            });

            modelBuilder.Entity("ePracownik.Core.Models.PatternDay", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<int?>("ErpId");

                b.Property<bool>("Temp");

                b.Property<string>("Value");

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.ToTable("PatternDayDictionary");
            });

            // Time slot of a PatternDay. StartTime and EndTime are TimeSpan values mapped to SQL
            // Server time, which runs from 00:00:00 to 23:59:59.9999999, so a negative TimeSpan or
            // one of a day or more cannot be stored. Index is a plain int with no unique index,
            // and DictionaryId is a required link to PatternDayDictionary.
            modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("DayId");

                b.Property<int>("DictionaryId");

                b.Property<TimeSpan>("EndTime");

                b.Property<int>("Index");

                b.Property<TimeSpan>("StartTime");

                b.Property<long?>("WorkTimeTicks");

                b.HasKey("Id");

                b.HasIndex("DayId");

                b.HasIndex("DictionaryId");

                b.ToTable("PatternDayTimeDefinition");
            });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

            // Assignment of a user to a PatternPeriod, keyed by (PatternPeriodId, UserId, Guid).
            // Because Guid is part of the key, the same user can be assigned to the same period
            // several times, each with its own Guid; only an exact repeat of all three parts is
            // rejected. Guid is not marked as generated, so the code adding a row must set a
            // distinct one for each assignment. StartDate is required; EndDate, GlobalStartDate
            // and GlobalEndDate may be NULL.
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

            // Places a PatternDay into a PatternPeriod. With Guid in the key, one day can appear
            // in one period more than once, and Index holds a plain int for each placement. The
            // PatternDayId index serves lookups from the day side.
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

            modelBuilder.Entity("ePracownik.Core.Models.ResetPasswordToken", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ApplicationUserId");

                b.Property<DateTime>("Released");

                b.Property<string>("Token");

                b.Property<bool>("WasUsed");

                b.HasKey("Id");

                b.HasIndex("ApplicationUserId");

                b.ToTable("ResetPasswordTokens");
            });

            // CompanyId here is a string column, while the relationship further down uses the
            // nullable Guid CompanyId1. Only CompanyId1 is indexed and checked against Companies;
            // this model ties the string value to no table.
            modelBuilder.Entity("ePracownik.Core.Models.Security", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<bool>("CanDownloadPdf");

                b.Property<string>("CompanyId");

                b.Property<Guid?>("CompanyId1");

                b.Property<bool>("TablePaymantModule");

                b.HasKey("Id");

                b.HasIndex("CompanyId1");

                b.ToTable("Securities");
            });

            modelBuilder.Entity("ePracownik.Core.Models.Settlement", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("AcceptanceRoleId");

                b.Property<string>("AcceptanceUserId");

                b.Property<int>("ApplicationId");

                b.Property<DateTime>("Date");

                b.Property<string>("Description")
                    .HasMaxLength(255);

                b.Property<int?>("ErpId");

                b.Property<int>("ErpStatus");

                b.Property<string>("Number");

                // decimal(6, 2) holds six digits in total, two of them after the point, so the
                // largest rate is 9999.99. A value of 10000 or more does not fit, and digits
                // beyond the second decimal place are not kept.
                b.Property<decimal>("RatePerHour")
                    .HasColumnType("decimal(6, 2)");

                b.Property<int>("Status");

                // time(0) keeps whole seconds only, unlike the plain time used for
                // PatternDayTimeDefinition; any fraction of a second in the TimeSpan is not
                // stored.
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
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

            modelBuilder.Entity("ePracownik.Core.Models.Translation", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

            // A user's filed application. OwnerId is required, while AcceptanceUserId, DeputyId
            // and AcceptanceRoleId are optional; all four are indexed and become foreign keys
            // below. Status and ErpStatus are required strings, unlike the int Status columns of
            // AcceptanceHistory and Settlement. Substantiation is capped at 255 characters.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("AcceptanceRoleId");

                b.Property<string>("AcceptanceUserId");

                b.Property<int>("ApplicationId");

                b.Property<DateTime>("CreatedDate");

                b.Property<bool>("DeputyAccepted");

                b.Property<string>("DeputyId");

                b.Property<string>("DisplayName");

                b.Property<DateTime>("EndDate");

                b.Property<string>("ErpError");

                b.Property<string>("ErpStatus")
                    .IsRequired();

                b.Property<Guid?>("Guid");

                b.Property<string>("OwnerId")
                    .IsRequired();

                b.Property<int?>("PlannedWorkDays");

                b.Property<DateTime>("StartDate");

                b.Property<string>("Status")
                    .IsRequired();

                b.Property<string>("Substantiation")
                    .HasMaxLength(255);

                // TimeStart and TimeEnd are nullable time(0) columns: a row may have no times at
                // all, and when present they keep whole seconds only.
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

            // Same shape as ApplicationAcceptanceQueue plus a Done bool. Here, however,
            // ApplicationId points at UserApplication rather than at Application, as the
            // relationships below show.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("ApplicationId");

                b.Property<bool>("Done");

                b.Property<short>("Order");

                b.Property<int>("Type");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.ToTable("UserApplicationAcceptanceQueue");
            });

            // AttachmentId is required, while UserApplicationId is int?, so an attachment row can
            // exist without an application. FileName is required and unbounded, so it maps to
            // nvarchar(max).
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAttachment", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

            // ApplicationId here is tied to ApplicationEmailActivity, not to Application or
            // UserApplication. Guid and Token are required Guids with no index and no value
            // generation, so the code creating a row supplies both.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("ApplicationId");

                b.Property<DateTime>("CreatedDate");

                b.Property<Guid>("Guid");

                b.Property<Guid>("Token");

                b.Property<int>("TokenType");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.ToTable("UserApplicationEmailToken");
            });

            // Maps a user to an int ForeignId per company. Unlike in Groups, ForeignId is
            // non-nullable, and its unique index over (ForeignId, CompanyId) has no filter, so
            // every row takes part: a company cannot use the same ForeignId in two rows.
            // ApplicationUserId is optional, so rows without a user still count toward that
            // uniqueness.
            modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ApplicationUserId");

                b.Property<Guid>("CompanyId");

                b.Property<bool>("ForceSynchronization");

                b.Property<int>("ForeignId");

                b.HasKey("Id");

                b.HasIndex("ApplicationUserId");

                b.HasIndex("ForeignId", "CompanyId")
                    .IsUnique();

                b.ToTable("UserForeignIds");
            });

            // The unique index on ApplicationUserId allows at most one photo row per user, which
            // the WithOne relationship below relies on. All five string columns are required, so a
            // row cannot be saved while any of them is NULL.
            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

            // Daily work-time row of a user in a company. Entrance, Exit and their Original
            // counterparts are nullable time(0) values, so each may be missing independently. Type
            // is a required string of at most 255 characters.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTime", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<DateTime>("Date");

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

            // Stands alone, with no index and no foreign key, so CompanyId is not checked against
            // Companies. Nothing limits the table to one row per (CompanyId, Module). Module is
            // required and LastKey is optional.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeBackground", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                        Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<string>("LastKey");

                b.Property<DateTime>("LastModified");

                b.Property<string>("Module")
                    .IsRequired();

                b.HasKey("Id");

                b.ToTable("WorkTimeBackground");
            });

            // Second pass: relationships, declared once every entity above exists in the model.
            // OnDelete(Cascade) makes the database delete dependent rows with their principal.
            // OnDelete(Restrict) makes it refuse to delete a principal that still has dependents.
            // Where an optional link has no OnDelete, EF Core's default for optional relationships
            // applies: the database gets no cascading action, and EF Core only sets the key of
            // dependents it is tracking to NULL.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
            {
                // Deleting a role also deletes its claims. AspNetUserRoles,
                // AdditionalUserPermissions, ApplicationRolePermission and OrderedPermissions rows
                // that name the role are cascaded the same way below.
                b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                    .WithMany()
                    .HasForeignKey("RoleId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            // Claims, logins and tokens are tied to ApplicationUser rather than to Identity's base
            // user type, and each is deleted with its user.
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

            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
            {
                // Both required links cascade here, so deleting a UserApplication or a user
                // deletes the matching acceptance history. SQL Server accepts this because
                // UserApplication's own links to AspNetUsers are Restrict, so AspNetUsers reaches
                // this table along one cascading path only.
                b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                    .WithMany("Acceptances")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(DeleteBehavior.Cascade);

                // RoleId is optional and has no OnDelete, so deleting an ApplicationRole does not
                // cascade here. The database refuses that delete while history rows still point at
                // the role, unless EF Core has those rows loaded and sets their RoleId to NULL
                // first.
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

            // Deleting a category deletes its application types. The cascades below carry that on
            // to their acceptance queues, role paths, attachment definitions and user
            // applications. The GroupVisibility and RoleVisibility links are Restrict, so an
            // application type that still has such rows cannot be deleted. HrEventDefinition is an
            // optional link without OnDelete.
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

            // Cascades from the application but is Restrict from the role. Companies already
            // cascades both to Applications (through ApplicationCategories) and to
            // ApplicationRoles, and SQL Server rejects a table that one delete would reach along
            // two cascading paths. So an ApplicationRole that still appears in some path cannot be
            // deleted until those rows are gone.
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

            // The reverse of the role path: here the Group link cascades and the Application link
            // is Restrict. Deleting a group clears its visibility rows, while deleting an
            // application type that still has visibility rows is refused. Both ends are reached
            // from Companies, so only one of them may cascade.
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

            // Same split as for group visibility: deleting an ApplicationRole deletes these rows,
            // while deleting the Application is refused as long as any remain.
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

            // The owning user and the company both cascade, so a membership row goes when either
            // is deleted. Manager is a second link to AspNetUsers and is Restrict, since SQL
            // Server does not allow a second cascading path from AspNetUsers into this table. A
            // user who is still stored as ManagerId here cannot be deleted until that value is
            // changed.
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

            // Two optional links without OnDelete: ApplicationId to UserApplication, and the
            // two-part reference to ApplicationUserCompany. That reference lists its columns in
            // the order of the target's key (ApplicationUserId, CompanyId). Only the User link
            // cascades.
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

            // Only the ApplicationUserId and GroupId links cascade. ManagerRef is Restrict and
            // DeputyRef has no OnDelete, so the database refuses to delete a user whose Id is
            // still stored as ManagerId or DeputyId in some membership row, unless those
            // references are cleared first.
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

            // Both ends point at HrComponentModel, and SQL Server allows only one cascading path
            // from a table into another, so Attribute cascades while GroupedElement is Restrict.
            // Deleting a component that some row uses as GroupedElement is refused; deleting one
            // used as Attribute removes those link rows.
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

                // WithOne, together with the unique index on HrComponentModelId, makes this a
                // one-to-one link. The HasForeignKey overload names the dependent type, because in
                // a one-to-one EF Core cannot tell from the links alone which side holds the key.
                // Deleting the model deletes its contact row.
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

            // The user link is optional and has no OnDelete, so deleting a user does not delete
            // their HrComponentUser rows in the database. Those rows block the delete unless their
            // ApplicationUserId is cleared first. The component link cascades.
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

            // Logs cascade from both users and companies. SQL Server accepts this because
            // AspNetUsers and Companies reach Logs by separate single paths, and neither of them
            // cascades into the other.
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

                // A self-reference with no OnDelete. The database refuses to delete a parent entry
                // while child entries still name it, unless EF Core clears their
                // OrderedPermissionId first. SQL Server does not accept a cascade on a
                // self-reference in any case.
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

            // No OnDelete on this optional link, so password history is not deleted with its user
            // in the database. It blocks the user delete unless EF Core clears ApplicationUserId
            // on the tracked rows first.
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

            // PatternDays and PatternDayDictionary both cascade from Companies, so only one of
            // these links may cascade, and it is the day. A dictionary entry still used by a time
            // definition cannot be deleted.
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

            // Restrict from Companies: PatternPeriodPatternDay is already reached from Companies
            // through PatternDays, so a cascade here would give it a second path. As a result, a
            // company that still has pattern periods cannot be deleted until those periods are
            // removed. Removing a period in turn deletes its user assignments and day placements.
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", b =>
            {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("PatternPeriods")
                    .HasForeignKey("CompanyId")
                    .OnDelete(DeleteBehavior.Restrict);
            });

            // An assignment is deleted when either its period or its user is deleted.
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

            // Both links cascade, which SQL Server accepts because PatternPeriods does not cascade
            // from Companies. Deleting a day or a period therefore removes its placements.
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

            // Links Security to Companies through CompanyId1 only. The link has no OnDelete, so
            // the database refuses to delete a company still named here, unless EF Core clears
            // CompanyId1 on the tracked rows first.
            modelBuilder.Entity("ePracownik.Core.Models.Security", b =>
            {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId1");
            });

            // A settlement is deleted with its UserApplication or with its user. The role link is
            // optional and has no cascade.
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

            // The user link is Restrict because Settlements already cascade from AspNetUsers and
            // this table cascades from Settlements, so a cascading user link would be a second
            // path. A user still recorded in some history row therefore cannot be deleted while
            // that row exists.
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

            modelBuilder.Entity("ePracownik.Core.Models.Translation", b =>
            {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("EDictionaries")
                    .HasForeignKey("CompanyId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            // None of the three user links cascades. Owner, Deputy and AcceptanceUser are
            // Restrict, so a user named in any of those columns cannot be deleted while that
            // application exists. The link to the application type cascades, and the role link is
            // optional without OnDelete.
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

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "Deputy")
                    .WithMany("DeputyApplications")
                    .HasForeignKey("DeputyId")
                    .OnDelete(DeleteBehavior.Restrict);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "Owner")
                    .WithMany("UserApplications")
                    .HasForeignKey("OwnerId")
                    .OnDelete(DeleteBehavior.Restrict);
            });

            // The per-application queue rows are deleted together with their UserApplication.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", b =>
            {
                b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                    .WithMany("AcceptanceQueue")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            // The Attachment link cascades, so deleting an Attachment deletes the rows that use
            // it. The UserApplication link is optional with no OnDelete, so the database refuses
            // to delete an application while attachment rows still name it, unless EF Core clears
            // UserApplicationId on the rows it tracks.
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

            // Tokens are deleted with their ApplicationEmailActivity, which is itself deleted with
            // its UserApplication. Removing a user application therefore clears its emails and
            // their tokens in one cascade chain.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationEmailActivity", "Application")
                    .WithMany("Tokens")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            // Optional link with no OnDelete, so the database refuses to delete a user while
            // UserForeignIds rows still name them, unless EF Core clears those keys first.
            modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationUser")
                    .WithMany("ForeignIds")
                    .HasForeignKey("ApplicationUserId");
            });

            // A one-to-one link with cascade. The unique ApplicationUserId index guarantees a
            // single photo per user, and deleting the user deletes the photo.
            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithOne("Photo")
                    .HasForeignKey("ePracownik.Core.Models.UserPhoto", "ApplicationUserId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            // Work-time rows cascade from both Companies and AspNetUsers. Each of those tables
            // reaches WorkTimes by a single path, so SQL Server accepts both cascades.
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
        }
    }
}

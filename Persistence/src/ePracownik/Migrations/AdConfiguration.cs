/*
 * Adds two company sign-in settings, LoginAdConfig and LoginDomain, to the Companies table, and
 * Down removes them again. Up and Down change only those two columns. BuildTargetModel describes
 * every entity, key, index and relationship as the database should look once Up has run, and EF
 * hands that model to the SQL generator when it turns Up into SQL. The snapshot runs in two
 * passes: first each entity's columns, keys and indexes, then each entity's relationships and
 * delete behaviour. The two column definitions in Up must stay in step with the Company block of
 * the snapshot.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <summary>
    /// The id in the Migration attribute starts with a timestamp, and migrations apply in id order.
    /// Renaming the id makes an already-updated database treat this migration as not yet applied.
    /// </summary>
    [DbContext(typeof(AppDbContext))]
    [Migration("20200401113639_AdConfiguration")]
    public class AdConfiguration : Migration
    {
        /// <summary>
        /// Up adds the two directory sign-in settings to Companies. The migration is applied once
        /// per database and recorded under the id in the Migration attribute.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // This column is NOT NULL with default 0, so every company that already exists gets 0.
            // Without a default, SQL Server refuses to add a NOT NULL column to a table that
            // already has rows. Code reading LoginAdConfig sees 0 for all companies created before
            // this migration.
            migrationBuilder.AddColumn<int>(
                name: "LoginAdConfig",
                table: "Companies",
                nullable: false,
                defaultValue: 0);

            // This column is nullable, so every existing company gets NULL here and readers must
            // handle NULL as well as an empty string. It becomes nvarchar(255), which matches
            // LoginDomain in the target model below.
            migrationBuilder.AddColumn<string>(
                name: "LoginDomain",
                table: "Companies",
                maxLength: 255,
                nullable: true);
        }

        /// <summary>
        /// Down drops both columns and their values. Running Up again brings LoginAdConfig back as
        /// 0 and LoginDomain as NULL, not as the values they had before.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Neither column carries an index or key, so the two drops can run in either order.
            migrationBuilder.DropColumn(
                name: "LoginAdConfig",
                table: "Companies");

            // Before dropping a column, EF's SQL Server generator first drops any default
            // constraint on it. That matters for LoginAdConfig, which got a default of 0 in Up.
            // LoginDomain has no default.
            migrationBuilder.DropColumn(
                name: "LoginDomain",
                table: "Companies");
        }

        /// <summary>
        /// This is the full model as it stands after Up has run. It must agree with Up:
        /// LoginAdConfig as a non-null int, and LoginDomain as a nullable string of at most 255.
        /// </summary>
        protected override void BuildTargetModel(Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            // 128 is SQL Server's limit for object names, so key and index names longer than that
            // are shortened to fit. IdentityColumn makes int keys marked ValueGeneratedOnAdd into
            // IDENTITY columns unless an entity says otherwise.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Entities in this snapshot are named by string, not by CLR type, so it records only
            // the table shape and still compiles if a class is renamed or removed. This first pass
            // lists columns, keys and indexes, and the relationships follow in a second pass
            // further down.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRole", b =>
                {
                    // The string key is not an IDENTITY column. Its value is set when the row is
                    // added, not by SQL Server.
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    // A concurrency token is checked on update. Saving with a stale stamp updates
                    // no row, and EF raises a concurrency exception instead of overwriting.
                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken();

                    // The column is nvarchar(256) NULL. A role name of 257 characters fails on
                    // save, and a role may have no name at all.
                    b.Property<string>("Name")
                        .HasMaxLength(256);

                    // RoleNameIndex is built on this column, not on Name. Two roles whose names
                    // normalize to the same value therefore cannot both be stored, even when their
                    // Name values differ.
                    b.Property<string>("NormalizedName")
                        .HasMaxLength(256);

                    // Id has no max length, but SQL Server cannot use nvarchar(max) in a key, so
                    // EF maps it to nvarchar(450). Every string column that refers to a role gets
                    // the same width.
                    b.HasKey("Id");

                    // The filtered unique index makes role names unique once normalized, while
                    // still allowing several roles with no name.
                    b.HasIndex("NormalizedName")
                        .IsUnique()
                        .HasName("RoleNameIndex")
                        .HasFilter("[NormalizedName] IS NOT NULL");

                    b.ToTable("AspNetRoles");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    // SQL Server assigns the value on insert, starting at 1, and EF reads it back
                    // into the entity after the save. Every int Id marked IdentityColumn below
                    // behaves the same way.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // ClaimType and ClaimValue have no max length, so both become nvarchar(max)
                    // NULL. An nvarchar(max) column cannot be an index key column.
                    b.Property<string>("ClaimType");

                    b.Property<string>("ClaimValue");

                    // Required makes RoleId NOT NULL, so a claim cannot be saved without a role.
                    // Because it is indexed and a foreign key, it is nvarchar(450) rather than
                    // nvarchar(max).
                    b.Property<string>("RoleId")
                        .IsRequired();

                    b.HasKey("Id");

                    // EF adds one index per foreign key column by convention. This one serves
                    // lookups of a role's claims and the cascade delete from AspNetRoles.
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

                    // NOT NULL, with a cascade from AspNetUsers in the second pass, so a user
                    // claim exists only as long as its user does.
                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetUserClaims");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
                {
                    // As parts of the key, LoginProvider and ProviderKey are NOT NULL even without
                    // IsRequired, and neither may change once the row exists.
                    b.Property<string>("LoginProvider");

                    b.Property<string>("ProviderKey");

                    // The display name is optional and unbounded. It is not part of the key, so
                    // changing it keeps the row's identity.
                    b.Property<string>("ProviderDisplayName");

                    b.Property<string>("UserId")
                        .IsRequired();

                    // The key is the provider plus the provider's key, so one external account can
                    // be attached to only one user.
                    b.HasKey("LoginProvider", "ProviderKey");

                    // The key leads with LoginProvider, so listing all logins of one user needs
                    // this separate index.
                    b.HasIndex("UserId");

                    b.ToTable("AspNetUserLogins");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("RoleId");

                    // The composite key stops the same role being granted twice to one user. The
                    // second insert fails with a key violation instead of adding a duplicate.
                    b.HasKey("UserId", "RoleId");

                    // The key already starts with UserId, so lookups by user use the key itself.
                    // This index covers lookups and cascade deletes by role.
                    b.HasIndex("RoleId");

                    b.ToTable("AspNetUserRoles");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("LoginProvider");

                    b.Property<string>("Name");

                    // Value is unbounded and nullable, and only the three key columns identify the
                    // row.
                    b.Property<string>("Value");

                    // The key allows one token per user, provider and token name, so writing the
                    // same token again replaces the value rather than adding a row.
                    b.HasKey("UserId", "LoginProvider", "Name");

                    b.ToTable("AspNetUserTokens");
                });

            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // DateTime maps to datetime2 NOT NULL, so a row saved without setting it
                    // stores DateTime.MinValue rather than NULL.
                    b.Property<System.DateTime>("DateTime");

                    // This is an int, not an int?, so DelegationId is NOT NULL and every history
                    // row must belong to a delegation.
                    b.Property<int>("DelegationId");

                    b.Property<string>("Note")
                        .HasMaxLength(255);

                    // The int? type makes RoleId nullable, so a history row may name no role, and
                    // the relationship to ApplicationRoles below is optional.
                    b.Property<int?>("RoleId");

                    // Status is stored as a plain int, and the model puts no range or check on it.
                    b.Property<int>("Status");

                    // Required and indexed, so nvarchar(450) NOT NULL.
                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("DelegationId");

                    b.HasIndex("RoleId");

                    b.HasIndex("UserId");

                    b.ToTable("AcceptanceDelegationHistory");
                });

            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // NOT NULL int, so each acceptance history row belongs to exactly one request
                    // and cannot be saved without one.
                    b.Property<int>("ApplicationId");

                    b.Property<System.DateTime>("DateTime");

                    // Note is capped at 255, so a longer note fails on save rather than being cut
                    // short.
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

            modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // NOT NULL and indexed, so nvarchar(450). Together with the cascade in the
                    // second pass, a permission row cannot outlive its user.
                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    // Guid maps to uniqueidentifier NOT NULL, the same type as the Companies key
                    // it refers to.
                    b.Property<Guid>("CompanyId");

                    b.Property<string>("IdentityRoleId")
                        .IsRequired();

                    // bit NOT NULL, so a permission row always holds true or false and never NULL.
                    b.Property<bool>("IsParent");

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    // Only the surrogate Id is unique, so the database allows the same user,
                    // company and identity role combination to be stored more than once.
                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.HasIndex("CompanyId");

                    b.HasIndex("IdentityRoleId");

                    b.ToTable("AdditionalUserPermissions");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // AcceptanceType, like the other plain int settings on this table, has no
                    // range or check in the model.
                    b.Property<int>("AcceptanceType");

                    // Each weekday has its own bit NOT NULL column rather than one combined value.
                    // A query about one day reads one column, and all seven are always present.
                    b.Property<bool>("BlockFriday");

                    b.Property<bool>("BlockMonday");

                    b.Property<bool>("BlockSaturday");

                    b.Property<bool>("BlockSunday");

                    b.Property<bool>("BlockThursday");

                    b.Property<bool>("BlockTuesday");

                    b.Property<bool>("BlockWednesday");

                    b.Property<int>("CategoryId");

                    // Color has no max length, so it is nvarchar(max) NULL.
                    b.Property<string>("Color");

                    b.Property<int>("DateType");

                    // The diet amount and the four per-kilometre amounts here use decimal(18, 4),
                    // the same type as the matching columns on Delegations, so copying a value
                    // from one to the other keeps every decimal place.
                    b.Property<decimal>("DelegationDietAmount")
                        .HasColumnType("decimal(18, 4)");

                    // No relationship in the second pass uses DelegationElementId, so the database
                    // does not check that it refers to any row.
                    b.Property<int?>("DelegationElementId");

                    b.Property<decimal>("DelegationKmCarBiggerAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<decimal>("DelegationKmCarSmallerAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<decimal>("DelegationKmMopedAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<decimal>("DelegationKmMotorcycleAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<bool>("DeputyAcceptanceRequired");

                    b.Property<int>("DeputyAccess");

                    // Description is capped at 254, the same as Name and Icon on this table.
                    b.Property<string>("Description")
                        .HasMaxLength(254);

                    // Each email kind has a body, a Title, a SubTitle and a Disabled flag. The
                    // three texts are nvarchar(max) NULL and the flag is bit NOT NULL, so a
                    // template can be empty while its flag still holds a value.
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

                    // Optional link to HrEventDefinitions with no delete behaviour. A definition
                    // still named by an Application cannot be deleted unless EF has that
                    // Application loaded and can set the key to null.
                    b.Property<int?>("HrEventDefinitionId");

                    b.Property<string>("Icon")
                        .HasMaxLength(254);

                    // ImportScheduleName is plain unbounded text with no relationship or index.
                    b.Property<string>("ImportScheduleName");

                    // The name is required and capped at 254 characters, while most other names
                    // here allow 255.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(254);

                    b.Property<bool>("NotEarlierThanTheCurrentMonth");

                    b.Property<int>("NoteAcceptance");

                    b.Property<int>("NoteReject");

                    // int? keeps NULL separate from 0, so code reading NumberOfDaysBack must
                    // handle both.
                    b.Property<int?>("NumberOfDaysBack");

                    // PrintHtml is unbounded nvarchar(max) NULL.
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

                    // Neither VacationBalanceId nor VacationBalanceParentId is used by any
                    // relationship, so the database does not check them.
                    b.Property<int?>("VacationBalanceId");

                    b.Property<int?>("VacationBalanceParentId");

                    b.Property<bool>("WorkTimeConflict");

                    // Applications holds the request types. Submitted requests are rows of
                    // UserApplications, which point back here through their ApplicationId.
                    b.HasKey("Id");

                    // Indexed because CategoryId is the foreign key that the cascade from
                    // ApplicationCategories follows.
                    b.HasIndex("CategoryId");

                    b.HasIndex("HrEventDefinitionId");

                    b.ToTable("Applications");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationRolePath", b =>
                {
                    // ApplicationId and RoleId are both key parts, so both are NOT NULL without
                    // IsRequired.
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    // Order is an int NOT NULL, which is wider than the short Order used by the
                    // queue tables.
                    b.Property<int>("Order");

                    // The key makes a role appear at most once in one Application's path. Order
                    // gives its position, and no index keeps two roles from sharing an Order.
                    b.HasKey("ApplicationId", "RoleId");

                    // The key leads with ApplicationId, so this index serves lookups by role and
                    // the Restrict check run when a role is deleted.
                    b.HasIndex("RoleId");

                    b.ToTable("ApplicationAcceptanceDelegationRolePath");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", b =>
                {
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    b.Property<int>("Order");

                    // Same key shape as the delegation path. A role can appear at most once in an
                    // Application's work-time path, whether or not it is in the other paths.
                    b.HasKey("ApplicationId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("ApplicationAcceptanceDelegationWorkTimeRolePath");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // NOT NULL and cascading from Applications, so every queue step belongs to one
                    // Application and is removed with it.
                    b.Property<int>("ApplicationId");

                    // Order is a short, so a queue position can be at most 32767.
                    b.Property<short>("Order");

                    // Type is a plain int with no range in the model.
                    b.Property<int>("Type");

                    b.HasKey("Id");

                    // Only ApplicationId is indexed. Nothing unique spans ApplicationId and Order,
                    // so two steps of one Application may share a position.
                    b.HasIndex("ApplicationId");

                    b.ToTable("ApplicationAcceptanceQueue");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
                {
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    b.Property<int>("Order");

                    // Each of the three path tables has its own key, so one role can sit in any
                    // combination of the acceptance, delegation and work-time paths of the same
                    // Application.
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

                    b.Property<Guid>("CompanyId");

                    // Required and capped at 254. Nothing makes the name unique, so two categories
                    // in one company may share it.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(254);

                    b.HasKey("Id");

                    // Indexed for the company foreign key, whose cascade removes the categories
                    // along with their company.
                    b.HasIndex("CompanyId");

                    b.ToTable("ApplicationCategories");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationAcceptanceRoleQueue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    // An int? link with no navigation on this side and no delete behaviour. A role
                    // still named in a delegation queue cannot be deleted unless EF has those rows
                    // loaded.
                    b.Property<int?>("ApplicationRoleId");

                    // smallint, like the Order of the other queue tables, so positions run at most
                    // to 32767.
                    b.Property<short>("Order");

                    b.Property<int>("Type");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("ApplicationRoleId");

                    b.ToTable("ApplicationDelegationAcceptanceRoleQueue");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationWorkTimeAcceptanceRoleQueue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Unlike the delegation queue above, this work-time queue has no role column.
                    // Its rows carry only ApplicationId, Order and Type.
                    b.Property<int>("ApplicationId");

                    b.Property<short>("Order");

                    b.Property<int>("Type");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.ToTable("ApplicationDelegationWorkTimeAcceptanceRoleQueue");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    // Body is unbounded text and may be NULL.
                    b.Property<string>("Body");

                    // CreatedDate is datetime2 NOT NULL, while WasSendDate below is nullable.
                    b.Property<DateTime>("CreatedDate");

                    b.Property<string>("Note");

                    b.Property<int>("Type");

                    // Optional and indexed, so nvarchar(450) NULL.
                    b.Property<string>("UserId");

                    // WasSendDate is nullable and WasSendTo is unbounded text. The model sets no
                    // rule between them, so either may be filled alone.
                    b.Property<DateTime?>("WasSendDate");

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

                    // Only the surrogate Id is unique, so the same group can be linked to one
                    // Application more than once.
                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("GroupId");

                    b.ToTable("ApplicationGroupVisibility");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationMultipleCreateConfiguration", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Both ids are NOT NULL ints pointing at Applications, so each row links one
                    // Application to another, and an Application may even point at itself.
                    b.Property<int>("ApplicationId");

                    b.Property<int>("ApplicationRefId");

                    // Surrogate key with no unique index on the pair, so the same pair of
                    // Applications can be stored twice.
                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("ApplicationRefId");

                    b.ToTable("ApplicationMultipleCreateConfiguration");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // CanCopyToDeputy and IsActive are bit NOT NULL.
                    b.Property<bool>("CanCopyToDeputy");

                    b.Property<Guid>("CompanyId");

                    // ErpName, Name, NormalizedName and Shortcut are each nvarchar(255) NULL, so a
                    // role may be saved with none of them.
                    b.Property<string>("ErpName")
                        .HasMaxLength(255);

                    b.Property<bool>("IsActive");

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    // Unlike RoleNameIndex on AspNetRoles, no unique index covers NormalizedName
                    // here, so two roles in one company may normalize to the same name.
                    b.Property<string>("NormalizedName")
                        .HasMaxLength(255);

                    b.Property<string>("Shortcut")
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    // The only index besides the key is on CompanyId, the column the company
                    // cascade follows.
                    b.HasIndex("CompanyId");

                    b.ToTable("ApplicationRoles");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<string>("ApplicationUserId");

                    // The composite key allows one row per role and user pair, so a repeated
                    // assignment fails with a key violation.
                    b.HasKey("ApplicationRoleId", "ApplicationUserId");

                    // The key leads with ApplicationRoleId, so lookups and cascade deletes by user
                    // need this index.
                    b.HasIndex("ApplicationUserId");

                    b.ToTable("ApplicationRoleApplicationUser");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<int>("HrComponentModelId");

                    // ParentId is a NOT NULL int that no relationship uses. As a key part it must
                    // be given on every insert, and the database does not check it against any
                    // table.
                    b.Property<int>("ParentId");

                    // ParentId is part of the key, so one role can be linked to the same component
                    // several times with different ParentId values.
                    b.HasKey("ApplicationRoleId", "HrComponentModelId", "ParentId");

                    // The key leads with the role, so lookups by component, and the Restrict check
                    // when a component is deleted, need this index.
                    b.HasIndex("HrComponentModelId");

                    b.ToTable("ApplicationRoleHrComponentModel");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    // As a key part and a foreign key to AspNetRoles, IdentityRoleId is
                    // nvarchar(450) NOT NULL.
                    b.Property<string>("IdentityRoleId");

                    // One row per application role and identity role pair, so granting the same
                    // pair twice fails.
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

                    // Surrogate key with no unique pair, as for group visibility, so one role can
                    // be linked twice to the same Application.
                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("ApplicationRoleId");

                    b.ToTable("ApplicationRoleVisibility");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUser", b =>
                {
                    // The string key is not an IDENTITY column, and all user foreign keys in this
                    // model are strings to match.
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AccessFailedCount");

                    // BirthDate is a DateTime, not a DateTime?, so it is NOT NULL. A user saved
                    // without one stores DateTime.MinValue.
                    b.Property<DateTime>("BirthDate");

                    b.Property<bool>("Blocked");

                    // Same check as for roles: an update made with a stale ConcurrencyStamp fails
                    // instead of overwriting.
                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken();

                    b.Property<string>("DisplayName")
                        .HasMaxLength(256);

                    // DomainUser is nvarchar(256) NULL with no index, so looking a user up by it
                    // scans AspNetUsers.
                    b.Property<string>("DomainUser")
                        .HasMaxLength(256);

                    // Email and NormalizedEmail share the 256 cap. A longer address fails on save.
                    b.Property<string>("Email")
                        .HasMaxLength(256);

                    b.Property<bool>("EmailConfirmed");

                    // FacebookId and GoogleId are capped at 256 and have no unique index, so the
                    // database lets two users hold the same external id.
                    b.Property<string>("FacebookId")
                        .HasMaxLength(256);

                    // FirstLogin and LastLogin are nullable, so NULL stays distinct from any real
                    // time.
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

                    // LockoutEnabled is bit NOT NULL. LockoutEnd below is a nullable
                    // datetimeoffset, which stores its offset along with the time.
                    b.Property<bool>("LockoutEnabled");

                    b.Property<DateTimeOffset?>("LockoutEnd");

                    b.Property<string>("NormalizedEmail")
                        .HasMaxLength(256);

                    // The normalized first and last names are capped at 256 and have no index, so
                    // searches on them scan the table.
                    b.Property<string>("NormalizedFirstName")
                        .HasMaxLength(256);

                    b.Property<string>("NormalizedLastName")
                        .HasMaxLength(256);

                    b.Property<string>("NormalizedUserName")
                        .HasMaxLength(256);

                    b.Property<string>("PasswordHash");

                    b.Property<bool>("PasswordWasReset");

                    // PhoneNumber has no max length, so it is nvarchar(max) NULL.
                    b.Property<string>("PhoneNumber");

                    b.Property<bool>("PhoneNumberConfirmed");

                    b.Property<string>("SecurityStamp");

                    b.Property<bool>("TwoFactorEnabled");

                    // UserName and NormalizedUserName share the 256 cap. UserNameIndex below
                    // enforces uniqueness only on the normalized form.
                    b.Property<string>("UserName")
                        .HasMaxLength(256);

                    b.HasKey("Id");

                    // This index is not unique, so the database allows two users with the same
                    // normalized email.
                    b.HasIndex("NormalizedEmail")
                        .HasName("EmailIndex");

                    // User names must be unique once normalized. The filter lets any number of
                    // users have no user name, since SQL Server would otherwise allow only one
                    // NULL.
                    b.HasIndex("NormalizedUserName")
                        .IsUnique()
                        .HasName("UserNameIndex")
                        .HasFilter("[NormalizedUserName] IS NOT NULL");

                    // ApplicationUser maps to AspNetUsers, the same table the claim, login,
                    // user-role and token rows refer to through UserId.
                    b.ToTable("AspNetUsers");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", b =>
                {
                    // Key part and foreign key to AspNetUsers, so nvarchar(450) NOT NULL.
                    b.Property<string>("ApplicationUserId");

                    // Key part and foreign key to Companies, so uniqueidentifier NOT NULL.
                    b.Property<Guid>("CompanyId");

                    // DisableErpUpdate, Disabled and ManagerAssignedManually are bit NOT NULL on
                    // each membership row, so they can differ from one company to another for the
                    // same user.
                    b.Property<bool>("DisableErpUpdate");

                    b.Property<bool>("Disabled");

                    // Email and UserName here are kept per company and are unbounded. They are
                    // separate from the columns of the same names on AspNetUsers, and nothing
                    // keeps the two in step.
                    b.Property<string>("Email");

                    b.Property<bool>("ManagerAssignedManually");

                    // ManagerId is nullable, so a membership may have no manager. It is indexed,
                    // and so nvarchar(450), because of its Restrict relationship to AspNetUsers.
                    b.Property<string>("ManagerId");

                    b.Property<string>("UserName");

                    // The key allows one membership row per user and company pair, so adding the
                    // same user to a company twice fails.
                    b.HasKey("ApplicationUserId", "CompanyId");

                    // The key leads with ApplicationUserId, so listing a company's members needs
                    // this index.
                    b.HasIndex("CompanyId");

                    b.HasIndex("ManagerId");

                    b.ToTable("ApplicationUserCompany");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // An int? that the second pass ties to UserApplications, the submitted
                    // requests, and not to Applications. A deputy row may name no request.
                    b.Property<int?>("ApplicationId");

                    // CreatedDate is nullable here, while Start and End below are NOT NULL.
                    b.Property<DateTime?>("CreatedDate");

                    // Nothing in the model checks that End is not earlier than Start.
                    b.Property<DateTime>("End");

                    b.Property<bool>("FromErp");

                    b.Property<DateTime>("Start");

                    // UserCompanyApplicationUserId and UserCompanyCompanyId together form the
                    // foreign key onto ApplicationUserCompany. The first is nvarchar(450) because
                    // it is indexed.
                    b.Property<string>("UserCompanyApplicationUserId");

                    b.Property<Guid?>("UserCompanyCompanyId");

                    // Required user, with a cascade from AspNetUsers set in the second pass.
                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("UserId");

                    // The composite index lists the columns in the same order as the composite
                    // foreign key, so lookups through that key can use it.
                    b.HasIndex("UserCompanyApplicationUserId", "UserCompanyCompanyId");

                    b.ToTable("ApplicationUserDeputy");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b =>
                {
                    b.Property<string>("ApplicationUserId");

                    b.Property<int>("GroupId");

                    // DeputyErpId, ManagerErpId and UserErpId are int? values with no
                    // relationship, so the database does not check them.
                    b.Property<int?>("DeputyErpId");

                    // DeputyId and ManagerId are optional foreign keys to AspNetUsers, each
                    // indexed below and therefore nvarchar(450).
                    b.Property<string>("DeputyId");

                    // Manager, ManagerAssignedManually, ManagerErp, Worker and WorkerErp are
                    // separate bit NOT NULL flags, and the model sets no rule between them.
                    b.Property<bool>("Manager");

                    b.Property<bool>("ManagerAssignedManually");

                    b.Property<bool>("ManagerErp");

                    b.Property<int?>("ManagerErpId");

                    b.Property<string>("ManagerId");

                    b.Property<int?>("UserErpId");

                    b.Property<bool>("Worker");

                    b.Property<bool>("WorkerErp");

                    // The key allows one row per user and group pair. Manager and worker roles in
                    // the group are flags on that single row.
                    b.HasKey("ApplicationUserId", "GroupId");

                    // The key leads with ApplicationUserId, so the deputy, group and manager
                    // columns each need their own index.
                    b.HasIndex("DeputyId");

                    b.HasIndex("GroupId");

                    b.HasIndex("ManagerId");

                    b.ToTable("ApplicationUserGroup");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Attachment", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Optional, so an attachment may have no definition.
                    b.Property<int?>("DefinitionId");

                    // File is an unbounded varbinary. Size is stored separately as a long and is
                    // not derived from the bytes by the database.
                    b.Property<byte[]>("File");

                    b.Property<long>("Size");

                    // Type is unbounded and nullable.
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

                    // Description has no max length, unlike Name.
                    b.Property<string>("Description");

                    // Definition names are capped at 50 characters, which is shorter than most
                    // other names in this model.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(50);

                    // Removable and Required are bit NOT NULL.
                    b.Property<bool>("Removable");

                    b.Property<bool>("Required");

                    b.HasKey("Id");

                    // Indexed for the cascade from Applications that removes definitions with
                    // their Application.
                    b.HasIndex("ApplicationId");

                    b.ToTable("AttachmentDefinitions");
                });

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentViewHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("DateTime");

                    // An optional link with no navigation on this side, so a view row can exist
                    // without its attachment link.
                    b.Property<int?>("UserApplicationAttachmentId");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("UserApplicationAttachmentId");

                    b.HasIndex("UserId");

                    b.ToTable("AttachmentViewHistories");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
                {
                    // The Guid key is not an IDENTITY column. Every CompanyId in this model is a
                    // Guid to match it.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd();

                    // The address columns are each nvarchar(255) NULL, so a company may be saved
                    // without any of them.
                    b.Property<string>("ApartmentNumber")
                        .HasMaxLength(255);

                    // There is one bit NOT NULL column per language flag, so supporting another
                    // language takes a new column and a new migration.
                    b.Property<bool>("CanTranslateDe");

                    b.Property<bool>("CanTranslateEn");

                    b.Property<bool>("CanTranslatePl");

                    b.Property<bool>("CanTranslateRu");

                    b.Property<bool>("CanTranslateUa");

                    b.Property<string>("City")
                        .HasMaxLength(255);

                    // ContactHrElementsByGroup, ContactHrElementsCaptionFromPrint and
                    // ContactShowPhoto are bit NOT NULL.
                    b.Property<bool>("ContactHrElementsByGroup");

                    b.Property<bool>("ContactHrElementsCaptionFromPrint");

                    b.Property<bool>("ContactShowPhoto");

                    // Domain is a separate column from LoginDomain, and this migration leaves it
                    // untouched.
                    b.Property<string>("Domain")
                        .HasMaxLength(255);

                    // EmailConfig and ImportStatus are plain ints with no range in the model.
                    b.Property<int>("EmailConfig");

                    b.Property<string>("HouseNumber")
                        .HasMaxLength(255);

                    b.Property<int>("ImportStatus");

                    // InitialCatalog and Server are nvarchar(255) NULL.
                    b.Property<string>("InitialCatalog")
                        .HasMaxLength(255);

                    b.Property<bool>("IsActive");

                    // Both synchronisation dates are nullable.
                    b.Property<DateTime?>("LastSynchronizationDate");

                    b.Property<DateTime?>("LastSynchronizationHrComponentDate");

                    // Added by this migration. It is stored as int and is 0 for every company that
                    // existed before.
                    b.Property<int>("LoginAdConfig");

                    // LoginConfig is not added by Up. LoginAdConfig is added beside it with the
                    // same int NOT NULL type.
                    b.Property<int>("LoginConfig");

                    // Added by this migration. It is NULL for every company that existed before,
                    // and values longer than 255 characters do not fit.
                    b.Property<string>("LoginDomain")
                        .HasMaxLength(255);

                    // LogoLink is unbounded text.
                    b.Property<string>("LogoLink");

                    // Required makes Name NOT NULL, so every company has a value for the unique
                    // index on Name to compare.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    // Nip is nvarchar(255) NULL with no index.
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

                    // The Service columns are unbounded nvarchar(max) NULL, except ServicePort,
                    // which is an int NOT NULL, and the two bit flags.
                    b.Property<string>("ServiceDisplayName");

                    b.Property<string>("ServiceEmail");

                    b.Property<bool>("ServiceEnableSsl");

                    b.Property<string>("ServiceHost");

                    b.Property<string>("ServicePassword");

                    // int NOT NULL, so a company with no port set stores 0.
                    b.Property<int>("ServicePort");

                    b.Property<bool>("ServiceUseDefaultCredentials");

                    b.Property<string>("ServiceUserName");

                    // Shortcut is required. With the unique index below, every company needs its
                    // own distinct shortcut.
                    b.Property<string>("Shortcut")
                        .IsRequired();

                    // StanowiskoId and StanowiskoParentId are int? values with no relationship,
                    // and StanowiskoLastSync is a nullable date.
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

                    // UserTemplate is unbounded text.
                    b.Property<string>("UserTemplate");

                    b.Property<string>("ViewVersion")
                        .HasMaxLength(255);

                    b.Property<int?>("WorkTimeConfigurationId");

                    // The Guid key has no IDENTITY. For a new Company whose Id is left unset, EF's
                    // SQL Server provider generates a sequential Guid on the client before the
                    // insert.
                    b.HasKey("Id");

                    // Company Name and Shortcut are each unique, so two companies cannot share
                    // either value.
                    b.HasIndex("Name")
                        .IsUnique();

                    // Shortcut has no max length, but an indexed string becomes nvarchar(450), so
                    // a shortcut longer than 450 characters fails on save.
                    b.HasIndex("Shortcut")
                        .IsUnique();

                    // The filter excludes NULL rows from uniqueness. Without it, SQL Server would
                    // allow only one company with no configuration, because a unique index treats
                    // NULLs as equal.
                    b.HasIndex("WorkTimeConfigurationId")
                        .IsUnique()
                        .HasFilter("[WorkTimeConfigurationId] IS NOT NULL");

                    // This is the table named by both AddColumn calls in Up and both DropColumn
                    // calls in Down.
                    b.ToTable("Companies");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Delegation", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // AcceptancePersonId is neither indexed nor used by any relationship, so it is
                    // nvarchar(max) and is not checked against AspNetUsers.
                    b.Property<string>("AcceptancePersonId");

                    // AcceptanceRoleId, ErpElementId and NoteUserId likewise have no relationship
                    // here, so the database does not check any of them.
                    b.Property<int?>("AcceptanceRoleId");

                    // CreatedDate is NOT NULL, while NoteCreatedDate below is nullable.
                    b.Property<DateTime>("CreatedDate");

                    // decimal(18, 4) keeps four decimal places and up to 14 integer digits, so a
                    // rate such as 0.8358 stays exact.
                    b.Property<decimal>("DietAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<int?>("ErpElementId");

                    // decimal(18, 4) holds up to 99999999999999.9999. Digits past the fourth
                    // decimal place are not kept.
                    b.Property<decimal>("KmCarBiggerAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<decimal>("KmCarSmallerAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<decimal>("KmMopedAmount")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<decimal>("KmMotorcycleAmount")
                        .HasColumnType("decimal(18, 4)");

                    // Note is capped at 255.
                    b.Property<string>("Note")
                        .HasMaxLength(255);

                    b.Property<DateTime?>("NoteCreatedDate");

                    b.Property<string>("NoteUserId");

                    // Status is an int here, but UserApplications stores its Status as a string.
                    b.Property<int>("Status");

                    // TotalCost keeps four decimal places, while every money column on
                    // DelegationTrips keeps two.
                    b.Property<decimal>("TotalCost")
                        .HasColumnType("decimal(18, 4)");

                    // There is no index besides the key, since nothing on this table is a foreign
                    // key.
                    b.HasKey("Id");

                    b.ToTable("Delegations");
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAcceptanceQueue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // NOT NULL, with a cascade from Delegations.
                    b.Property<int>("DelegationId");

                    // Done is bit NOT NULL, so a new step is saved as false unless the code sets
                    // it.
                    b.Property<bool>("Done");

                    // Order is a short, limited to 32767. Done marks the steps already passed.
                    b.Property<short>("Order");

                    // QueueType and Type are both plain ints with no range in the model.
                    b.Property<int>("QueueType");

                    b.Property<int>("Type");

                    b.HasKey("Id");

                    b.HasIndex("DelegationId");

                    b.ToTable("DelegationAcceptanceQueue");
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTrip", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // The day and meal counts are ints NOT NULL with no lower bound in the model,
                    // so a negative count is stored as given.
                    b.Property<int>("AccommodationDays");

                    // The trip money columns are decimal(18, 2), so only two decimal places are
                    // kept. This is coarser than the four places kept for the rates on
                    // Delegations.
                    b.Property<decimal>("AccommodationExpenses")
                        .HasColumnType("decimal(18, 2)");

                    // decimal(18, 2) holds at most 9999999999999999.99, and digits past the second
                    // decimal place are not kept.
                    b.Property<decimal>("AdvancePayment")
                        .HasColumnType("decimal(18, 2)");

                    b.Property<int>("BreakfastCount");

                    // DateStart and DateEnd are datetime2 NOT NULL and stored apart from TimeStart
                    // and TimeEnd below. Nothing checks their order.
                    b.Property<DateTime>("DateEnd");

                    b.Property<DateTime>("DateStart");

                    b.Property<int>("DelegationId");

                    b.Property<int>("DinnerCount");

                    // Goal and Reason are optional and capped at 255, while Name is required at
                    // 255.
                    b.Property<string>("Goal")
                        .HasMaxLength(255);

                    // The four distances are whole ints, so a trip of 12.5 km cannot be stored
                    // exactly. The per-km rates are kept on Delegations.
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

                    // time(0) keeps whole seconds only, so a time such as 08:15:30.5 does not come
                    // back as given. Every time column marked time(0) in this model behaves the
                    // same way.
                    b.Property<TimeSpan>("TimeEnd")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan>("TimeStart")
                        .HasColumnType("time(0)");

                    // TypeOfTransport is free text of up to 255 characters, not a code.
                    b.Property<string>("TypeOfTransport")
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    // Indexed for the cascade from Delegations.
                    b.HasIndex("DelegationId");

                    b.ToTable("DelegationTrips");
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripOther", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // decimal(18, 2), the same precision as the trip money columns.
                    b.Property<decimal>("Cost")
                        .HasColumnType("decimal(18, 2)");

                    // Optional, and the second pass gives this link no navigation on this side.
                    b.Property<int?>("DelegationTripId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    b.HasIndex("DelegationTripId");

                    b.ToTable("DelegationTripOthers");
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripWorkTime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Date is datetime2 NOT NULL. Entrance and Exit below are time(0) NOT NULL,
                    // unlike the nullable times on WorkTimes.
                    b.Property<DateTime>("Date");

                    b.Property<int>("DelegationTripId");

                    b.Property<TimeSpan>("Entrance")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan>("Exit")
                        .HasColumnType("time(0)");

                    // Optional link to WorkTimes, indexed below.
                    b.Property<int?>("WorkTimeId");

                    b.HasKey("Id");

                    b.HasIndex("DelegationTripId");

                    b.HasIndex("WorkTimeId");

                    b.ToTable("DelegationTripWorkTime");
                });

            modelBuilder.Entity("ePracownik.Core.Models.File", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Bytes is varbinary(max) NULL, so a File row can be saved with no content.
                    b.Property<byte[]>("Bytes");

                    // Optional and indexed, so nvarchar(450) NULL.
                    b.Property<string>("CreatedByUserId");

                    // FileManagerId is a NOT NULL int that no relationship uses. The link to
                    // FileManagers is carried by FileManagers.FileId instead.
                    b.Property<int>("FileManagerId");

                    b.Property<bool>("Opened");

                    // Type is required and capped at 255.
                    b.Property<string>("Type")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    b.HasIndex("CreatedByUserId");

                    b.ToTable("Files");
                });

            modelBuilder.Entity("ePracownik.Core.Models.FileHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("DateTime");

                    // NOT NULL, with a cascade from Files.
                    b.Property<int>("FileId");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("FileId");

                    b.HasIndex("UserId");

                    b.ToTable("FileHistories");
                });

            modelBuilder.Entity("ePracownik.Core.Models.FileManager", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Badge is an int NOT NULL with no range in the model.
                    b.Property<int>("Badge");

                    b.Property<Guid>("CompanyId");

                    // CreatedDate and LastUpdated are both datetime2 NOT NULL.
                    b.Property<DateTime>("CreatedDate");

                    b.Property<bool>("Favourite");

                    b.Property<int?>("FileId");

                    b.Property<DateTime>("LastUpdated");

                    // Name is part of the unique index with CompanyId and UserId below, so the 255
                    // cap also bounds that index key.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    // ParentId is nullable, so an entry with no parent holds NULL.
                    b.Property<int?>("ParentId");

                    // Size is bigint NOT NULL, and the database does not compute it from the
                    // linked file.
                    b.Property<long>("Size");

                    // Required and indexed, with a cascade from AspNetUsers.
                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    // The filter lets any number of entries have no file, such as folders. Each
                    // File can be referenced by at most one entry, which backs the one-to-one
                    // relationship with File.
                    b.HasIndex("FileId")
                        .IsUnique()
                        .HasFilter("[FileId] IS NOT NULL");

                    // Indexed for the Parent self-reference on this table.
                    b.HasIndex("ParentId");

                    b.HasIndex("UserId");

                    // ParentId is not part of this unique key. One user therefore cannot have two
                    // entries with the same Name in one company, even in different folders, and a
                    // second insert fails with a unique-key violation.
                    b.HasIndex("Name", "CompanyId", "UserId")
                        .IsUnique();

                    b.ToTable("FileManagers");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Group", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<int?>("ForeignId");

                    // ImportName and Name are nvarchar(255) NULL, so a group may have no name.
                    b.Property<string>("ImportName")
                        .HasMaxLength(255);

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    // ParentGroupId has no relationship here, so the database does not check that
                    // the parent group exists.
                    b.Property<int?>("ParentGroupId");

                    b.Property<bool>("VisibleForAll");

                    b.HasKey("Id");

                    // ForeignId is unique within a company only when it is set, so any number of
                    // groups can have no ForeignId.
                    b.HasIndex("CompanyId", "ForeignId")
                        .IsUnique()
                        .HasFilter("[ForeignId] IS NOT NULL");

                    b.ToTable("Groups");
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrAttributeToElement", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // AttributeId and GroupedElementId both point at HrComponents. The delete
                    // behaviour of each is set in the second pass.
                    b.Property<int>("AttributeId");

                    b.Property<int>("GroupedElementId");

                    // Lp is an int NOT NULL with no index or range.
                    b.Property<int>("Lp");

                    // Only the surrogate key is unique, so the same attribute and element pair may
                    // be linked twice.
                    b.HasKey("Id");

                    b.HasIndex("AttributeId");

                    b.HasIndex("GroupedElementId");

                    b.ToTable("HrAttributeToElement");
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContact", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Optional group, so a contact entry may belong to no group.
                    b.Property<int?>("HrComponentContactGroupId");

                    b.Property<int>("HrComponentModelId");

                    // LastSynchronization is nullable.
                    b.Property<DateTime?>("LastSynchronization");

                    // SortIndex is an int NOT NULL with no uniqueness, so two entries may share a
                    // value.
                    b.Property<int>("SortIndex");

                    b.HasKey("Id");

                    b.HasIndex("HrComponentContactGroupId");

                    // No filter is needed because HrComponentModelId is a NOT NULL int, so every
                    // row takes part in the uniqueness check.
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

                    // Required and unbounded, so nvarchar(max) NOT NULL.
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

                    // Required and unbounded. The table has no company column, so the database
                    // does not split dictionaries by company.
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

                    // Value is required and unbounded.
                    b.Property<string>("Value")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("HrComponentDictionaryId");

                    b.ToTable("HrComponentDictionaryValue");
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentModel", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // NOT NULL, and part of the filtered unique index with ElementId below.
                    b.Property<Guid>("CompanyId");

                    // Currency, Multivalue, Procent, SkipRoles, SumMultivalueAmounts,
                    // TranslateValues and the two visibility flags are each bit NOT NULL.
                    b.Property<bool>("Currency");

                    b.Property<string>("DecimalPipe");

                    b.Property<string>("Description");

                    // DictionaryId is an int? that no relationship uses. The dictionary link is
                    // carried by HrComponentDictionaryId.
                    b.Property<int?>("DictionaryId");

                    b.Property<int?>("ElementId");

                    b.Property<int?>("HrComponentDictionaryId");

                    b.Property<bool>("Multivalue");

                    // Name is required and unbounded, so nvarchar(max) NOT NULL.
                    b.Property<string>("Name")
                        .IsRequired();

                    b.Property<string>("PrintDescription");

                    b.Property<bool>("Procent");

                    b.Property<bool>("SkipRoles");

                    b.Property<bool>("SumMultivalueAmounts");

                    b.Property<bool>("TranslateValues");

                    // Type and ValueType are plain ints with no range in the model.
                    b.Property<int>("Type");

                    b.Property<int>("ValueType");

                    b.Property<bool>("VisibleInContactList");

                    b.Property<bool>("VisibleInUserDetails");

                    b.HasKey("Id");

                    // The filter keeps components without a dictionary out of the uniqueness
                    // check, because SQL Server would otherwise allow only one NULL.
                    b.HasIndex("HrComponentDictionaryId")
                        .IsUnique()
                        .HasFilter("[HrComponentDictionaryId] IS NOT NULL");

                    // ElementId is unique within a company only when it is set. Components without
                    // an ElementId are not limited.
                    b.HasIndex("CompanyId", "ElementId")
                        .IsUnique()
                        .HasFilter("[ElementId] IS NOT NULL");

                    // The entity is HrComponentModel but its table is HrComponents, so raw SQL
                    // must use the table name.
                    b.ToTable("HrComponents");
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId");

                    b.Property<int>("HrComponentModelId");

                    b.HasKey("Id");

                    // The unique index leads with ApplicationUserId, so lookups and cascades by
                    // component need this separate index.
                    b.HasIndex("HrComponentModelId");

                    // A user can hold at most one row per component. Rows without a user are left
                    // out by the filter and not limited.
                    b.HasIndex("ApplicationUserId", "HrComponentModelId")
                        .IsUnique()
                        .HasFilter("[ApplicationUserId] IS NOT NULL");

                    b.ToTable("HrComponentUser");
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUserValue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // StartDate and EndDate are both nullable, and nothing checks their order.
                    b.Property<DateTime?>("EndDate");

                    // ErpStatus is an int here, while UserApplications stores its ErpStatus as a
                    // string.
                    b.Property<int>("ErpStatus");

                    // Guid is uniqueidentifier NOT NULL with no index and no uniqueness.
                    b.Property<Guid>("Guid");

                    b.Property<int?>("HrComponentDictionaryValueId");

                    b.Property<int>("HrComponentUserId");

                    // OperationType is a plain int.
                    b.Property<int>("OperationType");

                    // ParentId has no relationship here, so it is not checked against any table.
                    b.Property<int?>("ParentId");

                    b.Property<DateTime?>("StartDate");

                    // Value is unbounded text, whatever the component's ValueType.
                    b.Property<string>("Value");

                    // ValueIndex is an int NOT NULL with no uniqueness per HrComponentUserId.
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

                    // ErpId is an int NOT NULL with no index, so every definition stores a number,
                    // 0 when none is set.
                    b.Property<int>("ErpId");

                    // Name and Shortcut are both required and capped at 254, and neither is
                    // unique.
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

                    // Optional parent link with no navigation on this side.
                    b.Property<int?>("HrEventDefinitionId");

                    // Value is an int NOT NULL.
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

                    // Optional user, indexed, so nvarchar(450) NULL.
                    b.Property<string>("ApplicationUserId");

                    b.Property<Guid?>("CompanyId");

                    // File here is unbounded text, not varbinary.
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

                    // Required user. Through the cascade in the second pass, deleting a user
                    // deletes their log rows.
                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    // CompanyId is NOT NULL, so every log row names a company.
                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("DateTime");

                    // nvarchar(10) caps OperationType at 10 characters, and a longer value fails
                    // on save. Status below has the same cap.
                    b.Property<string>("OperationType")
                        .IsRequired()
                        .HasColumnType("nvarchar(10)");

                    // Source is required and unbounded. StackTrace and AdditionalInformation are
                    // optional and unbounded.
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

                    // Required link to AspNetRoles, so nvarchar(450) NOT NULL.
                    b.Property<string>("IdentityRoleId")
                        .IsRequired();

                    // IsActive, IsHeader and IsMain are independent bit NOT NULL flags.
                    b.Property<bool>("IsActive");

                    b.Property<bool>("IsHeader");

                    b.Property<bool>("IsMain");

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    // OrderedPermissionId points back into this table, so a row may have a parent
                    // row in the same table or none.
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

                    // CapitalLetter, Digit and SpecialCharacter are bit NOT NULL flags.
                    b.Property<bool>("CapitalLetter");

                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("Digit");

                    // LengthOfPassword, NotifyDaysBeforePasswordExpiry, NumberOfPasswordsBack and
                    // PasswordLifeTime are int NOT NULL with no range in the model.
                    b.Property<int>("LengthOfPassword");

                    b.Property<int>("NotifyDaysBeforePasswordExpiry");

                    b.Property<int>("NumberOfPasswordsBack");

                    b.Property<int>("PasswordLifeTime");

                    b.Property<bool>("SpecialCharacter");

                    b.HasKey("Id");

                    // The index on CompanyId is not unique, so the database lets a company hold
                    // more than one PasswordConfigs row.
                    b.HasIndex("CompanyId");

                    b.ToTable("PasswordConfigs");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PasswordHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Optional and indexed, and its relationship has no delete behaviour.
                    b.Property<string>("ApplicationUserId");

                    // Hash is unbounded text.
                    b.Property<string>("Hash");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("PasswordHistories");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternDay", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // BackgroundColor and Color are unbounded text.
                    b.Property<string>("BackgroundColor");

                    b.Property<string>("Color");

                    b.Property<Guid>("CompanyId");

                    // DayOff, Holiday, Sunday and Temp are bit NOT NULL.
                    b.Property<bool>("DayOff");

                    // ErpId is an int? with no index.
                    b.Property<int?>("ErpId");

                    b.Property<bool>("Holiday");

                    // Required name of up to 255 characters, and not unique.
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

                    // Value is optional and unbounded.
                    b.Property<string>("Value");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("PatternDayDictionary");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // DayId and DictionaryId are both NOT NULL foreign keys, each indexed below.
                    b.Property<int>("DayId");

                    b.Property<int>("DictionaryId");

                    // No HasColumnType is given, so EndTime and StartTime map to time(7) and keep
                    // fractions of a second, unlike the time(0) columns elsewhere.
                    b.Property<TimeSpan>("EndTime");

                    // Index is an int NOT NULL with no uniqueness per day.
                    b.Property<int>("Index");

                    b.Property<TimeSpan>("StartTime");

                    // WorkTimeTicks is bigint NULL.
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
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<int?>("ErpId");

                    // IsActive and Temp are bit NOT NULL.
                    b.Property<bool>("IsActive");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.Property<bool>("Temp");

                    b.HasKey("Id");

                    // Indexed for the Restrict relationship to Companies.
                    b.HasIndex("CompanyId");

                    b.ToTable("PatternPeriods");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodApplicationUser", b =>
                {
                    b.Property<int>("PatternPeriodId");

                    // UserId is a key part, so it is nvarchar(450) NOT NULL even without
                    // IsRequired.
                    b.Property<string>("UserId");

                    // The Guid key part is not marked as generated, so its value comes from the
                    // code that adds the row.
                    b.Property<Guid>("Guid");

                    b.Property<DateTime>("CreatedDate");

                    // EndDate is nullable, while StartDate below is NOT NULL.
                    b.Property<DateTime?>("EndDate");

                    // ErpError is unbounded text, and ErpStatus is an int.
                    b.Property<string>("ErpError");

                    b.Property<int>("ErpStatus");

                    // GlobalStartDate and GlobalEndDate are both nullable.
                    b.Property<DateTime?>("GlobalEndDate");

                    b.Property<DateTime?>("GlobalStartDate");

                    // InstanceId is an int? with no relationship.
                    b.Property<int?>("InstanceId");

                    // Offset and Priority are int NOT NULL with no range in the model.
                    b.Property<int>("Offset");

                    b.Property<int>("Priority");

                    b.Property<DateTime>("StartDate");

                    // Guid is part of the key, so the same user can be assigned to the same period
                    // more than once. Each assignment is told apart by its Guid.
                    b.HasKey("PatternPeriodId", "UserId", "Guid");

                    // The key leads with PatternPeriodId, so lookups by user need this index.
                    b.HasIndex("UserId");

                    b.ToTable("PatternPeriodApplicationUser");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodPatternDay", b =>
                {
                    b.Property<int>("PatternPeriodId");

                    b.Property<int>("PatternDayId");

                    b.Property<Guid>("Guid");

                    b.Property<int>("Index");

                    // Guid is part of the key, so the same day can appear several times in one
                    // period. Index orders those occurrences, and no unique index covers it.
                    b.HasKey("PatternPeriodId", "PatternDayId", "Guid");

                    // The key leads with PatternPeriodId, so lookups and cascades by day need this
                    // index.
                    b.HasIndex("PatternDayId");

                    b.ToTable("PatternPeriodPatternDay");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ResetPasswordToken", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId");

                    // Released is datetime2 NOT NULL.
                    b.Property<DateTime>("Released");

                    // Token is unbounded and not indexed, so finding a row by token scans the
                    // table.
                    b.Property<string>("Token");

                    // WasUsed is bit NOT NULL.
                    b.Property<bool>("WasUsed");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("ResetPasswordTokens");
                });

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

            modelBuilder.Entity("ePracownik.Core.Models.Settlement", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int?>("AcceptanceRoleId");

                    // AcceptanceUserId has no relationship or index, so it is nvarchar(max) and is
                    // not checked against AspNetUsers.
                    b.Property<string>("AcceptanceUserId");

                    b.Property<int>("ApplicationId");

                    // Date is datetime2 NOT NULL, and TimeStart and TimeEnd below are time(0) NOT
                    // NULL.
                    b.Property<DateTime>("Date");

                    b.Property<string>("Description")
                        .HasMaxLength(255);

                    // ErpId is an int?, and ErpStatus below is an int NOT NULL.
                    b.Property<int?>("ErpId");

                    b.Property<int>("ErpStatus");

                    // Number is unbounded text with no uniqueness.
                    b.Property<string>("Number");

                    // decimal(6, 2) holds at most 9999.99. A rate of 10000.00 or more does not fit
                    // the column.
                    b.Property<decimal>("RatePerHour")
                        .HasColumnType("decimal(6, 2)");

                    // Status is a plain int.
                    b.Property<int>("Status");

                    b.Property<TimeSpan>("TimeEnd")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan>("TimeStart")
                        .HasColumnType("time(0)");

                    // Required user, nvarchar(450) because it is indexed.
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

                    b.Property<DateTime>("DateTime");

                    b.Property<int?>("RoleId");

                    // NOT NULL, with a cascade from Settlements.
                    b.Property<int>("SettlementId");

                    // Status is a plain int.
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

                    // Each language column is nvarchar(255) NULL, so a key may lack any of its
                    // translations.
                    b.Property<string>("Deutsch")
                        .HasMaxLength(255);

                    b.Property<string>("English")
                        .HasMaxLength(255);

                    // Key and NormalizedKey are required and capped at 255. No index covers
                    // either, so the database allows duplicate keys and lookups by key scan the
                    // table.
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

                    // Type is a plain int.
                    b.Property<int>("Type");

                    b.Property<string>("Ukrainian")
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("Translations");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int?>("AcceptanceRoleId");

                    // Optional and indexed, so nvarchar(450) NULL.
                    b.Property<string>("AcceptanceUserId");

                    // NOT NULL, so every request names an Application.
                    b.Property<int>("ApplicationId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<int?>("DelegationId");

                    // DeputyAccepted is bit NOT NULL.
                    b.Property<bool>("DeputyAccepted");

                    b.Property<string>("DeputyId");

                    // DisplayName is unbounded text.
                    b.Property<string>("DisplayName");

                    // StartDate and EndDate are both NOT NULL, unlike the optional TimeStart and
                    // TimeEnd.
                    b.Property<DateTime>("EndDate");

                    // ErpError is optional and unbounded.
                    b.Property<string>("ErpError");

                    // ErpStatus and Status are stored as strings, not ints, and both are required.
                    b.Property<string>("ErpStatus")
                        .IsRequired();

                    // Guid is uniqueidentifier NULL with no index.
                    b.Property<Guid?>("Guid");

                    // Required and indexed, so nvarchar(450) NOT NULL.
                    b.Property<string>("OwnerId")
                        .IsRequired();

                    // PlannedWorkDays is an int?, so NULL stays distinct from 0.
                    b.Property<int?>("PlannedWorkDays");

                    b.Property<DateTime>("StartDate");

                    // Status is required and unbounded, so it is nvarchar(max) NOT NULL, and
                    // comparisons on it are string comparisons.
                    b.Property<string>("Status")
                        .IsRequired();

                    // Substantiation is capped at 255.
                    b.Property<string>("Substantiation")
                        .HasMaxLength(255);

                    // Both times are nullable time(0), so a request can be saved without times.
                    b.Property<TimeSpan?>("TimeEnd")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan?>("TimeStart")
                        .HasColumnType("time(0)");

                    // Optional link to WorkTimes, indexed below.
                    b.Property<int?>("WorkTimeId");

                    b.HasKey("Id");

                    b.HasIndex("AcceptanceRoleId");

                    b.HasIndex("AcceptanceUserId");

                    b.HasIndex("ApplicationId");

                    // The filtered unique index lets any number of requests have no delegation,
                    // while no delegation is shared by two requests.
                    b.HasIndex("DelegationId")
                        .IsUnique()
                        .HasFilter("[DelegationId] IS NOT NULL");

                    b.HasIndex("DeputyId");

                    b.HasIndex("OwnerId");

                    b.HasIndex("WorkTimeId");

                    b.ToTable("UserApplications");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    // Done is bit NOT NULL.
                    b.Property<bool>("Done");

                    // Order is a smallint, capped at 32767, with no uniqueness per request.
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

                    // Required. The cascade from Attachments is set in the second pass.
                    b.Property<int>("AttachmentId");

                    b.Property<DateTime>("CreatedDate");

                    // FileName is required and unbounded.
                    b.Property<string>("FileName")
                        .IsRequired();

                    b.Property<int?>("UserApplicationId");

                    b.HasKey("Id");

                    b.HasIndex("AttachmentId");

                    b.HasIndex("UserApplicationId");

                    b.ToTable("UserApplicationAttachments");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", b =>
                {
                    b.Property<int>("ParentId");

                    b.Property<int>("ChildId");

                    // The key allows each parent and child pair only once.
                    b.HasKey("ParentId", "ChildId");

                    // The key leads with ParentId, so lookups by child and the Restrict check on
                    // the child need this index.
                    b.HasIndex("ChildId");

                    b.ToTable("UserApplicationChild");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    // CreatedDate is NOT NULL.
                    b.Property<DateTime>("CreatedDate");

                    b.Property<Guid>("Guid");

                    // Token is uniqueidentifier NOT NULL with no index, so a lookup by token scans
                    // the table, and nothing stops two rows from sharing one.
                    b.Property<Guid>("Token");

                    // TokenType is a plain int.
                    b.Property<int>("TokenType");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.ToTable("UserApplicationEmailToken");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Optional and indexed, so a foreign id row may belong to no user.
                    b.Property<string>("ApplicationUserId");

                    b.Property<Guid>("CompanyId");

                    // ForceSynchronization is bit NOT NULL.
                    b.Property<bool>("ForceSynchronization");

                    b.Property<int>("ForeignId");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    // An external id can map to only one row per company. The index has no filter
                    // because ForeignId is never NULL.
                    b.HasIndex("ForeignId", "CompanyId")
                        .IsUnique();

                    b.ToTable("UserForeignIds");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    // Avatar, Original and ProfilePhoto are required and unbounded, so a photo row
                    // cannot be saved with any of them NULL.
                    b.Property<string>("Avatar")
                        .IsRequired();

                    // LastUpdate is datetime2 NOT NULL.
                    b.Property<DateTime>("LastUpdate");

                    // LastUpdateUserId is required but has no relationship or index, so it is
                    // nvarchar(max) and is not checked against AspNetUsers.
                    b.Property<string>("LastUpdateUserId")
                        .IsRequired();

                    b.Property<string>("Original")
                        .IsRequired();

                    b.Property<string>("ProfilePhoto")
                        .IsRequired();

                    b.HasKey("Id");

                    // No filter is needed because ApplicationUserId is required.
                    b.HasIndex("ApplicationUserId")
                        .IsUnique();

                    b.ToTable("UserPhotos");
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // BusinessExit and EarlyExitValidated are bit NOT NULL.
                    b.Property<bool>("BusinessExit");

                    b.Property<Guid>("CompanyId");

                    // Date is datetime2 NOT NULL and not indexed.
                    b.Property<DateTime>("Date");

                    b.Property<bool>("EarlyExitValidated");

                    // Entrance and Exit are nullable time(0), so a day can hold an entrance
                    // without an exit.
                    b.Property<TimeSpan?>("Entrance")
                        .HasColumnType("time(0)");

                    b.Property<string>("EntranceDescription");

                    // EntranceOriginal and ExitOriginal are separate nullable time(0) columns kept
                    // beside Entrance and Exit.
                    b.Property<TimeSpan?>("EntranceOriginal")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan?>("Exit")
                        .HasColumnType("time(0)");

                    b.Property<string>("ExitDescription");

                    b.Property<TimeSpan?>("ExitOriginal")
                        .HasColumnType("time(0)");

                    // LastModified is nullable here, while on WorkTimeBackground it is NOT NULL.
                    b.Property<DateTime?>("LastModified");

                    b.Property<int>("Status");

                    // Type is required text of up to 255 characters, not an int.
                    b.Property<string>("Type")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    // Only CompanyId and UserId are indexed. No index includes Date, and nothing
                    // unique stops two rows for one user on the same date.
                    b.HasIndex("UserId");

                    b.ToTable("WorkTimes");
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeBackground", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // CompanyId has no relationship or index here, so it is not checked against
                    // Companies.
                    b.Property<Guid>("CompanyId");

                    // LastKey is optional and unbounded.
                    b.Property<string>("LastKey");

                    b.Property<DateTime>("LastModified");

                    // Module is required and unbounded.
                    b.Property<string>("Module")
                        .IsRequired();

                    // Only the key is indexed, so finding a company's row scans the table.
                    b.HasKey("Id");

                    b.ToTable("WorkTimeBackground");
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeChangeHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // CreatedDate is NOT NULL.
                    b.Property<DateTime>("CreatedDate");

                    // Entrance and exit each have a Before and an After column, plus the two
                    // Original columns, all nullable time(0).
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

                    // UserId is optional and indexed, and its relationship has no delete
                    // behaviour.
                    b.Property<string>("UserId");

                    // NOT NULL, with a cascade from WorkTimes.
                    b.Property<int>("WorkTimeId");

                    b.HasKey("Id");

                    b.HasIndex("UserId");

                    b.HasIndex("WorkTimeId");

                    b.ToTable("WorkTimeChangeHistories");
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeConfiguration", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Each Application link is paired with a bit NOT NULL switch. The model sets
                    // no rule between a switch and its id, so a switch can be on while its id is
                    // NULL.
                    b.Property<int?>("AcceptanceApplicationId");

                    b.Property<bool>("AcceptanceApplicationSwitch");

                    b.Property<Guid>("CompanyId");

                    b.Property<int?>("EarlyExitApplicationId");

                    b.Property<bool>("EarlyExitApplicationSwitch");

                    b.Property<int?>("LatenessApplicationId");

                    b.Property<bool>("LatenessApplicationSwitch");

                    b.Property<int?>("OvertimeApplicationId");

                    b.Property<bool>("OvertimeApplicationSwitch");

                    // RoundingBackward and RoundingForward are independent bit NOT NULL flags.
                    b.Property<bool>("RoundingBackward");

                    b.Property<bool>("RoundingForward");

                    b.HasKey("Id");

                    b.HasIndex("AcceptanceApplicationId");

                    // The unique index allows at most one WorkTimeConfigurations row per company.
                    b.HasIndex("CompanyId")
                        .IsUnique();

                    b.HasIndex("EarlyExitApplicationId");

                    b.HasIndex("LatenessApplicationId");

                    b.HasIndex("OvertimeApplicationId");

                    b.ToTable("WorkTimeConfigurations");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    // Deleting a role also deletes its claims.
                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            // Deleting a user deletes their claims.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            // Deleting a user deletes their external logins.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
                {
                    // Both keys cascade. Deleting a user or a role removes the matching user-role
                    // rows.
                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            // Deleting a user deletes their stored tokens.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", b =>
                {
                    // Deleting a delegation deletes its acceptance history.
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("Histories")
                        .HasForeignKey("DelegationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // RoleId is optional and has no delete behaviour. A role referenced by this
                    // history cannot be deleted unless EF has the rows loaded and can set the key
                    // to null.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    // Deleting a user deletes the delegation acceptance history rows that name
                    // them.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
                {
                    // ApplicationId here points at UserApplications, the submitted requests, not
                    // at Applications. Deleting a request deletes its acceptance history.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Acceptances")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Optional with no delete behaviour, so a role named in acceptance history
                    // cannot be deleted unless EF has those rows loaded.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    // Deleting a user deletes the acceptance history rows that name them, while
                    // the requests themselves are held by Restrict on UserApplications.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", b =>
                {
                    // All three keys cascade. Removing the user, the company or the identity role
                    // removes the extra permission.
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
                    // Deleting a category deletes its Applications, and the cascade carries on to
                    // their paths, queues, attachment definitions and submitted requests, unless a
                    // Restrict link along the way refuses it.
                    b.HasOne("ePracownik.Core.Models.ApplicationCategory", "Category")
                        .WithMany("Applications")
                        .HasForeignKey("CategoryId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Optional with no delete behaviour, so a definition still named by an
                    // Application cannot be deleted unless EF has that Application loaded.
                    b.HasOne("ePracownik.Core.Models.HrEventDefinition", "HrEventDefinition")
                        .WithMany()
                        .HasForeignKey("HrEventDefinitionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationRolePath", b =>
                {
                    // Deleting an Application deletes its delegation role path. The Restrict on
                    // the role below becomes ON DELETE NO ACTION on SQL Server, which has no
                    // RESTRICT action of its own.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("DelegationAcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Restrict here means a role cannot be deleted while it appears in any
                    // Application's path. Deleting the Application clears the path instead.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationDelegationAcceptanceRolePath")
                        .HasForeignKey("RoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", b =>
                {
                    // Deleting an Application deletes its work-time role path.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("WorkTimeAcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Restrict here means a role still used in a work-time path cannot be deleted.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationWorkTimeAcceptanceRolePath")
                        .HasForeignKey("RoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b =>
                {
                    // Deleting an Application deletes its acceptance queue.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
                {
                    // Deleting an Application deletes its acceptance role path.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Restrict here means a role still used in an acceptance path cannot be
                    // deleted.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationAcceptanceRolePaths")
                        .HasForeignKey("RoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationCategory", b =>
                {
                    // Deleting a company deletes its categories, and the cascade carries on to
                    // their Applications.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("ApplicationCategories")
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationAcceptanceRoleQueue", b =>
                {
                    // Deleting an Application deletes its delegation queue.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("DelegationAcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // The role link has no navigation on this side and no delete behaviour, so a
                    // role still named in a delegation queue cannot be deleted unless those rows
                    // are loaded.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole")
                        .WithMany("ApplicationDelegationAcceptanceRoleQueues")
                        .HasForeignKey("ApplicationRoleId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationWorkTimeAcceptanceRoleQueue", b =>
                {
                    // Deleting an Application deletes its work-time queue.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("WorkTimeAcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", b =>
                {
                    // ApplicationId points at UserApplications. Emails cascade away with their
                    // request, while UserId is optional and has no delete behaviour.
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
                    // Restrict on Application means the visibility rows must be removed before
                    // their Application can be deleted. Deleting the Group removes its rows
                    // automatically.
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
                    // Applications reaches this table along two relationships. ApplicationId uses
                    // Restrict and ApplicationRefId uses Cascade. SQL Server rejects a table that
                    // can be reached by two cascading paths from the same parent, so only one of
                    // the two may cascade. Deleting an Application first requires removing the
                    // rows where it is ApplicationId.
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
                    // Deleting a company deletes its application roles.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
                {
                    // Deleting either the role or the user removes the link between them.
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
                    // Deleting an application role removes its component links.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                        .WithMany("HrComponents")
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Restrict here means a component model cannot be deleted while any role link
                    // refers to it. Deleting the role cascades its links instead.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                        .WithMany("Roles")
                        .HasForeignKey("HrComponentModelId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", b =>
                {
                    // Deleting either the application role or the identity role removes the
                    // permission row.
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
                    // Restrict on Application means the visibility rows must be removed before
                    // their Application can be deleted. Deleting the role removes its rows
                    // automatically.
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
                    // Deleting the user or the company removes the membership row.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("ApplicationUserCompany")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("ApplicationUserCompany")
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Manager uses Restrict while the member's own user link cascades. A user
                    // cannot be deleted while they are recorded as someone's manager in a company.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Manager")
                        .WithMany("CompanyRefsWhereIAmManager")
                        .HasForeignKey("ManagerId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b =>
                {
                    // Optional with no delete behaviour, so a request named by a deputy row cannot
                    // be deleted unless EF has that row loaded.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany()
                        .HasForeignKey("ApplicationId");

                    // Deleting a user deletes the deputy rows that name them in UserId.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("ReplacesUsers")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // This is a composite key onto ApplicationUserCompany, and both parts are
                    // nullable. A row with either part NULL is not linked to any membership.
                    b.HasOne("ePracownik.Core.Models.ApplicationUserCompany", "UserCompany")
                        .WithMany("UserDeputies")
                        .HasForeignKey("UserCompanyApplicationUserId", "UserCompanyCompanyId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b =>
                {
                    // Deleting a user removes their group memberships.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("Groups")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // DeputyRef is optional and has no delete behaviour. Deleting the deputy user
                    // fails while group rows still point at them, unless EF has those rows loaded
                    // and can set the key to null.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "DeputyRef")
                        .WithMany("GroupsWhereIAmDeputy")
                        .HasForeignKey("DeputyId");

                    // Deleting a group removes its memberships.
                    b.HasOne("ePracownik.Core.Models.Group", "Group")
                        .WithMany("Users")
                        .HasForeignKey("GroupId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Restrict here means a user who is a group manager cannot be deleted until
                    // ManagerId is cleared.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ManagerRef")
                        .WithMany("GroupsWhereIAmManager")
                        .HasForeignKey("ManagerId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Attachment", b =>
                {
                    // Optional with no delete behaviour, so a definition still used by an
                    // attachment cannot be deleted unless those attachments are loaded.
                    b.HasOne("ePracownik.Core.Models.AttachmentDefinition", "Definition")
                        .WithMany()
                        .HasForeignKey("DefinitionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentDefinition", b =>
                {
                    // Deleting an Application deletes its attachment definitions.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AttachmentDefinitions")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentViewHistory", b =>
                {
                    // Optional, with no navigation on this side, so an attachment link that has
                    // view history cannot be deleted unless those rows are loaded.
                    b.HasOne("ePracownik.Core.Models.UserApplicationAttachment")
                        .WithMany("ViewHistories")
                        .HasForeignKey("UserApplicationAttachmentId");

                    // Deleting a user deletes their attachment view history.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("AttachmentViewHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            // This is a one-to-one relationship with the key on Companies. The filtered unique
            // index on WorkTimeConfigurationId keeps two companies from sharing one configuration.
            // No delete behaviour is given, so the database blocks deleting a configuration that
            // is still referenced, and EF sets the key to null only on companies it has loaded.
            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
                {
                    b.HasOne("ePracownik.Core.Models.WorkTimeConfiguration", "WorkTimeConfiguration")
                        .WithOne("Company")
                        .HasForeignKey("ePracownik.Core.Models.Company", "WorkTimeConfigurationId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAcceptanceQueue", b =>
                {
                    // Deleting a delegation deletes its acceptance queue.
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("DelegationAcceptanceQueues")
                        .HasForeignKey("DelegationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTrip", b =>
                {
                    // Deleting a delegation deletes its trips, and through them the trips'
                    // work-time rows.
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("DelegationTrips")
                        .HasForeignKey("DelegationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripOther", b =>
                {
                    // DelegationTripId is optional with no delete behaviour. Deleting a trip that
                    // still has loose costs fails unless those rows are loaded.
                    b.HasOne("ePracownik.Core.Models.DelegationTrip")
                        .WithMany("Others")
                        .HasForeignKey("DelegationTripId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripWorkTime", b =>
                {
                    // Deleting a trip deletes its work-time rows.
                    b.HasOne("ePracownik.Core.Models.DelegationTrip", "DelegationTrip")
                        .WithMany("WorkTimes")
                        .HasForeignKey("DelegationTripId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // WorkTimeId is optional. A work-time entry linked to a trip day cannot be
                    // deleted unless EF has the link loaded and can set the key to null.
                    b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany()
                        .HasForeignKey("WorkTimeId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.File", b =>
                {
                    // Optional with no delete behaviour, so a user who created files cannot be
                    // deleted unless those files are loaded.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "CreatedByUser")
                        .WithMany()
                        .HasForeignKey("CreatedByUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.FileHistory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.File", "File")
                        .WithMany("Histories")
                        .HasForeignKey("FileId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Restrict here means a user with file history rows cannot be deleted.
                    // Deleting the File removes its history instead.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("FileHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.FileManager", b =>
                {
                    // Deleting a company deletes its file manager entries.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // An optional one-to-one link with no delete behaviour. A File named by an
                    // entry cannot be deleted unless EF has the entry loaded and can clear FileId.
                    b.HasOne("ePracownik.Core.Models.File", "File")
                        .WithOne("FileManager")
                        .HasForeignKey("ePracownik.Core.Models.FileManager", "FileId");

                    // Parent is a self-reference with no delete behaviour. Deleting an entry nulls
                    // ParentId only on children EF has loaded, and children that are not loaded
                    // block the delete.
                    b.HasOne("ePracownik.Core.Models.FileManager", "Parent")
                        .WithMany()
                        .HasForeignKey("ParentId");

                    // Deleting a user deletes their file manager entries.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Group", b =>
                {
                    // Deleting a company deletes its groups, and through them their memberships
                    // and visibility rows.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrAttributeToElement", b =>
                {
                    // Both keys point at HrComponentModels, so only one may cascade. Deleting a
                    // model removes the links where it is the Attribute, but the delete is refused
                    // while it is still the GroupedElement of a link.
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
                    // Optional with no delete behaviour, so a contact group in use cannot be
                    // deleted unless its entries are loaded.
                    b.HasOne("ePracownik.Core.Models.HrComponentContactGroup", "HrComponentContactGroup")
                        .WithMany("HrComponentContacts")
                        .HasForeignKey("HrComponentContactGroupId");

                    // This is a one-to-one relationship. The unique index on HrComponentModelId
                    // allows at most one contact entry per component, and deleting the component
                    // removes it.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                        .WithOne("HrComponentContact")
                        .HasForeignKey("ePracownik.Core.Models.HrComponentContact", "HrComponentModelId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContactGroup", b =>
                {
                    // Deleting a company deletes its contact groups.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionaryValue", b =>
                {
                    // Deleting a dictionary deletes its values.
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                        .WithMany("Values")
                        .HasForeignKey("HrComponentDictionaryId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            // This is a one-to-one relationship with the key on HrComponents. The filtered unique
            // index stops two components from sharing one dictionary.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentModel", b =>
                {
                    // Deleting a company deletes its components.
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
                    // Optional with no delete behaviour, so a user with component rows cannot be
                    // deleted unless those rows are loaded.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("HrComponentContactUsers")
                        .HasForeignKey("ApplicationUserId");

                    // Deleting a component deletes its user rows, and through them their values.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                        .WithMany("HrComponentContactUsers")
                        .HasForeignKey("HrComponentModelId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUserValue", b =>
                {
                    // Optional with no delete behaviour, so a dictionary value in use cannot be
                    // deleted unless the user values are loaded.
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
                    // Deleting a company deletes its event definitions.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("HrEventDefinitions")
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinitionConflict", b =>
                {
                    // Optional with no navigation on this side, so a definition that has conflicts
                    // cannot be deleted unless those rows are loaded.
                    b.HasOne("ePracownik.Core.Models.HrEventDefinition")
                        .WithMany("Conflicts")
                        .HasForeignKey("HrEventDefinitionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.License", b =>
                {
                    // Optional user with no delete behaviour.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId");

                    // CompanyId is optional, so a license row may belong to no company.
                    b.HasOne("ePracownik.Core.Models.Company")
                        .WithMany("Licenses")
                        .HasForeignKey("CompanyId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Log", b =>
                {
                    // Deleting either the user or the company deletes the log rows.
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
                    // Deleting the company or the identity role removes the ordered permission.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                        .WithMany()
                        .HasForeignKey("IdentityRoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // The self-reference has no delete behaviour, so a permission with child rows
                    // cannot be deleted unless the children are loaded.
                    b.HasOne("ePracownik.Core.Models.OrderedPermission")
                        .WithMany("Permissions")
                        .HasForeignKey("OrderedPermissionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PasswordConfig", b =>
                {
                    // Deleting a company deletes its password configurations.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PasswordHistory", b =>
                {
                    // Optional with no delete behaviour, so a user with password history cannot be
                    // deleted unless those rows are loaded.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("PasswordHistories")
                        .HasForeignKey("ApplicationUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternDay", b =>
                {
                    // Deleting a company deletes its pattern days, and through them their time
                    // definitions and period links.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternDayDictionary", b =>
                {
                    // Deleting a company deletes its pattern dictionary entries.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", b =>
                {
                    // Deleting a pattern day deletes its time definitions.
                    b.HasOne("ePracownik.Core.Models.PatternDay", "Day")
                        .WithMany("TimeDefinitions")
                        .HasForeignKey("DayId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Restrict here means a dictionary entry cannot be deleted while any time
                    // definition uses it. Deleting the PatternDay instead cascades its definitions
                    // away.
                    b.HasOne("ePracownik.Core.Models.PatternDayDictionary", "Dictionary")
                        .WithMany("Definitions")
                        .HasForeignKey("DictionaryId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            // This relationship uses Restrict, unlike most company-owned tables, which cascade. A
            // company cannot be deleted while it still has pattern periods.
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("PatternPeriods")
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodApplicationUser", b =>
                {
                    // Deleting a pattern period deletes its user assignments.
                    b.HasOne("ePracownik.Core.Models.PatternPeriod", "PatternPeriod")
                        .WithMany("Users")
                        .HasForeignKey("PatternPeriodId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Deleting either the user or the pattern period removes the assignment.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("PatternPeriod")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodPatternDay", b =>
                {
                    // Deleting either a pattern day or a pattern period removes the links between
                    // them.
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
                    // Optional with no delete behaviour, so a user with reset tokens cannot be
                    // deleted unless the tokens are loaded.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Security", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId1");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Settlement", b =>
                {
                    // Optional role with no delete behaviour.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                        .WithMany()
                        .HasForeignKey("AcceptanceRoleId");

                    // ApplicationId points at UserApplications, so settlements cascade away with
                    // their request.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Settlements")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Deleting a user deletes their settlements, and through them the settlements'
                    // acceptance history.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.SettlementAcceptanceHistory", b =>
                {
                    // Optional role with no delete behaviour.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    // Deleting a settlement deletes its acceptance history.
                    b.HasOne("ePracownik.Core.Models.Settlement", "Settlement")
                        .WithMany("AcceptanceHistories")
                        .HasForeignKey("SettlementId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Restrict here means a user who appears in settlement acceptance history
                    // cannot be deleted.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("SettlementAcceptanceHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Translation", b =>
                {
                    // The navigation on Company is named EDictionaries. Deleting a company deletes
                    // its translations.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("EDictionaries")
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
                {
                    // Optional role with no delete behaviour.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                        .WithMany()
                        .HasForeignKey("AcceptanceRoleId");

                    // Users reach UserApplications along three paths: AcceptanceUser, Deputy and
                    // Owner. All three use Restrict, so SQL Server sees no competing cascade
                    // paths. A user who owns, deputises for or accepts any request cannot be
                    // deleted until those requests are removed or reassigned.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "AcceptanceUser")
                        .WithMany("AcceptanceApplications")
                        .HasForeignKey("AcceptanceUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                    // Deleting an Application cascades to every request submitted against it, and
                    // from those requests to their history, emails, settlements and queues.
                    // Restrict links elsewhere can still make that delete fail.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("Applications")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // This is a one-to-one relationship with the key on UserApplications. The
                    // filtered unique index on DelegationId lets many requests have no delegation
                    // while each delegation is tied to at most one request.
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

                    // WorkTimeId is optional with no delete behaviour, so a work-time entry that
                    // any request still references cannot be deleted.
                    b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany("Applications")
                        .HasForeignKey("WorkTimeId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", b =>
                {
                    // ApplicationId points at UserApplications. This queue belongs to one
                    // submitted request, whereas ApplicationAcceptanceQueue belongs to a request
                    // type.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("AcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAttachment", b =>
                {
                    // Deleting an Attachment removes the request links to it. UserApplicationId is
                    // optional, so a link can exist without a request.
                    b.HasOne("ePracownik.Core.Models.Attachment", "Attachment")
                        .WithMany()
                        .HasForeignKey("AttachmentId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // No navigation on this side and no delete behaviour, so a request with
                    // attachment links cannot be deleted unless those links are loaded.
                    b.HasOne("ePracownik.Core.Models.UserApplication")
                        .WithMany("Attachments")
                        .HasForeignKey("UserApplicationId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", b =>
                {
                    // This is the same two-path case within UserApplications. Child uses Restrict
                    // and Parent uses Cascade. Deleting a request removes the links where it is
                    // the parent, but the delete fails while the request is still linked as the
                    // child of another request.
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
                    // ApplicationId points at ApplicationEmailActivity rows, not at requests.
                    // Tokens go when their email record goes.
                    b.HasOne("ePracownik.Core.Models.ApplicationEmailActivity", "Application")
                        .WithMany("Tokens")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", b =>
                {
                    // Optional with no delete behaviour, so a user with foreign ids cannot be
                    // deleted unless those rows are loaded.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany("ForeignIds")
                        .HasForeignKey("ApplicationUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b =>
                {
                    // This is a one-to-one relationship. The unique index allows one photo row per
                    // user, and deleting the user deletes the photo.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithOne("Photo")
                        .HasForeignKey("ePracownik.Core.Models.UserPhoto", "ApplicationUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTime", b =>
                {
                    // Deleting a company deletes its work-time rows, and through them their change
                    // history.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Deleting a user deletes their work-time rows.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("WorkTimes")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeChangeHistory", b =>
                {
                    // Optional with no delete behaviour, so a user named in change history cannot
                    // be deleted unless those rows are loaded.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");

                    // Deleting a work-time row deletes its change history.
                    b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany("ChangeHistories")
                        .HasForeignKey("WorkTimeId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeConfiguration", b =>
                {
                    // All four keys into Applications are optional and have no delete behaviour.
                    // Deleting an Application that any of them references fails unless the
                    // configuration is loaded, so EF can set the key to null first.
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

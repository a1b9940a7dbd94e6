/*
 * Changes the SalaryConfigurationColumnElements table so that every element must belong to a
 * salary configuration row, while its link to an HR component becomes optional. It also gives
 * every element a nullable ParentId and a required integer Type. Up drops both foreign keys on the
 * table, changes the nullability of the two key columns, adds the new columns and then recreates
 * the keys with their delete rules swapped. Down undoes the same steps in mirror order.
 * BuildTargetModel records the whole model as it stands once Up has run, and EF Core hands that
 * model to the SQL generator as this migration's target model. The order of steps matters because
 * SQL Server refuses to alter a column while a foreign key constraint depends on it.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to AppDbContext, so the migrator only picks it
    /// up for that context. The Migration attribute gives the id that orders it among the context's
    /// other migrations. That id is written to the migrations history table once Up has finished,
    /// and this is how EF Core knows not to apply the migration a second time.
    /// </summary>
    [DbContext(typeof(AppDbContext))]
    [Migration("20200620112016_SalaryConfigurationRowParentId")]
    public class SalaryConfigurationRowParentId : Migration
    {
        /// <summary>
        /// Runs in four stages: drop the two foreign keys, alter the two referencing columns, add
        /// the new columns, then put the foreign keys back. The keys must be dropped first, because
        /// SQL Server will not let ALTER COLUMN run on a column that a foreign key constraint still
        /// uses. The same constraint names are reused when the keys are recreated, so Down can find
        /// them again by name.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Removes the constraint on HrComponentId so that the column's nullability can be
            // changed below. It is recreated at the end of Up with a different delete rule.
            migrationBuilder.DropForeignKey(
                name: "FK_SalaryConfigurationColumnElements_HrComponents_HrComponentId",
                table: "SalaryConfigurationColumnElements");

            // Removes the constraint on SalaryConfigurationRowId for the same reason. Until it is
            // recreated at the end of Up, the database does not check that element rows point at
            // existing rows.
            migrationBuilder.DropForeignKey(
                name: "FK_SalaryConfigurationColumnElements_SalaryConfigurationRows_SalaryConfigurationRowId",
                table: "SalaryConfigurationColumnElements");

            // Makes SalaryConfigurationRowId NOT NULL. No default value is given, so this only
            // succeeds if no existing element row holds NULL here. If even one does, SQL Server
            // rejects the ALTER and the migration stops at this step. The oldNullable value tells
            // the SQL generator what the column was before.
            migrationBuilder.AlterColumn<int>(
                name: "SalaryConfigurationRowId",
                table: "SalaryConfigurationColumnElements",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            // Makes HrComponentId nullable. Existing values stay as they are. From now on an
            // element may be saved without any HR component, which is the case the optional
            // relationship in the target model expects.
            migrationBuilder.AlterColumn<int>(
                name: "HrComponentId",
                table: "SalaryConfigurationColumnElements",
                nullable: true,
                oldClrType: typeof(int));

            // Adds ParentId as a nullable int, so every existing row gets NULL. No foreign key or
            // index is created for it here. The database therefore does not check that a non-null
            // ParentId points at any existing row, and lookups by ParentId have no index to use.
            migrationBuilder.AddColumn<int>(
                name: "ParentId",
                table: "SalaryConfigurationColumnElements",
                nullable: true);

            // Adds Type as a NOT NULL int. The default of 0 is what lets SQL Server add a non-null
            // column to a table that already has rows. For example, a table holding 50 elements
            // ends up with Type = 0 on all 50, until application code writes other values.
            migrationBuilder.AddColumn<int>(
                name: "Type",
                table: "SalaryConfigurationColumnElements",
                nullable: false,
                defaultValue: 0);

            // Recreates the HR component key with Restrict. The database refuses to delete an
            // HrComponents row while any element still points at it, and an element whose
            // HrComponentId is NULL is not checked at all. This matches the optional HrComponent
            // relationship in the target model, which has no explicit delete behaviour.
            migrationBuilder.AddForeignKey(
                name: "FK_SalaryConfigurationColumnElements_HrComponents_HrComponentId",
                table: "SalaryConfigurationColumnElements",
                column: "HrComponentId",
                principalTable: "HrComponents",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            // Recreates the row key with Cascade. Deleting a SalaryConfigurationRows row now also
            // deletes every element that points at it. This goes with the column having just
            // become required, since an element can no longer be left without a row.
            migrationBuilder.AddForeignKey(
                name: "FK_SalaryConfigurationColumnElements_SalaryConfigurationRows_SalaryConfigurationRowId",
                table: "SalaryConfigurationColumnElements",
                column: "SalaryConfigurationRowId",
                principalTable: "SalaryConfigurationRows",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Undoes Up step by step: drop both keys, drop the two new columns, restore the old
        /// nullability, and recreate the keys with their earlier delete rules. The keys have to go
        /// first for the same ALTER COLUMN reason as in Up.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops the Restrict key created by Up so that HrComponentId can be made NOT NULL
            // again further down.
            migrationBuilder.DropForeignKey(
                name: "FK_SalaryConfigurationColumnElements_HrComponents_HrComponentId",
                table: "SalaryConfigurationColumnElements");

            // Drops the Cascade key created by Up so that SalaryConfigurationRowId can be made
            // nullable again.
            migrationBuilder.DropForeignKey(
                name: "FK_SalaryConfigurationColumnElements_SalaryConfigurationRows_SalaryConfigurationRowId",
                table: "SalaryConfigurationColumnElements");

            // Dropping ParentId throws away every parent value that was stored after Up ran.
            // Running Up again brings the column back with NULL in every row, not with the old
            // values.
            migrationBuilder.DropColumn(
                name: "ParentId",
                table: "SalaryConfigurationColumnElements");

            // Dropping Type loses the stored type values in the same way. A later Up refills every
            // row with the default 0.
            migrationBuilder.DropColumn(
                name: "Type",
                table: "SalaryConfigurationColumnElements");

            // Turns SalaryConfigurationRowId back to nullable. Widening a column like this cannot
            // fail on existing data.
            migrationBuilder.AlterColumn<int>(
                name: "SalaryConfigurationRowId",
                table: "SalaryConfigurationColumnElements",
                nullable: true,
                oldClrType: typeof(int));

            // Turns HrComponentId back to NOT NULL. If any element was saved without an HR
            // component while Up was in effect, SQL Server rejects this ALTER and Down stops here.
            // Such rows have to be given a value or removed first.
            migrationBuilder.AlterColumn<int>(
                name: "HrComponentId",
                table: "SalaryConfigurationColumnElements",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            // Restores Cascade on the HR component key. After Down, deleting an HrComponents row
            // also deletes the elements that point at it.
            migrationBuilder.AddForeignKey(
                name: "FK_SalaryConfigurationColumnElements_HrComponents_HrComponentId",
                table: "SalaryConfigurationColumnElements",
                column: "HrComponentId",
                principalTable: "HrComponents",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Restores Restrict on the row key. After Down, deleting a salary configuration row is
            // refused while elements still point at it.
            migrationBuilder.AddForeignKey(
                name: "FK_SalaryConfigurationColumnElements_SalaryConfigurationRows_SalaryConfigurationRowId",
                table: "SalaryConfigurationColumnElements",
                column: "SalaryConfigurationRowId",
                principalTable: "SalaryConfigurationRows",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        /// <summary>
        /// Describes the full model that Up produces: every entity, property, key, index and
        /// relationship of AppDbContext. It does not change the database itself. Entity types are
        /// named by string rather than by CLR type, so the description stays valid even if the
        /// model classes change later. Editing it by hand only changes what EF Core believes the
        /// schema to be, not the tables.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // The 128 limit matches SQL Server's identifier length, and EF Core shortens generated
            // names for keys and indexes to fit it. The identity-column strategy makes int keys
            // that are marked ValueGeneratedOnAdd become IDENTITY columns, whose values the
            // database assigns on insert.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // The role table of ASP.NET Core Identity. Its key is a string, and no SQL Server
            // identity strategy is attached to it, unlike the int keys further on.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRole", b =>
            {
                b.Property<string>("Id")
                    .ValueGeneratedOnAdd();

                // As a concurrency token, the stamp read with the row is added to the WHERE clause
                // of every UPDATE and DELETE EF Core issues for it. If another writer changed the
                // stamp in the meantime, no row matches and SaveChanges throws
                // DbUpdateConcurrencyException.
                b.Property<string>("ConcurrencyStamp")
                    .IsConcurrencyToken();

                b.Property<string>("Name")
                    .HasMaxLength(256);

                b.Property<string>("NormalizedName")
                    .HasMaxLength(256);

                b.HasKey("Id");

                // The filter keeps uniqueness only among non-null normalised names. Any number of
                // roles may have a NULL NormalizedName, but two roles normalised to the same text
                // are rejected. Without the filter, a SQL Server unique index would allow at most
                // one NULL.
                b.HasIndex("NormalizedName")
                    .IsUnique()
                    .HasName("RoleNameIndex")
                    .HasFilter("[NormalizedName] IS NOT NULL");

                b.ToTable("AspNetRoles");
            });

            // Identity role claims use an int IDENTITY key. RoleId is required and indexed because
            // it is the foreign key declared in the relationship section with cascade delete, so
            // removing a role removes its claims as well.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
            {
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

            // Same layout as the role claims, but hanging off the application's user entity. The
            // cascade declared further down removes a user's claims together with the user.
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

            // The composite key (LoginProvider, ProviderKey) means a given key from a given
            // provider can be stored only once across all users. For example, it cannot be linked
            // to two accounts. UserId gets its own index because it is not the leading key column.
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

            // The join row between users and roles. The composite key stops the same user from
            // holding the same role twice. RoleId is indexed separately because only UserId leads
            // the key and can be served by it.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
            {
                b.Property<string>("UserId");

                b.Property<string>("RoleId");

                b.HasKey("UserId", "RoleId");

                b.HasIndex("RoleId");

                b.ToTable("AspNetUserRoles");
            });

            // The key is (UserId, LoginProvider, Name), so each user keeps at most one token per
            // provider and name. No extra index is declared because UserId already leads the key.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
            {
                b.Property<string>("UserId");

                b.Property<string>("LoginProvider");

                b.Property<string>("Name");

                b.Property<string>("Value");

                b.HasKey("UserId", "LoginProvider", "Name");

                b.ToTable("AspNetUserTokens");
            });

            // An approval trail for delegations. Each row records which user acted, optionally in
            // which ApplicationRoles role, with an int status and a timestamp. RoleId points at
            // the int-keyed application roles, not at the Identity role table.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<DateTime>("DateTime");

                b.Property<int>("DelegationId");

                // HasMaxLength(255) produces nvarchar(255). SQL Server raises a truncation error
                // instead of silently cutting longer notes, so callers must keep notes within 255
                // characters.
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

            // Same shape as the delegation trail, but ApplicationId links to UserApplications rows
            // rather than to the Applications definitions. The relationship section sets this up
            // with cascade delete.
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

            // Gives a user an extra Identity role within one company. All three references are
            // required and cascade, so deleting the user, the company or the role removes the
            // permission row.
            modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

            // The definition of a request type. It groups scheduling flags, delegation rates,
            // e-mail templates and display settings. Everything not marked with a maximum length
            // or column type uses the provider's default, which for strings is nvarchar(max).
            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("AcceptanceType");

                // Seven separate boolean columns, one per weekday, each NOT NULL and mapped to
                // bit.
                b.Property<bool>("BlockFriday");

                b.Property<bool>("BlockMonday");

                b.Property<bool>("BlockSaturday");

                b.Property<bool>("BlockSunday");

                b.Property<bool>("BlockThursday");

                b.Property<bool>("BlockTuesday");

                b.Property<bool>("BlockWednesday");

                b.Property<int>("CalculationType");

                b.Property<int>("CategoryId");

                b.Property<string>("Color");

                // These int columns, like the other ...ElementId and ...ParentId values on this
                // entity, have no relationship in the model. They are plain numbers, and the
                // database does not check them against any table.
                b.Property<int?>("DailyWorkingTimeNormElementId");

                b.Property<int?>("DailyWorkingTimeNormParentId");

                b.Property<int>("DateType");

                b.Property<int?>("DelegationAdditionalDictionaryId");

                b.Property<string>("DelegationAdditionalKey");

                b.Property<int?>("DelegationDictionaryId");

                // decimal(18, 4) keeps up to 14 digits before the point and 4 after. A rate
                // entered as 0.12345 is therefore stored with only four decimal places. The same
                // column type is used for the other per-kilometre amounts below.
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

                b.Property<bool>("DeputyAcceptanceRequired");

                b.Property<int>("DeputyAccess");

                b.Property<string>("Description")
                    .HasMaxLength(254);

                // Each notification kind follows the same pattern: a body, a Title and a SubTitle
                // string, plus a Disabled flag. The strings have no maximum length, so they map to
                // nvarchar(max). The flags are NOT NULL bits that default to false in C#.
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

                // The only required string on this entity. IsRequired makes it NOT NULL, and
                // HasMaxLength(254) caps it at 254 characters.
                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(254);

                b.Property<bool>("NotEarlierThanTheCurrentMonth");

                b.Property<int>("NoteAcceptance");

                b.Property<int>("NoteReject");

                b.Property<int?>("NumberOfDaysBack");

                b.Property<string>("PrintHtml");

                b.Property<string>("Shortcut")
                    .HasMaxLength(254);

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

                // Besides the key, only the four foreign-key columns get indexes. EF Core adds
                // these by convention so that joins and cascade checks on them do not scan the
                // whole table.
                b.HasKey("Id");

                b.HasIndex("CategoryId");

                b.HasIndex("DelegationAdditionalDictionaryId");

                b.HasIndex("DelegationDictionaryId");

                b.HasIndex("HrEventDefinitionId");

                b.ToTable("Applications");
            });

            // Orders roles on an application's delegation approval path. The key (ApplicationId,
            // RoleId) lets a role appear once per application. Order is not part of any unique
            // index, so two roles on the same path may share an Order value, for example roles 3
            // and 7 both at Order 1.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationRolePath", b =>
            {
                b.Property<int>("ApplicationId");

                b.Property<int>("RoleId");

                b.Property<int>("Order");

                b.HasKey("ApplicationId", "RoleId");

                b.HasIndex("RoleId");

                b.ToTable("ApplicationAcceptanceDelegationRolePath");
            });

            // Same structure as the delegation role path, but linked to the application's
            // work-time role path collections. The same once-per-application rule applies to
            // roles.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", b =>
            {
                b.Property<int>("ApplicationId");

                b.Property<int>("RoleId");

                b.Property<int>("Order");

                b.HasKey("ApplicationId", "RoleId");

                b.HasIndex("RoleId");

                b.ToTable("ApplicationAcceptanceDelegationWorkTimeRolePath");
            });

            // Order is a short, so it is stored as smallint and holds values from -32768 to 32767.
            // Rows have their own IDENTITY key, so the same Type may appear several times in one
            // application's queue.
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

            // The general approval role path for an application. It has the same composite key and
            // unenforced Order as the delegation variants above.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
            {
                b.Property<int>("ApplicationId");

                b.Property<int>("RoleId");

                b.Property<int>("Order");

                b.HasKey("ApplicationId", "RoleId");

                b.HasIndex("RoleId");

                b.ToTable("ApplicationAcceptanceRolePath");
            });

            // A category belongs to one company through a required CompanyId. The cascade below
            // removes a company's categories with it, and through them the applications in each
            // category.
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

            // A queue entry that can optionally name an ApplicationRoles row. The relationship for
            // ApplicationRoleId has no navigation on this side and no cascade, so deleting a role
            // is refused while entries still point at it.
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

            // Records e-mails tied to a UserApplications row. Body and Note are unbounded strings.
            // WasSendDate and WasSendTo are nullable, and UserId is optional with an index for
            // lookups by user.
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

            // Uses an IDENTITY key instead of a composite one, and there is no unique index on
            // (ApplicationId, GroupId). The database therefore accepts the same application and
            // group pair more than once.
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

            // Links one Applications row to another through ApplicationId and ApplicationRefId.
            // Both columns point at the same table, and the relationship section gives the two
            // references different delete rules.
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

            // Application-level roles scoped to a company, separate from the Identity roles. The
            // name fields are capped at 255 characters, and only CompanyId is indexed apart from
            // the key.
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

            // The many-to-many join between application roles and users. The composite key stops
            // duplicate membership, and ApplicationUserId gets its own index because it is the
            // second key column.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
            {
                b.Property<int>("ApplicationRoleId");

                b.Property<string>("ApplicationUserId");

                b.HasKey("ApplicationRoleId", "ApplicationUserId");

                b.HasIndex("ApplicationUserId");

                b.ToTable("ApplicationRoleApplicationUser");
            });

            // ParentId is part of the key, so the same role and component pair may appear once for
            // each distinct ParentId. For example, (role 1, component 4, parent 0) and (role 1,
            // component 4, parent 9) can coexist. ParentId is a NOT NULL int with no relationship,
            // so it is never checked against another table.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
            {
                b.Property<int>("ApplicationRoleId");

                b.Property<int>("HrComponentModelId");

                b.Property<int>("ParentId");

                b.HasKey("ApplicationRoleId", "HrComponentModelId", "ParentId");

                b.HasIndex("HrComponentModelId");

                b.ToTable("ApplicationRoleHrComponentModel");
            });

            // Joins an application role to Identity roles by their string id. The composite key
            // allows each pair once, and both sides cascade on delete.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", b =>
            {
                b.Property<int>("ApplicationRoleId");

                b.Property<string>("IdentityRoleId");

                b.HasKey("ApplicationRoleId", "IdentityRoleId");

                b.HasIndex("IdentityRoleId");

                b.ToTable("ApplicationRolePermission");
            });

            // Same layout as the group visibility rows: an IDENTITY key and no uniqueness on the
            // application and role pair.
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

            // The user entity maps to AspNetUsers. It carries the Identity columns (password hash,
            // lockout, stamps) next to the application's own fields. Its string key is generated
            // on add without an identity column.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUser", b =>
            {
                b.Property<string>("Id")
                    .ValueGeneratedOnAdd();

                b.Property<int>("AccessFailedCount");

                b.Property<DateTime>("BirthDate");

                b.Property<bool>("Blocked");

                // As with roles, a concurrent change to the same user makes the later save fail
                // with a concurrency exception instead of silently overwriting the earlier one.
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

                // Non-null DomainUser values must be unique across all users, while any number of
                // users may leave it NULL.
                b.HasIndex("DomainUser")
                    .IsUnique()
                    .HasFilter("[DomainUser] IS NOT NULL");

                // Not unique, so two users may share the same normalised e-mail. The index exists
                // only to speed up lookups by e-mail.
                b.HasIndex("NormalizedEmail")
                    .HasName("EmailIndex");

                // Uniqueness here is what stops two accounts from normalising to the same user
                // name. Users with a NULL normalised name are left out by the filter.
                b.HasIndex("NormalizedUserName")
                    .IsUnique()
                    .HasName("UserNameIndex")
                    .HasFilter("[NormalizedUserName] IS NOT NULL");

                b.ToTable("AspNetUsers");
            });

            // A user's membership in a company. The composite key allows one row per user and
            // company. ManagerId optionally points back to AspNetUsers, and the relationship
            // section gives it a Restrict delete rule.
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

            // A deputy period with Start and End dates for a required UserId. It can optionally
            // point at a UserApplications row and at a user-company row through the two
            // UserCompany columns.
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

                b.Property<string>("UserCompanyApplicationUserId");

                b.Property<Guid?>("UserCompanyCompanyId");

                b.Property<string>("UserId")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.HasIndex("UserId");

                // This index matches the two-column foreign key to ApplicationUserCompany. That
                // reference is only meaningful when both columns are set, because the principal's
                // key is (ApplicationUserId, CompanyId).
                b.HasIndex("UserCompanyApplicationUserId", "UserCompanyCompanyId");

                b.ToTable("ApplicationUserDeputy");
            });

            // A user's membership in a group, one row per user and group. DeputyId and ManagerId
            // are further references to AspNetUsers. The various ...ErpId ints have no
            // relationship and are plain values.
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

            // File holds raw bytes in varbinary(max), and Size is a long stored as bigint.
            // DefinitionId optionally ties the attachment to an AttachmentDefinitions row.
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

            // Name is required and limited to 50 characters. Removable and Required are NOT NULL
            // flags stored per definition under one application.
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

            // Logs which user viewed which application attachment and when. The attachment
            // reference is nullable, and the user reference is required with cascade.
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

            // A company-scoped report configuration with a required Name of up to 255 characters.
            // Sub-configurations are linked through CalendarReportConfigurationRef rather than
            // through a column on this table.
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

            // Joins a report configuration to applications. The composite key stops duplicates,
            // and both foreign keys cascade.
            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationApplication", b =>
            {
                b.Property<int>("CalendarReportConfigurationId");

                b.Property<int>("ApplicationId");

                b.HasKey("CalendarReportConfigurationId", "ApplicationId");

                b.HasIndex("ApplicationId");

                b.ToTable("CalendarReportConfigurationApplication");
            });

            // Links a configuration to a sub-configuration in the same table, so configurations
            // can be nested. The rows use an IDENTITY key, and nothing stops the same pair from
            // being stored twice.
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

            // Shortcut is NOT NULL nvarchar(3), so a four-character value such as ABCD is rejected
            // by SQL Server. BottomValue and TopValue are independent ints, and no constraint in
            // the model relates one to the other.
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

                b.Property<string>("Shortcut")
                    .IsRequired()
                    .HasMaxLength(3);

                b.Property<int>("TopValue");

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.ToTable("CalendarTableConfigurations");
            });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfigurationApplication", b =>
            {
                b.Property<int>("CalendarTableConfigurationId");

                b.Property<int>("ApplicationId");

                b.HasKey("CalendarTableConfigurationId", "ApplicationId");

                b.HasIndex("ApplicationId");

                b.ToTable("CalendarTableConfigurationApplication");
            });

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

            // Company uses a Guid key generated on add. No IDENTITY applies, and EF Core's SQL
            // Server provider creates the value on the client when the entity is added.
            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
            {
                b.Property<Guid>("Id")
                    .ValueGeneratedOnAdd();

                b.Property<string>("ApartmentNumber")
                    .HasMaxLength(255);

                // One flag per supported translation language, each a NOT NULL bit.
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

                // An optional reference to a PatternPeriods row. The relationship section
                // configures it without an explicit delete rule.
                b.Property<int?>("DefaultPeriodPatterId");

                b.Property<string>("DinnerConnectionString");

                b.Property<int?>("DinnerElementId");

                b.Property<int?>("DinnerParentElementId");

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

                b.Property<DateTime?>("LastSynchronizationScheduleDate");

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

                // Name and Shortcut are both required and both carry unfiltered unique indexes, so
                // no two companies may share either value.
                b.HasIndex("DefaultPeriodPatterId");

                b.HasIndex("Name")
                    .IsUnique();

                b.HasIndex("Shortcut")
                    .IsUnique();

                // This filtered unique index is what makes the company-to-configuration
                // relationship one-to-one. A configuration id can be used by only one company,
                // while any number of companies may have none.
                b.HasIndex("WorkTimeConfigurationId")
                    .IsUnique()
                    .HasFilter("[WorkTimeConfigurationId] IS NOT NULL");

                b.ToTable("Companies");
            });

            // A delegation belongs to a company. DelegationNumber and DelegationYear are NOT NULL
            // ints with no unique index, so the database does not stop two delegations from
            // sharing a number within a year.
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

                // The delegation's own copies of the per-kilometre and diet rates use the same
                // decimal(18, 4) as on Applications. Amounts computed with more than four decimals
                // lose the extra digits when stored.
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

                b.Property<decimal>("TotalCost")
                    .HasColumnType("decimal(18, 4)");

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.ToTable("Delegations");
            });

            // The approval queue of one delegation. Order is a smallint, and Done marks completed
            // steps. The cascade from Delegation removes the queue with its delegation.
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

            // Each delegation attachment requires a DelegationAttachmentFile row through FileId
            // and may belong to a trip. Name is required with at most 50 characters, and
            // CreatedUser is a required string that is not declared as a foreign key.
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

            // Keeps file content as an unbounded string column, unlike Attachments and Files,
            // which store bytes.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentFile", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("File");

                b.HasKey("Id");

                b.ToTable("DelegationAttachmentFiles");
            });

            // Records access to a delegation attachment. UserId is optional here, so history rows
            // can outlive any user reference.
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

            // One leg of a delegation. Monetary-looking amounts use decimal(18, 2): 16 digits
            // before the point and 2 after, so 12.345 is stored with two decimals. Kilometre
            // counts and meal counts are plain ints.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationTrip", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("AccommodationDays");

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
                    .IsRequired()
                    .HasMaxLength(255);

                b.Property<string>("Reason")
                    .HasMaxLength(255);

                b.Property<int>("SupperCount");

                // time(0) stores whole seconds only. A start time of 08:30:15.750 is kept without
                // its fractional part, and the date itself lives separately in DateStart and
                // DateEnd.
                b.Property<TimeSpan>("TimeEnd")
                    .HasColumnType("time(0)");

                b.Property<TimeSpan>("TimeStart")
                    .HasColumnType("time(0)");

                b.Property<decimal>("TicketPrice")
                    .HasColumnType("decimal(18, 2)");

                b.Property<bool>("TicketPriceCardPay");

                b.Property<decimal>("TicketPriceCardPayValue")
                    .HasColumnType("decimal(18, 2)");

                b.Property<string>("TypeOfTransport")
                    .HasMaxLength(255);

                b.HasKey("Id");

                b.HasIndex("DelegationId");

                b.ToTable("DelegationTrips");
            });

            // An extra cost on a trip, with the same card-payment split as the trip's own
            // expenses. The trip reference is nullable and has no cascade.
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

            // A per-day entrance and exit record for a trip, stored with second precision. It may
            // optionally point at a WorkTimes row.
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

            // A dinner record for a required user in a company. The cost uses four decimals, and
            // Origin and Status are ints.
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

            // Stores file bytes as varbinary(max). Type is required with at most 255 characters.
            // FileManagerId is a plain NOT NULL int with no relationship, whereas the FileManagers
            // side holds the real one-to-one key.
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

            // An access history for Files rows. The file reference cascades, but the user
            // reference uses Restrict, so a user with history rows cannot be deleted until those
            // rows are gone.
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

            // A tree of file manager entries. ParentId points back into the same table, and an
            // entry may be linked to one Files row.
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

                // Filtered unique, so each Files row is referenced by at most one entry, while
                // entries without a file (NULL FileId) are unlimited. This is what backs the
                // one-to-one relationship declared later.
                b.HasIndex("FileId")
                    .IsUnique()
                    .HasFilter("[FileId] IS NOT NULL");

                b.HasIndex("ParentId");

                b.HasIndex("UserId");

                // Unique over Name, CompanyId and UserId, with ParentId not included. Two entries
                // with the same name for the same company and user are rejected even if they sit
                // under different parents.
                b.HasIndex("Name", "CompanyId", "UserId")
                    .IsUnique();

                b.ToTable("FileManagers");
            });

            // Groups are company-scoped. ParentGroupId is a nullable int with no relationship, so
            // group nesting is not enforced by the database.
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

                // Each non-null ForeignId may appear only once per company. Groups without a
                // ForeignId are not restricted.
                b.HasIndex("CompanyId", "ForeignId")
                    .IsUnique()
                    .HasFilter("[ForeignId] IS NOT NULL");

                b.ToTable("Groups");
            });

            // Links one HrComponentModel as an attribute of another, with an int ordering column.
            // Both foreign keys point at the HrComponents table.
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

            // The unique index on HrComponentModelId makes contact settings one-to-one with a
            // component. The contact group reference is optional.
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

            // A named grouping for contact settings within a company. Name is a required unbounded
            // string.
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

            // A dictionary has only a required Name. Its values live in HrComponentDictionaryValue
            // and are removed with it through cascade.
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

            // Hide is a per-value NOT NULL flag. Value is a required unbounded string.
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

            // Maps to the HrComponents table, the principal table of the HrComponentId foreign key
            // that Up changes. Rows here are company-scoped component definitions with formatting
            // and visibility flags.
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

                // Filtered unique, so a dictionary is attached to at most one component. This
                // backs the one-to-one relationship declared in the relationship section.
                b.HasIndex("HrComponentDictionaryId")
                    .IsUnique()
                    .HasFilter("[HrComponentDictionaryId] IS NOT NULL");

                // Within a company, each non-null ElementId is unique. Components without an
                // ElementId are not restricted.
                b.HasIndex("CompanyId", "ElementId")
                    .IsUnique()
                    .HasFilter("[ElementId] IS NOT NULL");

                b.ToTable("HrComponents");
            });

            // A component attached to a user. The row key is an IDENTITY column, and uniqueness is
            // enforced only by the index below.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ApplicationUserId");

                b.Property<int>("HrComponentModelId");

                b.HasKey("Id");

                b.HasIndex("HrComponentModelId");

                // A user may be linked to a given component once. Rows with a NULL
                // ApplicationUserId fall outside the filter and are not limited.
                b.HasIndex("ApplicationUserId", "HrComponentModelId")
                    .IsUnique()
                    .HasFilter("[ApplicationUserId] IS NOT NULL");

                b.ToTable("HrComponentUser");
            });

            // One value of a user's component, with optional validity dates, an ordering index and
            // an optional dictionary value. ParentId is a plain nullable int with no relationship.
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

            // A company-scoped event definition with required Name and Shortcut strings of up to
            // 254 characters, and a NOT NULL ErpId.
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

            // The definition reference is nullable and configured without a navigation on this
            // side, so conflict rows may exist without a definition.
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

            // Both the user and the company references are optional. Neither cascades, so deleting
            // either one is refused while licences still point at it.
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

            // Log rows require a user and a company, and both references cascade, so deleting
            // either removes its logs.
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

                // nvarchar(10) holds at most ten characters, for example ERROR or SUCCESS. Longer
                // values cause a truncation error on insert. Status below has the same limit.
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

            // Permissions can nest through the nullable OrderedPermissionId, which points back
            // into the same table without cascade.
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

            // There is no unique index on CompanyId, so the database allows several password
            // configurations per company.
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

            // Stores hashes per user. The user reference is optional and does not cascade.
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

            // A company-scoped day template with display colours and day-type flags. Name is
            // required with at most 255 characters.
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

            // StartTime and EndTime have no explicit column type, so they use the provider's
            // default time mapping rather than the time(0) used elsewhere. WorkTimeTicks is a
            // nullable bigint.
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

                b.Property<long?>("WorkTimeTicks");

                b.HasKey("Id");

                b.HasIndex("DayId");

                b.HasIndex("DictionaryId");

                b.ToTable("PatternDayTimeDefinition");
            });

            // A company-scoped period template. Its company reference is Restrict, unlike most
            // company references in this model.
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

            // The key (PatternPeriodId, UserId, Guid) lets the same user be assigned to the same
            // period several times, each assignment told apart by its Guid.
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

            // Guid is part of the key, so one day can sit in a period more than once. For example,
            // day 5 at Index 0 and again at Index 3 needs two different Guid values.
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

            // Stores issued tokens with their release time and a WasUsed flag. The user reference
            // is optional.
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

            // A column within a salary configuration section. Columns are the middle level of the
            // section, column, row and element hierarchy.
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationColumn", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("SalaryConfigurationSectionId");

                b.HasKey("Id");

                b.HasIndex("SalaryConfigurationSectionId");

                b.ToTable("SalaryConfigurationColumns");
            });

            // Discriminator is an ordinary nullable string here. No derived entity types are
            // declared for this table in this model, so EF Core does not fill it automatically.
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRow", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("Discriminator");

                b.Property<int>("SalaryConfigurationColumnId");

                b.Property<string>("Title");

                b.HasKey("Id");

                b.HasIndex("SalaryConfigurationColumnId");

                b.ToTable("SalaryConfigurationRows");
            });

            // The element entity whose table, SalaryConfigurationColumnElements, is the one Up and
            // Down change. Its properties describe the state after Up.
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRowElement", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<bool>("HideZeroValues");

                // Nullable after Up, so an element need not name an HR component.
                b.Property<int?>("HrComponentId");

                // The column Up adds. It is declared only as a property, with no relationship or
                // index.
                b.Property<int?>("ParentId");

                // A plain int, and therefore required, matching the NOT NULL change in Up.
                b.Property<int>("SalaryConfigurationRowId");

                // Required, and filled with 0 for rows that existed before Up.
                b.Property<int>("Type");

                b.HasKey("Id");

                b.HasIndex("HrComponentId");

                b.HasIndex("SalaryConfigurationRowId");

                // The table name differs from the entity name. Code and SQL that address this
                // table must use SalaryConfigurationColumnElements.
                b.ToTable("SalaryConfigurationColumnElements");
            });

            // The top level of the salary layout, scoped to a company. Cascades run from company
            // to section, then to columns, rows and elements. Deleting a company therefore removes
            // its whole salary layout, including every element row.
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationSection", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<string>("SubTitle");

                b.Property<string>("Title");

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.ToTable("SalaryConfigurationSections");
            });

            // The relationship to Company uses the nullable Guid CompanyId1. The string CompanyId
            // column takes part in no relationship in this model.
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

            // A settlement entry for a UserApplications row. It has a required user, an optional
            // acceptance role and user, and second-precision start and end times.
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

                // decimal(6, 2) leaves four digits before the point, so the largest storable rate
                // is 9999.99. A value such as 10000.00 is rejected by SQL Server with an overflow
                // error.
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

            // The user reference uses Restrict, so a user cannot be deleted while settlement
            // approvals still name them. Deleting the settlement itself cascades to these rows.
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

            // Key and NormalizedKey are required. The only index is on CompanyId, so nothing stops
            // the same key from appearing twice for a company.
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

            // An individual request made from an Applications definition. It ties together owner,
            // deputy, approver, optional delegation and optional work-time record.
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

                // ErpStatus and Status are stored as required strings rather than ints, so their
                // values are NOT NULL nvarchar(max) text.
                b.Property<string>("ErpStatus")
                    .IsRequired();

                b.Property<Guid?>("Guid");

                b.Property<string>("OwnerId")
                    .IsRequired();

                // A nullable double, mapped to float in SQL Server. Fractional day counts such as
                // 0.5 are therefore possible.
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

                // Filtered unique, so a delegation is linked to at most one request, while
                // requests without a delegation are unlimited.
                b.HasIndex("DelegationId")
                    .IsUnique()
                    .HasFilter("[DelegationId] IS NOT NULL");

                b.HasIndex("DeputyId");

                b.HasIndex("OwnerId");

                b.HasIndex("WorkTimeId");

                b.ToTable("UserApplications");
            });

            // The per-request approval queue, with the same Order, Type and Done columns as the
            // delegation queue. It cascades from its request.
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

            // The attachment reference is required and cascades. The request reference is nullable
            // without cascade.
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

            // A self-join between requests. The key (ParentId, ChildId) allows each parent and
            // child pair once, and ChildId is indexed separately.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", b =>
            {
                b.Property<int>("ParentId");

                b.Property<int>("ChildId");

                b.HasKey("ParentId", "ChildId");

                b.HasIndex("ChildId");

                b.ToTable("UserApplicationChild");
            });

            // Tokens are keyed by an IDENTITY id. Despite its name, ApplicationId points at
            // ApplicationEmailActivity rows, as the relationship section shows.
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

            // Maps a user to an external numeric id within a company. ForeignId and CompanyId are
            // both NOT NULL, so the unique index below needs no filter.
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

                // Within one company, each ForeignId belongs to a single row, so two users cannot
                // share the same external id there.
                b.HasIndex("ForeignId", "CompanyId")
                    .IsUnique();

                b.ToTable("UserForeignIds");
            });

            // The unique index on ApplicationUserId allows one photo row per user, which backs the
            // one-to-one relationship. All image strings are required.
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

            // A daily attendance record. Entrance and exit times are nullable time(0), and the
            // Original columns keep earlier values next to the current ones.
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

            // Has only a key and no index or relationship. CompanyId and Module are required but
            // are not checked against any other table.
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

            // A change log for WorkTimes rows, storing before and after values of entrance and
            // exit at second precision. It cascades from its work-time record.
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

            // The unique index on CompanyId allows one configuration per company value. The four
            // nullable ...ApplicationId columns each point at an Applications row without cascade.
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

            // From here on, relationships are declared separately from the properties. Each HasOne
            // block maps one foreign-key column to its principal table and, where named, to
            // navigations on both sides.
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

            // The user-role join cascades from both sides, so deleting either a role or a user
            // removes the matching join rows.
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

            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", b =>
            {
                b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                    .WithMany("Histories")
                    .HasForeignKey("DelegationId")
                    .OnDelete(DeleteBehavior.Cascade);

                // When a relationship has no OnDelete, it is optional and EF Core uses
                // ClientSetNull. The database constraint refuses to delete the role while rows
                // still point at it, and EF Core clears the foreign key only in entities it is
                // tracking.
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                    .WithMany()
                    .HasForeignKey("RoleId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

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

            // Deleting a category removes its applications. The dictionary and event definition
            // references are optional and do not cascade.
            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationCategory", "Category")
                    .WithMany("Applications")
                    .HasForeignKey("CategoryId")
                    .OnDelete(DeleteBehavior.Cascade);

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

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationRolePath", b =>
            {
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("DelegationAcceptanceRolePath")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(DeleteBehavior.Cascade);

                // Restrict on the role side means a role cannot be deleted while any application
                // still lists it in a delegation path. Deleting the application removes its path
                // rows.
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

            // Deleting an Applications row is refused while visibility rows still point at it, so
            // they have to be removed first. Deleting the group removes them automatically.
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

            // The two references into Applications use different delete rules. SQL Server rejects
            // two cascading paths from one table into the same table, so only the ApplicationRef
            // side cascades.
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

            // Deleting a role removes its component links. Deleting a component that is still
            // linked to a role is refused.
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

                // The manager reference is Restrict, so a user who still manages someone in a
                // company cannot be deleted. The member and company references both cascade.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "Manager")
                    .WithMany("CompanyRefsWhereIAmManager")
                    .HasForeignKey("ManagerId")
                    .OnDelete(DeleteBehavior.Restrict);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b =>
            {
                b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                    .WithMany()
                    .HasForeignKey("ApplicationId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("ReplacesUsers")
                    .HasForeignKey("UserId")
                    .OnDelete(DeleteBehavior.Cascade);

                // A two-column foreign key into ApplicationUserCompany, whose key is
                // (ApplicationUserId, CompanyId). Both columns are nullable, and the reference has
                // no cascade.
                b.HasOne("ePracownik.Core.Models.ApplicationUserCompany", "UserCompany")
                    .WithMany("UserDeputies")
                    .HasForeignKey("UserCompanyApplicationUserId", "UserCompanyCompanyId");
            });

            // Three references into AspNetUsers with different rules. The member reference
            // cascades, the deputy reference is optional without cascade, and the manager
            // reference is Restrict. Only one of them cascades, in line with SQL Server's rule
            // against multiple cascade paths.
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

            // Deleting the sub-configuration removes the link rows, but deleting the parent
            // configuration is refused while links from it remain. The table configuration refs
            // below follow the same pattern.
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

            // DefaultPeriodPatter is used as named. The reference is optional and has no cascade,
            // while PatternPeriods points back at Company with Restrict. Neither side therefore
            // deletes the other automatically.
            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
            {
                b.HasOne("ePracownik.Core.Models.PatternPeriod", "DefaultPeriodPatter")
                    .WithMany()
                    .HasForeignKey("DefaultPeriodPatterId");

                // A one-to-one with the foreign key on Company, so WithOne names the navigation on
                // WorkTimeConfiguration. The filtered unique index declared earlier is what keeps
                // it one-to-one in the database.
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

            // The trip reference has no navigation name on this side, and the optional Attachments
            // collection on the trip is the only way to reach these rows from it.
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

            modelBuilder.Entity("ePracownik.Core.Models.FileManager", b =>
            {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(DeleteBehavior.Cascade);

                // A one-to-one with the foreign key on FileManager. Deleting a Files row is
                // refused while an entry still points at it, because no cascade is declared.
                b.HasOne("ePracownik.Core.Models.File", "File")
                    .WithOne("FileManager")
                    .HasForeignKey("ePracownik.Core.Models.FileManager", "FileId");

                // The self-reference has no cascade, so a folder entry with children cannot be
                // deleted until its children are moved or removed.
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

            // Both references go into HrComponents. Deleting an attribute component removes its
            // link rows, while deleting the grouped element is refused while links remain.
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

            // The contact group reference is optional without cascade. The component reference is
            // a required one-to-one that cascades, so the contact settings go away with the
            // component.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContact", b =>
            {
                b.HasOne("ePracownik.Core.Models.HrComponentContactGroup", "HrComponentContactGroup")
                    .WithMany("HrComponentContacts")
                    .HasForeignKey("HrComponentContactGroupId");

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

                // A one-to-one with the foreign key on HrComponentModel and no delete rule, so a
                // dictionary still attached to a component cannot be deleted.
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

            // Restrict means a company cannot be deleted while pattern periods belong to it,
            // unlike the many cascading company references elsewhere in this model.
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", b =>
            {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("PatternPeriods")
                    .HasForeignKey("CompanyId")
                    .OnDelete(DeleteBehavior.Restrict);
            });

            // Deleting the period or the user removes the assignment rows.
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

            // Deleting either the day or the period removes the placement rows that join them.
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

            // The first step of the cascade chain that runs from section through column and row to
            // the element table changed by this migration.
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationColumn", b =>
            {
                b.HasOne("ePracownik.Core.Models.SalaryConfigurationSection", "SalaryConfigurationSection")
                    .WithMany("Columns")
                    .HasForeignKey("SalaryConfigurationSectionId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            // Deleting a column removes its rows, which in turn removes their elements through the
            // cascade declared just below.
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRow", b =>
            {
                b.HasOne("ePracownik.Core.Models.SalaryConfigurationColumn", "SalaryConfigurationColumn")
                    .WithMany("Rows")
                    .HasForeignKey("SalaryConfigurationColumnId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRowElement", b =>
            {
                // This relationship has no OnDelete, so it is optional with the default
                // client-side behaviour. It corresponds to the Restrict key that Up recreates on
                // HrComponentId.
                b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponent")
                    .WithMany()
                    .HasForeignKey("HrComponentId");

                // Cascade here corresponds to the key Up recreates on SalaryConfigurationRowId. An
                // element is deleted together with its row.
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

            // The only company reference in this model that uses a column named CompanyId1. It is
            // optional without cascade.
            modelBuilder.Entity("ePracownik.Core.Models.Security", b =>
            {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId1");
            });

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

            // Three references into AspNetUsers (AcceptanceUser, Deputy, Owner) all use Restrict.
            // A user who owns, deputises for or approves requests therefore cannot be deleted
            // while those requests exist.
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

                // A one-to-one with the foreign key on UserApplication, backed by the filtered
                // unique index on DelegationId. Deleting a delegation that is still linked to a
                // request is refused.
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

            // Deleting a parent request removes its child links. Deleting a request that is still
            // someone's child is refused, which keeps to a single cascade path into
            // UserApplicationChild.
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

            // The navigation is named Application but points at ApplicationEmailActivity. Deleting
            // an e-mail activity removes its tokens.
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

            // A required one-to-one that cascades, so a user's photo row is removed with the user.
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

            // The four references from the work-time configuration into Applications are optional
            // and have no cascade. An application chosen for any of these settings cannot be
            // deleted while it is still referenced.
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

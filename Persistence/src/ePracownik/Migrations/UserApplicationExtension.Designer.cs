using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    public partial class UserApplicationExtension : Migration
    {

        /// <summary>
        /// This describes the whole model as it stands once this migration is applied. Editing it
        /// changes no table by itself. Strings with no maximum length map to nvarchar(max) on SQL
        /// Server, except those used in a key or an index, which get nvarchar(450).
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // The model-wide strategy makes every int or long key marked generated-on-add an
            // IDENTITY column. Inserts must leave those keys at their default and read the value
            // back after saving. The 128 limit is SQL Server's maximum identifier length, and it
            // bounds the names EF builds for tables, keys and indexes.
            modelBuilder.HasAnnotation("ProductVersion", "2.2.6-servicing-10079").HasAnnotation("Relational:MaxIdentifierLength", 128).HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRole", b =>
            {
                // IdentityRole assigns its own string Id when constructed. The column has no
                // database-side default.
                b.Property<string>("Id").ValueGeneratedOnAdd();
                // EF puts the loaded ConcurrencyStamp into the WHERE clause of updates and
                // deletes. If another writer changed it first, no row matches and SaveChanges
                // throws DbUpdateConcurrencyException.
                b.Property<string>("ConcurrencyStamp").IsConcurrencyToken();
                b.Property<string>("Name").HasMaxLength(256);
                b.Property<string>("NormalizedName").HasMaxLength(256);
                b.HasKey("Id");
                // This is unique among non-null names only. Without the filter, SQL Server would
                // count NULL as a value and allow just one role without a normalized name.
                b.HasIndex("NormalizedName").IsUnique().HasName("RoleNameIndex").HasFilter("[NormalizedName] IS NOT NULL");
                b.ToTable("AspNetRoles");
            });
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
            {
                // Claims get IDENTITY keys. Nothing here makes a claim's type and value unique, so
                // a role may hold the same claim twice.
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("ClaimType");
                b.Property<string>("ClaimValue");
                // RoleId is required, so each claim belongs to exactly one role and is deleted
                // with it (1785).
                b.Property<string>("RoleId").IsRequired();
                b.HasKey("Id");
                b.HasIndex("RoleId");
                b.ToTable("AspNetRoleClaims");
            });
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("ClaimType");
                b.Property<string>("ClaimValue");
                // UserId is required, so each claim belongs to exactly one user and is deleted
                // with that user (1792).
                b.Property<string>("UserId").IsRequired();
                b.HasKey("Id");
                b.HasIndex("UserId");
                b.ToTable("AspNetUserClaims");
            });
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
            {
                b.Property<string>("LoginProvider");
                b.Property<string>("ProviderKey");
                b.Property<string>("ProviderDisplayName");
                b.Property<string>("UserId").IsRequired();
                // A login is identified by the provider plus the provider's own key. One external
                // account can therefore be linked to only one user.
                b.HasKey("LoginProvider", "ProviderKey");
                b.HasIndex("UserId");
                b.ToTable("AspNetUserLogins");
            });
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
            {
                b.Property<string>("UserId");
                b.Property<string>("RoleId");
                // The pair is the key, so a user holds a given role at most once. The RoleId index
                // serves lookups from the role side, which the key's leading UserId column cannot
                // serve.
                b.HasKey("UserId", "RoleId");
                b.HasIndex("RoleId");
                b.ToTable("AspNetUserRoles");
            });
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
            {
                b.Property<string>("UserId");
                b.Property<string>("LoginProvider");
                b.Property<string>("Name");
                b.Property<string>("Value");
                // There is at most one token per user, provider and token name. Inserting a second
                // row with the same triple violates the key.
                b.HasKey("UserId", "LoginProvider", "Name");
                b.ToTable("AspNetUserTokens");
            });
            // This is the acceptance trail of a Delegation, one row per recorded decision. It
            // holds the acting user, optionally the role they acted in, and a Status.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<DateTime>("DateTime");
                b.Property<int>("DelegationId");
                // Notes map to nvarchar(255), and SQL Server rejects longer values on save.
                b.Property<string>("Note").HasMaxLength(255);
                // RoleId is optional, so a decision need not name an ApplicationRole.
                b.Property<int?>("RoleId");
                b.Property<int>("Status");
                b.Property<string>("UserId").IsRequired();
                b.HasKey("Id");
                b.HasIndex("DelegationId");
                b.HasIndex("RoleId");
                b.HasIndex("UserId");
                b.ToTable("AcceptanceDelegationHistory");
            });
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("ApplicationId");
                b.Property<DateTime>("DateTime");
                b.Property<string>("Note").HasMaxLength(255);
                b.Property<int?>("RoleId");
                b.Property<int>("Status");
                b.Property<string>("UserId").IsRequired();
                b.HasKey("Id");
                b.HasIndex("ApplicationId");
                b.HasIndex("RoleId");
                b.HasIndex("UserId");
                b.ToTable("AcceptanceHistories");
            });
            modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("ApplicationUserId").IsRequired();
                b.Property<Guid>("CompanyId");
                b.Property<string>("IdentityRoleId").IsRequired();
                b.Property<bool>("IsParent");
                b.Property<string>("Name").HasMaxLength(255);
                b.HasKey("Id");
                b.HasIndex("ApplicationUserId");
                b.HasIndex("CompanyId");
                b.HasIndex("IdentityRoleId");
                b.ToTable("AdditionalUserPermissions");
            });
            // This defines a request type: acceptance settings, blocked weekdays, mileage and diet
            // amounts, and the HTML of every e-mail tied to the type. Rows in UserApplications
            // point here through ApplicationId.
            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("AcceptanceType");
                b.Property<bool>("AllowChangeDates");
                b.Property<bool>("AllowCreateConversation");
                // AutoAcceptInterval is nullable, so a type may have no value here.
                b.Property<int?>("AutoAcceptInterval");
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
                b.Property<int?>("DailyWorkingTimeNormElementId");
                b.Property<int?>("DailyWorkingTimeNormParentId");
                b.Property<int>("DateType");
                b.Property<int?>("DelegationAdditionalDictionaryId");
                b.Property<string>("DelegationAdditionalKey");
                b.Property<int?>("DelegationDictionaryId");
                // decimal(18, 4) keeps 14 digits before the point and 4 after. A value such as
                // 0.8358 fits exactly, while a fifth decimal place is not kept.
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
                b.Property<bool>("DeleteConversationAfterAccept");
                b.Property<int>("DeputiesGetUserListAccess");
                b.Property<bool>("DeputyAcceptanceRequired");
                b.Property<int>("DeputyAccess");
                // Description, Icon, Shortcut and Name map to nvarchar(254). Name is the only
                // required one.
                b.Property<string>("Description").HasMaxLength(254);
                // Each e-mail kind has a body, a title, a subtitle and a Disabled flag. The text
                // columns are nullable nvarchar(max).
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
                b.Property<string>("Icon").HasMaxLength(254);
                b.Property<string>("ImportScheduleName");
                b.Property<string>("Name").IsRequired().HasMaxLength(254);
                b.Property<bool>("NotEarlierThanTheCurrentMonth");
                b.Property<int>("NoteAcceptance");
                b.Property<int>("NoteReject");
                b.Property<int?>("NumberOfDaysBack");
                // Order is smallint, so it holds values from -32,768 to 32,767.
                b.Property<short>("Order");
                b.Property<string>("PrintHtml");
                b.Property<string>("Shortcut").HasMaxLength(254);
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
                b.HasKey("Id");
                b.HasIndex("CategoryId");
                b.HasIndex("DelegationAdditionalDictionaryId");
                b.HasIndex("DelegationDictionaryId");
                b.HasIndex("HrEventDefinitionId");
                b.ToTable("Applications");
            });
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationRolePath", b =>
            {
                b.Property<int>("ApplicationId");
                b.Property<int>("RoleId");
                b.Property<int>("Order");
                // The key is ApplicationId plus RoleId, so a role appears at most once in one
                // path. Order is not part of the key, so two roles may share the same Order value.
                b.HasKey("ApplicationId", "RoleId");
                b.HasIndex("RoleId");
                b.ToTable("ApplicationAcceptanceDelegationRolePath");
            });
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", b =>
            {
                b.Property<int>("ApplicationId");
                b.Property<int>("RoleId");
                b.Property<int>("Order");
                // The key rule is the same as for the delegation path: one entry per role, and the
                // Order of each entry is not unique.
                b.HasKey("ApplicationId", "RoleId");
                b.HasIndex("RoleId");
                b.ToTable("ApplicationAcceptanceDelegationWorkTimeRolePath");
            });
            // There is no key or unique index over Order here, so two steps of one Application may
            // share a position.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("ApplicationId");
                b.Property<short>("Order");
                b.Property<int>("Type");
                b.HasKey("Id");
                b.HasIndex("ApplicationId");
                b.ToTable("ApplicationAcceptanceQueue");
            });
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
            {
                b.Property<int>("ApplicationId");
                b.Property<int>("RoleId");
                b.Property<int>("Order");
                // A role may occur once per acceptance path. The position comes from Order, which
                // the database does not keep unique or gap-free.
                b.HasKey("ApplicationId", "RoleId");
                b.HasIndex("RoleId");
                b.ToTable("ApplicationAcceptanceRolePath");
            });
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationCategory", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<bool>("Active");
                b.Property<Guid>("CompanyId");
                b.Property<string>("Name").IsRequired().HasMaxLength(254);
                b.Property<short>("Order");
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.ToTable("ApplicationCategories");
            });
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationAcceptanceRoleQueue", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("ApplicationId");
                // ApplicationRoleId is optional. The relationship at 1934 has no navigation on
                // this side.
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
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("ApplicationId");
                b.Property<short>("Order");
                b.Property<int>("Type");
                b.HasKey("Id");
                b.HasIndex("ApplicationId");
                b.ToTable("ApplicationDelegationWorkTimeAcceptanceRoleQueue");
            });
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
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
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationGroupVisibility", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("ApplicationId");
                b.Property<int>("GroupId");
                b.HasKey("Id");
                b.HasIndex("ApplicationId");
                b.HasIndex("GroupId");
                b.ToTable("ApplicationGroupVisibility");
            });
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationMultipleCreateConfiguration", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("ApplicationId");
                // Both ApplicationId and ApplicationRefId point at Applications. Their delete
                // rules differ, as set at 1968 and 1972.
                b.Property<int>("ApplicationRefId");
                b.HasKey("Id");
                b.HasIndex("ApplicationId");
                b.HasIndex("ApplicationRefId");
                b.ToTable("ApplicationMultipleCreateConfiguration");
            });
            // This is a company-scoped role with an int key. It is separate from the Identity
            // roles in AspNetRoles, which it reaches through ApplicationRolePermission.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<bool>("CanCopyToDeputy");
                b.Property<Guid>("CompanyId");
                b.Property<string>("ErpName").HasMaxLength(255);
                b.Property<bool>("IsActive");
                b.Property<string>("Name").HasMaxLength(255);
                b.Property<string>("NormalizedName").HasMaxLength(255);
                b.Property<string>("Shortcut").HasMaxLength(255);
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.ToTable("ApplicationRoles");
            });
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
            {
                b.Property<int>("ApplicationRoleId");
                b.Property<string>("ApplicationUserId");
                // The pair is the key, so a user holds a given ApplicationRole at most once.
                b.HasKey("ApplicationRoleId", "ApplicationUserId");
                b.HasIndex("ApplicationUserId");
                b.ToTable("ApplicationRoleApplicationUser");
            });
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
            {
                b.Property<int>("ApplicationRoleId");
                b.Property<int>("HrComponentModelId");
                b.Property<int>("ParentId");
                // ParentId is part of the key, so the same role and component may be linked
                // several times under different ParentId values. ParentId itself is a plain int
                // with no relationship declared.
                b.HasKey("ApplicationRoleId", "HrComponentModelId", "ParentId");
                b.HasIndex("HrComponentModelId");
                b.ToTable("ApplicationRoleHrComponentModel");
            });
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", b =>
            {
                b.Property<int>("ApplicationRoleId");
                b.Property<string>("IdentityRoleId");
                // The pair is the key, so each Identity role is linked to an ApplicationRole at
                // most once. Deleting either side removes the link.
                b.HasKey("ApplicationRoleId", "IdentityRoleId");
                b.HasIndex("IdentityRoleId");
                b.ToTable("ApplicationRolePermission");
            });
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleVisibility", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("ApplicationId");
                b.Property<int>("ApplicationRoleId");
                b.HasKey("Id");
                b.HasIndex("ApplicationId");
                b.HasIndex("ApplicationRoleId");
                b.ToTable("ApplicationRoleVisibility");
            });
            // ApplicationUser is stored in AspNetUsers, the Identity user table. Identity's own
            // columns (PasswordHash, SecurityStamp, lockout and two-factor fields) therefore sit
            // beside the application's columns in the same row.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUser", b =>
            {
                b.Property<string>("Id").ValueGeneratedOnAdd();
                b.Property<int>("AccessFailedCount");
                // BirthDate is not nullable, so an unset value is stored as DateTime.MinValue
                // rather than null.
                b.Property<DateTime>("BirthDate");
                b.Property<bool>("Blocked");
                b.Property<DateTime?>("BlockedTo");
                b.Property<int>("BlockedToCount");
                // As with roles, a user loaded before another change fails to save with a
                // concurrency error instead of overwriting it.
                b.Property<string>("ConcurrencyStamp").IsConcurrencyToken();
                b.Property<bool>("DisableErpUpdate");
                b.Property<string>("DisplayName").HasMaxLength(256);
                b.Property<string>("DomainUser").HasMaxLength(256);
                b.Property<string>("Email").HasMaxLength(256);
                b.Property<bool>("EmailConfirmed");
                b.Property<string>("FacebookId").HasMaxLength(256);
                b.Property<DateTime?>("FirstLogin");
                b.Property<string>("FirstName").HasMaxLength(256);
                b.Property<string>("GoogleId").HasMaxLength(256);
                b.Property<bool>("HasPhoto");
                b.Property<DateTime?>("LastLogin");
                b.Property<string>("LastName").HasMaxLength(256);
                b.Property<bool>("LockoutEnabled");
                // LockoutEnd is datetimeoffset and keeps its offset. The other date columns here
                // are datetime2 without a zone.
                b.Property<DateTimeOffset?>("LockoutEnd");
                b.Property<string>("NormalizedEmail").HasMaxLength(256);
                b.Property<string>("NormalizedFirstName").HasMaxLength(256);
                b.Property<string>("NormalizedLastName").HasMaxLength(256);
                b.Property<string>("NormalizedUserName").HasMaxLength(256);
                b.Property<string>("PasswordHash");
                b.Property<bool>("PasswordWasReset");
                b.Property<string>("Pesel");
                b.Property<string>("PhoneNumber");
                b.Property<bool>("PhoneNumberConfirmed");
                b.Property<string>("SecurityStamp");
                b.Property<bool>("TwoFactorEnabled");
                b.Property<string>("UserName").HasMaxLength(256);
                b.HasKey("Id");
                // This is unique among non-null values. Any number of users may lack a DomainUser,
                // but two users cannot share one.
                b.HasIndex("DomainUser").IsUnique().HasFilter("[DomainUser] IS NOT NULL");
                // EmailIndex is not unique. Two users may share a normalized e-mail, so a lookup
                // by e-mail can return several rows.
                b.HasIndex("NormalizedEmail").HasName("EmailIndex");
                // This is unique among non-null names, so a lookup by normalized user name finds
                // at most one user.
                b.HasIndex("NormalizedUserName").IsUnique().HasName("UserNameIndex").HasFilter("[NormalizedUserName] IS NOT NULL");
                b.ToTable("AspNetUsers");
            });
            // There is one row per user and company, under a composite key. Per-company e-mail,
            // phone, user name and manager are held here, apart from the values on AspNetUsers.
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
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int?>("ApplicationId");
                b.Property<DateTime?>("CreatedDate");
                b.Property<DateTime>("End");
                b.Property<bool>("FromErp");
                b.Property<DateTime>("Start");
                // These two nullable columns hold one composite reference to
                // ApplicationUserCompany. Both must be set, or both left null, for the reference
                // to resolve. The index over both at 464 matches the key's shape.
                b.Property<string>("UserCompanyApplicationUserId");
                b.Property<Guid?>("UserCompanyCompanyId");
                b.Property<string>("UserId").IsRequired();
                b.HasKey("Id");
                b.HasIndex("ApplicationId");
                b.HasIndex("UserId");
                b.HasIndex("UserCompanyApplicationUserId", "UserCompanyCompanyId");
                b.ToTable("ApplicationUserDeputy");
            });
            // There is one row per user and group. Besides membership flags, it carries that
            // membership's manager and deputy, both in local form and as ERP ids.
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
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserLocation", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<Guid>("CompanyId");
                b.Property<DateTime>("CreatedDate");
                // Latitude and Longitude map to float.
                b.Property<double>("Latitude");
                b.Property<int>("LocationType");
                b.Property<double>("Longitude");
                b.Property<string>("UserId");
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.HasIndex("UserId");
                b.ToTable("ApplicationUserLocations");
            });
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserPasswordNotification", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("ApplicationUserId").IsRequired();
                b.Property<Guid>("CompanyId");
                b.Property<DateTime>("CreatedDate");
                b.Property<bool>("Deleted");
                b.Property<byte[]>("IV");
                b.Property<byte[]>("Key");
                b.Property<int>("NotificationType");
                b.Property<byte[]>("Password");
                b.HasKey("Id");
                b.HasIndex("ApplicationUserId");
                b.HasIndex("CompanyId");
                b.ToTable("ApplicationUserPasswordNotifications");
            });
            modelBuilder.Entity("ePracownik.Core.Models.Attachment", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int?>("DefinitionId");
                b.Property<byte[]>("File");
                // Size is bigint, so files above 2 GB can be recorded.
                b.Property<long>("Size");
                b.Property<string>("Type");
                b.HasKey("Id");
                b.HasIndex("DefinitionId");
                b.ToTable("Attachments");
            });
            modelBuilder.Entity("ePracownik.Core.Models.AttachmentDefinition", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("ApplicationId");
                b.Property<string>("Description");
                // Name maps to nvarchar(50) and is required.
                b.Property<string>("Name").IsRequired().HasMaxLength(50);
                b.Property<bool>("Removable");
                b.Property<bool>("Required");
                b.HasKey("Id");
                b.HasIndex("ApplicationId");
                b.ToTable("AttachmentDefinitions");
            });
            modelBuilder.Entity("ePracownik.Core.Models.AttachmentViewHistory", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<DateTime>("DateTime");
                b.Property<int?>("UserApplicationAttachmentId");
                b.Property<string>("UserId").IsRequired();
                b.HasKey("Id");
                b.HasIndex("UserApplicationAttachmentId");
                b.HasIndex("UserId");
                b.ToTable("AttachmentViewHistories");
            });
            modelBuilder.Entity("ePracownik.Core.Models.BearerTokenBlacklist", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<DateTime>("CreatedDate");
                b.Property<string>("Token").IsRequired();
                b.HasKey("Id");
                b.ToTable("BearerTokenBlacklist");
            });
            modelBuilder.Entity("ePracownik.Core.Models.BillingPeriod", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<Guid>("CompanyId");
                b.Property<DateTime>("CreatedDate");
                b.Property<DateTime>("Date");
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.ToTable("BillingPeriods");
            });
            modelBuilder.Entity("ePracownik.Core.Models.BillingPeriodApplicationUser", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("ApplicationUserId");
                b.Property<int?>("BillingPeriodId");
                // OvertimeBalance is a double. Sums of many values can drift in the last digits
                // compared with decimal arithmetic.
                b.Property<double>("OvertimeBalance");
                b.HasKey("Id");
                b.HasIndex("ApplicationUserId");
                b.HasIndex("BillingPeriodId");
                b.ToTable("BillingPeriodApplicationUsers");
            });
            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfiguration", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<Guid>("CompanyId");
                // Lp is smallint.
                b.Property<short>("Lp");
                b.Property<string>("Name").IsRequired().HasMaxLength(255);
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.ToTable("CalendarReportConfigurations");
            });
            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationApplication", b =>
            {
                b.Property<int>("CalendarReportConfigurationId");
                b.Property<int>("ApplicationId");
                b.HasKey("CalendarReportConfigurationId", "ApplicationId");
                b.HasIndex("ApplicationId");
                b.ToTable("CalendarReportConfigurationApplication");
            });
            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationRef", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("ConfigurationId");
                b.Property<int>("SubConfigurationId");
                b.HasKey("Id");
                b.HasIndex("ConfigurationId");
                b.HasIndex("SubConfigurationId");
                b.ToTable("CalendarReportConfigurationRef");
            });
            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfiguration", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("BackgroundColor");
                b.Property<int>("BottomValue");
                b.Property<Guid>("CompanyId");
                b.Property<string>("Description").IsRequired().HasMaxLength(255);
                b.Property<string>("FontColor");
                b.Property<short>("Lp");
                // Shortcut is required and holds at most 3 characters. A fourth character makes
                // the save fail.
                b.Property<string>("Shortcut").IsRequired().HasMaxLength(3);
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
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("ConfigurationId");
                b.Property<int>("SubConfigurationId");
                b.HasKey("Id");
                b.HasIndex("ConfigurationId");
                b.HasIndex("SubConfigurationId");
                b.ToTable("CalendarTableConfigurationRef");
            });
            modelBuilder.Entity("ePracownik.Core.Models.ChatConversation", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<bool>("AllowAnonymous");
                b.Property<Guid>("CompanyId");
                b.Property<DateTime>("CreatedDate");
                b.Property<bool>("PinTitleOwnerName");
                b.Property<int>("Source");
                b.Property<string>("Subtitle").HasMaxLength(255);
                b.Property<string>("SubtitleLink");
                b.Property<string>("Title").HasMaxLength(255);
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.ToTable("ChatConversations");
            });
            modelBuilder.Entity("ePracownik.Core.Models.ChatConversationParticipant", b =>
            {
                b.Property<int>("ConversationId");
                b.Property<string>("UserId");
                b.Property<int>("Access");
                b.Property<DateTime>("CreatedDate");
                // There is one row per conversation and user. A user cannot join the same
                // conversation twice.
                b.HasKey("ConversationId", "UserId");
                b.HasIndex("UserId");
                b.ToTable("ChatConversationParticipants");
            });
            modelBuilder.Entity("ePracownik.Core.Models.ChatMessage", b =>
            {
                // Message keys are bigint IDENTITY, unlike the int keys elsewhere, so code holding
                // these ids must use long.
                b.Property<long>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("ConversationId");
                b.Property<DateTime>("CreatedDate");
                // 4096 exceeds the 4000 characters SQL Server allows for a sized nvarchar, so this
                // maps to nvarchar(max). The database does not enforce the 4096 limit.
                b.Property<string>("Message").HasMaxLength(4096);
                b.Property<int>("MessageType");
                b.Property<int>("Status");
                b.Property<string>("SystemMessageArgument").HasMaxLength(4096);
                b.Property<string>("UserId");
                b.HasKey("Id");
                b.HasIndex("ConversationId");
                b.HasIndex("UserId");
                b.ToTable("ChatMessages");
            });
            // Most tables carry a CompanyId pointing here and are deleted with their company.
            // PatternPeriods (2527) is the exception that blocks the delete.
            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
            {
                // EF generates the Guid key on the client when the row is added. The column has no
                // database default.
                b.Property<Guid>("Id").ValueGeneratedOnAdd();
                b.Property<string>("AdministrationEmail");
                b.Property<string>("ApartmentNumber").HasMaxLength(255);
                b.Property<bool>("CanTranslateDe");
                b.Property<bool>("CanTranslateEn");
                b.Property<bool>("CanTranslatePl");
                b.Property<bool>("CanTranslateRu");
                b.Property<bool>("CanTranslateUa");
                b.Property<string>("City").HasMaxLength(255);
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
                b.Property<string>("Domain").HasMaxLength(255);
                b.Property<int>("EmailConfig");
                b.Property<byte[]>("ErpPassword");
                b.Property<byte[]>("ErpPasswordIV");
                b.Property<byte[]>("ErpPasswordKey");
                b.Property<string>("HouseNumber").HasMaxLength(255);
                b.Property<int>("ImportStatus");
                b.Property<string>("InitialCatalog").HasMaxLength(255);
                b.Property<bool>("IsActive");
                b.Property<DateTime?>("LastSynchronizationDate");
                b.Property<DateTime?>("LastSynchronizationHrComponentDate");
                b.Property<DateTime?>("LastSynchronizationScheduleDate");
                b.Property<int>("LoginAdConfig");
                b.Property<int>("LoginConfig");
                b.Property<string>("LoginDomain").HasMaxLength(255);
                b.Property<bool>("LoginForbidDetails");
                b.Property<string>("LogoLink");
                b.Property<string>("Name").IsRequired().HasMaxLength(255);
                // NightHourStart and NightHourEnd have no column type, so they map to time(7).
                // That type holds values from zero up to just under 24 hours.
                b.Property<TimeSpan?>("NightHourEnd");
                b.Property<TimeSpan?>("NightHourStart");
                b.Property<string>("Nip").HasMaxLength(255);
                b.Property<string>("Password").HasMaxLength(255);
                b.Property<string>("PasswordErp").HasMaxLength(255);
                b.Property<int>("PasswordGenerationType");
                b.Property<string>("PostalCode").HasMaxLength(255);
                b.Property<string>("Server").HasMaxLength(255);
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
                b.Property<string>("Shortcut").IsRequired();
                b.Property<string>("SmsFrom");
                b.Property<int>("SmsSender");
                b.Property<string>("SmsSid");
                b.Property<string>("SmsToken");
                b.Property<byte[]>("SqlPassword");
                b.Property<byte[]>("SqlPasswordIV");
                b.Property<byte[]>("SqlPasswordKey");
                b.Property<int?>("StanowiskoId");
                b.Property<int?>("StanowiskoParentId");
                b.Property<string>("Street").HasMaxLength(255);
                b.Property<bool>("TwoFactorAuthentication");
                b.Property<bool>("UseErp");
                b.Property<string>("User").HasMaxLength(255);
                b.Property<string>("UserErp").HasMaxLength(255);
                b.Property<string>("UserTemplate");
                b.Property<string>("ViewVersion").HasMaxLength(255);
                b.Property<int?>("WorkNormId");
                b.Property<int?>("WorkNormParentId");
                b.Property<int?>("WorkTimeConfigurationId");
                b.HasKey("Id");
                b.HasIndex("DefaultPeriodPatterId");
                // Name is unique across all companies, not per company.
                b.HasIndex("Name")
                    .IsUnique();
                // Shortcut is required and unique across all companies. Being indexed, it maps to
                // nvarchar(450).
                b.HasIndex("Shortcut")
                    .IsUnique();
                // This is filtered unique. Many companies may have no WorkTimeConfiguration, but
                // one configuration cannot be shared by two companies.
                b.HasIndex("WorkTimeConfigurationId")
                    .IsUnique()
                    .HasFilter("[WorkTimeConfigurationId] IS NOT NULL");
                b.ToTable("Companies");
            });
            modelBuilder.Entity("ePracownik.Core.Models.CompanyLocalization", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("Accuracy");
                b.Property<Guid>("CompanyId");
                b.Property<double>("Latitude");
                b.Property<double>("Longitude");
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.ToTable("CompanyLocalizations");
            });
            modelBuilder.Entity("ePracownik.Core.Models.CompanyOvertimeConfiguration", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<Guid>("CompanyId");
                b.Property<int?>("DayCollectApplicationId");
                b.Property<int?>("HourCollectApplicationId");
                b.HasKey("Id");
                // A company has at most one overtime configuration.
                b.HasIndex("CompanyId")
                    .IsUnique();
                b.HasIndex("DayCollectApplicationId");
                b.HasIndex("HourCollectApplicationId");
                b.ToTable("CompanyOvertimeConfigurations");
            });
            modelBuilder.Entity("ePracownik.Core.Models.Delegation", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("AcceptancePersonId");
                b.Property<int?>("AcceptanceRoleId");
                b.Property<Guid>("CompanyId");
                b.Property<DateTime>("CreatedDate");
                b.Property<int>("DelegationNumber");
                b.Property<int>("DelegationYear");
                // Delegation amounts use decimal(18, 4), so they keep four decimal places. Trip
                // costs at 877 keep only two.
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
                b.Property<string>("Note").HasMaxLength(255);
                b.Property<DateTime?>("NoteCreatedDate");
                b.Property<string>("NoteUserId");
                b.Property<int>("Status");
                b.Property<decimal>("TotalCost")
                    .HasColumnType("decimal(18, 4)");
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.ToTable("Delegations");
            });
            // This per-delegation queue has a Done flag and a QueueType. Rows are deleted with
            // their Delegation (2258).
            modelBuilder.Entity("ePracownik.Core.Models.DelegationAcceptanceQueue", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("DelegationId");
                b.Property<bool>("Done");
                b.Property<short>("Order");
                b.Property<int>("QueueType");
                b.Property<int>("Type");
                b.HasKey("Id");
                b.HasIndex("DelegationId");
                b.ToTable("DelegationAcceptanceQueue");
            });
            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachment", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<DateTime>("CreatedDate");
                b.Property<string>("CreatedUser").IsRequired();
                b.Property<int?>("DelegationTripId");
                b.Property<string>("Description").HasMaxLength(255);
                // FileId is required. The content lives in DelegationAttachmentFiles, where one
                // file row can serve several attachments.
                b.Property<int>("FileId");
                b.Property<string>("Name").IsRequired().HasMaxLength(50);
                b.Property<int>("Section");
                b.Property<long>("Size");
                b.Property<string>("Type");
                b.HasKey("Id");
                b.HasIndex("DelegationTripId");
                b.HasIndex("FileId");
                b.ToTable("DelegationAttachments");
            });
            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentFile", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                // File content is stored as nvarchar(max) text.
                b.Property<string>("File");
                b.HasKey("Id");
                b.ToTable("DelegationAttachmentFiles");
            });
            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentHistory", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("AttachmentId");
                b.Property<DateTime>("DateTime");
                b.Property<string>("UserId");
                b.HasKey("Id");
                b.HasIndex("AttachmentId");
                b.HasIndex("UserId");
                b.ToTable("DelegationAttachmentHistory");
            });
            modelBuilder.Entity("ePracownik.Core.Models.DelegationTrip", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("AccommodationDays");
                // Trip money uses decimal(18, 2), so a value such as 123.456 keeps only two
                // decimal places.
                b.Property<decimal>("AccommodationExpenses")
                    .HasColumnType("decimal(18, 2)");
                // Each cost has a CardPay flag and a matching CardPayValue, and the database keeps
                // no rule linking the two.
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
                b.Property<string>("Goal").HasMaxLength(255);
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
                b.Property<string>("Name").HasMaxLength(255);
                b.Property<string>("Reason").HasMaxLength(255);
                b.Property<int>("SupperCount");
                b.Property<decimal>("TicketPrice")
                    .HasColumnType("decimal(18, 2)");
                b.Property<bool>("TicketPriceCardPay");
                b.Property<decimal>("TicketPriceCardPayValue")
                    .HasColumnType("decimal(18, 2)");
                // time(0) keeps whole seconds only. Like every time type, it cannot hold negative
                // values or 24 hours or more.
                b.Property<TimeSpan>("TimeEnd")
                    .HasColumnType("time(0)");
                b.Property<TimeSpan>("TimeStart")
                    .HasColumnType("time(0)");
                b.Property<string>("TypeOfTransport").HasMaxLength(255);
                b.HasKey("Id");
                b.HasIndex("DelegationId");
                b.ToTable("DelegationTrips");
            });
            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripOther", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<bool>("CardPay");
                b.Property<decimal>("CardPayValue")
                    .HasColumnType("decimal(18, 2)");
                b.Property<decimal>("Cost")
                    .HasColumnType("decimal(18, 2)");
                b.Property<int?>("DelegationTripId");
                b.Property<string>("Name").IsRequired().HasMaxLength(255);
                b.HasKey("Id");
                b.HasIndex("DelegationTripId");
                b.ToTable("DelegationTripOthers");
            });
            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripWorkTime", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<DateTime>("Date");
                b.Property<int>("DelegationTripId");
                b.Property<string>("Description").HasMaxLength(255);
                // Entrance and Exit are time(0) values on one Date. Nothing here makes Exit later
                // than Entrance.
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
            modelBuilder.Entity("ePracownik.Core.Models.Dinner", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<Guid>("CompanyId");
                b.Property<decimal>("Cost")
                    .HasColumnType("decimal(18, 4)");
                b.Property<DateTime>("CreatedDate");
                b.Property<DateTime>("DateTime");
                b.Property<DateTime>("LastModifiedDate");
                b.Property<int>("Origin");
                b.Property<int>("Status");
                b.Property<string>("UserId").IsRequired();
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.HasIndex("UserId");
                b.ToTable("Dinners");
            });
            // Bytes maps to varbinary(max). Type is required and capped at 255 characters.
            modelBuilder.Entity("ePracownik.Core.Models.File", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<byte[]>("Bytes");
                b.Property<string>("CreatedByUserId");
                // FileManagerId is a plain int column. No relationship uses it, so the database
                // does not check it against FileManagers.
                b.Property<int>("FileManagerId");
                b.Property<bool>("Opened");
                b.Property<string>("Type").IsRequired().HasMaxLength(255);
                b.HasKey("Id");
                b.HasIndex("CreatedByUserId");
                b.ToTable("Files");
            });
            modelBuilder.Entity("ePracownik.Core.Models.FileHistory", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<DateTime>("DateTime");
                b.Property<int>("FileId");
                b.Property<string>("UserId").IsRequired();
                b.HasKey("Id");
                b.HasIndex("FileId");
                b.HasIndex("UserId");
                b.ToTable("FileHistories");
            });
            // These are entries in a per-user, per-company tree. ParentId points at another entry,
            // and FileId optionally at a stored File.
            modelBuilder.Entity("ePracownik.Core.Models.FileManager", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("Badge");
                b.Property<Guid>("CompanyId");
                b.Property<DateTime>("CreatedDate");
                b.Property<bool>("Favourite");
                b.Property<int?>("FileId");
                b.Property<DateTime>("LastUpdated");
                b.Property<string>("Name").IsRequired().HasMaxLength(255);
                b.Property<int?>("ParentId");
                b.Property<long>("Size");
                b.Property<string>("UserId").IsRequired();
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                // Each File can be attached to at most one entry. Entries with a null FileId are
                // not limited by this index.
                b.HasIndex("FileId")
                    .IsUnique()
                    .HasFilter("[FileId] IS NOT NULL");
                b.HasIndex("ParentId");
                b.HasIndex("UserId");
                // ParentId is not part of this unique index. A user therefore cannot have two
                // entries with the same name anywhere in one company, even under different
                // parents. Inserting a second one fails with a duplicate-key error.
                b.HasIndex("Name", "CompanyId", "UserId")
                    .IsUnique();
                b.ToTable("FileManagers");
            });
            modelBuilder.Entity("ePracownik.Core.Models.Group", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<Guid>("CompanyId");
                // ForeignId is optional. When set, it is unique within a company (1021).
                b.Property<int?>("ForeignId");
                b.Property<string>("ImportName").HasMaxLength(255);
                b.Property<string>("Name").HasMaxLength(255);
                // ParentGroupId is a plain int with no relationship declared, so the database does
                // not check it against Groups.
                b.Property<int?>("ParentGroupId");
                b.Property<bool>("VisibleForAll");
                b.HasKey("Id");
                // Groups with a ForeignId map one-to-one to that id within a company. Groups
                // without one are not limited.
                b.HasIndex("CompanyId", "ForeignId")
                    .IsUnique()
                    .HasFilter("[ForeignId] IS NOT NULL");
                b.ToTable("Groups");
            });
            modelBuilder.Entity("ePracownik.Core.Models.HrAttributeToElement", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                // This links two HrComponentModel rows, AttributeId and GroupedElementId, with Lp
                // as the position. Their delete rules differ (2360, 2364).
                b.Property<int>("AttributeId");
                b.Property<int>("GroupedElementId");
                b.Property<int>("Lp");
                b.HasKey("Id");
                b.HasIndex("AttributeId");
                b.HasIndex("GroupedElementId");
                b.ToTable("HrAttributeToElement");
            });
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContact", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int?>("HrComponentContactGroupId");
                b.Property<int>("HrComponentModelId");
                b.Property<DateTime?>("LastSynchronization");
                b.Property<int>("SortIndex");
                b.HasKey("Id");
                b.HasIndex("HrComponentContactGroupId");
                // There is at most one contact entry per component, matching the one-to-one at
                // 2374.
                b.HasIndex("HrComponentModelId")
                    .IsUnique();
                b.ToTable("HrComponentContact");
            });
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContactGroup", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<Guid>("CompanyId");
                // Name is required nvarchar(max), so it cannot be indexed.
                b.Property<string>("Name").IsRequired();
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.ToTable("HrComponentContactGroups");
            });
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionary", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("Name").IsRequired();
                b.HasKey("Id");
                b.ToTable("HrComponentDictionaries");
            });
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionaryValue", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<bool>("Hide");
                b.Property<int>("HrComponentDictionaryId");
                b.Property<string>("Value").IsRequired();
                b.HasKey("Id");
                b.HasIndex("HrComponentDictionaryId");
                b.ToTable("HrComponentDictionaryValue");
            });
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentModel", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<Guid>("CompanyId");
                b.Property<bool>("Currency");
                b.Property<string>("DecimalPipe");
                b.Property<string>("Description");
                b.Property<int?>("DictionaryId");
                b.Property<int?>("ElementId");
                b.Property<int?>("HrComponentDictionaryId");
                b.Property<bool>("Multivalue");
                b.Property<int>("MxKdType");
                b.Property<string>("Name").IsRequired();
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
                // A dictionary can belong to at most one component. Components without a
                // dictionary are not limited.
                b.HasIndex("HrComponentDictionaryId")
                    .IsUnique()
                    .HasFilter("[HrComponentDictionaryId] IS NOT NULL");
                // ElementId is unique within a company among non-null values.
                b.HasIndex("CompanyId", "ElementId")
                    .IsUnique()
                    .HasFilter("[ElementId] IS NOT NULL");
                b.ToTable("HrComponents");
            });
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("ApplicationUserId");
                b.Property<int>("HrComponentModelId");
                b.HasKey("Id");
                b.HasIndex("HrComponentModelId");
                // There is one row per user and component. Rows with a null ApplicationUserId are
                // outside this rule.
                b.HasIndex("ApplicationUserId", "HrComponentModelId")
                    .IsUnique()
                    .HasFilter("[ApplicationUserId] IS NOT NULL");
                b.ToTable("HrComponentUser");
            });
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUserValue", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<DateTime?>("EndDate");
                b.Property<int>("ErpStatus");
                b.Property<Guid>("Guid");
                b.Property<int?>("HrComponentDictionaryValueId");
                b.Property<int>("HrComponentUserId");
                b.Property<int>("OperationType");
                // ParentId is a plain int with no relationship declared.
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
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<Guid>("CompanyId");
                b.Property<string>("Description");
                b.Property<int>("ErpId");
                b.Property<string>("Name").IsRequired().HasMaxLength(254);
                b.Property<string>("Shortcut").IsRequired().HasMaxLength(254);
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.ToTable("HrEventDefinitions");
            });
            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinitionConflict", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int?>("HrEventDefinitionId");
                b.Property<int>("Value");
                b.HasKey("Id");
                b.HasIndex("HrEventDefinitionId");
                b.ToTable("HrEventDefinitionConflicts");
            });
            modelBuilder.Entity("ePracownik.Core.Models.Job", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<Guid>("CompanyId");
                b.Property<DateTime>("CreatedDate");
                b.Property<int>("Cron");
                b.Property<int?>("Day");
                b.Property<int?>("DayOfWeek");
                b.Property<Guid>("Guid");
                b.Property<int?>("Hour");
                b.Property<int?>("Minute");
                b.Property<int?>("Month");
                b.Property<int>("Source");
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.ToTable("Jobs");
            });
            modelBuilder.Entity("ePracownik.Core.Models.JobQueue", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<DateTime>("CreatedDate");
                // JobId is a plain Guid with no relationship declared, so nothing in the database
                // ties a queue row to a Job.
                b.Property<Guid>("JobId");
                b.Property<bool>("Successfully");
                b.HasKey("Id");
                b.ToTable("JobQueues");
            });
            modelBuilder.Entity("ePracownik.Core.Models.License", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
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
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("AdditionalInformation");
                b.Property<string>("ApplicationUserId").IsRequired();
                b.Property<Guid>("CompanyId");
                b.Property<DateTime>("DateTime");
                // OperationType is required nvarchar(10), so any value longer than 10 characters
                // fails on save with a truncation error.
                b.Property<string>("OperationType").IsRequired()
                    .HasColumnType("nvarchar(10)");
                b.Property<string>("Source").IsRequired();
                b.Property<string>("StackTrace");
                // Status follows the same 10-character limit as OperationType.
                b.Property<string>("Status").IsRequired()
                    .HasColumnType("nvarchar(10)");
                b.HasKey("Id");
                b.HasIndex("ApplicationUserId");
                b.HasIndex("CompanyId");
                b.ToTable("Logs");
            });
            modelBuilder.Entity("ePracownik.Core.Models.OrderedPermission", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<Guid>("CompanyId");
                b.Property<string>("IdentityRoleId").IsRequired();
                b.Property<bool>("IsActive");
                b.Property<bool>("IsHeader");
                b.Property<bool>("IsMain");
                b.Property<string>("Name").HasMaxLength(255);
                // OrderedPermissionId is an optional self-reference that groups child permissions
                // under a parent (2473).
                b.Property<int?>("OrderedPermissionId");
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.HasIndex("IdentityRoleId");
                b.HasIndex("OrderedPermissionId");
                b.ToTable("OrderedPermissions");
            });
            modelBuilder.Entity("ePracownik.Core.Models.Overtime", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<Guid>("CompanyId");
                b.Property<DateTime>("CreatedDate");
                b.Property<DateTime>("Day");
                // MillisecondsToWork is a double. For example, 8 hours is stored as 28,800,000.
                b.Property<double>("MillisecondsToWork");
                b.Property<string>("UserId");
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.HasIndex("UserId");
                // The entity Overtime is stored in the table ApplicationUserOvertimes, and raw SQL
                // must use that table name.
                b.ToTable("ApplicationUserOvertimes");
            });
            modelBuilder.Entity("ePracownik.Core.Models.PasswordConfig", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<bool>("BlockUserData");
                b.Property<bool>("CapitalLetter");
                b.Property<Guid>("CompanyId");
                b.Property<bool>("Digit");
                b.Property<int>("LengthOfPassword");
                b.Property<bool>("LowerLetter");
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
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("ApplicationUserId");
                b.Property<string>("Hash");
                b.HasKey("Id");
                b.HasIndex("ApplicationUserId");
                b.ToTable("PasswordHistories");
            });
            modelBuilder.Entity("ePracownik.Core.Models.PatternDay", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("BackgroundColor");
                b.Property<string>("Color");
                b.Property<Guid>("CompanyId");
                b.Property<bool>("DayOff");
                b.Property<int?>("ErpId");
                b.Property<bool>("Holiday");
                b.Property<string>("Name").IsRequired().HasMaxLength(255);
                b.Property<bool>("Sunday");
                b.Property<bool>("Temp");
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.ToTable("PatternDays");
            });
            modelBuilder.Entity("ePracownik.Core.Models.PatternDayDictionary", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<Guid>("CompanyId");
                b.Property<int?>("ErpId");
                b.Property<bool>("Temp");
                b.Property<string>("Value");
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.ToTable("PatternDayDictionary");
            });
            modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("DayId");
                b.Property<int>("DictionaryId");
                // StartTime and EndTime have no column type, so they map to time(7), which holds
                // values from zero up to just under 24 hours.
                b.Property<TimeSpan>("EndTime");
                b.Property<int>("Index");
                b.Property<TimeSpan>("StartTime");
                // WorkTimeTicks counts 100-nanosecond ticks. For example, 8 hours is
                // 288,000,000,000. Null means no value was stored.
                b.Property<long?>("WorkTimeTicks");
                b.HasKey("Id");
                b.HasIndex("DayId");
                b.HasIndex("DictionaryId");
                b.ToTable("PatternDayTimeDefinition");
            });
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<Guid>("CompanyId");
                b.Property<DateTime>("CreatedDate");
                b.Property<int?>("ErpId");
                b.Property<bool>("IsActive");
                b.Property<string>("Name").IsRequired().HasMaxLength(255);
                b.Property<bool>("Temp");
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.ToTable("PatternPeriods");
            });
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
                // The key includes Guid, so the same user can hold the same PatternPeriod several
                // times, each assignment told apart by its Guid. Nothing here generates that Guid,
                // so the code must set it before insert.
                b.HasKey("PatternPeriodId", "UserId", "Guid");
                b.HasIndex("UserId");
                b.ToTable("PatternPeriodApplicationUser");
            });
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodPatternDay", b =>
            {
                b.Property<int>("PatternPeriodId");
                b.Property<int>("PatternDayId");
                b.Property<Guid>("Guid");
                b.Property<int>("Index");
                // The key includes Guid, so one PatternDay can appear in a period several times.
                // Index gives the position of each occurrence, and nothing makes that position
                // unique.
                b.HasKey("PatternPeriodId", "PatternDayId", "Guid");
                b.HasIndex("PatternDayId");
                b.ToTable("PatternPeriodPatternDay");
            });
            modelBuilder.Entity("ePracownik.Core.Models.PayrollLog", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<DateTime>("CreatedDate");
                b.Property<string>("UserId");
                b.Property<string>("ViewerId");
                b.HasKey("Id");
                b.HasIndex("UserId");
                b.HasIndex("ViewerId");
                b.ToTable("PayrollLogs");
            });
            modelBuilder.Entity("ePracownik.Core.Models.PayrollValue", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("BasePeriodDateId");
                b.Property<Guid>("CompanyId");
                b.Property<int>("ComponentModelId");
                b.Property<DateTime>("LastModifiedDate");
                b.Property<int>("PeriodId");
                // PeriodNameDictionaryId points at PayrollValueDictionaries, while the three date
                // ids point at PayrollValuePeriodDictionaries.
                b.Property<int>("PeriodNameDictionaryId");
                b.Property<int>("TaxPeriodDateId");
                b.Property<string>("UserId").IsRequired();
                // Value is a double (float), so amounts are binary floating point and 0.1 is not
                // exact, unlike the decimal money columns of delegations.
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
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("Value");
                b.HasKey("Id");
                b.ToTable("PayrollValueDictionaries");
            });
            modelBuilder.Entity("ePracownik.Core.Models.PayrollValuePeriodDictionary", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<DateTime>("Period");
                b.HasKey("Id");
                b.ToTable("PayrollValuePeriodDictionaries");
            });
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationColumn", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                // Flex is a nullable smallint.
                b.Property<short?>("Flex");
                b.Property<short>("Order");
                b.Property<int>("SalaryConfigurationSectionId");
                b.HasKey("Id");
                b.HasIndex("SalaryConfigurationSectionId");
                b.ToTable("SalaryConfigurationColumns");
            });
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRow", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                // Discriminator is configured as an ordinary nullable column, so its value is
                // whatever the code assigns.
                b.Property<string>("Discriminator");
                b.Property<short>("Order");
                b.Property<int>("SalaryConfigurationColumnId");
                b.Property<string>("Title");
                b.HasKey("Id");
                b.HasIndex("SalaryConfigurationColumnId");
                b.ToTable("SalaryConfigurationRows");
            });
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRowElement", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("CalculateType");
                b.Property<short?>("Flex");
                b.Property<bool>("HideZeroValues");
                b.Property<int?>("HrComponentId");
                b.Property<short>("Order");
                // ParentId is a plain int with no relationship declared, so the database does not
                // check it against element rows.
                b.Property<int?>("ParentId");
                b.Property<int>("SalaryConfigurationRowId");
                b.Property<int>("Type");
                b.HasKey("Id");
                b.HasIndex("HrComponentId");
                b.HasIndex("SalaryConfigurationRowId");
                // The entity SalaryConfigurationRowElement is stored in the table
                // SalaryConfigurationColumnElements, and raw SQL must use that table name.
                b.ToTable("SalaryConfigurationColumnElements");
            });
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationSection", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<Guid>("CompanyId");
                b.Property<short>("Order");
                b.Property<string>("SubTitle");
                b.Property<string>("Title");
                b.Property<int>("Type");
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.ToTable("SalaryConfigurationSections");
            });
            modelBuilder.Entity("ePracownik.Core.Models.Settlement", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int?>("AcceptanceRoleId");
                b.Property<string>("AcceptanceUserId");
                b.Property<int>("ApplicationId");
                b.Property<Guid>("CompanyId");
                b.Property<DateTime>("Date");
                b.Property<string>("Description").HasMaxLength(255);
                b.Property<int?>("ErpId");
                b.Property<int>("ErpStatus");
                b.Property<string>("Number");
                // decimal(6, 2) tops out at 9999.99. A rate of 10000 or more fails on save with an
                // arithmetic overflow.
                b.Property<decimal>("RatePerHour")
                    .HasColumnType("decimal(6, 2)");
                b.Property<int>("Status");
                // time(0) keeps whole seconds, and Nothing here makes TimeEnd later than
                // TimeStart.
                b.Property<TimeSpan>("TimeEnd")
                    .HasColumnType("time(0)");
                b.Property<TimeSpan>("TimeStart")
                    .HasColumnType("time(0)");
                b.Property<string>("UserId").IsRequired();
                b.HasKey("Id");
                b.HasIndex("AcceptanceRoleId");
                b.HasIndex("ApplicationId");
                b.HasIndex("CompanyId");
                b.HasIndex("UserId");
                b.ToTable("Settlements");
            });
            modelBuilder.Entity("ePracownik.Core.Models.SettlementAcceptanceHistory", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<DateTime>("DateTime");
                b.Property<int?>("RoleId");
                b.Property<int>("SettlementId");
                b.Property<int>("Status");
                b.Property<string>("UserId").IsRequired();
                b.HasKey("Id");
                b.HasIndex("RoleId");
                b.HasIndex("SettlementId");
                b.HasIndex("UserId");
                b.ToTable("SettlementAcceptanceHistory");
            });
            // This table has no company, user or key relationship. Rows are stored on their own.
            modelBuilder.Entity("ePracownik.Core.Models.SmsEagleResponse", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("Body");
                b.Property<DateTime>("DateSent");
                b.Property<string>("Error");
                b.Property<string>("From");
                b.Property<bool>("IsSuccessfully");
                b.Property<string>("To");
                b.HasKey("Id");
                b.ToTable("SmsEagleResponses");
            });
            modelBuilder.Entity("ePracownik.Core.Models.Translation", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<Guid>("CompanyId");
                b.Property<string>("Deutsch");
                b.Property<string>("English");
                // Key and NormalizedKey are required, but no unique index covers them, so the same
                // key can occur more than once for a company.
                b.Property<string>("Key").IsRequired();
                b.Property<string>("NormalizedKey").IsRequired();
                b.Property<string>("Polish");
                b.Property<string>("Russian");
                b.Property<int>("Type");
                b.Property<string>("Ukrainian");
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.ToTable("Translations");
            });
            // Counts and prices here are stored as text, so sums or comparisons need a conversion
            // first.
            modelBuilder.Entity("ePracownik.Core.Models.TwilioResponse", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("AccountSid");
                b.Property<string>("ApplicationUserId").IsRequired();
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
            modelBuilder.Entity("ePracownik.Core.Models.TwoFactorAuthenticationToken", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("ApplicationUserId").IsRequired();
                // Code is required, and Validity is a non-nullable date stored with each code.
                b.Property<string>("Code").IsRequired();
                b.Property<DateTime>("CreatedDate");
                b.Property<string>("ResetToken");
                b.Property<DateTime>("Validity");
                b.HasKey("Id");
                b.HasIndex("ApplicationUserId");
                b.ToTable("TwoFactorAuthenticationTokens");
            });
            // This is a submitted request of one Application type. OwnerId is required, and
            // acceptance person, role, deputy, group, delegation and work time are optional
            // references.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int?>("AcceptanceRoleId");
                b.Property<string>("AcceptanceStep");
                b.Property<string>("AcceptanceUserId");
                b.Property<int>("ApplicationId");
                b.Property<int?>("CalendarDays");
                b.Property<int?>("ConversationId");
                b.Property<DateTime>("CreatedDate");
                b.Property<decimal>("DelegationAdvancePayment")
                    .HasColumnType("decimal(18, 2)");
                b.Property<bool>("DelegationAdvancePaymentRejected");
                b.Property<string>("DelegationDestination").HasMaxLength(255);
                b.Property<string>("DelegationGoal").HasMaxLength(255);
                b.Property<int?>("DelegationId");
                b.Property<string>("DelegationReason").HasMaxLength(255);
                b.Property<string>("DelegationTypeOfTransport").HasMaxLength(255);
                b.Property<bool>("DeputyAccepted");
                b.Property<string>("DeputyId");
                b.Property<string>("DisplayName");
                b.Property<DateTime>("EndDate");
                // StartTime and EndTime are full dates (datetime2), while TimeStart and TimeEnd
                // are time(0) values. The two pairs are separate columns.
                b.Property<DateTime?>("EndTime");
                b.Property<string>("ErpError");
                // ErpStatus and Status are required strings, unlike the int status columns of
                // other tables, so filters compare text.
                b.Property<string>("ErpStatus").IsRequired();
                b.Property<int?>("GroupId");
                b.Property<Guid?>("Guid");
                b.Property<double?>("Latitude");
                b.Property<double?>("Longitude");
                b.Property<string>("OwnerId").IsRequired();
                b.Property<double?>("PlannedWorkDays");
                b.Property<DateTime>("StartDate");
                b.Property<DateTime?>("StartTime");
                b.Property<string>("Status").IsRequired();
                b.Property<string>("Substantiation").HasMaxLength(255);
                // TimeEnd and TimeStart are nullable time(0), so they keep whole seconds only.
                b.Property<TimeSpan?>("TimeEnd")
                    .HasColumnType("time(0)");
                b.Property<TimeSpan?>("TimeStart")
                    .HasColumnType("time(0)");
                // TimeTotalHours is a double in hours. For example, 7.5 means 7 h 30 min.
                b.Property<double?>("TimeTotalHours");
                b.Property<int?>("WorkDays");
                b.Property<int?>("WorkTimeId");
                b.HasKey("Id");
                b.HasIndex("AcceptanceRoleId");
                b.HasIndex("AcceptanceUserId");
                b.HasIndex("ApplicationId");
                b.HasIndex("ConversationId");
                // The index is unique among non-null values only. Any number of requests may have
                // no delegation, but two requests cannot share one.
                b.HasIndex("DelegationId")
                    .IsUnique()
                    .HasFilter("[DelegationId] IS NOT NULL");
                b.HasIndex("DeputyId");
                b.HasIndex("GroupId");
                b.HasIndex("OwnerId");
                b.HasIndex("WorkTimeId");
                b.ToTable("UserApplications");
            });
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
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
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("AttachmentId");
                b.Property<DateTime>("CreatedDate");
                b.Property<string>("FileName").IsRequired();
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
                // The pair is the key, so one request is linked as child of a given parent at most
                // once. ChildId has its own index for lookups from the child side.
                b.HasKey("ParentId", "ChildId");
                b.HasIndex("ChildId");
                b.ToTable("UserApplicationChild");
            });
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<int>("ApplicationId");
                b.Property<DateTime>("CreatedDate");
                b.Property<Guid>("Guid");
                b.Property<Guid>("Token");
                b.Property<int>("TokenType");
                b.HasKey("Id");
                b.HasIndex("ApplicationId");
                b.ToTable("UserApplicationEmailToken");
            });
            modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("ApplicationUserId");
                b.Property<Guid>("CompanyId");
                b.Property<bool>("ForceSynchronization");
                // ForeignId is required, and together with CompanyId it is unique (1667).
                b.Property<int>("ForeignId");
                b.HasKey("Id");
                b.HasIndex("ApplicationUserId");
                // One external id maps to one row per company, and the same number may recur in
                // another company.
                b.HasIndex("ForeignId", "CompanyId")
                    .IsUnique();
                b.ToTable("UserForeignIds");
            });
            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<string>("ApplicationUserId").IsRequired();
                // Avatar, Original and ProfilePhoto are required nvarchar(max) text columns.
                b.Property<string>("Avatar").IsRequired();
                b.Property<DateTime>("LastUpdate");
                b.Property<string>("LastUpdateUserId").IsRequired();
                b.Property<string>("Original").IsRequired();
                b.Property<string>("ProfilePhoto").IsRequired();
                b.HasKey("Id");
                // There is one photo per user, matching the one-to-one at 2759.
                b.HasIndex("ApplicationUserId")
                    .IsUnique();
                b.ToTable("UserPhotos");
            });
            // Day is required, while Date, the start and end dates and the times are nullable. The
            // Original columns sit beside the values they correspond to.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTime", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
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
                // time(0) keeps whole seconds only. The same holds for EntranceOriginal, Exit and
                // ExitOriginal.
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
                // OvertimeId is optional (2770).
                b.Property<int?>("OvertimeId");
                b.Property<DateTime?>("StartDate");
                b.Property<DateTime?>("StartDateOriginal");
                b.Property<double?>("StartLatitude");
                b.Property<double?>("StartLongitude");
                b.Property<int>("Status");
                b.Property<int>("TimeType");
                b.Property<string>("UserId").IsRequired();
                b.HasKey("Id");
                b.HasIndex("CompanyId");
                b.HasIndex("OvertimeId");
                b.HasIndex("UserId");
                b.ToTable("WorkTimes");
            });
            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeBackground", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<Guid>("CompanyId");
                b.Property<string>("LastKey");
                b.Property<DateTime>("LastModified");
                b.Property<string>("Module").IsRequired();
                b.Property<DateTime?>("StartDate");
                b.HasKey("Id");
                // No relationship or index is declared on CompanyId here, so the database does not
                // check it against Companies.
                b.ToTable("WorkTimeBackground");
            });
            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeChangeHistory", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
                b.Property<DateTime>("CreatedDate");
                // Each change stores before and after values for entrance and exit, plus the
                // original ones, all as nullable time(0).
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
            // Each Switch flag sits beside an optional reference to an Application. The database
            // keeps no rule that a set switch has an Application.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeConfiguration", b =>
            {
                b.Property<int>("Id").ValueGeneratedOnAdd().HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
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
                // CompanyId is unique here, but no relationship is declared on it. The link EF
                // navigates is Companies.WorkTimeConfigurationId, so the database does not check
                // this column against Companies.
                b.HasIndex("CompanyId")
                    .IsUnique();
                b.HasIndex("EarlyExitApplicationId");
                b.HasIndex("LatenessApplicationId");
                b.HasIndex("OvertimeApplicationId");
                b.ToTable("WorkTimeConfigurations");
            });
            // From here on only the relationships are configured. For each relationship below that
            // has no OnDelete call, the key is optional and EF's default applies: EF clears the
            // key on dependents it has loaded, the database takes no action of its own, and it
            // rejects the delete while unloaded rows still refer to the principal.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
            {
                // Deleting an Identity role removes its claims and, through 1806, its user links.
                b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                    .WithMany()
                    .HasForeignKey("RoleId")
                    .OnDelete(DeleteBehavior.Cascade);
            });
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
            {
                // Deleting a user removes their claims. The same holds for logins (1799), role
                // links (1810) and tokens (1817).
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
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", b =>
            {
                // Deleting a Delegation removes its acceptance history.
                b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                    .WithMany("Histories")
                    .HasForeignKey("DelegationId")
                    .OnDelete(DeleteBehavior.Cascade);
                // The role is optional with no OnDelete. Deleting an ApplicationRole named in
                // history rows works only if EF has those rows loaded and clears RoleId.
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                    .WithMany()
                    .HasForeignKey("RoleId");
                // Deleting a user removes the history rows that record their decisions.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(DeleteBehavior.Cascade);
            });
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
            {
                // ApplicationId here refers to UserApplications, the submitted requests, not to
                // the Applications definition table. Deleting a request removes its acceptance
                // history with it.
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
                // A row is deleted when its user, its company or its Identity role is deleted.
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
            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
            {
                // Deleting an ApplicationCategory deletes its Applications. Since UserApplications
                // cascade from Applications (2691), every submitted request of those types goes
                // too.
                b.HasOne("ePracownik.Core.Models.ApplicationCategory", "Category")
                    .WithMany("Applications")
                    .HasForeignKey("CategoryId")
                    .OnDelete(DeleteBehavior.Cascade);
                // There are two separate optional references to HrComponentDictionary, and either
                // may be null.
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
                // This is Restrict. An ApplicationRole cannot be deleted while any delegation
                // acceptance path lists it. Deleting the Application removes its path rows through
                // 1883.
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
                // This is Restrict. A role listed in a work-time acceptance path blocks its own
                // deletion until that path row is removed.
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                    .WithMany("ApplicationWorkTimeAcceptanceRolePath")
                    .HasForeignKey("RoleId")
                    .OnDelete(DeleteBehavior.Restrict);
            });
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b =>
            {
                // Queue steps are defined per request type here. Deleting an Application removes
                // them, and nothing ties them to the per-request queue rows at 2718.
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
                // This is Restrict. A role listed in an acceptance path blocks its own deletion,
                // while deleting the Application clears its path through 1912.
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
                // This relationship has no navigation on the queue side.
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
                // As with acceptance history, ApplicationId points at UserApplications. Deleting a
                // request removes every e-mail activity row recorded for it, and through 2746
                // their tokens as well.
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
                // This is Restrict. An Application cannot be deleted while group visibility rows
                // refer to it, but deleting a Group removes them through 1961.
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
                // Both keys point at Applications. Here ApplicationId is Restrict, so an
                // Application cannot be deleted while it is the parent of any multiple-create row.
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("ApplicationMultipleCreateConfigurationsParents")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(DeleteBehavior.Restrict);
                // Deleting the referenced Application removes the rows that point at it through
                // ApplicationRefId.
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
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                    .WithMany("HrComponents")
                    .HasForeignKey("ApplicationRoleId")
                    .OnDelete(DeleteBehavior.Cascade);
                // This is Restrict. A component linked to any ApplicationRole cannot be deleted
                // until those links are removed, whereas deleting the role removes them through
                // 1997.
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
                // Deleting an Identity role also removes these links. The same holds through 1860
                // and 2469.
                b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                    .WithMany()
                    .HasForeignKey("IdentityRoleId")
                    .OnDelete(DeleteBehavior.Cascade);
            });
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleVisibility", b =>
            {
                // This is Restrict, the same pattern as group visibility. The Application cannot
                // be deleted while visibility rows exist, but deleting the ApplicationRole removes
                // them.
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
                // This is Restrict. A user cannot be deleted while named as Manager in any
                // ApplicationUserCompany row, so ManagerId must be cleared first. The user's own
                // membership rows are removed by the cascade at 2030.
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
                // Deleting a user removes their deputy rows.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("ReplacesUsers")
                    .HasForeignKey("UserId")
                    .OnDelete(DeleteBehavior.Cascade);
                // The two columns at 458 together form the key of the ApplicationUserCompany
                // reference. The reference is optional with no OnDelete, so removing a
                // user-company row works only if EF has cleared the pair on the loaded deputy
                // rows.
                b.HasOne("ePracownik.Core.Models.ApplicationUserCompany", "UserCompany")
                    .WithMany("UserDeputies")
                    .HasForeignKey("UserCompanyApplicationUserId", "UserCompanyCompanyId");
            });
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany("Groups")
                    .HasForeignKey("ApplicationUserId")
                    .OnDelete(DeleteBehavior.Cascade);
                // DeputyId is optional and has no OnDelete. Deleting a user who is a deputy works
                // only if EF has the affected membership rows loaded and clears the key.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "DeputyRef")
                    .WithMany("GroupsWhereIAmDeputy")
                    .HasForeignKey("DeputyId");
                b.HasOne("ePracownik.Core.Models.Group", "Group")
                    .WithMany("Users")
                    .HasForeignKey("GroupId")
                    .OnDelete(DeleteBehavior.Cascade);
                // This is Restrict, as with the company manager. A user who manages any group
                // membership cannot be deleted until ManagerId is cleared there. The user's own
                // membership rows are removed through 2058.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ManagerRef")
                    .WithMany("GroupsWhereIAmManager")
                    .HasForeignKey("ManagerId")
                    .OnDelete(DeleteBehavior.Restrict);
            });
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserLocation", b =>
            {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(DeleteBehavior.Cascade);
                // UserId is optional here, so a location row need not belong to a user.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("UserLocations")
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
                // Definition is optional, so an attachment may have no definition.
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
                // This side has no navigation. UserApplicationAttachmentId is optional.
                b.HasOne("ePracownik.Core.Models.UserApplicationAttachment")
                    .WithMany("ViewHistories")
                    .HasForeignKey("UserApplicationAttachmentId");
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("AttachmentViewHistories")
                    .HasForeignKey("UserId")
                    .OnDelete(DeleteBehavior.Cascade);
            });
            modelBuilder.Entity("ePracownik.Core.Models.BillingPeriod", b =>
            {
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
                // BillingPeriodId is optional with no OnDelete. Deleting a period works only if EF
                // has its user rows loaded and clears the key.
                b.HasOne("ePracownik.Core.Models.BillingPeriod")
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
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany()
                    .HasForeignKey("ApplicationId")
                    .OnDelete(DeleteBehavior.Cascade);
                b.HasOne("ePracownik.Core.Models.CalendarReportConfiguration", "CalendarReportConfiguration")
                    .WithMany("Applications")
                    .HasForeignKey("CalendarReportConfigurationId")
                    .OnDelete(DeleteBehavior.Cascade);
            });
            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationRef", b =>
            {
                // This is Restrict. A configuration that has sub-configurations cannot be deleted
                // while those links exist.
                b.HasOne("ePracownik.Core.Models.CalendarReportConfiguration", "Configuration")
                    .WithMany("SubConfigurations")
                    .HasForeignKey("ConfigurationId")
                    .OnDelete(DeleteBehavior.Restrict);
                // Deleting a configuration removes the links in which it is the sub-configuration.
                // Only one of the two keys to the same table cascades.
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
                // This is Restrict, as for report configurations. A table configuration that is
                // the parent of any link cannot be deleted until the link is gone.
                b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "Configuration")
                    .WithMany("SubConfigurations")
                    .HasForeignKey("ConfigurationId")
                    .OnDelete(DeleteBehavior.Restrict);
                // Deleting a table configuration removes the links that use it as
                // sub-configuration.
                b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "SubConfiguration")
                    .WithMany("Configurations")
                    .HasForeignKey("SubConfigurationId")
                    .OnDelete(DeleteBehavior.Cascade);
            });
            modelBuilder.Entity("ePracownik.Core.Models.ChatConversation", b =>
            {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(DeleteBehavior.Cascade);
            });
            modelBuilder.Entity("ePracownik.Core.Models.ChatConversationParticipant", b =>
            {
                b.HasOne("ePracownik.Core.Models.ChatConversation", "Conversation")
                    .WithMany("Participants")
                    .HasForeignKey("ConversationId")
                    .OnDelete(DeleteBehavior.Cascade);
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(DeleteBehavior.Cascade);
            });
            modelBuilder.Entity("ePracownik.Core.Models.ChatMessage", b =>
            {
                b.HasOne("ePracownik.Core.Models.ChatConversation", "Conversation")
                    .WithMany("Messages")
                    .HasForeignKey("ConversationId")
                    .OnDelete(DeleteBehavior.Cascade);
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId");
            });
            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
            {
                // Companies and PatternPeriods refer to each other: PatternPeriods.CompanyId is
                // Restrict and Companies.DefaultPeriodPatterId is optional. A period used as some
                // company's default can be deleted only if EF has that company loaded and clears
                // the key; otherwise the database refuses.
                b.HasOne("ePracownik.Core.Models.PatternPeriod", "DefaultPeriodPatter")
                    .WithMany()
                    .HasForeignKey("DefaultPeriodPatterId");
                // This is one-to-one, with the key on the Company side, and the filtered unique
                // index at 767 backs it. A company may have no configuration, and a configuration
                // can be named by at most one company.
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
                // This is one-to-one, with the key on this side, and the unique index at 790
                // enforces it. Deleting the Company deletes its overtime configuration.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithOne("OvertimeConfiguration")
                    .HasForeignKey("ePracownik.Core.Models.CompanyOvertimeConfiguration", "CompanyId")
                    .OnDelete(DeleteBehavior.Cascade);
                // DayCollectApplication and HourCollectApplication are independent optional
                // references to Applications.
                b.HasOne("ePracownik.Core.Models.Application", "DayCollectApplication")
                    .WithMany()
                    .HasForeignKey("DayCollectApplicationId");
                b.HasOne("ePracownik.Core.Models.Application", "HourCollectApplication")
                    .WithMany()
                    .HasForeignKey("HourCollectApplicationId");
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
            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachment", b =>
            {
                // The trip reference is optional, and this side has no navigation. When a trip is
                // deleted, attachments that EF has not loaded and cleared make the database reject
                // the delete.
                b.HasOne("ePracownik.Core.Models.DelegationTrip")
                    .WithMany("Attachments")
                    .HasForeignKey("DelegationTripId");
                // Many attachments may share one DelegationAttachmentFile row. Deleting that file
                // row deletes every attachment that refers to it, along with their history through
                // 2275.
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
                // Deleting a Delegation removes its trips and, through 2298, their work-time rows.
                b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                    .WithMany("DelegationTrips")
                    .HasForeignKey("DelegationId")
                    .OnDelete(DeleteBehavior.Cascade);
            });
            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripOther", b =>
            {
                // The trip reference is optional, and this side has no navigation. The same rule
                // applies as for attachments: unloaded rows block the trip's deletion.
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
                // WorkTime is optional. Deleting a WorkTime referenced here needs the rows loaded
                // so EF can clear the key.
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
                // This is Restrict. A user who appears in any file history row cannot be deleted
                // while that row exists, whereas deleting the File removes its history through
                // 2325.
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
                // File and FileManager are one-to-one through FileManagers.FileId, and the
                // filtered unique index at 1002 backs this. Files.FileManagerId (969) takes no
                // part in this link.
                b.HasOne("ePracownik.Core.Models.File", "File")
                    .WithOne("FileManager")
                    .HasForeignKey("ePracownik.Core.Models.FileManager", "FileId");
                // The self-reference is optional with no cascade. When a parent entry is deleted,
                // EF clears ParentId on the children it has loaded. Children that are not loaded
                // make the database reject the delete.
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
            modelBuilder.Entity("ePracownik.Core.Models.HrAttributeToElement", b =>
            {
                // Deleting a component removes the links in which it is the attribute.
                b.HasOne("ePracownik.Core.Models.HrComponentModel", "Attribute")
                    .WithMany("Parents")
                    .HasForeignKey("AttributeId")
                    .OnDelete(DeleteBehavior.Cascade);
                // This is Restrict. A component that groups attributes cannot be deleted while any
                // link names it as GroupedElement.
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
                // This is one-to-one with the key on the contact side. Deleting the component
                // removes its contact entry.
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
                // This is one-to-one with the key on the component side, backed by the filtered
                // index at 1099.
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
                // Deleting an HrComponentUser removes its values. HrComponentUser rows in turn go
                // with their component (2408).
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
            modelBuilder.Entity("ePracownik.Core.Models.Job", b =>
            {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(DeleteBehavior.Cascade);
            });
            modelBuilder.Entity("ePracownik.Core.Models.License", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany()
                    .HasForeignKey("ApplicationUserId");
                // CompanyId is optional, so a license may belong to no company.
                b.HasOne("ePracownik.Core.Models.Company")
                    .WithMany("Licenses")
                    .HasForeignKey("CompanyId");
            });
            modelBuilder.Entity("ePracownik.Core.Models.Log", b =>
            {
                // Deleting a user or a company removes their log rows.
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
                // Child permissions refer to a parent through an optional key with no OnDelete. A
                // parent can be deleted only if its loaded children get the key cleared.
                b.HasOne("ePracownik.Core.Models.OrderedPermission")
                    .WithMany("Permissions")
                    .HasForeignKey("OrderedPermissionId");
            });
            modelBuilder.Entity("ePracownik.Core.Models.Overtime", b =>
            {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(DeleteBehavior.Cascade);
                // UserId is optional, and the relationship has no OnDelete.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("Overtimes")
                    .HasForeignKey("UserId");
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
                // This is Restrict. A dictionary entry used by any time definition cannot be
                // deleted, whereas deleting the PatternDay removes its definitions through 2516.
                b.HasOne("ePracownik.Core.Models.PatternDayDictionary", "Dictionary")
                    .WithMany("Definitions")
                    .HasForeignKey("DictionaryId")
                    .OnDelete(DeleteBehavior.Restrict);
            });
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", b =>
            {
                // Almost every company-owned table cascades from Companies, but this one is
                // Restrict. Deleting a Company fails in the database while any PatternPeriod still
                // refers to it, so its pattern periods must be removed first.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("PatternPeriods")
                    .HasForeignKey("CompanyId")
                    .OnDelete(DeleteBehavior.Restrict);
            });
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodApplicationUser", b =>
            {
                b.HasOne("ePracownik.Core.Models.PatternPeriod", "PatternPeriod")
                    .WithMany("Users")
                    .HasForeignKey("PatternPeriodId")
                    .OnDelete(DeleteBehavior.Cascade);
                // Deleting a user removes all of their pattern-period assignments, and deleting
                // the period removes them through 2534.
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
                // Both sides cascade. Deleting a PatternDay or a PatternPeriod removes the rows
                // that place that day in that period.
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
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "Viewer")
                    .WithMany()
                    .HasForeignKey("ViewerId");
            });
            modelBuilder.Entity("ePracownik.Core.Models.PayrollValue", b =>
            {
                // Base, tax and ZUS periods are three separate references into
                // PayrollValuePeriodDictionary, and nothing stops them from pointing at the same
                // row.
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
                b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponent")
                    .WithMany()
                    .HasForeignKey("HrComponentId");
                // Deleting a row removes its elements, and rows go with their column, which goes
                // with its section.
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
            modelBuilder.Entity("ePracownik.Core.Models.Settlement", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                    .WithMany()
                    .HasForeignKey("AcceptanceRoleId");
                // Settlements hang off UserApplications, not off the Applications definitions.
                // Deleting a submitted request removes its settlements and, through 2648, their
                // acceptance history.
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
                b.HasOne("ePracownik.Core.Models.Settlement", "Settlement")
                    .WithMany("AcceptanceHistories")
                    .HasForeignKey("SettlementId")
                    .OnDelete(DeleteBehavior.Cascade);
                // This is Restrict. A user with settlement acceptance history cannot be deleted
                // while that history exists.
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
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany("TwoFactorAuthenticationTokens")
                    .HasForeignKey("ApplicationUserId")
                    .OnDelete(DeleteBehavior.Cascade);
            });
            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
            {
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                    .WithMany()
                    .HasForeignKey("AcceptanceRoleId");
                // This is Restrict. A user named as the current acceptance person on any request
                // cannot be deleted until AcceptanceUserId is cleared or the request is removed.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "AcceptanceUser")
                    .WithMany("AcceptanceApplications")
                    .HasForeignKey("AcceptanceUserId")
                    .OnDelete(DeleteBehavior.Restrict);
                // Deleting an Application deletes every submitted request of that type, with all
                // their cascading children.
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("Applications")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(DeleteBehavior.Cascade);
                b.HasOne("ePracownik.Core.Models.ChatConversation", "Conversation")
                    .WithMany()
                    .HasForeignKey("ConversationId");
                // A Delegation has at most one UserApplication. The key sits on UserApplications,
                // and the filtered unique index at 1606 enforces it. Because the key is optional
                // with no OnDelete, deleting a Delegation only works in the database if EF has
                // cleared DelegationId on the loaded request.
                b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                    .WithOne("UserApplication")
                    .HasForeignKey("ePracownik.Core.Models.UserApplication", "DelegationId");
                // This is Restrict. A user named as deputy on any request cannot be deleted until
                // DeputyId is cleared.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "Deputy")
                    .WithMany("DeputyApplications")
                    .HasForeignKey("DeputyId")
                    .OnDelete(DeleteBehavior.Restrict);
                b.HasOne("ePracownik.Core.Models.Group", "Group")
                    .WithMany()
                    .HasForeignKey("GroupId");
                // OwnerId is required and Restrict. A user who owns any submitted request cannot
                // be deleted while those requests exist.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "Owner")
                    .WithMany("UserApplications")
                    .HasForeignKey("OwnerId")
                    .OnDelete(DeleteBehavior.Restrict);
                // WorkTime is optional, so a work-time row referenced by requests needs those
                // requests loaded before it can be deleted.
                b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                    .WithMany("Applications")
                    .HasForeignKey("WorkTimeId");
            });
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", b =>
            {
                // This queue belongs to one submitted request (UserApplications) and carries a
                // Done flag. The queue at 1905 has the same shape but hangs off the Applications
                // definition, so its rows describe the type rather than one request.
                b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                    .WithMany("AcceptanceQueue")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(DeleteBehavior.Cascade);
            });
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAttachment", b =>
            {
                // Deleting an Attachment removes the request links that use it.
                b.HasOne("ePracownik.Core.Models.Attachment", "Attachment")
                    .WithMany()
                    .HasForeignKey("AttachmentId")
                    .OnDelete(DeleteBehavior.Cascade);
                b.HasOne("ePracownik.Core.Models.UserApplication")
                    .WithMany("Attachments")
                    .HasForeignKey("UserApplicationId");
            });
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", b =>
            {
                // This is Restrict. A request cannot be deleted while it is listed as someone's
                // child, so the link must be removed or the parent deleted first.
                b.HasOne("ePracownik.Core.Models.UserApplication", "Child")
                    .WithMany("Parents")
                    .HasForeignKey("ChildId")
                    .OnDelete(DeleteBehavior.Restrict);
                // Deleting a request removes the links in which it is the parent.
                b.HasOne("ePracownik.Core.Models.UserApplication", "Parent")
                    .WithMany("Children")
                    .HasForeignKey("ParentId")
                    .OnDelete(DeleteBehavior.Cascade);
            });
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", b =>
            {
                // ApplicationId on this entity points at ApplicationEmailActivity, not at
                // UserApplications or Applications. A token row is deleted with its e-mail
                // activity row, and that row is in turn deleted with its UserApplication.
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
            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b =>
            {
                // Deleting a user removes their photo.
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
                // Overtime is optional, so deleting an Overtime row referenced by work times needs
                // those rows loaded.
                b.HasOne("ePracownik.Core.Models.Overtime", "Overtime")
                    .WithMany("WorkTimes")
                    .HasForeignKey("OvertimeId");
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
                // Deleting a WorkTime removes its change history.
                b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                    .WithMany("ChangeHistories")
                    .HasForeignKey("WorkTimeId")
                    .OnDelete(DeleteBehavior.Cascade);
            });
            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeConfiguration", b =>
            {
                // All five references to Applications are optional with no OnDelete. An
                // Application used by a configuration can be deleted only once the configuration
                // row is loaded and its key cleared.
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
        }
    }
}

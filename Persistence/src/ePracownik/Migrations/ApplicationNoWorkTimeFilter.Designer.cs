using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    public partial class ApplicationNoWorkTimeFilter : Migration
    {
        /// <summary>
        /// Describes the full schema as it stands once this migration is applied, so it must agree
        /// with the columns the migration creates. Every name below is a string that has to match
        /// the entity classes exactly.
        /// </summary>
        protected override void BuildTargetModel(Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            // ProductVersion records the EF Core build that wrote the model. A maximum identifier
            // length of 128 is SQL Server's limit, and EF Core shortens longer key and index names
            // to fit it. The strategy makes int and long keys IDENTITY columns unless a property
            // says otherwise.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // This is ASP.NET Core Identity's role table. The string Id has no maximum length, but
            // EF Core maps string keys to nvarchar(450) so that the key stays within the 900-byte
            // index limit.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRole", b =>
                {
                    // Marked as generated on add, but Identity's role store normally sets the
                    // string Id itself, usually to a GUID string, before insert.
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    // Used as a concurrency token. The value read earlier goes into the WHERE
                    // clause of UPDATE and DELETE. If another writer changed the row, zero rows
                    // match and SaveChanges throws DbUpdateConcurrencyException.
                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken();

                    b.Property<string>("Name")
                        .HasMaxLength(256);

                    b.Property<string>("NormalizedName")
                        .HasMaxLength(256);

                    b.HasKey("Id");

                    // The index is unique only over rows that have a normalized name. An
                    // unfiltered unique index on SQL Server treats NULL as a value and would allow
                    // just one nameless role. Identity's default normalizer upper-cases names, so
                    // "admin" and "Admin" collide here.
                    b.HasIndex("NormalizedName")
                        .IsUnique()
                        .HasName("RoleNameIndex")
                        .HasFilter("[NormalizedName] IS NOT NULL");

                    // AspNetRoles is the table name Identity's stores expect. Renaming it here
                    // without changing the store mapping breaks role lookups.
                    b.ToTable("AspNetRoles");
                });

            // Every claim row needs a role, since RoleId is required. Claims are removed with
            // their role by cascade.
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

            // Links an external sign-in to a local account.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
                {
                    b.Property<string>("LoginProvider");

                    b.Property<string>("ProviderKey");

                    b.Property<string>("ProviderDisplayName");

                    b.Property<string>("UserId")
                        .IsRequired();

                    // The key (LoginProvider, ProviderKey) ties one external account to exactly
                    // one local user. A user may still hold several logins, found through the
                    // UserId index.
                    b.HasKey("LoginProvider", "ProviderKey");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetUserLogins");
                });

            // A join table between users and roles with no Id of its own.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("RoleId");

                    // The composite key lets a user hold each role once, and a repeated assignment
                    // fails as a duplicate key. The key index leads with UserId, so by-user
                    // lookups use it.
                    b.HasKey("UserId", "RoleId");

                    // Lookups by role cannot use the key index, which starts with UserId, so
                    // RoleId gets its own index.
                    b.HasIndex("RoleId");

                    b.ToTable("AspNetUserRoles");
                });

            // Stores authenticator keys and similar values per user.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("LoginProvider");

                    b.Property<string>("Name");

                    b.Property<string>("Value");

                    // One value per user, provider and token name. Writing the same three again
                    // must update the row; inserting a second copy fails.
                    b.HasKey("UserId", "LoginProvider", "Name");

                    b.ToTable("AspNetUserTokens");
                });

            // One row per acceptance action on a Delegation. Deleting the delegation removes its
            // history by cascade.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // A DateTime maps to datetime2 and is stored without offset or Kind. Values
                    // read back have Kind Unspecified, whichever Kind was written.
                    b.Property<DateTime>("DateTime");

                    b.Property<int>("DelegationId");

                    // EF Core does not check HasMaxLength on save. A note longer than 255
                    // characters fails at the database with a truncation error.
                    b.Property<string>("Note")
                        .HasMaxLength(255);

                    // Optional. When the role is deleted, tracked rows get null, and untracked
                    // rows block the delete, because the database keeps NO ACTION.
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

            // ApplicationId refers to UserApplications, a filed request, not to Applications, the
            // request type. ApplicationEmailActivity, Settlement, UserApplicationAcceptanceQueue
            // and ApplicationUserDeputy use the same name the same way. In
            // ApplicationAcceptanceQueue and the role path tables, ApplicationId points at
            // Applications.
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

            // Grants an Identity role to a user within one company. No unique index covers
            // (ApplicationUserId, CompanyId, IdentityRoleId), so the same grant can be stored
            // twice.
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

            // A request type. Filed requests (UserApplications) refer to it through ApplicationId,
            // and deleting it removes those requests by cascade.
            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("AcceptanceType");

                    b.Property<bool>("AllowChangeDates");

                    b.Property<bool>("AllowCreateConversation");

                    b.Property<int?>("AutoAcceptInterval");

                    // One NOT NULL bit per weekday, Monday to Sunday, so each row always carries
                    // all seven flags.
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

                    // decimal(18, 4) allows 14 digits before the point and 4 after, so the largest
                    // value is 99,999,999,999,999.9999. Without an explicit type, EF Core would
                    // use decimal(18, 2) and keep only two decimals.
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

                    b.Property<string>("Description")
                        .HasMaxLength(254);

                    // Each notification kind comes as a set: an HTML body, a Disabled flag, a
                    // Title and a SubTitle. Only the Disabled flags are NOT NULL. The texts are
                    // nvarchar(max) and may be null.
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

                    // The setting this migration brings in. As a non-nullable bool it is a NOT
                    // NULL bit column, so rows already in Applications need a value when the
                    // column is added. Reads always yield true or false, never null.
                    b.Property<bool>("FilterNoWorkTimeEvent");

                    b.Property<bool>("HideCountOfDaysWidget");

                    b.Property<int?>("HrElementDefinitionId");

                    b.Property<int?>("HrElementId");

                    b.Property<int?>("HrElementParentId");

                    b.Property<int?>("HrEventDefinitionId");

                    b.Property<bool>("HrItemDefaultValue");

                    b.Property<bool>("HrItemSettlementModule");

                    b.Property<string>("Icon")
                        .HasMaxLength(254);

                    b.Property<string>("ImportScheduleName");

                    // Required and capped at 254 characters. Unlike Company.Name it has no unique
                    // index, so two request types in one category may share a name.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(254);

                    b.Property<bool>("NotEarlierThanTheCurrentMonth");

                    b.Property<int>("NoteAcceptance");

                    b.Property<int>("NoteReject");

                    b.Property<int?>("NumberOfDaysBack");

                    // smallint holds −32,768 to 32,767. An order of 40,000 overflows on save.
                    b.Property<short>("Order");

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

                    b.Property<bool>("UseHrItem");

                    b.Property<bool>("UsePrint");

                    b.Property<bool>("UseSettlements");

                    b.Property<int?>("VacationBalanceId");

                    b.Property<int?>("VacationBalanceParentId");

                    b.Property<bool>("WorkTimeConflict");

                    // The indexes below are the foreign key indexes that EF Core adds for each
                    // relationship column. Dropping one leaves joins and cascade checks scanning
                    // the whole table.
                    b.HasKey("Id");

                    b.HasIndex("CategoryId");

                    b.HasIndex("DelegationAdditionalDictionaryId");

                    b.HasIndex("DelegationDictionaryId");

                    b.HasIndex("HrElementDefinitionId");

                    b.HasIndex("HrEventDefinitionId");

                    b.ToTable("Applications");
                });

            // The key (ApplicationId, RoleId) lets a role appear at most once in this path per
            // request type. The same role therefore cannot sit at two steps.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceAdditionalRolePath", b =>
                {
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    b.Property<int>("Order");

                    // Order is outside the key, so two roles may share a position. Readers need
                    // their own tie-break.
                    b.HasKey("ApplicationId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("ApplicationAcceptanceAdditionalRolePath");
                });

            // Same key shape as the additional path: each role appears once per request type, and
            // Order may repeat.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", b =>
                {
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    b.Property<int>("Order");

                    b.HasKey("ApplicationId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("ApplicationAcceptanceDelegationWorkTimeRolePath");
                });

            // Keyed by its own Id with no unique constraint, so one request type may carry several
            // rows with the same Order and Type.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    // smallint, like Application.Order, so values must stay within −32,768 to
                    // 32,767.
                    b.Property<short>("Order");

                    b.Property<int>("Type");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.ToTable("ApplicationAcceptanceQueue");
                });

            // The main acceptance path uses the same rule: the composite key forbids repeating a
            // role, and Order is free.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
                {
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    b.Property<int>("Order");

                    b.HasKey("ApplicationId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("ApplicationAcceptanceRolePath");
                });

            // ApplicationRoleId is optional here. A null entry carries only Type and Order, with
            // no role.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAdditionalAcceptanceRoleQueue", b =>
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

                    b.ToTable("ApplicationAdditionalAcceptanceRoleQueue");
                });

            // Categories belong to one company. Request types hang off categories, so a company
            // delete cascades through categories into request types and on into their filed
            // requests.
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

                    b.Property<short>("Order");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("ApplicationCategories");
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

            // One row per email produced for a filed request, since ApplicationId points at
            // UserApplications.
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

                    // Nullable. A row can exist before it has a send time.
                    b.Property<DateTime?>("WasSendDate");

                    b.Property<string>("WasSendTo");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("UserId");

                    b.ToTable("ApplicationEmailActivity");
                });

            // No unique (ApplicationId, GroupId) pair exists, so the same group can be attached to
            // a request type twice.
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

            // Links a request type to another request type. Both columns point at Applications,
            // and they may hold the same id.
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

            // A company-scoped role with an int key. It is separate from Identity's AspNetRoles,
            // whose key is a string.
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

                    // Not indexed and not unique, so two roles in one company can share a
                    // normalized name.
                    b.Property<string>("NormalizedName")
                        .HasMaxLength(255);

                    b.Property<string>("Shortcut")
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("ApplicationRoles");
                });

            // Membership of users in ApplicationRoles. The composite key forbids listing a user
            // twice in one role.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<string>("ApplicationUserId");

                    b.HasKey("ApplicationRoleId", "ApplicationUserId");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("ApplicationRoleApplicationUser");
                });

            // Links a role to an HR component under a given parent.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<int>("HrComponentModelId");

                    b.Property<int>("ParentId");

                    // The three-part key lets the same role and component pair appear once for
                    // each ParentId. ParentId has no relationship here, so the database does not
                    // check it.
                    b.HasKey("ApplicationRoleId", "HrComponentModelId", "ParentId");

                    b.HasIndex("HrComponentModelId");

                    b.ToTable("ApplicationRoleHrComponentModel");
                });

            // Maps an ApplicationRole to Identity roles. Deleting either side removes the mapping
            // by cascade.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<string>("IdentityRoleId");

                    b.HasKey("ApplicationRoleId", "IdentityRoleId");

                    b.HasIndex("IdentityRoleId");

                    b.ToTable("ApplicationRolePermission");
                });

            // No unique pair exists, so a role can be attached to a request type more than once.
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

            // Identity's user table, AspNetUsers, extended with HR fields. Identity's stores still
            // read and write its standard columns.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUser", b =>
                {
                    // The string key is nvarchar(450), and every foreign key pointing at users
                    // inherits that type.
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    // Identity increments this on each failed password check. When LockoutEnabled
                    // is set and the count reaches MaxFailedAccessAttempts, it sets LockoutEnd.
                    b.Property<int>("AccessFailedCount");

                    b.Property<DateTime>("BirthDate");

                    b.Property<bool>("Blocked");

                    b.Property<DateTime?>("BlockedTo");

                    b.Property<int>("BlockedToCount");

                    // Same concurrency rule as roles. Identity replaces the stamp on every update,
                    // so updating with a stale copy throws.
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

                    // Unlike the DateTime columns, this keeps its offset. Identity compares it
                    // with the current UTC time.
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

                    // Identity changes this on password and similar credential changes. Cookies
                    // and tokens issued with the old value then fail validation.
                    b.Property<string>("SecurityStamp");

                    b.Property<bool>("TwoFactorEnabled");

                    b.Property<string>("UserName")
                        .HasMaxLength(256);

                    b.HasKey("Id");

                    // DomainUser must be unique among users that have one. Any number of users may
                    // leave it null, because the filter removes null rows from the index.
                    b.HasIndex("DomainUser")
                        .IsUnique()
                        .HasFilter("[DomainUser] IS NOT NULL");

                    // This index is not unique, so two accounts may share a normalized email
                    // address. Identity's RequireUniqueEmail option is the only guard against
                    // that.
                    b.HasIndex("NormalizedEmail")
                        .HasName("EmailIndex");

                    // Sign-in names are unique after normalization. Null user names are left out
                    // of the index, so they are not checked against each other.
                    b.HasIndex("NormalizedUserName")
                        .IsUnique()
                        .HasName("UserNameIndex")
                        .HasFilter("[NormalizedUserName] IS NOT NULL");

                    b.ToTable("AspNetUsers");
                });

            // One row per user and company, enforced by the composite key. CompanyId gets its own
            // index because the key leads with ApplicationUserId.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", b =>
                {
                    b.Property<string>("ApplicationUserId");

                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("DisableErpUpdate");

                    b.Property<bool>("Disabled");

                    // Per-company Email, PhoneNumber and UserName are separate columns from the
                    // AspNetUsers ones and are not kept in sync by the schema.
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

            // A deputy assignment from Start to End. Nothing here enforces Start <= End or
            // prevents overlapping periods.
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

                    // Together with UserCompanyCompanyId, this forms the optional composite link
                    // to ApplicationUserCompany.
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

            // A user's membership in a group, with manager, deputy and ERP flags stored on the
            // membership row.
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

                    // One membership per user and group. Making a user a manager of a group is a
                    // flag on this row, not a second row.
                    b.HasKey("ApplicationUserId", "GroupId");

                    b.HasIndex("DeputyId");

                    b.HasIndex("GroupId");

                    b.HasIndex("ManagerId");

                    b.ToTable("ApplicationUserGroup");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserLocation", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    // Stored as float (8-byte double), so coordinates carry about 15 significant
                    // digits.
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
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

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

            // File is varbinary(max) and Size is bigint. The schema does not require Size to equal
            // the byte count of File.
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

                    // Required and limited to 50 characters, so longer names fail at the database.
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

                    b.Property<DateTime>("DateTime");

                    b.Property<int?>("UserApplicationAttachmentId");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("UserApplicationAttachmentId");

                    b.HasIndex("UserId");

                    b.ToTable("AttachmentViewHistories");
                });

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

            modelBuilder.Entity("ePracownik.Core.Models.BillingPeriodApplicationUser", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId");

                    // Stored as float. For example, 0.1 + 0.2 is stored as 0.30000000000000004, so
                    // compare balances with a tolerance rather than ==.
                    b.Property<double>("OvertimeBalance");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("BillingPeriodApplicationUsers");
                });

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

            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationApplication", b =>
                {
                    b.Property<int>("CalendarReportConfigurationId");

                    b.Property<int>("ApplicationId");

                    b.HasKey("CalendarReportConfigurationId", "ApplicationId");

                    b.HasIndex("ApplicationId");

                    b.ToTable("CalendarReportConfigurationApplication");
                });

            // Pairs a configuration with a sub-configuration. Nothing forbids a self-link or the
            // same pair stored twice.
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

            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfiguration", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("BackgroundColor");

                    // Nothing in the schema keeps BottomValue <= TopValue.
                    b.Property<int>("BottomValue");

                    b.Property<Guid>("CompanyId");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.Property<string>("FontColor");

                    b.Property<short>("Lp");

                    // At most three characters, and a four-character shortcut fails on save.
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

            // A chat conversation belonging to one company, deleted with it by cascade.
            modelBuilder.Entity("ePracownik.Core.Models.ChatConversation", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<bool>("AllowAnonymous");

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<bool>("PinTitleOwnerName");

                    b.Property<int>("Source");

                    b.Property<string>("Subtitle")
                        .HasMaxLength(255);

                    b.Property<string>("SubtitleLink");

                    b.Property<string>("Title")
                        .HasMaxLength(255);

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

                    // A user can take part in a conversation only once. Changing their Access
                    // means updating the row.
                    b.HasKey("ConversationId", "UserId");

                    b.HasIndex("UserId");

                    b.ToTable("ChatConversationParticipants");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ChatMessage", b =>
                {
                    // A long identity, which goes up to 9,223,372,036,854,775,807. The int keys
                    // elsewhere stop at 2,147,483,647.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ConversationId");

                    b.Property<DateTime>("CreatedDate");

                    // SQL Server caps nvarchar(n) at 4000 characters, so a maximum length of 4096
                    // maps to nvarchar(max). The column itself does not reject a 5000-character
                    // message, and EF Core does not check the length on save either.
                    b.Property<string>("Message")
                        .HasMaxLength(4096);

                    b.Property<int>("MessageType");

                    b.Property<int>("Status");

                    // Same mapping as Message. The limit above 4000 becomes nvarchar(max), so 4096
                    // is not enforced by the database.
                    b.Property<string>("SystemMessageArgument")
                        .HasMaxLength(4096);

                    b.Property<string>("UserId");

                    b.HasKey("Id");

                    b.HasIndex("ConversationId");

                    b.HasIndex("UserId");

                    b.ToTable("ChatMessages");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
                {
                    // A Guid key marked as generated on add. EF Core's SQL Server provider assigns
                    // a sequential GUID on the client, so the id is known before SaveChanges.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AdministrationEmail");

                    b.Property<string>("ApartmentNumber")
                        .HasMaxLength(255);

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

                    // No column type is given, so this maps to time(7) and keeps fractional
                    // seconds, unlike the time(0) columns.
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

                    // Company names are unique across the whole database, not per tenant. Because
                    // Name is also required, every company needs a distinct name.
                    b.HasIndex("Name")
                        .IsUnique();

                    // Shortcut is required and unique. As an indexed string without a maximum
                    // length it becomes nvarchar(450), which at 2 bytes per character is 900
                    // bytes, the clustered index key limit.
                    b.HasIndex("Shortcut")
                        .IsUnique();

                    // This enforces one-to-one from the company side. Many companies may have no
                    // configuration, but two companies cannot point at the same one.
                    b.HasIndex("WorkTimeConfigurationId")
                        .IsUnique()
                        .HasFilter("[WorkTimeConfigurationId] IS NOT NULL");

                    b.ToTable("Companies");
                });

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

            // One overtime setup per company. The three optional request type links are covered by
            // their own relationships.
            modelBuilder.Entity("ePracownik.Core.Models.CompanyOvertimeConfiguration", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ClosureType");

                    b.Property<Guid>("CompanyId");

                    b.Property<int?>("DayCollectApplicationId");

                    b.Property<int>("Deadline");

                    b.Property<int?>("HolidayHourCollectApplicationId");

                    b.Property<int?>("HourCollectApplicationId");

                    b.Property<int?>("LastBalanceId");

                    b.Property<int?>("LastBalanceParentId");

                    b.Property<int?>("PeriodId");

                    b.Property<int?>("PeriodParentId");

                    b.HasKey("Id");

                    // Each company has at most one overtime configuration. A second insert for the
                    // same company fails on the unique index.
                    b.HasIndex("CompanyId")
                        .IsUnique();

                    b.HasIndex("DayCollectApplicationId");

                    b.HasIndex("HolidayHourCollectApplicationId");

                    b.HasIndex("HourCollectApplicationId");

                    b.ToTable("CompanyOvertimeConfigurations");
                });

            // No unique index covers (CompanyId, DelegationYear, DelegationNumber). The database
            // does not stop two delegations with the same number in a year.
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

                    // Four decimals, like the Km*Amount rates: 0.8358 fits exactly. The trip
                    // amounts in DelegationTrips keep only two.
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

                    // decimal(18, 4), so totals such as 1234.5678 are kept in full.
                    b.Property<decimal>("TotalCost")
                        .HasColumnType("decimal(18, 4)");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("Delegations");
                });

            // No unique constraint, so steps with the same Order can coexist for one delegation.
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

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentFile", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Delegation attachment content is kept as text (nvarchar(max)), while
                    // Attachment.File and Files.Bytes are binary.
                    b.Property<string>("File");

                    b.HasKey("Id");

                    b.ToTable("DelegationAttachmentFiles");
                });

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

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTrip", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("AccommodationDays");

                    // decimal(18, 2) allows 16 digits before the point. A value such as 12.3456 is
                    // kept with two decimals here.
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
                        .HasMaxLength(255);

                    b.Property<string>("Reason")
                        .HasMaxLength(255);

                    b.Property<int>("SupperCount");

                    b.Property<decimal>("TicketPrice")
                        .HasColumnType("decimal(18, 2)");

                    b.Property<bool>("TicketPriceCardPay");

                    b.Property<decimal>("TicketPriceCardPayValue")
                        .HasColumnType("decimal(18, 2)");

                    // time(0) keeps whole seconds only, and a value must lie between 00:00:00 and
                    // 23:59:59. A TimeSpan of one day or more, or a negative one, cannot be
                    // stored.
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

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripWorkTime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("Date");

                    b.Property<int>("DelegationTripId");

                    b.Property<string>("Description")
                        .HasMaxLength(255);

                    // time(0), with the same range rule: an exit past midnight cannot be written
                    // as 24:30.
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

            // A meal record per user and company, deleted with either by cascade. Cost keeps four
            // decimals.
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

            modelBuilder.Entity("ePracownik.Core.Models.File", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // varbinary(max). Type is required, so a file row cannot be saved without it.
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

            // A folder and file tree. A row with no FileId is a folder.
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

                    // Self-reference with no delete behaviour given, so EF Core uses
                    // ClientSetNull. Deleting a folder nulls ParentId on tracked children, while
                    // untracked children block the delete.
                    b.Property<int?>("ParentId");

                    b.Property<long>("Size");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    // This makes File to FileManager one-to-one. Folder rows have no FileId and
                    // are left out of the check.
                    b.HasIndex("FileId")
                        .IsUnique()
                        .HasFilter("[FileId] IS NOT NULL");

                    b.HasIndex("ParentId");

                    b.HasIndex("UserId");

                    // Names must differ per (CompanyId, UserId) across the whole tree, not just
                    // within one folder. The same user cannot keep a file called "a.pdf" in two
                    // different folders of the same company.
                    b.HasIndex("Name", "CompanyId", "UserId")
                        .IsUnique();

                    b.ToTable("FileManagers");
                });

            // A company's group. Its ForeignId, when present, is unique per company.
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

                    // ParentGroupId has no relationship in this model, so the database does not
                    // check that it names an existing group.
                    b.Property<int?>("ParentGroupId");

                    b.Property<bool>("VisibleForAll");

                    b.HasKey("Id");

                    // A foreign id can map to only one group per company. Groups without a
                    // ForeignId are left out, so any number of local groups can share a company.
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

                    b.Property<int>("AttributeId");

                    b.Property<int>("GroupedElementId");

                    b.Property<int>("Lp");

                    b.HasKey("Id");

                    b.HasIndex("AttributeId");

                    b.HasIndex("GroupedElementId");

                    b.ToTable("HrAttributeToElement");
                });

            // A component shown in the contact list, optionally within a contact group.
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

                    // Each component has at most one contact entry, which matches the one-to-one
                    // relationship configured further down.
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

                    b.Property<bool>("Hide");

                    b.Property<int>("HrComponentDictionaryId");

                    // Length is stored as text, not a number.
                    b.Property<string>("Length");

                    b.Property<string>("Value")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("HrComponentDictionaryId");

                    b.ToTable("HrComponentDictionaryValue");
                });

            // The table is HrComponents, not HrComponentModels.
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

                    // Each HrComponentDictionary belongs to at most one component. Components
                    // without a dictionary are not compared.
                    b.HasIndex("HrComponentDictionaryId")
                        .IsUnique()
                        .HasFilter("[HrComponentDictionaryId] IS NOT NULL");

                    // Within one company an ElementId identifies at most one component. Components
                    // with no ElementId are exempt, so several may exist per company.
                    b.HasIndex("CompanyId", "ElementId")
                        .IsUnique()
                        .HasFilter("[ElementId] IS NOT NULL");

                    // Any raw SQL or reports must use the HrComponents table name.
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

                    b.HasIndex("HrComponentModelId");

                    // One link per user and component. Rows with no user are left out, so
                    // ownerless rows for the same component are allowed.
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

                    b.Property<DateTime?>("EndDate");

                    b.Property<int>("ErpStatus");

                    b.Property<Guid>("Guid");

                    b.Property<int?>("HrComponentDictionaryValueId");

                    b.Property<int>("HrComponentUserId");

                    b.Property<int>("OperationType");

                    // ParentId has no relationship, so it is a plain int the database does not
                    // check.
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

            modelBuilder.Entity("ePracownik.Core.Models.Job", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<int>("EndDay");

                    b.Property<int>("Hour");

                    b.Property<int>("Minute");

                    b.Property<int>("Period");

                    b.Property<int>("Repeat");

                    b.Property<int>("Source");

                    b.Property<int>("StartDay");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("Jobs");
                });

            modelBuilder.Entity("ePracownik.Core.Models.JobCron", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("Cron");

                    b.Property<int>("JobId");

                    b.Property<Guid>("TaskId");

                    b.HasKey("Id");

                    b.HasIndex("JobId");

                    b.ToTable("JobCrons");
                });

            modelBuilder.Entity("ePracownik.Core.Models.JobQueue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("CreatedDate");

                    // JobId is a Guid with no relationship and no index, so it does not refer to
                    // Jobs.Id, which is an int.
                    b.Property<Guid>("JobId");

                    b.Property<bool>("Successfully");

                    b.HasKey("Id");

                    b.ToTable("JobQueues");
                });

            modelBuilder.Entity("ePracownik.Core.Models.License", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId");

                    // Optional. A license with no company is still valid in the schema.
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

                    // nvarchar(10) is a hard cap. An 11-character operation type fails with a
                    // truncation error.
                    b.Property<string>("OperationType")
                        .IsRequired()
                        .HasColumnType("nvarchar(10)");

                    b.Property<string>("Source")
                        .IsRequired();

                    b.Property<string>("StackTrace");

                    // The same 10-character cap applies to Status.
                    b.Property<string>("Status")
                        .IsRequired()
                        .HasColumnType("nvarchar(10)");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.HasIndex("CompanyId");

                    b.ToTable("Logs");
                });

            // A single-table set of flags. The schema does not limit it to one row.
            modelBuilder.Entity("ePracownik.Core.Models.MigrationHelper", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<bool>("ApplicationFixErpStatus");

                    b.Property<bool>("FixUserApplicationDates");

                    b.Property<bool>("FixUserApplicationDuplicates");

                    b.Property<bool>("FixUserApplicationGroups");

                    b.Property<bool>("MigrateUserApplications");

                    b.Property<bool>("TrimUsernames");

                    b.HasKey("Id");

                    b.ToTable("MigrationHelper");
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

                    // Self-reference for nesting permissions. It is optional, and its default
                    // ClientSetNull rule applies on delete.
                    b.Property<int?>("OrderedPermissionId");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("IdentityRoleId");

                    b.HasIndex("OrderedPermissionId");

                    b.ToTable("OrderedPermissions");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Overtime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("Day");

                    b.Property<int>("DaysCollected");

                    b.Property<int>("DaysToCollect");

                    b.Property<int>("ErpStatus");

                    b.Property<double>("HolidayHoursCollected");

                    b.Property<double>("HoursCollected");

                    b.Property<double>("HoursWorked");

                    b.Property<double>("OvertimeFromHolidays");

                    b.Property<double>("OvertimeFromWorkedDays");

                    b.Property<double>("Schedule");

                    b.Property<int?>("SummaryId");

                    b.Property<string>("UserId");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("SummaryId");

                    b.HasIndex("UserId");

                    // One overtime row per day, user and company. Rows with a null UserId fall
                    // outside the filter, so any number of them may share a day. Writing a second
                    // row for the same user and day fails with a duplicate key error.
                    b.HasIndex("Day", "UserId", "CompanyId")
                        .IsUnique()
                        .HasFilter("[UserId] IS NOT NULL");

                    b.ToTable("Overtimes");
                });

            modelBuilder.Entity("ePracownik.Core.Models.OvertimeSummary", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("Date");

                    b.Property<int>("DaysCollected");

                    b.Property<int>("DaysToCollect");

                    b.Property<double>("HolidayHoursCollected");

                    b.Property<double>("HoursCollected");

                    b.Property<double>("HoursWorked");

                    b.Property<double>("LastBalance");

                    b.Property<double>("OvertimeFromHolidays");

                    b.Property<double>("OvertimeFromWorkedDays");

                    b.Property<double>("Schedule");

                    b.Property<string>("UserId");

                    b.HasKey("Id");

                    b.HasIndex("UserId");

                    // One summary per company, date and user, while user-less summaries are not
                    // limited. The column order differs from the Overtimes index, which leads with
                    // Day.
                    b.HasIndex("CompanyId", "Date", "UserId")
                        .IsUnique()
                        .HasFilter("[UserId] IS NOT NULL");

                    b.ToTable("OvertimeSummaries");
                });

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

                    b.Property<bool>("LowerLetter");

                    b.Property<int>("NotifyDaysBeforePasswordExpiry");

                    b.Property<int>("NumberOfPasswordsBack");

                    b.Property<int>("PasswordLifeTime");

                    b.Property<bool>("SpecialCharacter");

                    b.HasKey("Id");

                    // Not unique, so several password configurations can exist for one company.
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

            modelBuilder.Entity("ePracownik.Core.Models.PatternDay", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("BackgroundColor");

                    b.Property<string>("Color");

                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("DayOff");

                    b.Property<bool>("DisableErpUpdate");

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

            // One time slot of a pattern day.
            modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("DayId");

                    b.Property<int>("DictionaryId");

                    // StartTime and EndTime map to time(7). Nothing keeps StartTime before
                    // EndTime.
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

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodApplicationUser", b =>
                {
                    b.Property<int>("PatternPeriodId");

                    b.Property<string>("UserId");

                    // The Guid is part of the key, so the same user can be attached to the same
                    // period any number of times, each with its own Guid. The key has no value
                    // generation, so the caller must set it.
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

                    // With this key, PatternPeriodId plus UserId alone is not unique. Queries must
                    // not assume one row per user and period.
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

                    // The Guid in the key lets the same day appear several times in one period.
                    // Index holds the position and is not unique.
                    b.HasKey("PatternPeriodId", "PatternDayId", "Guid");

                    b.HasIndex("PatternDayId");

                    b.ToTable("PatternPeriodPatternDay");
                });

            // UserId and ViewerId both point at AspNetUsers, so each row ties two users together.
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

            // BasePeriodDateId, TaxPeriodDateId and ZusPeriodDateId all refer to
            // PayrollValuePeriodDictionaries rows.
            modelBuilder.Entity("ePracownik.Core.Models.PayrollValue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("BasePeriodDateId");

                    b.Property<Guid>("CompanyId");

                    b.Property<int>("ComponentModelId");

                    b.Property<DateTime>("LastModifiedDate");

                    b.Property<int>("PeriodId");

                    b.Property<int>("PeriodNameDictionaryId");

                    b.Property<int>("TaxPeriodDateId");

                    b.Property<string>("UserId")
                        .IsRequired();

                    // Stored as float, so payroll values are not exact decimals. Compare them with
                    // a tolerance.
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

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationColumn", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Nullable smallint, so null is distinct from 0.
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

                    // A plain nullable string column. No inheritance mapping is configured on this
                    // type here.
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

                    // The table is SalaryConfigurationColumnElements, although the entity type is
                    // SalaryConfigurationRowElement. Raw SQL, reports and manual scripts must use
                    // the table name given here, not the type name.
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

                    // decimal(6, 2) allows four digits before the point, so the largest rate is
                    // 9999.99. Writing 10000.00 fails with an arithmetic overflow.
                    b.Property<decimal>("RatePerHour")
                        .HasColumnType("decimal(6, 2)");

                    b.Property<int>("Status");

                    // time(0), with the same whole-second rule and a range that ends at 23:59:59.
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

            modelBuilder.Entity("ePracownik.Core.Models.Translation", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<string>("Deutsch");

                    b.Property<string>("English");

                    // Key and NormalizedKey are required, but neither is indexed or unique, so one
                    // company can hold the same key twice.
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

            // Twilio send results per user and company. Counts and price are stored as text, as
            // they come.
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

                    // Validity is a datetime2 without offset, so it must be compared with the same
                    // clock, local or UTC, that wrote it.
                    b.Property<DateTime>("Validity");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("TwoFactorAuthenticationTokens");
                });

            // A filed request against a request type. Most links are optional. OwnerId, Status and
            // ErpStatus are required.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int?>("AcceptanceRoleId");

                    b.Property<string>("AcceptanceStep");

                    b.Property<string>("AcceptanceUserId");

                    b.Property<int>("ApplicationId");

                    b.Property<int?>("CalendarDays");

                    b.Property<Guid?>("CompanyId");

                    b.Property<int?>("ConversationId");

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

                    // StartDate and EndDate are required, and nothing enforces StartDate <=
                    // EndDate.
                    b.Property<DateTime>("EndDate");

                    b.Property<DateTime?>("EndTime");

                    b.Property<string>("ErpError");

                    // ErpStatus here is text, while UserApplicationHrItems.ErpStatus and others
                    // are int. The two cannot be compared without converting one side.
                    b.Property<string>("ErpStatus")
                        .IsRequired();

                    b.Property<int?>("GroupId");

                    b.Property<Guid?>("Guid");

                    b.Property<double?>("Latitude");

                    b.Property<double?>("Longitude");

                    b.Property<string>("OwnerId")
                        .IsRequired();

                    b.Property<double?>("PlannedWorkDays");

                    b.Property<DateTime>("StartDate");

                    b.Property<DateTime?>("StartTime");

                    b.Property<string>("Status")
                        .IsRequired();

                    b.Property<string>("Substantiation")
                        .HasMaxLength(255);

                    // time(0) and nullable. A request without times keeps null rather than
                    // 00:00:00.
                    b.Property<TimeSpan?>("TimeEnd")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan?>("TimeStart")
                        .HasColumnType("time(0)");

                    b.Property<double?>("TimeTotalHours");

                    b.Property<int?>("WorkDays");

                    b.Property<int?>("WorkTimeId");

                    b.HasKey("Id");

                    b.HasIndex("AcceptanceRoleId");

                    b.HasIndex("AcceptanceUserId");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("CompanyId");

                    b.HasIndex("ConversationId");

                    // A delegation can back at most one request. Requests without a delegation are
                    // not compared with each other.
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

                    b.Property<DateTime>("CreatedDate");

                    b.Property<string>("FileName")
                        .IsRequired();

                    // Optional. An attachment row may exist without being tied to a request.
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

                    // A child can have several parents and a parent several children, but each
                    // pair appears once.
                    b.HasKey("ParentId", "ChildId");

                    b.HasIndex("ChildId");

                    b.ToTable("UserApplicationChild");
                });

            // ApplicationId refers to ApplicationEmailActivity.Id, as the relationship at the end
            // of the method shows. Joining it to Applications or UserApplications would match
            // unrelated rows that happen to share the number.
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

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationHrItem", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int?>("AcceptanceRoleId");

                    b.Property<string>("AcceptanceStep");

                    b.Property<string>("AcceptanceUserId");

                    // nvarchar(4000), the largest bounded nvarchar length, so the column stays
                    // bounded, unlike the 4096 limits.
                    b.Property<string>("Comments")
                        .HasMaxLength(4000);

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<string>("DefaultValue")
                        .HasMaxLength(4000);

                    b.Property<int>("ErpStatus");

                    b.Property<string>("EventErpError");

                    b.Property<int>("EventErpStatus");

                    b.Property<Guid?>("EventId");

                    b.Property<int?>("GroupId");

                    b.Property<bool>("SettlementModule");

                    b.Property<int>("Status");

                    b.Property<int>("UserApplicationId");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.Property<string>("Value")
                        .HasMaxLength(4000);

                    b.HasKey("Id");

                    b.HasIndex("AcceptanceRoleId");

                    b.HasIndex("AcceptanceUserId");

                    b.HasIndex("CompanyId");

                    b.HasIndex("GroupId");

                    b.HasIndex("UserApplicationId");

                    b.HasIndex("UserId");

                    b.ToTable("UserApplicationHrItems");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationHrItemAcceptanceHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("DateTime");

                    b.Property<int>("HrItemId");

                    b.Property<string>("Note")
                        .HasMaxLength(255);

                    b.Property<int?>("RoleId");

                    b.Property<int>("Status");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("HrItemId");

                    b.HasIndex("RoleId");

                    b.HasIndex("UserId");

                    b.ToTable("UserApplicationHrItemAcceptanceHistories");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationHrItemAcceptanceQueue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<bool>("Done");

                    b.Property<int>("HrItemId");

                    b.Property<short>("Order");

                    b.Property<int>("Type");

                    b.HasKey("Id");

                    b.HasIndex("HrItemId");

                    b.ToTable("UserApplicationHrItemAcceptanceQueues");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationHrItemChangeHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("CreatedDate");

                    b.Property<int>("HrItemId");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.Property<string>("Value")
                        .IsRequired()
                        .HasMaxLength(4000);

                    b.HasKey("Id");

                    b.HasIndex("HrItemId");

                    b.HasIndex("UserId");

                    b.ToTable("UserApplicationHrItemChangeHistories");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId");

                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("ForceSynchronization");

                    // A non-null int, so every row must carry a foreign id.
                    b.Property<int>("ForeignId");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    // A foreign id maps to one user per company. This index has no filter, because
                    // ForeignId is a non-nullable int. Importing the same foreign id twice for a
                    // company fails on save.
                    b.HasIndex("ForeignId", "CompanyId")
                        .IsUnique();

                    b.ToTable("UserForeignIds");
                });

            // All image columns are required strings. A photo row cannot be saved with any of them
            // missing.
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

                    // Each user has at most one photo row. The relationship below is one-to-one
                    // and cascades on user delete.
                    b.HasIndex("ApplicationUserId")
                        .IsUnique();

                    b.ToTable("UserPhotos");
                });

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

                    // time(0) and nullable. A day with entrance but no exit keeps null in Exit.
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

                    b.HasIndex("UserId");

                    b.ToTable("WorkTimes");
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeBackground", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // CompanyId has no relationship and no index, so the database does not check
                    // it.
                    b.Property<Guid>("CompanyId");

                    b.Property<string>("LastKey");

                    b.Property<DateTime>("LastModified");

                    b.Property<string>("Module")
                        .IsRequired();

                    b.Property<DateTime?>("StartDate");

                    b.HasKey("Id");

                    b.ToTable("WorkTimeBackground");
                });

            // Before and after values for entrance and exit on a work time. The rows go when the
            // work time is deleted.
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

                    // This column, WorkTimeConfigurations.CompanyId, is separate from
                    // Companies.WorkTimeConfigurationId. It has no relationship in this model, so
                    // the database does not check that it names an existing company. Nothing in
                    // the schema ties the two links to the same pair.
                    b.HasIndex("CompanyId")
                        .IsUnique();

                    b.HasIndex("EarlyExitApplicationId");

                    b.HasIndex("LatenessApplicationId");

                    b.HasIndex("OvertimeApplicationId");

                    b.ToTable("WorkTimeConfigurations");
                });

            // This is a second pass over entity types already declared above. Entity(name) returns
            // the existing builder, so these calls only add relationships. Each type name must
            // match its declaration exactly, including generic suffixes such as <string>. A
            // foreign key name that matches no declared property adds a new shadow column instead
            // of reusing one.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
                {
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
                    // Deleting a delegation removes its history by cascade.
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("Histories")
                        .HasForeignKey("DelegationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Optional role, with the default ClientSetNull rule on delete.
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
                    // Deleting a filed request removes its acceptance history.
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
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("AdditionalRoles")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Deleting an Identity role removes every permission grant built on it.
                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                        .WithMany()
                        .HasForeignKey("IdentityRoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
                {
                    // Deleting a category removes its request types, and through them the filed
                    // requests.
                    b.HasOne("ePracownik.Core.Models.ApplicationCategory", "Category")
                        .WithMany("Applications")
                        .HasForeignKey("CategoryId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Two optional links to HrComponentDictionaries. Deleting a dictionary they
                    // use fails while untracked request types still point at it.
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "DelegationAdditionalDictionary")
                        .WithMany()
                        .HasForeignKey("DelegationAdditionalDictionaryId");

                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "DelegationDictionary")
                        .WithMany()
                        .HasForeignKey("DelegationDictionaryId");

                    // Both HrElementDefinition and HrEventDefinition point at HrEventDefinitions,
                    // not at separate tables.
                    b.HasOne("ePracownik.Core.Models.HrEventDefinition", "HrElementDefinition")
                        .WithMany()
                        .HasForeignKey("HrElementDefinitionId");

                    b.HasOne("ePracownik.Core.Models.HrEventDefinition", "HrEventDefinition")
                        .WithMany()
                        .HasForeignKey("HrEventDefinitionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceAdditionalRolePath", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AdditionalAcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Restrict, while the Application side cascades. Companies reach this table
                    // both through ApplicationRoles and through categories and request types. SQL
                    // Server refuses a foreign key that adds a second cascade path into the same
                    // table, so Cascade here would stop the constraint from being created.
                    // Deleting a role that a path still uses fails until those path rows are
                    // removed.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationAdditionalAcceptanceRolePath")
                        .HasForeignKey("RoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("WorkTimeAcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // This has the same two-path shape as the additional role path: Companies
                    // reach the table through the role and through the request type. Keep it
                    // Restrict, and remove these rows before deleting the role.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationWorkTimeAcceptanceRolePath")
                        .HasForeignKey("RoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b =>
                {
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

                    // Restrict, for the same reason as the other role paths. Deleting an
                    // ApplicationRole that still appears in any acceptance path fails at the
                    // database with a foreign key error.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationAcceptanceRolePaths")
                        .HasForeignKey("RoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAdditionalAcceptanceRoleQueue", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AdditionalAcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // No navigation on this side, but the role side exposes the rows as
                    // ApplicationAdditionalAcceptanceRoleQueues.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole")
                        .WithMany("ApplicationAdditionalAcceptanceRoleQueues")
                        .HasForeignKey("ApplicationRoleId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationCategory", b =>
                {
                    // Deleting a company removes its categories, which starts the cascade into
                    // request types.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("ApplicationCategories")
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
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
                    // ApplicationId points at UserApplications, so the email log goes when the
                    // request is deleted.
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
                    // Restrict means deleting a request type fails at the database while
                    // visibility rows for it remain. That includes deletes arriving by cascade
                    // from its category or its company. Deleting the group removes these rows by
                    // cascade instead.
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
                    // Both foreign keys of this table point at Applications, and only one of them
                    // may cascade. SQL Server refuses two cascade paths from the same table into
                    // another. Deleting a request type fails while it is the parent Application of
                    // any row here.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("ApplicationMultipleCreateConfigurationsParents")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                    // This is the cascading one of the two Application keys. Deleting a request
                    // type silently removes every row that names it as ApplicationRef.
                    b.HasOne("ePracownik.Core.Models.Application", "ApplicationRef")
                        .WithMany("ApplicationMultipleCreateConfigurations")
                        .HasForeignKey("ApplicationRefId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
                {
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

                    // Restrict. Companies reach this table through ApplicationRoles and through
                    // HrComponents, and a second cascade path is refused by SQL Server. Deleting a
                    // component that a role still uses fails until these rows go.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                        .WithMany("Roles")
                        .HasForeignKey("HrComponentModelId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", b =>
                {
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
                    // Restrict, like group visibility. A request type or company delete fails
                    // while role visibility rows name the request type. Deleting the
                    // ApplicationRole removes them by cascade.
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
                    // Deleting a user removes their company memberships.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("ApplicationUserCompany")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("ApplicationUserCompany")
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // ApplicationUser already cascades into this table through ApplicationUserId.
                    // A second cascading key from AspNetUsers would be refused. Deleting a user
                    // who is recorded as someone's company manager fails until ManagerId is
                    // cleared.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Manager")
                        .WithMany("CompanyRefsWhereIAmManager")
                        .HasForeignKey("ManagerId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b =>
                {
                    // An optional link to a filed request. It defaults to ClientSetNull, so
                    // untracked rows block the request delete.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany()
                        .HasForeignKey("ApplicationId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("ReplacesUsers")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // This is a two-column key into ApplicationUserCompany. It is listed in the
                    // order of that table's key, (ApplicationUserId, CompanyId), and swapping the
                    // columns would pair a user id with the company column. Both columns are
                    // nullable. When either is null, SQL Server does not check the pair at all.
                    b.HasOne("ePracownik.Core.Models.ApplicationUserCompany", "UserCompany")
                        .WithMany("UserDeputies")
                        .HasForeignKey("UserCompanyApplicationUserId", "UserCompanyCompanyId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b =>
                {
                    // Deleting a user or a group removes the membership rows by cascade.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("Groups")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // No delete behaviour is given, so EF Core uses ClientSetNull for this
                    // optional key. It nulls DeputyId on tracked rows only. The database keeps NO
                    // ACTION, so untracked rows naming the user make the user delete fail.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "DeputyRef")
                        .WithMany("GroupsWhereIAmDeputy")
                        .HasForeignKey("DeputyId");

                    b.HasOne("ePracownik.Core.Models.Group", "Group")
                        .WithMany("Users")
                        .HasForeignKey("GroupId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Restrict, like ApplicationUserCompany.Manager. A user who is still
                    // ManagerRef in any group membership cannot be deleted.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ManagerRef")
                        .WithMany("GroupsWhereIAmManager")
                        .HasForeignKey("ManagerId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserLocation", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // An optional user link. Locations of a deleted user block the delete unless
                    // they are tracked and nulled.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("UserLocations")
                        .HasForeignKey("UserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserPasswordNotification", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Attachment", b =>
                {
                    // Optional. Deleting a definition that attachments still use fails unless
                    // those rows are tracked.
                    b.HasOne("ePracownik.Core.Models.AttachmentDefinition", "Definition")
                        .WithMany()
                        .HasForeignKey("DefinitionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentDefinition", b =>
                {
                    // Deleting a request type removes its attachment definitions.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AttachmentDefinitions")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentViewHistory", b =>
                {
                    // No navigation on this side. The attachment exposes the rows as
                    // ViewHistories.
                    b.HasOne("ePracownik.Core.Models.UserApplicationAttachment")
                        .WithMany("ViewHistories")
                        .HasForeignKey("UserApplicationAttachmentId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("AttachmentViewHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.BillingPeriodApplicationUser", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfiguration", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationApplication", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany()
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Deleting a configuration removes its request type links.
                    b.HasOne("ePracownik.Core.Models.CalendarReportConfiguration", "CalendarReportConfiguration")
                        .WithMany("Applications")
                        .HasForeignKey("CalendarReportConfigurationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationRef", b =>
                {
                    // Both keys point at CalendarReportConfigurations, so only one can cascade.
                    // Deleting a configuration fails while it still has sub-configurations, and
                    // the Configuration side rows must go first.
                    b.HasOne("ePracownik.Core.Models.CalendarReportConfiguration", "Configuration")
                        .WithMany("SubConfigurations")
                        .HasForeignKey("ConfigurationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                    // Deleting a configuration removes every row where it appears as the
                    // sub-configuration. Nothing stops ConfigurationId and SubConfigurationId from
                    // being equal, so a configuration can list itself.
                    b.HasOne("ePracownik.Core.Models.CalendarReportConfiguration", "SubConfiguration")
                        .WithMany("Configurations")
                        .HasForeignKey("SubConfigurationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfiguration", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfigurationApplication", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany()
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "CalendarTableConfiguration")
                        .WithMany("SubApplications")
                        .HasForeignKey("CalendarTableConfigurationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfigurationRef", b =>
                {
                    // This mirrors the report configuration links. Deleting a table configuration
                    // fails while rows name it as Configuration.
                    b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "Configuration")
                        .WithMany("SubConfigurations")
                        .HasForeignKey("ConfigurationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                    // Rows naming the deleted table configuration as SubConfiguration are removed
                    // by cascade.
                    b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "SubConfiguration")
                        .WithMany("Configurations")
                        .HasForeignKey("SubConfigurationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ChatConversation", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ChatConversationParticipant", b =>
                {
                    // Deleting a conversation removes its participants and, by the next
                    // relationship, its messages.
                    b.HasOne("ePracownik.Core.Models.ChatConversation", "Conversation")
                        .WithMany("Participants")
                        .HasForeignKey("ConversationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ChatMessage", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ChatConversation", "Conversation")
                        .WithMany("Messages")
                        .HasForeignKey("ConversationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
                {
                    // An optional default pattern. A pattern period used as a company default
                    // cannot be deleted unless the company is tracked and its link cleared.
                    b.HasOne("ePracownik.Core.Models.PatternPeriod", "DefaultPeriodPatter")
                        .WithMany()
                        .HasForeignKey("DefaultPeriodPatterId");

                    // The foreign key column lives on Companies (WorkTimeConfigurationId), not on
                    // WorkTimeConfigurations. A company may have none, and the filtered unique
                    // index keeps one configuration from serving two companies.
                    b.HasOne("ePracownik.Core.Models.WorkTimeConfiguration", "WorkTimeConfiguration")
                        .WithOne("Company")
                        .HasForeignKey("ePracownik.Core.Models.Company", "WorkTimeConfigurationId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.CompanyLocalization", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("Localizations")
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.CompanyOvertimeConfiguration", b =>
                {
                    // One-to-one with the key on CompanyOvertimeConfigurations, which is deleted
                    // with the company.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithOne("OvertimeConfiguration")
                        .HasForeignKey("ePracownik.Core.Models.CompanyOvertimeConfiguration", "CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Three optional links to request types. A request type named here cannot be
                    // deleted while this row is untracked.
                    b.HasOne("ePracownik.Core.Models.Application", "DayCollectApplication")
                        .WithMany()
                        .HasForeignKey("DayCollectApplicationId");

                    b.HasOne("ePracownik.Core.Models.Application", "HolidayHourCollectApplication")
                        .WithMany()
                        .HasForeignKey("HolidayHourCollectApplicationId");

                    b.HasOne("ePracownik.Core.Models.Application", "HourCollectApplication")
                        .WithMany()
                        .HasForeignKey("HourCollectApplicationId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Delegation", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAcceptanceQueue", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("DelegationAcceptanceQueues")
                        .HasForeignKey("DelegationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachment", b =>
                {
                    // No navigation on this side. Attachments hang off the trip's Attachments
                    // collection, and the trip is optional.
                    b.HasOne("ePracownik.Core.Models.DelegationTrip")
                        .WithMany("Attachments")
                        .HasForeignKey("DelegationTripId");

                    // The file row is the principal. Deleting a DelegationAttachmentFile removes
                    // every attachment row using it.
                    b.HasOne("ePracownik.Core.Models.DelegationAttachmentFile", "File")
                        .WithMany()
                        .HasForeignKey("FileId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentHistory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.DelegationAttachment", "Attachment")
                        .WithMany("Histories")
                        .HasForeignKey("AttachmentId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTrip", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("DelegationTrips")
                        .HasForeignKey("DelegationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripOther", b =>
                {
                    // An optional trip link with no navigation on this side.
                    b.HasOne("ePracownik.Core.Models.DelegationTrip")
                        .WithMany("Others")
                        .HasForeignKey("DelegationTripId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripWorkTime", b =>
                {
                    b.HasOne("ePracownik.Core.Models.DelegationTrip", "DelegationTrip")
                        .WithMany("WorkTimes")
                        .HasForeignKey("DelegationTripId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // An optional work time link. Deleting a work time referenced here follows the
                    // ClientSetNull rule.
                    b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany()
                        .HasForeignKey("WorkTimeId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Dinner", b =>
                {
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
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "CreatedByUser")
                        .WithMany()
                        .HasForeignKey("CreatedByUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.FileHistory", b =>
                {
                    // Deleting a file removes its view history.
                    b.HasOne("ePracownik.Core.Models.File", "File")
                        .WithMany("Histories")
                        .HasForeignKey("FileId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Restrict, unlike the cascading File side. Deleting a user fails while any
                    // FileHistory row records them.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("FileHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.FileManager", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // The key sits on FileManagers, and the filtered unique index makes the link
                    // one-to-one.
                    b.HasOne("ePracownik.Core.Models.File", "File")
                        .WithOne("FileManager")
                        .HasForeignKey("ePracownik.Core.Models.FileManager", "FileId");

                    // The parent folder. See the ParentId rule above.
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
                    // Attribute cascades and GroupedElement restricts. Both keys point at
                    // HrComponents, and SQL Server allows only one cascade path from a table into
                    // another. Deleting a component removes rows where it is the attribute.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "Attribute")
                        .WithMany("Parents")
                        .HasForeignKey("AttributeId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Deleting a component that groups attributes fails until these rows are
                    // removed.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "GroupedElement")
                        .WithMany("Attributes")
                        .HasForeignKey("GroupedElementId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContact", b =>
                {
                    // Optional contact group. Deleting a group that untracked contacts use fails.
                    b.HasOne("ePracownik.Core.Models.HrComponentContactGroup", "HrComponentContactGroup")
                        .WithMany("HrComponentContacts")
                        .HasForeignKey("HrComponentContactGroupId");

                    // One-to-one with the key on HrComponentContact, which is deleted with the
                    // component.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                        .WithOne("HrComponentContact")
                        .HasForeignKey("ePracownik.Core.Models.HrComponentContact", "HrComponentModelId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContactGroup", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionaryValue", b =>
                {
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                        .WithMany("Values")
                        .HasForeignKey("HrComponentDictionaryId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentModel", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("HrComponents")
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // One-to-one with the key on HrComponents. It is optional and unique when set.
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                        .WithOne("HrComponentModel")
                        .HasForeignKey("ePracownik.Core.Models.HrComponentModel", "HrComponentDictionaryId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b =>
                {
                    // Optional user link, with navigations on both sides named
                    // HrComponentContactUsers.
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
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionaryValue", "HrComponentDictionaryValue")
                        .WithMany()
                        .HasForeignKey("HrComponentDictionaryValueId");

                    // Deleting a HrComponentUser removes all its values.
                    b.HasOne("ePracownik.Core.Models.HrComponentUser", "HrComponentUser")
                        .WithMany("Values")
                        .HasForeignKey("HrComponentUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinition", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("HrEventDefinitions")
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinitionConflict", b =>
                {
                    // No navigation on this side. Conflicts hang off the definition's Conflicts
                    // collection.
                    b.HasOne("ePracownik.Core.Models.HrEventDefinition")
                        .WithMany("Conflicts")
                        .HasForeignKey("HrEventDefinitionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Job", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.JobCron", b =>
                {
                    // Deleting a job removes its cron entries.
                    b.HasOne("ePracownik.Core.Models.Job", "Job")
                        .WithMany("Crons")
                        .HasForeignKey("JobId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.License", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId");

                    // Optional company, with no navigation on this side.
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
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("Logs")
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.OrderedPermission", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                        .WithMany()
                        .HasForeignKey("IdentityRoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Self-reference with no navigation on the child side.
                    b.HasOne("ePracownik.Core.Models.OrderedPermission")
                        .WithMany("Permissions")
                        .HasForeignKey("OrderedPermissionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Overtime", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Restrict. Companies cascade both into Overtimes and into OvertimeSummaries,
                    // so cascading from the summary too would give a second path. Deleting a
                    // summary fails while overtime rows still point at it.
                    b.HasOne("ePracownik.Core.Models.OvertimeSummary", "Summary")
                        .WithMany("Overtimes")
                        .HasForeignKey("SummaryId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                    // Optional user. Overtime rows with no user are not covered by the unique
                    // index.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("Overtimes")
                        .HasForeignKey("UserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.OvertimeSummary", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PasswordConfig", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PasswordHistory", b =>
                {
                    // Optional user link under the default ClientSetNull rule.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("PasswordHistories")
                        .HasForeignKey("ApplicationUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternDay", b =>
                {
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
                    // Deleting a pattern day removes its time definitions.
                    b.HasOne("ePracownik.Core.Models.PatternDay", "Day")
                        .WithMany("TimeDefinitions")
                        .HasForeignKey("DayId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Restrict. Companies reach time definitions both through PatternDays and
                    // through PatternDayDictionary, and SQL Server refuses a second cascade path.
                    // A dictionary entry cannot be deleted while definitions use it.
                    b.HasOne("ePracownik.Core.Models.PatternDayDictionary", "Dictionary")
                        .WithMany("Definitions")
                        .HasForeignKey("DictionaryId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", b =>
                {
                    // Restrict. PatternPeriodPatternDay is also reached from Companies through
                    // PatternDays, and with Cascade here SQL Server would see two cascade paths.
                    // As a result, deleting a company fails while it still has pattern periods.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("PatternPeriods")
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodApplicationUser", b =>
                {
                    b.HasOne("ePracownik.Core.Models.PatternPeriod", "PatternPeriod")
                        .WithMany("Users")
                        .HasForeignKey("PatternPeriodId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Deleting a user removes their pattern assignments.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("PatternPeriod")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodPatternDay", b =>
                {
                    b.HasOne("ePracownik.Core.Models.PatternDay", "PatternDay")
                        .WithMany("Periods")
                        .HasForeignKey("PatternDayId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Deleting a pattern period removes its day links.
                    b.HasOne("ePracownik.Core.Models.PatternPeriod", "PatternPeriod")
                        .WithMany("Days")
                        .HasForeignKey("PatternPeriodId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PayrollLog", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");

                    // The second user link, with no delete behaviour. Each of the two users blocks
                    // deletion while untracked rows name them.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Viewer")
                        .WithMany()
                        .HasForeignKey("ViewerId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PayrollValue", b =>
                {
                    // A cascading link from the base period dictionary row into PayrollValues.
                    b.HasOne("ePracownik.Core.Models.PayrollValuePeriodDictionary", "BasePeriodDate")
                        .WithMany()
                        .HasForeignKey("BasePeriodDateId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "ComponentModel")
                        .WithMany()
                        .HasForeignKey("ComponentModelId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.PayrollValueDictionary", "PeriodNameDictionary")
                        .WithMany()
                        .HasForeignKey("PeriodNameDictionaryId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.PayrollValuePeriodDictionary", "TaxPeriodDate")
                        .WithMany()
                        .HasForeignKey("TaxPeriodDateId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Deleting a user removes their payroll values.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.PayrollValuePeriodDictionary", "ZusPeriodDate")
                        .WithMany()
                        .HasForeignKey("ZusPeriodDateId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationColumn", b =>
                {
                    b.HasOne("ePracownik.Core.Models.SalaryConfigurationSection", "SalaryConfigurationSection")
                        .WithMany("Columns")
                        .HasForeignKey("SalaryConfigurationSectionId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRow", b =>
                {
                    // Deleting a column removes its rows, and through them their elements.
                    b.HasOne("ePracownik.Core.Models.SalaryConfigurationColumn", "SalaryConfigurationColumn")
                        .WithMany("Rows")
                        .HasForeignKey("SalaryConfigurationColumnId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRowElement", b =>
                {
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponent")
                        .WithMany()
                        .HasForeignKey("HrComponentId");

                    b.HasOne("ePracownik.Core.Models.SalaryConfigurationRow", "SalaryConfigurationRow")
                        .WithMany("Elements")
                        .HasForeignKey("SalaryConfigurationRowId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationSection", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Settlement", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                        .WithMany()
                        .HasForeignKey("AcceptanceRoleId");

                    // Deleting a filed request removes its settlements.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Settlements")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.SettlementAcceptanceHistory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    b.HasOne("ePracownik.Core.Models.Settlement", "Settlement")
                        .WithMany("AcceptanceHistories")
                        .HasForeignKey("SettlementId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Restrict. Settlements already cascade from the user into this table through
                    // SettlementId, so a direct cascade would be a second path. Deleting a user
                    // fails while any settlement history row names them.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("SettlementAcceptanceHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Translation", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("EDictionaries")
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.TwilioResponse", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.TwoFactorAuthenticationToken", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("TwoFactorAuthenticationTokens")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                        .WithMany()
                        .HasForeignKey("AcceptanceRoleId");

                    // Restrict. A user who is the current acceptor of any request cannot be
                    // deleted until AcceptanceUserId is cleared or the request is removed.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "AcceptanceUser")
                        .WithMany("AcceptanceApplications")
                        .HasForeignKey("AcceptanceUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                    // Deleting a request type removes every request filed under it, together with
                    // their cascaded history and queues.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("Applications")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId");

                    b.HasOne("ePracownik.Core.Models.ChatConversation", "Conversation")
                        .WithMany()
                        .HasForeignKey("ConversationId");

                    // One-to-one with the key on UserApplications, kept unique by the filtered
                    // index on DelegationId.
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithOne("UserApplication")
                        .HasForeignKey("ePracownik.Core.Models.UserApplication", "DelegationId");

                    // Restrict, for the same reason as Owner. A user named as deputy on any
                    // request cannot be deleted until DeputyId is cleared.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Deputy")
                        .WithMany("DeputyApplications")
                        .HasForeignKey("DeputyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                    b.HasOne("ePracownik.Core.Models.Group", "Group")
                        .WithMany()
                        .HasForeignKey("GroupId");

                    // Restrict. Deleting a user fails while they own any request. Cascade here
                    // would reach AcceptanceHistories both directly from the user and through the
                    // request, giving SQL Server two paths.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Owner")
                        .WithMany("UserApplications")
                        .HasForeignKey("OwnerId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                    // An optional work time link. The navigation from WorkTime is Applications.
                    b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany("Applications")
                        .HasForeignKey("WorkTimeId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", b =>
                {
                    // Deleting a request removes its acceptance queue.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("AcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAttachment", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Attachment", "Attachment")
                        .WithMany()
                        .HasForeignKey("AttachmentId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // No navigation on this side. The request exposes these rows as Attachments.
                    b.HasOne("ePracownik.Core.Models.UserApplication")
                        .WithMany("Attachments")
                        .HasForeignKey("UserApplicationId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", b =>
                {
                    // Both keys point at UserApplications, so only one can cascade. Deleting a
                    // request that is another request's child fails while this link exists.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Child")
                        .WithMany("Parents")
                        .HasForeignKey("ChildId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                    // Deleting a parent request removes its child links by cascade, but not the
                    // child requests themselves.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Parent")
                        .WithMany("Children")
                        .HasForeignKey("ParentId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", b =>
                {
                    // Despite its name, ApplicationId here holds an ApplicationEmailActivity id.
                    // It is neither a request type nor a filed request. Tokens belong to one email
                    // activity row, and deleting that row removes its tokens by cascade.
                    b.HasOne("ePracownik.Core.Models.ApplicationEmailActivity", "Application")
                        .WithMany("Tokens")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationHrItem", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                        .WithMany()
                        .HasForeignKey("AcceptanceRoleId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "AcceptanceUser")
                        .WithMany()
                        .HasForeignKey("AcceptanceUserId");

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Group", "Group")
                        .WithMany()
                        .HasForeignKey("GroupId");

                    // Deleting a request removes its HR items and their queues and histories.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "UserApplication")
                        .WithMany("HrItems")
                        .HasForeignKey("UserApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationHrItemAcceptanceHistory", b =>
                {
                    // Deleting an HR item removes its acceptance history.
                    b.HasOne("ePracownik.Core.Models.UserApplicationHrItem", "HrItem")
                        .WithMany("Acceptances")
                        .HasForeignKey("HrItemId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationHrItemAcceptanceQueue", b =>
                {
                    b.HasOne("ePracownik.Core.Models.UserApplicationHrItem", "HrItem")
                        .WithMany("AcceptanceQueue")
                        .HasForeignKey("HrItemId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationHrItemChangeHistory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.UserApplicationHrItem", "HrItem")
                        .WithMany("ChangeHistories")
                        .HasForeignKey("HrItemId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", b =>
                {
                    // No navigation on this side. The user exposes these rows as ForeignIds.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany("ForeignIds")
                        .HasForeignKey("ApplicationUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b =>
                {
                    // One-to-one with the key on UserPhotos, which is deleted with the user.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithOne("Photo")
                        .HasForeignKey("ePracownik.Core.Models.UserPhoto", "ApplicationUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTime", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Deleting a user or a company removes their work time rows, along with the
                    // change histories.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("WorkTimes")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeChangeHistory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");

                    // Deleting a work time removes its change history.
                    b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany("ChangeHistories")
                        .HasForeignKey("WorkTimeId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeConfiguration", b =>
                {
                    // Five optional links to request types. Each one blocks deleting the request
                    // type while untracked rows name it.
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

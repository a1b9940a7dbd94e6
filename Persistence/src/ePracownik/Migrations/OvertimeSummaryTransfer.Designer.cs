using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations {
    public partial class OvertimeSummaryTransfer : Migration {
        /// <summary>
        /// This snapshot describes the model as it stands once this migration is applied. EF
        /// compares it with the current model to produce the next migration. Editing it therefore
        /// changes what the next migration generates, not the database. Entities are named by
        /// string, so this file keeps compiling when a model class is renamed or removed.
        /// </summary>
        protected override void BuildTargetModel(
            Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder) {
            // IdentityColumn at model level makes every int and long key below an IDENTITY column.
            // 128 is SQL Server's identifier limit, and EF shortens generated key, index and
            // constraint names to fit it.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy",
                               Microsoft.EntityFrameworkCore
                                        .Metadata.SqlServerValueGenerationStrategy
                                        .IdentityColumn);

            // Identity role table. The key is a string, so the model-level IDENTITY setting does
            // not apply to it.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRole", b => {
                b.Property<string>("Id")
                    .ValueGeneratedOnAdd();

                // Compared in the WHERE clause of every update and delete. If another writer
                // changed the stamp first, SaveChanges throws DbUpdateConcurrencyException instead
                // of overwriting.
                b.Property<string>("ConcurrencyStamp")
                    .IsConcurrencyToken();

                b.Property<string>("Name")
                    .HasMaxLength(256);

                b.Property<string>("NormalizedName")
                    .HasMaxLength(256);

                b.HasKey("Id");

                // Unique only among non-null values, so roles lacking a normalized name are
                // unlimited while duplicates are rejected. RoleNameIndex, UserNameIndex and
                // EmailIndex are the index names ASP.NET Core Identity's own schema uses.
                b.HasIndex("NormalizedName")
                    .IsUnique()
                    .HasFilter("[NormalizedName] IS NOT NULL")
                    .HasName(
                        "RoleNameIndex");

                b.ToTable("AspNetRoles");
            });

            // Claims attached to an Identity role, removed with the role.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<string>("ClaimType");

                b.Property<string>("ClaimValue");

                // A required string with no length that is indexed: the SQL Server provider maps
                // key, foreign key and index string columns to nvarchar(450), within the 900-byte
                // index key limit. Unindexed strings without a length become nvarchar(max).
                b.Property<string>("RoleId")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("RoleId");

                b.ToTable("AspNetRoleClaims");
            });

            // Claims attached to a user in AspNetUsers, removed with the user.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<string>("ClaimType");

                b.Property<string>("ClaimValue");

                b.Property<string>("UserId")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("UserId");

                b.ToTable("AspNetUserClaims");
            });

            // External logins, keyed by provider and provider key rather than by an Id.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b => {
                b.Property<string>("LoginProvider");

                b.Property<string>("ProviderKey");

                b.Property<string>("ProviderDisplayName");

                b.Property<string>("UserId")
                    .IsRequired();

                // Both key parts are unlimited strings in the model and become nvarchar(450) as
                // key columns. One external account maps to at most one user, while one user may
                // have many logins.
                b.HasKey("LoginProvider", "ProviderKey");

                b.HasIndex("UserId");

                b.ToTable("AspNetUserLogins");
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b => {
                b.Property<string>("UserId");

                b.Property<string>("RoleId");

                // The composite key stops a user holding the same Identity role twice.
                b.HasKey("UserId", "RoleId");

                b.HasIndex("RoleId");

                b.ToTable("AspNetUserRoles");
            });

            // Per-user tokens, keyed by user, provider and name.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b => {
                b.Property<string>("UserId");

                b.Property<string>("LoginProvider");

                b.Property<string>("Name");

                b.Property<string>("Value");

                // Three-part key: at most one token value per name, per provider, per user.
                b.HasKey("UserId", "LoginProvider", "Name");

                b.ToTable("AspNetUserTokens");
            });

            // One row per recorded decision on a Delegation. Rows go with the delegation and with
            // the user. The optional RoleId has no delete action, so a role named here cannot be
            // deleted until the rows are cleared.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<DateTime>("DateTime");

                b.Property<int>("DelegationId");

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

            // One row per recorded decision on a filed request. It follows the same delete rules
            // as the delegation history: it cascades from the request and the user and blocks on
            // the role.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                // Despite its name, this key points at a UserApplication row (a filed request),
                // not at the Application definition. The relationship further down ties it to
                // UserApplication with cascade, so a request's acceptance history is removed
                // together with the request.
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

            // Grants a user an Identity role within one company. All three keys are required and
            // cascade. No index makes the triple unique, so duplicate grants are accepted.
            modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            // Definition of a request type and its settings. UserApplication rows reference it
            // through ApplicationId, and deleting it cascades those requests and everything
            // hanging off them.
            modelBuilder.Entity("ePracownik.Core.Models.Application", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("AcceptanceType");

                b.Property<bool>("AllowChangeDates");

                b.Property<bool>("AllowCreateConversation");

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

                // These ElementId and ParentId pairs are plain integers with no relationship in
                // this model, so the database never checks them against any table.
                b.Property<int?>("DailyWorkingTimeNormElementId");

                b.Property<int?>("DailyWorkingTimeNormParentId");

                b.Property<int>("DateType");

                b.Property<int?>("DelegationAdditionalDictionaryId");

                b.Property<string>("DelegationAdditionalKey");

                b.Property<int?>("DelegationDictionaryId");

                // decimal(18, 4): up to 14 digits before the point and 4 after. A C# decimal with
                // more fractional digits keeps only four; 0.12345 is not stored as written.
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

                // Each e-mail kind below comes as a set: body, Title, SubTitle and a Disabled
                // flag. The bodies have no length and are nvarchar(max).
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

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(254);

                b.Property<bool>("NotEarlierThanTheCurrentMonth");

                b.Property<int>("NoteAcceptance");

                b.Property<int>("NoteReject");

                b.Property<int?>("NumberOfDaysBack");

                // short: positions range from -32768 to 32767, and nothing makes them unique
                // within a category.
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

                b.HasKey("Id");

                b.HasIndex("CategoryId");

                b.HasIndex("DelegationAdditionalDictionaryId");

                b.HasIndex("DelegationDictionaryId");

                b.HasIndex("HrElementDefinitionId");

                b.HasIndex("HrEventDefinitionId");

                b.ToTable("Applications");
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceAdditionalRolePath", b => {
                b.Property<int>("ApplicationId");

                b.Property<int>("RoleId");

                b.Property<int>("Order");

                // A role appears at most once on a given application's path. Order gives the
                // position but is not unique, so two roles may share one.
                b.HasKey("ApplicationId", "RoleId");

                b.HasIndex("RoleId");

                b.ToTable("ApplicationAcceptanceAdditionalRolePath");
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", b => {
                b.Property<int>("ApplicationId");

                b.Property<int>("RoleId");

                b.Property<int>("Order");

                // Same key rule as the other role paths: one entry per application and role.
                b.HasKey("ApplicationId", "RoleId");

                b.HasIndex("RoleId");

                b.ToTable("ApplicationAcceptanceDelegationWorkTimeRolePath");
            });

            // Acceptance queue of a definition. Rows go with the Application, and Order is neither
            // unique nor bounded apart from the short range.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("ApplicationId");

                b.Property<short>("Order");

                b.Property<int>("Type");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.ToTable("ApplicationAcceptanceQueue");
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b => {
                b.Property<int>("ApplicationId");

                b.Property<int>("RoleId");

                b.Property<int>("Order");

                // One entry per application and role on the main path. Order is free, so gaps and
                // ties are possible.
                b.HasKey("ApplicationId", "RoleId");

                b.HasIndex("RoleId");

                b.ToTable("ApplicationAcceptanceRolePath");
            });

            // ApplicationRoleId is optional with no delete action and no navigation on this side.
            // A role still named here blocks its own deletion.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAdditionalAcceptanceRoleQueue", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("ApplicationId");

                b.Property<int?>("ApplicationRoleId");

                b.Property<short>("Order");

                b.Property<int>("Type");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.HasIndex("ApplicationRoleId");

                b.ToTable("ApplicationAdditionalAcceptanceRoleQueue");
            });

            // Categories cascade from their company. Deleting one removes its Applications and,
            // through them, their requests and queues.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationCategory", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            // Queue for the delegation work-time path, with the same shape and delete rule as
            // ApplicationAcceptanceQueue.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationWorkTimeAcceptanceRoleQueue", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("ApplicationId");

                b.Property<short>("Order");

                b.Property<int>("Type");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.ToTable("ApplicationDelegationWorkTimeAcceptanceRoleQueue");
            });

            // Each row records an e-mail for a request. WasSendDate stays null until it is sent,
            // and Type is stored as a plain int.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                // Points at UserApplication, not at the Application definition. Each row records
                // one e-mail about a filed request and is removed with that request.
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

            // Nothing makes the application and group pair unique, so the same visibility can be
            // recorded twice.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationGroupVisibility", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("ApplicationId");

                b.Property<int>("GroupId");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.HasIndex("GroupId");

                b.ToTable("ApplicationGroupVisibility");
            });

            // Two links to Application: ApplicationId as the owner and ApplicationRefId as the
            // referenced definition. The pair is not unique.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationMultipleCreateConfiguration", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("ApplicationId");

                b.Property<int>("ApplicationRefId");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.HasIndex("ApplicationRefId");

                b.ToTable("ApplicationMultipleCreateConfiguration");
            });

            // Company-scoped role, separate from the Identity roles in AspNetRoles;
            // ApplicationRolePermission maps between them. NormalizedName has no unique index, so
            // a company may hold two roles with the same name.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b => {
                b.Property<int>("ApplicationRoleId");

                b.Property<string>("ApplicationUserId");

                // Join row between an ApplicationRole and a user; the composite key stops
                // duplicate membership.
                b.HasKey("ApplicationRoleId", "ApplicationUserId");

                b.HasIndex("ApplicationUserId");

                b.ToTable("ApplicationRoleApplicationUser");
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b => {
                b.Property<int>("ApplicationRoleId");

                b.Property<int>("HrComponentModelId");

                b.Property<int>("ParentId");

                // ParentId is part of the key but has no relationship. The same role and component
                // can be paired again under a different ParentId, and the database does not check
                // ParentId.
                b.HasKey("ApplicationRoleId", "HrComponentModelId", "ParentId");

                b.HasIndex("HrComponentModelId");

                b.ToTable("ApplicationRoleHrComponentModel");
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", b => {
                b.Property<int>("ApplicationRoleId");

                b.Property<string>("IdentityRoleId");

                // Maps a company-level ApplicationRole to an ASP.NET Core Identity role. The key
                // stops duplicates, and deleting either side removes the mapping.
                b.HasKey("ApplicationRoleId", "IdentityRoleId");

                b.HasIndex("IdentityRoleId");

                b.ToTable("ApplicationRolePermission");
            });

            // Role visibility rows. Nothing makes the application and role pair unique.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleVisibility", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("ApplicationId");

                b.Property<int>("ApplicationRoleId");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.HasIndex("ApplicationRoleId");

                b.ToTable("ApplicationRoleVisibility");
            });

            // The Identity user table AspNetUsers, extended with company, ERP and profile columns.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUser", b => {
                b.Property<string>("Id")
                    .ValueGeneratedOnAdd();

                b.Property<int>("AccessFailedCount");

                // DateTime maps to datetime2, which accepts 0001-01-01. An unset non-nullable date
                // is stored as that value rather than rejected.
                b.Property<DateTime>("BirthDate");

                b.Property<bool>("Blocked");

                b.Property<DateTime?>("BlockedTo");

                b.Property<int>("BlockedToCount");

                // Same concurrency rule as on roles: a stale stamp makes the save fail rather than
                // silently win.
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

                // DateTimeOffset maps to datetimeoffset, which keeps the offset along with the
                // instant.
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

                // Unique only among non-null values. Any number of users may lack a domain
                // account, but two users cannot share one.
                b.HasIndex("DomainUser")
                    .IsUnique()
                    .HasFilter("[DomainUser] IS NOT NULL");

                // Not unique: the database lets two accounts share a normalized e-mail. Any
                // one-account-per-address rule has to come from code.
                b.HasIndex("NormalizedEmail")
                    .HasName("EmailIndex");

                // Unique among non-null normalized user names. Identity looks users up through
                // this column, so it must hold the normalized form, not the raw name.
                b.HasIndex("NormalizedUserName")
                    .IsUnique()
                    .HasFilter("[NormalizedUserName] IS NOT NULL")
                    .HasName(
                        "UserNameIndex");

                b.ToTable("AspNetUsers");
            });

            // Membership of a user in a company. Both keys cascade, so the row goes with either
            // side.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", b => {
                b.Property<string>("ApplicationUserId");

                b.Property<Guid>("CompanyId");

                b.Property<bool>("DisableErpUpdate");

                b.Property<bool>("Disabled");

                b.Property<string>("Email");

                b.Property<bool>("ManagerAssignedManually");

                b.Property<string>("ManagerId");

                b.Property<string>("PhoneNumber");

                b.Property<string>("UserName");

                // A user joins a company at most once, and the row holds that company's e-mail,
                // phone, user name and manager. ApplicationUserDeputy links back here through the
                // composite key.
                b.HasKey("ApplicationUserId", "CompanyId");

                b.HasIndex("CompanyId");

                b.HasIndex("ManagerId");

                b.ToTable("ApplicationUserCompany");
            });

            // Deputy periods for a user. Start and End are required, but nothing checks that End
            // is not before Start.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                // Optional link to a UserApplication, not to an Application definition. No delete
                // action is declared for it. A request still named here blocks its own deletion in
                // the database unless EF has this row loaded and clears the key first.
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

                b.HasIndex("UserCompanyApplicationUserId", "UserCompanyCompanyId");

                b.ToTable("ApplicationUserDeputy");
            });

            // Membership of a user in a group with role flags. Both owning keys cascade.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b => {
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

                // A user is in a group at most once. Manager, deputy and worker flags live on this
                // membership row, not on the user.
                b.HasKey("ApplicationUserId", "GroupId");

                b.HasIndex("DeputyId");

                b.HasIndex("GroupId");

                b.HasIndex("ManagerId");

                b.ToTable("ApplicationUserGroup");
            });

            // Location samples per user. UserId is optional with no delete action, so remaining
            // samples block deletion of their user.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserLocation", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<DateTime>("CreatedDate");

                // Coordinates are float with no range check; the database accepts any double,
                // including values outside ±90 and ±180.
                b.Property<double>("Latitude");

                b.Property<int>("LocationType");

                b.Property<double>("Longitude");

                b.Property<string>("UserId");

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.HasIndex("UserId");

                b.ToTable("ApplicationUserLocations");
            });

            // Rows cascade from both the user and the company. Deleted is a flag, so rows stay
            // until removed explicitly.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserPasswordNotification", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            // Content is stored inline as varbinary(max). Size is a separate column and is not
            // derived from File, so the two can disagree.
            modelBuilder.Entity("ePracownik.Core.Models.Attachment", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int?>("DefinitionId");

                b.Property<byte[]>("File");

                b.Property<long>("Size");

                b.Property<string>("Type");

                b.HasKey("Id");

                b.HasIndex("DefinitionId");

                b.ToTable("Attachments");
            });

            // Attachment slots of a request definition, removed with it. Name is capped at 50
            // characters.
            modelBuilder.Entity("ePracownik.Core.Models.AttachmentDefinition", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentViewHistory", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<DateTime>("DateTime");

                // Points at UserApplicationAttachment, optionally and with no delete action. An
                // attachment that still has view history blocks its own deletion unless EF has the
                // history loaded and clears this key.
                b.Property<int?>("UserApplicationAttachmentId");

                b.Property<string>("UserId")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("UserApplicationAttachmentId");

                b.HasIndex("UserId");

                b.ToTable("AttachmentViewHistories");
            });

            // Token is nvarchar(max) with no index, and nothing makes a token unique.
            modelBuilder.Entity("ePracownik.Core.Models.BearerTokenBlacklist", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<DateTime>("CreatedDate");

                b.Property<string>("Token")
                    .IsRequired();

                b.HasKey("Id");

                b.ToTable("BearerTokenBlacklist");
            });

            // Balance rows per user. The user link is optional with no delete action.
            modelBuilder.Entity("ePracownik.Core.Models.BillingPeriodApplicationUser", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<string>("ApplicationUserId");

                // float balance: the same binary rounding applies as for the overtime hours.
                b.Property<double>("OvertimeBalance");

                b.HasKey("Id");

                b.HasIndex("ApplicationUserId");

                b.ToTable("BillingPeriodApplicationUsers");
            });

            // Company-scoped report configuration. Lp is a short position and is not unique.
            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfiguration", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<short>("Lp");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(255);

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.ToTable("CalendarReportConfigurations");
            });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationApplication", b => {
                b.Property<int>("CalendarReportConfigurationId");

                b.Property<int>("ApplicationId");

                // Join row: an application is listed once per report configuration and is removed
                // with either side.
                b.HasKey("CalendarReportConfigurationId", "ApplicationId");

                b.HasIndex("ApplicationId");

                b.ToTable("CalendarReportConfigurationApplication");
            });

            // Links between report configurations. Nothing stops a configuration from referencing
            // itself, and nothing makes a pair unique.
            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationRef", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("ConfigurationId");

                b.Property<int>("SubConfigurationId");

                b.HasKey("Id");

                b.HasIndex("ConfigurationId");

                b.HasIndex("SubConfigurationId");

                b.ToTable("CalendarReportConfigurationRef");
            });

            // Shortcut allows at most 3 characters. Nothing checks BottomValue against TopValue.
            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfiguration", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfigurationApplication", b => {
                b.Property<int>("CalendarTableConfigurationId");

                b.Property<int>("ApplicationId");

                // Same join shape as the report configuration table, removed with either side.
                b.HasKey("CalendarTableConfigurationId", "ApplicationId");

                b.HasIndex("ApplicationId");

                b.ToTable("CalendarTableConfigurationApplication");
            });

            // Links between table configurations, with the same rules as the report configuration
            // links.
            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfigurationRef", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("ConfigurationId");

                b.Property<int>("SubConfigurationId");

                b.HasKey("Id");

                b.HasIndex("ConfigurationId");

                b.HasIndex("SubConfigurationId");

                b.ToTable("CalendarTableConfigurationRef");
            });

            // Conversations cascade from their company and take participants and messages with
            // them.
            modelBuilder.Entity("ePracownik.Core.Models.ChatConversation", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            modelBuilder.Entity("ePracownik.Core.Models.ChatConversationParticipant", b => {
                b.Property<int>("ConversationId");

                b.Property<string>("UserId");

                b.Property<int>("Access");

                b.Property<DateTime>("CreatedDate");

                // One participant row per user per conversation.
                b.HasKey("ConversationId", "UserId");

                b.HasIndex("UserId");

                b.ToTable("ChatConversationParticipants");
            });

            // The only long key in the model, so messages get a bigint IDENTITY instead of int. An
            // int key stops at 2,147,483,647 rows.
            modelBuilder.Entity("ePracownik.Core.Models.ChatMessage", b => {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("ConversationId");

                b.Property<DateTime>("CreatedDate");

                // nvarchar holds at most 4000 characters per column, so a length of 4096 maps to
                // nvarchar(max). The database then accepts any length, and 4096 stays model
                // metadata only.
                b.Property<string>("Message")
                    .HasMaxLength(4096);

                b.Property<int>("MessageType");

                b.Property<int>("Status");

                // Same as Message: above the nvarchar limit, so the column is nvarchar(max).
                b.Property<string>("SystemMessageArgument")
                    .HasMaxLength(4096);

                b.Property<string>("UserId");

                b.HasKey("Id");

                b.HasIndex("ConversationId");

                b.HasIndex("UserId");

                b.ToTable("ChatMessages");
            });

            // Companies have a Guid key that EF supplies on insert rather than a database IDENTITY
            // column.
            modelBuilder.Entity("ePracownik.Core.Models.Company", b => {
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

                // Optional link to a pattern period. See the relationship below for the delete
                // order it forces.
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

                // Nullable TimeSpan with no column type maps to time(7). Both ends must be times
                // of day under 24 hours.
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

                // Together with the filtered unique index below and the WithOne mapping further
                // down, this makes Company to WorkTimeConfiguration one-to-one. A configuration
                // can back at most one company, while any number of companies may have none.
                b.Property<int?>("WorkTimeConfigurationId");

                b.HasKey("Id");

                b.HasIndex("DefaultPeriodPatterId");

                // Name is required and unique with no filter: two companies cannot share a name.
                b.HasIndex("Name")
                    .IsUnique();

                // Shortcut is also required and unique. It has no declared length, and because it
                // is indexed the SQL Server provider gives it nvarchar(450) rather than
                // nvarchar(max).
                b.HasIndex("Shortcut")
                    .IsUnique();

                b.HasIndex("WorkTimeConfigurationId")
                    .IsUnique()
                    .HasFilter("[WorkTimeConfigurationId] IS NOT NULL");

                b.ToTable("Companies");
            });

            modelBuilder.Entity("ePracownik.Core.Models.CompanyLocalization", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("Accuracy");

                b.Property<Guid>("CompanyId");

                // Coordinates as float plus an integer Accuracy. Nothing bounds either value.
                b.Property<double>("Latitude");

                b.Property<double>("Longitude");

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.ToTable("CompanyLocalizations");
            });

            // Overtime configuration with one row per company. The ElementId and ParentId pairs
            // are plain integers and are not checked.
            modelBuilder.Entity("ePracownik.Core.Models.CompanyOvertimeConfiguration", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int?>("ClosureElementId");

                b.Property<int?>("ClosureParentId");

                b.Property<int>("ClosurePeriod");

                b.Property<Guid>("CompanyId");

                // Three optional links to Application with no delete action. An Application named
                // here blocks its own deletion.
                b.Property<int?>("DayCollectApplicationId");

                b.Property<int?>("DeadlineElementId");

                b.Property<int?>("DeadlineParentId");

                b.Property<int?>("HolidayHourCollectApplicationId");

                b.Property<int?>("HourCollectApplicationId");

                b.Property<int?>("LastBalanceFromDaysElementId");

                b.Property<int?>("LastBalanceFromDaysParentId");

                b.Property<int?>("LastBalanceFromHolidaysElementId");

                b.Property<int?>("LastBalanceFromHolidaysParentId");

                b.Property<int?>("LastBalanceFromWorkDaysElementId");

                b.Property<int?>("LastBalanceFromWorkDaysParentId");

                b.Property<int?>("PeriodId");

                b.Property<int?>("PeriodParentId");

                b.Property<int?>("ToPayDayElementId");

                b.Property<int?>("ToPayDayParentId");

                b.Property<int?>("ToPayHolidayHoursElementId");

                b.Property<int?>("ToPayHolidayHoursParentId");

                b.Property<int?>("ToPayWorkHoursElementId");

                b.Property<int?>("ToPayWorkHoursParentId");

                b.HasKey("Id");

                // One overtime configuration per company. A second insert for the same company
                // fails on this index.
                b.HasIndex("CompanyId")
                    .IsUnique();

                b.HasIndex("DayCollectApplicationId");

                b.HasIndex("HolidayHourCollectApplicationId");

                b.HasIndex("HourCollectApplicationId");

                b.ToTable("CompanyOvertimeConfigurations");
            });

            // Delegations cascade from their company. Nothing makes DelegationNumber unique per
            // DelegationYear, so two delegations may share a number in the same year.
            modelBuilder.Entity("ePracownik.Core.Models.Delegation", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

                b.Property<DateTime?>("NoteCreatedDate");

                b.Property<string>("NoteUserId");

                b.Property<int>("Status");

                b.Property<decimal>("TotalCost")
                    .HasColumnType("decimal(18, 4)");

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.ToTable("Delegations");
            });

            // Acceptance queue of a delegation, removed with it.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationAcceptanceQueue", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("DelegationId");

                b.Property<bool>("Done");

                b.Property<short>("Order");

                b.Property<int>("QueueType");

                b.Property<int>("Type");

                b.HasKey("Id");

                b.HasIndex("DelegationId");

                b.ToTable("DelegationAcceptanceQueue");
            });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachment", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<DateTime>("CreatedDate");

                b.Property<string>("CreatedUser")
                    .IsRequired();

                b.Property<int?>("DelegationTripId");

                b.Property<string>("Description")
                    .HasMaxLength(255);

                // Points at DelegationAttachmentFile, not at Files. Deleting the content row
                // removes every attachment that uses it. Deleting an attachment leaves the content
                // row in place. With no unique index here, several attachments may share one
                // content row.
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

            // Content kept apart from DelegationAttachments. Querying attachments reads this
            // string only when the file is loaded as well.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentFile", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<string>("File");

                b.HasKey("Id");

                b.ToTable("DelegationAttachmentFiles");
            });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentHistory", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("AttachmentId");

                b.Property<DateTime>("DateTime");

                b.Property<string>("UserId");

                b.HasKey("Id");

                b.HasIndex("AttachmentId");

                b.HasIndex("UserId");

                b.ToTable("DelegationAttachmentHistory");
            });

            // Trips cascade from their Delegation and take their work-time rows with them.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationTrip", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("AccommodationDays");

                // Trip money columns use decimal(18, 2), unlike the delegation rates at four
                // places. Amounts keep two decimals, so 10.005 cannot be stored exactly.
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

                // time(0) keeps whole seconds only. SQL Server's time type spans 00:00:00 to
                // 23:59:59, so a TimeSpan of 24 hours or more, or a negative one, cannot be
                // stored. The calendar date lives in DateStart and DateEnd.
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

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripOther", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            // DelegationTripId is required and cascades. WorkTimeId is optional with no delete
            // action.
            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripWorkTime", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<DateTime>("Date");

                b.Property<int>("DelegationTripId");

                b.Property<string>("Description")
                    .HasMaxLength(255);

                // Whole-second times of day with no date. An exit past midnight cannot be
                // expressed as a later value than the entrance on the same Date row.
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

            // Meals per user, cascading from both the user and the company. Cost keeps four
            // decimals.
            modelBuilder.Entity("ePracownik.Core.Models.Dinner", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            // Binary content in varbinary(max). The creator link is optional with no delete
            // action.
            modelBuilder.Entity("ePracownik.Core.Models.File", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<byte[]>("Bytes");

                b.Property<string>("CreatedByUserId");

                // FileManagerId is a plain integer with no relationship in this model. The
                // one-to-one between File and FileManager is carried by FileManager.FileId. The
                // database neither checks this column nor updates it when that link changes.
                b.Property<int>("FileManagerId");

                b.Property<bool>("Opened");

                b.Property<string>("Type")
                    .IsRequired()
                    .HasMaxLength(255);

                b.HasKey("Id");

                b.HasIndex("CreatedByUserId");

                b.ToTable("Files");
            });

            // History rows cascade from the File, but see the Restrict toward the user below.
            modelBuilder.Entity("ePracownik.Core.Models.FileHistory", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<DateTime>("DateTime");

                b.Property<int>("FileId");

                b.Property<string>("UserId")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("FileId");

                b.HasIndex("UserId");

                b.ToTable("FileHistories");
            });

            // Company and user scoped entries arranged as a tree through ParentId.
            modelBuilder.Entity("ePracownik.Core.Models.FileManager", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

                // Filtered, so many entries may lack a file while a file belongs to at most one
                // entry.
                b.HasIndex("FileId")
                    .IsUnique()
                    .HasFilter("[FileId] IS NOT NULL");

                b.HasIndex("ParentId");

                b.HasIndex("UserId");

                // Unique index over three non-nullable columns, so no filter is needed. ParentId
                // is not part of it. The same name cannot be used twice by one user in one
                // company, even under two different parents. Example: "a" under parent 1 and "a"
                // under parent 2 for the same user and company conflict.
                b.HasIndex(
                    "Name", "CompanyId", "UserId")
                    .IsUnique();

                b.ToTable("FileManagers");
            });

            // Groups cascade from their company. ParentGroupId is a plain integer with no
            // relationship, so a parent group can be deleted without touching its children.
            modelBuilder.Entity("ePracownik.Core.Models.Group", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<int?>("ForeignId");

                b.Property<string>("ImportName")
                    .HasMaxLength(255);

                b.Property<string>("Name")
                    .HasMaxLength(255);

                b.Property<int?>("ParentGroupId");

                b.Property<bool>("VisibleForAll");

                b.HasKey("Id");

                // Foreign ids are unique per company only when set. Groups without one are
                // unlimited, and the same foreign id may repeat across companies.
                b.HasIndex("CompanyId", "ForeignId")
                    .IsUnique()
                    .HasFilter("[ForeignId] IS NOT NULL");

                b.ToTable("Groups");
            });

            // Neither Guid nor Code is indexed or unique.
            modelBuilder.Entity("ePracownik.Core.Models.GuidCodePair", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<string>("Code");

                b.Property<Guid>("Guid");

                b.HasKey("Id");

                b.ToTable("GuidCodePairs");
            });

            // Links two HrComponentModel rows. Lp orders them and is not unique.
            modelBuilder.Entity("ePracownik.Core.Models.HrAttributeToElement", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("AttributeId");

                b.Property<int>("GroupedElementId");

                b.Property<int>("Lp");

                b.HasKey("Id");

                b.HasIndex("AttributeId");

                b.HasIndex("GroupedElementId");

                b.ToTable("HrAttributeToElement");
            });

            // HrComponentContactGroupId is optional with no delete action, so a group still used
            // here cannot be deleted.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContact", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int?>("HrComponentContactGroupId");

                b.Property<int>("HrComponentModelId");

                b.Property<DateTime?>("LastSynchronization");

                b.Property<int>("SortIndex");

                b.HasKey("Id");

                b.HasIndex("HrComponentContactGroupId");

                // Unique without a filter because the column is non-nullable: each component has
                // at most one contact row.
                b.HasIndex("HrComponentModelId")
                    .IsUnique();

                b.ToTable("HrComponentContact");
            });

            // Contact groups cascade from their company.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContactGroup", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<string>("Name")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.ToTable("HrComponentContactGroups");
            });

            // Dictionaries have no company link, and their values cascade from them.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionary", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<string>("Name")
                    .IsRequired();

                b.HasKey("Id");

                b.ToTable("HrComponentDictionaries");
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionaryValue", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<bool>("Hide");

                b.Property<int>("HrComponentDictionaryId");

                b.Property<string>("Length");

                b.Property<string>("Value")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("HrComponentDictionaryId");

                b.ToTable("HrComponentDictionaryValue");
            });

            // Components cascade from their company. DictionaryId is a plain integer, separate
            // from HrComponentDictionaryId, and only the latter is a foreign key.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentModel", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

                // Together with the relationship further down, this makes the dictionary link
                // one-to-one among components that have it.
                b.HasIndex("HrComponentDictionaryId")
                    .IsUnique()
                    .HasFilter(
                        "[HrComponentDictionaryId] IS NOT NULL");

                // An element id can appear once per company when set. Components without an
                // element id are exempt from the rule.
                b.HasIndex("CompanyId", "ElementId")
                    .IsUnique()
                    .HasFilter("[ElementId] IS NOT NULL");

                b.ToTable("HrComponents");
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<string>("ApplicationUserId");

                b.Property<int>("HrComponentModelId");

                b.HasKey("Id");

                b.HasIndex("HrComponentModelId");

                // One row per user and component. Rows without a user are exempt from the filter,
                // so they can repeat for the same component.
                b.HasIndex(
                    "ApplicationUserId", "HrComponentModelId")
                    .IsUnique()
                    .HasFilter("[ApplicationUserId] IS NOT NULL");

                b.ToTable("HrComponentUser");
            });

            // Values cascade from their HrComponentUser. ParentId is a plain integer with no
            // relationship.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUserValue", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<DateTime?>("EndDate");

                b.Property<int>("ErpStatus");

                b.Property<Guid>("Guid");

                // Optional link to a dictionary value with no delete action. A value still chosen
                // here cannot be deleted.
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

            // Event definitions cascade from their company. ErpId is neither indexed nor unique.
            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinition", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            // Optional, without a delete action: conflicts block deletion of their definition.
            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinitionConflict", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int?>("HrEventDefinitionId");

                b.Property<int>("Value");

                b.HasKey("Id");

                b.HasIndex("HrEventDefinitionId");

                b.ToTable("HrEventDefinitionConflicts");
            });

            // Hour, Minute, StartDay and EndDay are plain ints with no range check. The database
            // accepts 25 or -1 as readily as 8.
            modelBuilder.Entity("ePracownik.Core.Models.Job", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            // Cron entries cascade from their Job. TaskId is a Guid with no relationship.
            modelBuilder.Entity("ePracownik.Core.Models.JobCron", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<string>("Cron");

                b.Property<int>("JobId");

                b.Property<Guid>("TaskId");

                b.HasKey("Id");

                b.HasIndex("JobId");

                b.ToTable("JobCrons");
            });

            modelBuilder.Entity("ePracownik.Core.Models.JobQueue", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<DateTime>("CreatedDate");

                // JobId is a Guid while Jobs have int keys, so this column cannot hold a Jobs key.
                // No relationship is declared, and the database checks nothing here.
                b.Property<Guid>("JobId");

                b.Property<bool>("Successfully");

                b.HasKey("Id");

                b.ToTable("JobQueues");
            });

            // Both links are optional with no delete action. A license still tied to a user or
            // company blocks their deletion.
            modelBuilder.Entity("ePracownik.Core.Models.License", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<string>("ApplicationUserId");

                b.Property<Guid?>("CompanyId");

                b.Property<string>("File");

                b.Property<bool>("IsActive");

                b.HasKey("Id");

                b.HasIndex("ApplicationUserId");

                b.HasIndex("CompanyId");

                b.ToTable("Licenses");
            });

            // Log rows cascade from the user and the company. Source is required and has no length
            // cap.
            modelBuilder.Entity("ePracownik.Core.Models.Log", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<string>("AdditionalInformation");

                b.Property<string>("ApplicationUserId")
                    .IsRequired();

                b.Property<Guid>("CompanyId");

                b.Property<DateTime>("DateTime");

                // nvarchar(10) set by column type, not by HasMaxLength. A value of 11 or more
                // characters makes the insert fail.
                b.Property<string>("OperationType")
                    .IsRequired()
                    .HasColumnType("nvarchar(10)");

                b.Property<string>("Source")
                    .IsRequired();

                b.Property<string>("StackTrace");

                // Same ten-character cap as OperationType.
                b.Property<string>("Status")
                    .IsRequired()
                    .HasColumnType("nvarchar(10)");

                b.HasKey("Id");

                b.HasIndex("ApplicationUserId");

                b.HasIndex("CompanyId");

                b.ToTable("Logs");
            });

            // A standalone table of flags with no relationships.
            modelBuilder.Entity("ePracownik.Core.Models.MigrationHelper", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<bool>("ApplicationFixErpStatus");

                b.Property<bool>("FixHrPositionElementId");

                b.Property<bool>("FixUserApplicationDates");

                b.Property<bool>("FixUserApplicationDuplicates");

                b.Property<bool>("FixUserApplicationGroups");

                b.Property<bool>("MigrateUserApplications");

                b.Property<bool>("TrimUsernames");

                b.HasKey("Id");

                b.ToTable("MigrationHelper");
            });

            // OrderedPermissions cascade from the company and the Identity role.
            modelBuilder.Entity("ePracownik.Core.Models.OrderedPermission", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            // Per-day overtime figures for a user.
            modelBuilder.Entity("ePracownik.Core.Models.Overtime", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<double>("Break");

                b.Property<Guid>("CompanyId");

                b.Property<DateTime>("Day");

                b.Property<int>("DaysCollected");

                b.Property<int>("DaysToCollect");

                b.Property<double>("HolidayHoursCollected");

                b.Property<double>("HolidayHoursTotal");

                b.Property<double>("HoursCollected");

                // double maps to SQL Server float, so sums of hours carry binary rounding. 0.1 +
                // 0.2 gives 0.30000000000000004, not 0.3, so compare totals with a tolerance.
                b.Property<double>("HoursWorked");

                b.Property<double>("OvertimeFromHolidays");

                b.Property<double>("OvertimeFromWorkedDays");

                b.Property<double>("Schedule");

                // Required link to a summary. See the Restrict below.
                b.Property<int>("SummaryId");

                b.Property<string>("UserId");

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.HasIndex("SummaryId");

                b.HasIndex("UserId");

                // One overtime row per day, user and company. Rows with a null UserId are exempt
                // because of the filter. Day is a full datetime2, so values on the same calendar
                // day with different times count as different keys. Example: 2021-02-11 00:00 and
                // 2021-02-11 08:00 can both be inserted for the same user.
                b.HasIndex(
                    "Day", "UserId", "CompanyId")
                    .IsUnique()
                    .HasFilter("[UserId] IS NOT NULL");

                b.ToTable("Overtimes");
            });

            // Pairs a source and a destination overtime row under one request.
            modelBuilder.Entity("ePracownik.Core.Models.OvertimeCollect", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("DaysCollected");

                b.Property<int>("DestinationId");

                b.Property<double>("HolidayHoursCollected");

                b.Property<int>("SourceId");

                b.Property<int>("UserApplicationId");

                b.Property<double>("WorkHoursCollected");

                b.HasKey("Id");

                b.HasIndex("DestinationId");

                b.HasIndex("UserApplicationId");

                // The triple is unique, so the same source and destination overtime can be paired
                // only once per request. Different requests may pair the same two rows again.
                b.HasIndex(
                    "SourceId", "DestinationId", "UserApplicationId")
                    .IsUnique();

                b.ToTable("OvertimeCollects");
            });

            // Per-date totals for a user: collected, paid, to pay, to transfer and transferred,
            // each kept separately for days, worked hours and holiday hours.
            modelBuilder.Entity("ePracownik.Core.Models.OvertimeSummary", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<DateTime>("Date");

                b.Property<int>("DaysCollected");

                // Day counts are int while hour counts are float. Days cannot hold fractions, and
                // 1.5 days cannot be recorded in these columns.
                b.Property<int>("DaysPayed");

                b.Property<int>("DaysToCollect");

                b.Property<int>("DaysToPay");

                b.Property<int>("DaysToTransfer");

                b.Property<int>("DaysTransferred");

                b.Property<int>("DaysTransferredHistory");

                b.Property<double>("HolidayHoursCollected");

                b.Property<double>("HolidayHoursPayed");

                b.Property<double>("HolidayHoursToPay");

                b.Property<double>("HolidayHoursToTransfer");

                b.Property<double>("HolidayHoursTransferred");

                b.Property<double>("HolidayHoursTransferredHistory");

                // Hour fields here are float like those in Overtime. Transferred and paid totals
                // computed from many rows can differ from the source sum in the last digits.
                b.Property<double>("HoursCollected");

                b.Property<double>("HoursWorked");

                b.Property<int>("LastBalanceDays");

                b.Property<double>("LastBalanceFromHolidays");

                b.Property<double>("LastBalanceFromWorkDays");

                b.Property<DateTime>("LastUpdate");

                b.Property<double>("OvertimeFromHolidays");

                b.Property<double>("OvertimeFromWorkedDays");

                b.Property<double>("Schedule");

                b.Property<string>("UserId");

                b.Property<double>("WorkedHoursPayed");

                b.Property<double>("WorkedHoursToPay");

                b.Property<double>("WorkedHoursToTransfer");

                b.Property<double>("WorkedHoursTransferred");

                b.Property<double>("WorkedHoursTransferredHistory");

                b.HasKey("Id");

                b.HasIndex("UserId");

                // One summary per company, date and user. The filter exempts rows without a user.
                // As with Overtime.Day, the time part of Date takes part in the comparison, so
                // callers must store normalized dates for the rule to hold per day.
                b.HasIndex(
                    "CompanyId", "Date", "UserId")
                    .IsUnique()
                    .HasFilter("[UserId] IS NOT NULL");

                b.ToTable("OvertimeSummaries");
            });

            // Password rules per company. CompanyId is indexed but not unique, so a company may
            // have several rows.
            modelBuilder.Entity("ePracownik.Core.Models.PasswordConfig", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            // Hash is free text. The user link is optional with no delete action.
            modelBuilder.Entity("ePracownik.Core.Models.PasswordHistory", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<string>("ApplicationUserId");

                b.Property<string>("Hash");

                b.HasKey("Id");

                b.HasIndex("ApplicationUserId");

                b.ToTable("PasswordHistories");
            });

            // Days cascade from their company and take their time definitions and period
            // placements with them.
            modelBuilder.Entity("ePracownik.Core.Models.PatternDay", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            modelBuilder.Entity("ePracownik.Core.Models.PatternDayDictionary", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<int?>("ErpId");

                b.Property<bool>("Temp");

                b.Property<string>("Value");

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.ToTable("PatternDayDictionary");
            });

            // Time slots of a PatternDay. Index orders them and is not unique.
            modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("DayId");

                b.Property<int>("DictionaryId");

                // TimeSpan with no column type maps to time(7), full precision, but still within a
                // single day.
                b.Property<TimeSpan>("EndTime");

                b.Property<int>("Index");

                b.Property<TimeSpan>("StartTime");

                b.Property<long?>("WorkTimeTicks");

                b.HasKey("Id");

                b.HasIndex("DayId");

                b.HasIndex("DictionaryId");

                b.ToTable("PatternDayTimeDefinition");
            });

            // Pattern periods are Restrict toward their company, unlike most company children.
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodApplicationUser", b => {
                // Composite key: PatternPeriodId, UserId, Guid.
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

                // The key includes Guid, so the same user can be assigned the same pattern period
                // more than once, each assignment told apart by its Guid. Without Guid a second
                // assignment would collide.
                b.HasKey("PatternPeriodId", "UserId", "Guid");

                b.HasIndex("UserId");

                b.ToTable("PatternPeriodApplicationUser");
            });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodPatternDay", b => {
                // Composite key: PatternPeriodId, PatternDayId, Guid.
                b.Property<int>("PatternPeriodId");

                b.Property<int>("PatternDayId");

                b.Property<Guid>("Guid");

                b.Property<int>("Index");

                // Guid in the key lets one pattern day appear several times in the same period.
                // Index records the position, and nothing makes Index unique.
                b.HasKey("PatternPeriodId", "PatternDayId", "Guid");

                b.HasIndex("PatternDayId");

                b.ToTable("PatternPeriodPatternDay");
            });

            // Both user links are optional with no delete action. Viewing rows block deletion of
            // either user.
            modelBuilder.Entity("ePracownik.Core.Models.PayrollLog", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<DateTime>("CreatedDate");

                b.Property<string>("UserId");

                b.Property<string>("ViewerId");

                b.HasKey("Id");

                b.HasIndex("UserId");

                b.HasIndex("ViewerId");

                b.ToTable("PayrollLogs");
            });

            // Every key here is required and cascades, so a payroll value disappears when any of
            // its six principals is deleted.
            modelBuilder.Entity("ePracownik.Core.Models.PayrollValue", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("BasePeriodDateId");

                b.Property<Guid>("CompanyId");

                b.Property<int>("ComponentModelId");

                b.Property<DateTime>("LastModifiedDate");

                b.Property<int>("PeriodId");

                b.Property<int>("PeriodNameDictionaryId");

                b.Property<int>("TaxPeriodDateId");

                b.Property<string>("UserId")
                    .IsRequired();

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

            // Name dictionary for payroll periods. Value is neither indexed nor unique.
            modelBuilder.Entity("ePracownik.Core.Models.PayrollValueDictionary", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<string>("Value");

                b.HasKey("Id");

                b.ToTable("PayrollValueDictionaries");
            });

            // Period dates referenced three times from PayrollValue.
            modelBuilder.Entity("ePracownik.Core.Models.PayrollValuePeriodDictionary", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<DateTime>("Period");

                b.HasKey("Id");

                b.ToTable("PayrollValuePeriodDictionaries");
            });

            // Columns cascade from their section and rows from their column.
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationColumn", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<short?>("Flex");

                b.Property<short>("Order");

                b.Property<int>("SalaryConfigurationSectionId");

                b.HasKey("Id");

                b.HasIndex("SalaryConfigurationSectionId");

                b.ToTable("SalaryConfigurationColumns");
            });

            // Discriminator is an ordinary string column here, and Title has no length cap.
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRow", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<string>("Discriminator");

                b.Property<short>("Order");

                b.Property<int>("SalaryConfigurationColumnId");

                b.Property<string>("Title");

                b.HasKey("Id");

                b.HasIndex("SalaryConfigurationColumnId");

                b.ToTable("SalaryConfigurationRows");
            });

            // This entity maps to a table named SalaryConfigurationColumnElements, not after the
            // row entity. Raw SQL must use that name.
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRowElement", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int>("CalculateType");

                b.Property<short?>("Flex");

                b.Property<bool>("HideZeroValues");

                // Optional link to an HR component with no delete action, so a component still
                // used here cannot be deleted.
                b.Property<int?>("HrComponentId");

                b.Property<short>("Order");

                // ParentId is a plain integer with no relationship.
                b.Property<int?>("ParentId");

                b.Property<int>("SalaryConfigurationRowId");

                b.Property<int>("Type");

                b.HasKey("Id");

                b.HasIndex("HrComponentId");

                b.HasIndex("SalaryConfigurationRowId");

                b.ToTable("SalaryConfigurationColumnElements");
            });

            // Sections cascade from their company and take columns, rows and elements with them.
            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationSection", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<short>("Order");

                b.Property<string>("SubTitle");

                b.Property<string>("Title");

                b.Property<int>("Type");

                b.HasKey("Id");

                b.HasIndex("CompanyId");

                b.ToTable("SalaryConfigurationSections");
            });

            // ErpStatus and Status are ints here, unlike the string columns of UserApplication.
            modelBuilder.Entity("ePracownik.Core.Models.Settlement", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                // Optional acceptance role with no delete action, so a role named here cannot be
                // deleted.
                b.Property<int?>("AcceptanceRoleId");

                b.Property<string>("AcceptanceUserId");

                // Points at UserApplication. Settlements cascade from the request, from the
                // company and from the user, so deleting any one of the three removes them.
                b.Property<int>("ApplicationId");

                b.Property<Guid>("CompanyId");

                b.Property<DateTime>("Date");

                b.Property<string>("Description")
                    .HasMaxLength(255);

                b.Property<int?>("ErpId");

                b.Property<int>("ErpStatus");

                b.Property<string>("Number");

                // decimal(6, 2) allows at most four digits before the point. 9999.99 is the
                // largest rate, and 10000 fails with an overflow on save.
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

            // History per settlement, removed with the settlement.
            modelBuilder.Entity("ePracownik.Core.Models.SettlementAcceptanceHistory", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            // Standalone table with no relationships.
            modelBuilder.Entity("ePracownik.Core.Models.SmsEagleResponse", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<string>("Body");

                b.Property<DateTime>("DateSent");

                b.Property<string>("Error");

                b.Property<string>("From");

                b.Property<bool>("IsSuccessfully");

                b.Property<string>("To");

                b.HasKey("Id");

                b.ToTable("SmsEagleResponses");
            });

            // Key and NormalizedKey are required but neither is indexed nor unique, so a company
            // may hold the same key twice.
            modelBuilder.Entity("ePracownik.Core.Models.Translation", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            // Response fields are kept as text, including Price and the counts.
            modelBuilder.Entity("ePracownik.Core.Models.TwilioResponse", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            // Tokens cascade from their user. Code is required but not indexed, and Validity is a
            // plain datetime2.
            modelBuilder.Entity("ePracownik.Core.Models.TwoFactorAuthenticationToken", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            // A filed request. The rules on the owner, deputy, acceptor, company and delegation
            // links are set in the relationship section below.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int?>("AcceptanceRoleId");

                b.Property<string>("AcceptanceStep");

                b.Property<string>("AcceptanceUserId");

                b.Property<int>("ApplicationId");

                b.Property<int?>("CalendarDays");

                // Nullable company key. Requests without a company are allowed.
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

                b.Property<DateTime>("EndDate");

                b.Property<DateTime?>("EndTime");

                b.Property<string>("ErpError");

                // ErpStatus and Status are required strings here, while the HR item, settlement
                // and pattern assignment tables store int statuses. Values cannot be compared
                // across those tables without conversion.
                b.Property<string>("ErpStatus")
                    .IsRequired();

                b.Property<int?>("GroupId");

                b.Property<Guid?>("Guid");

                b.Property<DateTime>("LastUpdate");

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

                // time(0) and nullable. StartTime and EndTime beside them are separate datetime2
                // columns, and nothing in the model ties the two pairs together.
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

                // Filtered unique index: a delegation can back at most one request, and any number
                // of requests have no delegation.
                b.HasIndex("DelegationId")
                    .IsUnique()
                    .HasFilter("[DelegationId] IS NOT NULL");

                b.HasIndex("DeputyId");

                b.HasIndex("GroupId");

                b.HasIndex("OwnerId");

                b.HasIndex("WorkTimeId");

                b.ToTable("UserApplications");
            });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                // Hangs off UserApplication, while ApplicationAcceptanceQueue has the same shape
                // but hangs off the Application definition. The extra Done flag exists only here.
                // A query has to pick the table by the owner it starts from.
                b.Property<int>("ApplicationId");

                b.Property<bool>("Done");

                b.Property<short>("Order");

                b.Property<int>("Type");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.ToTable("UserApplicationAcceptanceQueue");
            });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAttachment", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", b => {
                b.Property<int>("ParentId");

                b.Property<int>("ChildId");

                // Link row between two requests; the pair can occur only once in each direction.
                b.HasKey("ParentId", "ChildId");

                b.HasIndex("ChildId");

                b.ToTable("UserApplicationChild");
            });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                // This ApplicationId points at ApplicationEmailActivity, the e-mail row, not at
                // Application or UserApplication. Deleting the e-mail removes its tokens. E-mails
                // cascade from their UserApplication, so deleting a request clears both levels.
                b.Property<int>("ApplicationId");

                b.Property<DateTime>("CreatedDate");

                b.Property<Guid>("Guid");

                b.Property<Guid>("Token");

                b.Property<int>("TokenType");

                b.HasKey("Id");

                b.HasIndex("ApplicationId");

                b.ToTable("UserApplicationEmailToken");
            });

            // HR item of a request, removed with the request, the company or the user.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationHrItem", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int?>("AcceptanceRoleId");

                b.Property<string>("AcceptanceStep");

                // Optional acceptor link with no delete action, so it blocks deletion of that
                // user.
                b.Property<string>("AcceptanceUserId");

                // 4000 is the largest fixed nvarchar size, so this is nvarchar(4000). A longer
                // value is rejected by SQL Server with a truncation error.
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

            // Decision log per HR item. It cascades from the item and the user, and blocks on the
            // role.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationHrItemAcceptanceHistory",
                                                   b => {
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

            // Acceptance queue per HR item. Order is neither unique nor bounded apart from the
            // short range.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationHrItemAcceptanceQueue",
                                                   b => {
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

            // Change log per HR item. Value is required and capped at 4000 characters.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationHrItemChangeHistory", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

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

            // Maps a user to a foreign id in a company. The user link is optional with no delete
            // action.
            modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<string>("ApplicationUserId");

                b.Property<Guid>("CompanyId");

                b.Property<bool>("ForceSynchronization");

                b.Property<int>("ForeignId");

                b.HasKey("Id");

                b.HasIndex("ApplicationUserId");

                // Not filtered, and both columns are non-nullable. A foreign id can appear once
                // per company whatever the user. ApplicationUserId may stay null, but such a row
                // still occupies the id.
                b.HasIndex("ForeignId", "CompanyId")
                    .IsUnique();

                b.ToTable("UserForeignIds");
            });

            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<string>("ApplicationUserId")
                    .IsRequired();

                b.Property<string>("Avatar")
                    .IsRequired();

                b.Property<DateTime>("LastUpdate");

                b.Property<string>("LastUpdateUserId")
                    .IsRequired();

                b.HasKey("Id");

                // Unique and required: a user has at most one photo row.
                b.HasIndex("ApplicationUserId")
                    .IsUnique();

                b.ToTable("UserPhotos");
            });

            // Work records cascade from their company and user and take their change histories
            // with them.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTime", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<bool>("BusinessExit");

                b.Property<Guid>("CompanyId");

                b.Property<DateTime>("CreatedDate");

                // Day is required and Date is nullable. Both exist, and nothing ties one to the
                // other.
                b.Property<DateTime?>("Date");

                b.Property<DateTime>("Day");

                b.Property<bool>("EarlyExitValidated");

                b.Property<DateTime?>("EndDate");

                b.Property<DateTime?>("EndDateOriginal");

                b.Property<double?>("EndLatitude");

                b.Property<double?>("EndLongitude");

                // time(0) entrance and exit with no date part. EntranceOriginal and ExitOriginal
                // beside them keep a second pair in the same format, and both pairs share the
                // under-24-hours range.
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

            // No relationships and no indexes. CompanyId is not checked against Companies.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeBackground", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<Guid>("CompanyId");

                b.Property<string>("LastKey");

                b.Property<DateTime>("LastModified");

                b.Property<string>("Module")
                    .IsRequired();

                b.Property<DateTime?>("StartDate");

                b.HasKey("Id");

                b.ToTable("WorkTimeBackground");
            });

            // The user link is optional with no delete action; history rows cascade from their
            // WorkTime.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeChangeHistory", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<DateTime>("CreatedDate");

                // Before and after values for one change, all time(0) and nullable. A null means
                // no value at that point, not midnight.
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

            // Each ...ApplicationId here is an optional link to an Application definition with no
            // delete action. A definition named here cannot be deleted until the link is cleared.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeConfiguration", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy",
                                   Microsoft.EntityFrameworkCore
                                            .Metadata.SqlServerValueGenerationStrategy
                                            .IdentityColumn);

                b.Property<int?>("AcceptanceApplicationId");

                b.Property<bool>("AcceptanceApplicationSwitch");

                b.Property<int?>("ChangeLocationApplicationId");

                b.Property<bool>("ChangeLocationApplicationSwitch");

                // This CompanyId has a unique index, so at most one configuration row carries a
                // given company, but no relationship. The link the database enforces runs the
                // other way, from Company.WorkTimeConfigurationId. Nothing in the model keeps the
                // two values in agreement.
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

                // One configuration row per company value, enforced by this index only, not by a
                // foreign key.
                b.HasIndex("CompanyId")
                    .IsUnique();

                b.HasIndex("EarlyExitApplicationId");

                b.HasIndex("LatenessApplicationId");

                b.HasIndex("OvertimeApplicationId");

                b.ToTable("WorkTimeConfigurations");
            });

            // From here on the entities are revisited only to declare relationships; keys and
            // indexes are already set above. A relationship without OnDelete is optional and keeps
            // EF's default. The database constraint takes no action, so deleting a principal that
            // is still referenced fails, unless EF has the dependents loaded; EF then sets their
            // key to null before deleting.
            modelBuilder
                .Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b => {
                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b => {
                // Claims, logins, roles and tokens all cascade from the user.
                b.HasOne("ePracownik.Core.Models.ApplicationUser")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b => {
                b.HasOne("ePracownik.Core.Models.ApplicationUser")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b => {
                b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                    .WithMany()
                    .HasForeignKey("RoleId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b => {
                b.HasOne("ePracownik.Core.Models.ApplicationUser")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", b => {
                b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                    .WithMany("Histories")
                    .HasForeignKey("DelegationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                    .WithMany()
                    .HasForeignKey("RoleId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b => {
                b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                    .WithMany("Acceptances")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                    .WithMany()
                    .HasForeignKey("RoleId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", b => {
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany("AdditionalRoles")
                    .HasForeignKey("ApplicationUserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                    .WithMany()
                    .HasForeignKey("IdentityRoleId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.Application", b => {
                // Deleting a category removes its definitions, which in turn cascade to their
                // requests.
                b.HasOne("ePracownik.Core.Models.ApplicationCategory", "Category")
                    .WithMany("Applications")
                    .HasForeignKey("CategoryId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.HrComponentDictionary",
                         "DelegationAdditionalDictionary")
                    .WithMany()
                    .HasForeignKey("DelegationAdditionalDictionaryId");

                b.HasOne("ePracownik.Core.Models.HrComponentDictionary",
                         "DelegationDictionary")
                    .WithMany()
                    .HasForeignKey("DelegationDictionaryId");

                b.HasOne("ePracownik.Core.Models.HrEventDefinition", "HrElementDefinition")
                    .WithMany()
                    .HasForeignKey("HrElementDefinitionId");

                b.HasOne("ePracownik.Core.Models.HrEventDefinition", "HrEventDefinition")
                    .WithMany()
                    .HasForeignKey("HrEventDefinitionId");
            });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationAcceptanceAdditionalRolePath", b => {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AdditionalAcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);

                    // Restrict: an ApplicationRole still listed on an additional acceptance path
                    // cannot be deleted. Path rows are removed only when their Application is
                    // deleted, or explicitly.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationAdditionalAcceptanceRolePath")
                        .HasForeignKey("RoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Restrict);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", b => {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("WorkTimeAcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);

                    // Same rule as the other path tables: a role in use on this path blocks its
                    // own deletion, and the rows go with their Application.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationWorkTimeAcceptanceRolePath")
                        .HasForeignKey("RoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Restrict);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b => {
                    // Queues, paths and attachment definitions of a definition are all removed
                    // with it.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(
                            Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b => {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);

                    // Same rule for the main acceptance path: a role still on any application's
                    // path cannot be deleted.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationAcceptanceRolePaths")
                        .HasForeignKey("RoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Restrict);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationAdditionalAcceptanceRoleQueue", b => {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AdditionalAcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(
                            Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationRole")
                        .WithMany("ApplicationAdditionalAcceptanceRoleQueues")
                        .HasForeignKey("ApplicationRoleId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationCategory", b => {
                // Categories go with their company.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("ApplicationCategories")
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationDelegationWorkTimeAcceptanceRoleQueue", b => {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("WorkTimeAcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(
                            Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", b => {
                b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                    .WithMany("Emails")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationGroupVisibility", b => {
                // Restrict: an Application with group visibility rows cannot be deleted until
                // those rows are removed. Deleting the Group, by contrast, removes them.
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("GroupVisibility")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Restrict);

                b.HasOne("ePracownik.Core.Models.Group", "Group")
                    .WithMany()
                    .HasForeignKey("GroupId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationMultipleCreateConfiguration", b => {
                    // Restrict on the parent side, Cascade on the referenced side. Deleting an
                    // Application that appears as ApplicationRef removes those configuration rows.
                    // Deleting one that is still the ApplicationId side fails until its rows are
                    // removed.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("ApplicationMultipleCreateConfigurationsParents")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Restrict);

                    b.HasOne("ePracownik.Core.Models.Application", "ApplicationRef")
                        .WithMany("ApplicationMultipleCreateConfigurations")
                        .HasForeignKey("ApplicationRefId")
                        .OnDelete(
                            Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", b => {
                // Roles go with their company, and their join rows and visibility rows cascade in
                // turn.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b => {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole",
                             "ApplicationRole")
                        .WithMany("ApplicationRoleApplicationUser")
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser",
                             "ApplicationUser")
                        .WithMany("ApplicationRoleApplicationUser")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b => {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole",
                             "ApplicationRole")
                        .WithMany("HrComponents")
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);

                    // Restrict: an HR component still assigned to a role cannot be deleted. The
                    // assignment rows go only when the role is deleted.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel",
                             "HrComponentModel")
                        .WithMany("Roles")
                        .HasForeignKey("HrComponentModelId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Restrict);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationRolePermission", b => {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole",
                             "ApplicationRole")
                        .WithMany("ApplicationRolePermission")
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);

                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                        .WithMany()
                        .HasForeignKey("IdentityRoleId")
                        .OnDelete(
                            Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationRoleVisibility", b => {
                    // Restrict toward Application and Cascade toward ApplicationRole. Visibility
                    // rows vanish with a role but block deletion of their Application.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("RoleVisibility")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Restrict);

                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                        .WithMany()
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(
                            Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", b => {
                // Membership rows go with the user and with the company.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany("ApplicationUserCompany")
                    .HasForeignKey("ApplicationUserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("ApplicationUserCompany")
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // The second link from this row to AspNetUsers is Restrict. A user who manages
                // others in some company cannot be deleted until those rows name another manager
                // or none. The user's own membership rows still cascade through ApplicationUserId.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "Manager")
                    .WithMany("CompanyRefsWhereIAmManager")
                    .HasForeignKey("ManagerId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Restrict);
            });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationUserDeputy", b => {
                    // No delete action on the request link: see the note on ApplicationId above.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany()
                        .HasForeignKey("ApplicationId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("ReplacesUsers")
                        .HasForeignKey("UserId")
                        .OnDelete(
                            Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Composite foreign key into ApplicationUserCompany over two columns that
                    // exist only in the database. SQL Server checks a composite foreign key only
                    // when all of its columns are non-null. With one of the two left null, any
                    // value passes unchecked.
                    b.HasOne("ePracownik.Core.Models.ApplicationUserCompany",
                             "UserCompany")
                        .WithMany("UserDeputies")
                        .HasForeignKey("UserCompanyApplicationUserId",
                                       "UserCompanyCompanyId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b => {
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany("Groups")
                    .HasForeignKey("ApplicationUserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // Optional deputy link with no delete action; a deputy user blocks their own
                // deletion until cleared.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "DeputyRef")
                    .WithMany("GroupsWhereIAmDeputy")
                    .HasForeignKey("DeputyId");

                b.HasOne("ePracownik.Core.Models.Group", "Group")
                    .WithMany("Users")
                    .HasForeignKey("GroupId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // Restrict: a user still named as group manager cannot be deleted until the groups
                // are reassigned. The DeputyRef link above has no delete action and blocks in the
                // same way unless EF clears it.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ManagerRef")
                    .WithMany("GroupsWhereIAmManager")
                    .HasForeignKey("ManagerId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Restrict);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserLocation", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // Optional user link with no delete action.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("UserLocations")
                    .HasForeignKey("UserId");
            });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationUserPasswordNotification", b => {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(
                            Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Attachment", b => {
                b.HasOne("ePracownik.Core.Models.AttachmentDefinition", "Definition")
                    .WithMany()
                    .HasForeignKey("DefinitionId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentDefinition", b => {
                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("AttachmentDefinitions")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentViewHistory", b => {
                // No navigation from the history row to the attachment, only from the attachment
                // to its ViewHistories.
                b.HasOne("ePracownik.Core.Models.UserApplicationAttachment")
                    .WithMany("ViewHistories")
                    .HasForeignKey("UserApplicationAttachmentId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("AttachmentViewHistories")
                    .HasForeignKey("UserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.BillingPeriodApplicationUser", b => {
                // Optional user link with no delete action.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany()
                    .HasForeignKey("ApplicationUserId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfiguration", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder
                .Entity("ePracownik.Core.Models.CalendarReportConfigurationApplication", b => {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany()
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);

                    b.HasOne("ePracownik.Core.Models.CalendarReportConfiguration",
                             "CalendarReportConfiguration")
                        .WithMany("Applications")
                        .HasForeignKey("CalendarReportConfigurationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationRef", b => {
                // Configuration side Restrict, SubConfiguration side Cascade. Deleting a
                // configuration that is used as a sub-configuration removes those links. Deleting
                // one that still has sub-configurations fails.
                b.HasOne("ePracownik.Core.Models.CalendarReportConfiguration", "Configuration")
                    .WithMany("SubConfigurations")
                    .HasForeignKey("ConfigurationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                b.HasOne("ePracownik.Core.Models.CalendarReportConfiguration",
                         "SubConfiguration")
                    .WithMany("Configurations")
                    .HasForeignKey("SubConfigurationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfiguration", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder
                .Entity("ePracownik.Core.Models.CalendarTableConfigurationApplication", b => {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany()
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);

                    b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration",
                             "CalendarTableConfiguration")
                        .WithMany("SubApplications")
                        .HasForeignKey("CalendarTableConfigurationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfigurationRef", b => {
                // Same arrangement as the report configuration links: the parent side blocks
                // deletion and the sub side cascades.
                b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "Configuration")
                    .WithMany("SubConfigurations")
                    .HasForeignKey("ConfigurationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration",
                         "SubConfiguration")
                    .WithMany("Configurations")
                    .HasForeignKey("SubConfigurationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ChatConversation", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ChatConversationParticipant", b => {
                b.HasOne("ePracownik.Core.Models.ChatConversation", "Conversation")
                    .WithMany("Participants")
                    .HasForeignKey("ConversationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.ChatMessage", b => {
                b.HasOne("ePracownik.Core.Models.ChatConversation", "Conversation")
                    .WithMany("Messages")
                    .HasForeignKey("ConversationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.Company", b => {
                // Optional link with no delete action. Because PatternPeriod's own link to Company
                // is Restrict, this link must be cleared before that period can be deleted.
                b.HasOne("ePracownik.Core.Models.PatternPeriod", "DefaultPeriodPatter")
                    .WithMany()
                    .HasForeignKey("DefaultPeriodPatterId");

                // The foreign key sits on Company, so Company is the dependent here. Deleting a
                // WorkTimeConfiguration that a company still names fails unless EF clears
                // Company.WorkTimeConfigurationId.
                b.HasOne("ePracownik.Core.Models.WorkTimeConfiguration",
                         "WorkTimeConfiguration")
                    .WithOne("Company")
                    .HasForeignKey("ePracownik.Core.Models.Company",
                                   "WorkTimeConfigurationId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.CompanyLocalization", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("Localizations")
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.CompanyOvertimeConfiguration", b => {
                // One-to-one with the key on this side and cascade. Deleting a company removes its
                // overtime configuration, and the unique CompanyId index allows one per company.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithOne("OvertimeConfiguration")
                    .HasForeignKey(
                        "ePracownik.Core.Models.CompanyOvertimeConfiguration",
                        "CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.Application", "DayCollectApplication")
                    .WithMany()
                    .HasForeignKey("DayCollectApplicationId");

                b.HasOne("ePracownik.Core.Models.Application",
                         "HolidayHourCollectApplication")
                    .WithMany()
                    .HasForeignKey("HolidayHourCollectApplicationId");

                b.HasOne("ePracownik.Core.Models.Application", "HourCollectApplication")
                    .WithMany()
                    .HasForeignKey("HourCollectApplicationId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.Delegation", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAcceptanceQueue", b => {
                b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                    .WithMany("DelegationAcceptanceQueues")
                    .HasForeignKey("DelegationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachment", b => {
                // Optional, with no delete action and no navigation on the attachment. A trip that
                // still has attachments cannot be deleted by the database. The same holds when the
                // deletion comes from its Delegation's cascade, unless EF has the attachments
                // loaded and clears their key.
                b.HasOne("ePracownik.Core.Models.DelegationTrip")
                    .WithMany("Attachments")
                    .HasForeignKey("DelegationTripId");

                b.HasOne("ePracownik.Core.Models.DelegationAttachmentFile", "File")
                    .WithMany()
                    .HasForeignKey("FileId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentHistory", b => {
                b.HasOne("ePracownik.Core.Models.DelegationAttachment", "Attachment")
                    .WithMany("Histories")
                    .HasForeignKey("AttachmentId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTrip", b => {
                b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                    .WithMany("DelegationTrips")
                    .HasForeignKey("DelegationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripOther", b => {
                // Same as attachments: remaining "other" cost rows block deletion of their trip,
                // and of its Delegation through the cascade, unless EF clears them.
                b.HasOne("ePracownik.Core.Models.DelegationTrip")
                    .WithMany("Others")
                    .HasForeignKey("DelegationTripId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripWorkTime", b => {
                b.HasOne("ePracownik.Core.Models.DelegationTrip", "DelegationTrip")
                    .WithMany("WorkTimes")
                    .HasForeignKey("DelegationTripId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // Optional link to a WorkTime with no delete action. A WorkTime used by a trip day
                // blocks its own deletion.
                b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                    .WithMany()
                    .HasForeignKey("WorkTimeId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.Dinner", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.File", b => {
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "CreatedByUser")
                    .WithMany()
                    .HasForeignKey("CreatedByUserId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.FileHistory", b => {
                b.HasOne("ePracownik.Core.Models.File", "File")
                    .WithMany("Histories")
                    .HasForeignKey("FileId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // Restrict: a user with file history rows cannot be deleted until those rows are
                // gone. History also cascades from the File.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("FileHistories")
                    .HasForeignKey("UserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Restrict);
            });

            modelBuilder.Entity("ePracownik.Core.Models.FileManager", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // One-to-one through the filtered unique FileId. No delete action is declared: a
                // File still linked from an entry cannot be deleted until the entry is cleared.
                // The entry itself cascades from its user and company.
                b.HasOne("ePracownik.Core.Models.File", "File")
                    .WithOne("FileManager")
                    .HasForeignKey("ePracownik.Core.Models.FileManager", "FileId");

                // Tree of entries through ParentId with no delete action. A parent with children
                // cannot be deleted by the database; children must be removed or moved first,
                // deepest level first.
                b.HasOne("ePracownik.Core.Models.FileManager", "Parent")
                    .WithMany()
                    .HasForeignKey("ParentId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.Group", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrAttributeToElement", b => {
                b.HasOne("ePracownik.Core.Models.HrComponentModel", "Attribute")
                    .WithMany("Parents")
                    .HasForeignKey("AttributeId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // Two links into HrComponentModel from one row. Deleting the attribute removes the
                // row. Deleting the grouped element while rows still name it fails.
                b.HasOne("ePracownik.Core.Models.HrComponentModel", "GroupedElement")
                    .WithMany("Attributes")
                    .HasForeignKey("GroupedElementId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Restrict);
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContact", b => {
                b.HasOne("ePracownik.Core.Models.HrComponentContactGroup",
                         "HrComponentContactGroup")
                    .WithMany("HrComponentContacts")
                    .HasForeignKey("HrComponentContactGroupId");

                // One-to-one: the unique HrComponentModelId allows each component at most one
                // contact row, and the row is removed with the component.
                b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                    .WithOne("HrComponentContact")
                    .HasForeignKey("ePracownik.Core.Models.HrComponentContact",
                                   "HrComponentModelId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContactGroup", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionaryValue", b => {
                b.HasOne("ePracownik.Core.Models.HrComponentDictionary",
                         "HrComponentDictionary")
                    .WithMany("Values")
                    .HasForeignKey("HrComponentDictionaryId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentModel", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("HrComponents")
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // One-to-one with the key on HrComponentModel. A dictionary backs at most one
                // component; the filter lets many components have none. No delete action: a
                // dictionary still linked cannot be deleted until the component drops it.
                b.HasOne("ePracownik.Core.Models.HrComponentDictionary",
                         "HrComponentDictionary")
                    .WithOne("HrComponentModel")
                    .HasForeignKey("ePracownik.Core.Models.HrComponentModel",
                                   "HrComponentDictionaryId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b => {
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany("HrComponentContactUsers")
                    .HasForeignKey("ApplicationUserId");

                b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                    .WithMany("HrComponentContactUsers")
                    .HasForeignKey("HrComponentModelId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUserValue", b => {
                b.HasOne("ePracownik.Core.Models.HrComponentDictionaryValue",
                         "HrComponentDictionaryValue")
                    .WithMany()
                    .HasForeignKey("HrComponentDictionaryValueId");

                b.HasOne("ePracownik.Core.Models.HrComponentUser", "HrComponentUser")
                    .WithMany("Values")
                    .HasForeignKey("HrComponentUserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinition", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("HrEventDefinitions")
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinitionConflict", b => {
                b.HasOne("ePracownik.Core.Models.HrEventDefinition")
                    .WithMany("Conflicts")
                    .HasForeignKey("HrEventDefinitionId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.Job", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.JobCron", b => {
                b.HasOne("ePracownik.Core.Models.Job", "Job")
                    .WithMany("Crons")
                    .HasForeignKey("JobId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.License", b => {
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany()
                    .HasForeignKey("ApplicationUserId");

                b.HasOne("ePracownik.Core.Models.Company")
                    .WithMany("Licenses")
                    .HasForeignKey("CompanyId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.Log", b => {
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany("Logs")
                    .HasForeignKey("ApplicationUserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("Logs")
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.OrderedPermission", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                    .WithMany()
                    .HasForeignKey("IdentityRoleId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // Self-reference without a delete action. A permission with children cannot be
                // deleted until the children are detached or deleted.
                b.HasOne("ePracownik.Core.Models.OrderedPermission")
                    .WithMany("Permissions")
                    .HasForeignKey("OrderedPermissionId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.Overtime", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // Restrict on a required key: a summary that still has overtime rows cannot be
                // deleted, so its rows must be removed or moved to another summary first. Deleting
                // a company also cascades to both tables. When that happens, the order in which
                // SQL Server removes them decides whether this constraint is hit.
                b.HasOne("ePracownik.Core.Models.OvertimeSummary", "Summary")
                    .WithMany("Overtimes")
                    .HasForeignKey("SummaryId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Restrict);

                // Optional user link with no delete action. Overtime rows with a user block that
                // user's deletion, and the unique index exempts rows where it is null.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("Overtimes")
                    .HasForeignKey("UserId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.OvertimeCollect", b => {
                // The destination side is Restrict and the source side is Cascade. Deleting an
                // overtime row removes the collections it was the source of. Deleting it while it
                // is still some collection's destination fails.
                b.HasOne("ePracownik.Core.Models.Overtime", "Destination")
                    .WithMany("Destinations")
                    .HasForeignKey("DestinationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                b.HasOne("ePracownik.Core.Models.Overtime", "Source")
                    .WithMany("Collected")
                    .HasForeignKey("SourceId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Cascade);

                b.HasOne("ePracownik.Core.Models.UserApplication", "UserApplication")
                    .WithMany("Overtimes")
                    .HasForeignKey("UserApplicationId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.OvertimeSummary", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // Optional user link with no delete action, so a user with summaries cannot be
                // deleted until they are cleared.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.PasswordConfig", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.PasswordHistory", b => {
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany("PasswordHistories")
                    .HasForeignKey("ApplicationUserId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.PatternDay", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.PatternDayDictionary", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", b => {
                b.HasOne("ePracownik.Core.Models.PatternDay", "Day")
                    .WithMany("TimeDefinitions")
                    .HasForeignKey("DayId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // Restrict: a dictionary entry still used by any day's time definition cannot be
                // deleted. Time definitions themselves go with their PatternDay.
                b.HasOne("ePracownik.Core.Models.PatternDayDictionary", "Dictionary")
                    .WithMany("Definitions")
                    .HasForeignKey("DictionaryId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Restrict);
            });

            // Restrict: a company that still owns pattern periods cannot be deleted; the periods
            // go first. Company.DefaultPeriodPatterId points back at this table, so that link must
            // be cleared before the period it names can be deleted.
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("PatternPeriods")
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
            });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodApplicationUser", b => {
                // Assignments go with their period and with their user.
                b.HasOne("ePracownik.Core.Models.PatternPeriod", "PatternPeriod")
                    .WithMany("Users")
                    .HasForeignKey("PatternPeriodId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("PatternPeriod")
                    .HasForeignKey("UserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodPatternDay", b => {
                b.HasOne("ePracownik.Core.Models.PatternDay", "PatternDay")
                    .WithMany("Periods")
                    .HasForeignKey("PatternDayId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.PatternPeriod", "PatternPeriod")
                    .WithMany("Days")
                    .HasForeignKey("PatternPeriodId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.PayrollLog", b => {
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "Viewer")
                    .WithMany()
                    .HasForeignKey("ViewerId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.PayrollValue", b => {
                // All three period dates point into the same dictionary table with cascade.
                // Deleting one dictionary row removes every payroll value that uses it as base,
                // tax or ZUS date.
                b.HasOne("ePracownik.Core.Models.PayrollValuePeriodDictionary",
                         "BasePeriodDate")
                    .WithMany()
                    .HasForeignKey("BasePeriodDateId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Cascade);

                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Cascade);

                // Deleting an HR component removes all payroll values recorded against it, the
                // same as deleting the user, company or period name.
                b.HasOne("ePracownik.Core.Models.HrComponentModel", "ComponentModel")
                    .WithMany()
                    .HasForeignKey("ComponentModelId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Cascade);

                b.HasOne("ePracownik.Core.Models.PayrollValueDictionary",
                         "PeriodNameDictionary")
                    .WithMany()
                    .HasForeignKey("PeriodNameDictionaryId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Cascade);

                b.HasOne("ePracownik.Core.Models.PayrollValuePeriodDictionary",
                         "TaxPeriodDate")
                    .WithMany()
                    .HasForeignKey("TaxPeriodDateId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Cascade);

                b.HasOne("ePracownik.Core.Models.PayrollValuePeriodDictionary",
                         "ZusPeriodDate")
                    .WithMany()
                    .HasForeignKey("ZusPeriodDateId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationColumn", b => {
                b.HasOne("ePracownik.Core.Models.SalaryConfigurationSection",
                         "SalaryConfigurationSection")
                    .WithMany("Columns")
                    .HasForeignKey("SalaryConfigurationSectionId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRow", b => {
                b.HasOne("ePracownik.Core.Models.SalaryConfigurationColumn",
                         "SalaryConfigurationColumn")
                    .WithMany("Rows")
                    .HasForeignKey("SalaryConfigurationColumnId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationRowElement", b => {
                b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponent")
                    .WithMany()
                    .HasForeignKey("HrComponentId");

                b.HasOne("ePracownik.Core.Models.SalaryConfigurationRow", "SalaryConfigurationRow")
                    .WithMany("Elements")
                    .HasForeignKey("SalaryConfigurationRowId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder
                .Entity("ePracownik.Core.Models.SalaryConfigurationSection", b => {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Settlement", b => {
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                    .WithMany()
                    .HasForeignKey("AcceptanceRoleId");

                b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                    .WithMany("Settlements")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder
                .Entity("ePracownik.Core.Models.SettlementAcceptanceHistory", b => {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    b.HasOne("ePracownik.Core.Models.Settlement", "Settlement")
                        .WithMany("AcceptanceHistories")
                        .HasForeignKey("SettlementId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);

                    // Restrict: a user who appears in settlement acceptance history cannot be
                    // deleted. This differs from the other acceptance histories, which cascade
                    // from the user.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("SettlementAcceptanceHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Translation", b => {
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany("EDictionaries")
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.TwilioResponse", b => {
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithMany()
                    .HasForeignKey("ApplicationUserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder
                .Entity("ePracownik.Core.Models.TwoFactorAuthenticationToken", b => {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("TwoFactorAuthenticationTokens")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b => {
                // Optional role link with no delete action; a role named here blocks its own
                // deletion.
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                    .WithMany()
                    .HasForeignKey("AcceptanceRoleId");

                // Restrict: a user named as the current acceptor on any request cannot be deleted
                // until that request points elsewhere or clears the field.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "AcceptanceUser")
                    .WithMany("AcceptanceApplications")
                    .HasForeignKey("AcceptanceUserId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Restrict);

                b.HasOne("ePracownik.Core.Models.Application", "Application")
                    .WithMany("Applications")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                // Optional and without a delete action. A company still referenced by requests
                // here blocks its own deletion unless EF clears these keys. All the cascading
                // company children elsewhere do not help with this one.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId");

                // Optional conversation link with no delete action. A conversation still attached
                // to a request cannot be deleted.
                b.HasOne("ePracownik.Core.Models.ChatConversation", "Conversation")
                    .WithMany()
                    .HasForeignKey("ConversationId");

                // One-to-one with Delegation through the filtered unique index on DelegationId. A
                // delegation backs at most one request, and requests without a delegation are
                // unlimited. No delete action is declared, so a delegation still linked here
                // cannot be deleted by the database alone.
                b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                    .WithOne("UserApplication")
                    .HasForeignKey("ePracownik.Core.Models.UserApplication",
                                   "DelegationId");

                // Restrict: the same rule holds for a user named as deputy on a request.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "Deputy")
                    .WithMany("DeputyApplications")
                    .HasForeignKey("DeputyId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Restrict);

                b.HasOne("ePracownik.Core.Models.Group", "Group")
                    .WithMany()
                    .HasForeignKey("GroupId");

                // Restrict on a required key: a user who owns requests cannot be deleted. Requests
                // are not removed with their owner.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "Owner")
                    .WithMany("UserApplications")
                    .HasForeignKey("OwnerId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Restrict);

                // Optional WorkTime link with no delete action, so a WorkTime with requests cannot
                // be deleted until they detach.
                b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                    .WithMany("Applications")
                    .HasForeignKey("WorkTimeId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", b => {
                b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                    .WithMany("AcceptanceQueue")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAttachment", b => {
                // Attachment rows go with their Attachment. The request link has no delete action.
                b.HasOne("ePracownik.Core.Models.Attachment", "Attachment")
                    .WithMany()
                    .HasForeignKey("AttachmentId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.UserApplication")
                    .WithMany("Attachments")
                    .HasForeignKey("UserApplicationId");
            });

            // Self-referencing many-to-many between requests. Deleting a parent removes its child
            // links. Deleting a request that is still someone's child fails until those link rows
            // are gone.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", b => {
                b.HasOne("ePracownik.Core.Models.UserApplication", "Child")
                    .WithMany("Parents")
                    .HasForeignKey("ChildId")
                    .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                           .Restrict);

                b.HasOne("ePracownik.Core.Models.UserApplication", "Parent")
                    .WithMany("Children")
                    .HasForeignKey("ParentId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", b => {
                // Tokens go with their e-mail row.
                b.HasOne("ePracownik.Core.Models.ApplicationEmailActivity", "Application")
                    .WithMany("Tokens")
                    .HasForeignKey("ApplicationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationHrItem", b => {
                // Optional role and acceptor links with no delete action: both block deletion of
                // what they name.
                b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                    .WithMany()
                    .HasForeignKey("AcceptanceRoleId");

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "AcceptanceUser")
                    .WithMany()
                    .HasForeignKey("AcceptanceUserId");

                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.Group", "Group")
                    .WithMany()
                    .HasForeignKey("GroupId");

                b.HasOne("ePracownik.Core.Models.UserApplication", "UserApplication")
                    .WithMany("HrItems")
                    .HasForeignKey("UserApplicationId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder
                .Entity("ePracownik.Core.Models.UserApplicationHrItemAcceptanceHistory", b => {
                    b.HasOne("ePracownik.Core.Models.UserApplicationHrItem", "HrItem")
                        .WithMany("Acceptances")
                        .HasForeignKey("HrItemId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.UserApplicationHrItemAcceptanceQueue", b => {
                    b.HasOne("ePracownik.Core.Models.UserApplicationHrItem", "HrItem")
                        .WithMany("AcceptanceQueue")
                        .HasForeignKey("HrItemId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.UserApplicationHrItemChangeHistory", b => {
                    b.HasOne("ePracownik.Core.Models.UserApplicationHrItem", "HrItem")
                        .WithMany("ChangeHistories")
                        .HasForeignKey("HrItemId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior
                                                               .Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", b => {
                // Optional user link with no navigation on this side and no delete action.
                b.HasOne("ePracownik.Core.Models.ApplicationUser")
                    .WithMany("ForeignIds")
                    .HasForeignKey("ApplicationUserId");
            });

            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b => {
                // One-to-one: the unique ApplicationUserId allows one photo per user, removed with
                // the user.
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                    .WithOne("Photo")
                    .HasForeignKey("ePracownik.Core.Models.UserPhoto",
                                   "ApplicationUserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTime", b => {
                // Work records cascade from company and user.
                b.HasOne("ePracownik.Core.Models.Company", "Company")
                    .WithMany()
                    .HasForeignKey("CompanyId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany("WorkTimes")
                    .HasForeignKey("UserId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeChangeHistory", b => {
                b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId");

                b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                    .WithMany("ChangeHistories")
                    .HasForeignKey("WorkTimeId")
                    .OnDelete(
                        Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeConfiguration", b => {
                // All five links are optional with no delete action. See the note on the entity
                // above.
                b.HasOne("ePracownik.Core.Models.Application", "AcceptanceApplication")
                    .WithMany()
                    .HasForeignKey("AcceptanceApplicationId");

                b.HasOne("ePracownik.Core.Models.Application",
                         "ChangeLocationApplication")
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

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace ePracownik.Migrations
{
    public partial class CompanyIVPassword: Migration
    {
        /// <summary>
        /// Describes the whole model as it stands after this migration. When the next migration is
        /// added, EF compares this model with the current DbContext, so editing it changes what
        /// that next migration contains, not the live database.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // MaxIdentifierLength 128 is SQL Server's limit. Names that EF builds for keys,
            // indexes and constraints are shortened to fit it. IdentityColumn makes int keys
            // IDENTITY columns unless an entity says otherwise.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRole", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    // Same optimistic check as on users. A stale role update fails instead of
                    // overwriting.
                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken();

                    b.Property<string>("Name")
                        .HasMaxLength(256);

                    b.Property<string>("NormalizedName")
                        .HasMaxLength(256);

                    b.HasKey("Id");

                    // Role names are unique once normalized. A role with no normalized name is
                    // left out of the index.
                    b.HasIndex("NormalizedName")
                        .IsUnique()
                        .HasName("RoleNameIndex")
                        .HasFilter("[NormalizedName] IS NOT NULL");

                    b.ToTable("AspNetRoles");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    // IDENTITY key: the database assigns the value on insert. Setting an explicit
                    // Id on a new row makes the insert fail unless IDENTITY_INSERT is switched on.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ClaimType");

                    b.Property<string>("ClaimValue");

                    // Required role. Deleting the role removes the claim.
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

                    // Required user. Deleting the user removes the claim.
                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetUserClaims");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
                {
                    // Key part together with ProviderKey.
                    b.Property<string>("LoginProvider");

                    b.Property<string>("ProviderKey");

                    b.Property<string>("ProviderDisplayName");

                    // Required user. Deleting the user removes the login.
                    b.Property<string>("UserId")
                        .IsRequired();

                    // An external login (provider and key) maps to exactly one user. Linking the
                    // same external account to a second user fails on the key.
                    b.HasKey("LoginProvider", "ProviderKey");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetUserLogins");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
                {
                    // Key part together with RoleId.
                    b.Property<string>("UserId");

                    b.Property<string>("RoleId");

                    // A user holds each Identity role once.
                    b.HasKey("UserId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("AspNetUserRoles");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    // Key part together with LoginProvider and Name.
                    b.Property<string>("UserId");

                    b.Property<string>("LoginProvider");

                    b.Property<string>("Name");

                    b.Property<string>("Value");

                    // One token per user, provider and token name. Setting the token again must
                    // update this row, because inserting a second one fails.
                    b.HasKey("UserId", "LoginProvider", "Name");

                    b.ToTable("AspNetUserTokens");
                });

            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("DateTime");

                    b.Property<int>("DelegationId");

                    b.Property<string>("Note")
                        .HasMaxLength(255);

                    // RoleId is an int referring to ApplicationRoles, the application's own role
                    // table, not to the string-keyed AspNetRoles.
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

            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Refers to UserApplication.Id, not Application.Id.
                    b.Property<int>("ApplicationId");

                    b.Property<DateTime>("DateTime");

                    b.Property<string>("Note")
                        .HasMaxLength(255);

                    // int ApplicationRole id, not an Identity role. It is nullable, and it stays
                    // set even if the role is later deleted: there is no cascade and no Restrict,
                    // so the database refuses that delete.
                    b.Property<int?>("RoleId");

                    b.Property<int>("Status");

                    // Required user.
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

                    // Required user.
                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    // Required Identity role id.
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

            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("AcceptanceType");

                    b.Property<bool>("BlockFriday");

                    b.Property<bool>("BlockMonday");

                    b.Property<bool>("BlockSaturday");

                    b.Property<bool>("BlockSunday");

                    b.Property<bool>("BlockThursday");

                    b.Property<bool>("BlockTuesday");

                    b.Property<bool>("BlockWednesday");

                    b.Property<int>("CalculationType");

                    b.Property<bool>("CantCreateForMySelf");

                    // Required category. Deleting the category removes the request type.
                    b.Property<int>("CategoryId");

                    b.Property<string>("Color");

                    // These ids are plain nullable ints with no relationships declared.
                    b.Property<int?>("DailyWorkingTimeNormElementId");

                    b.Property<int?>("DailyWorkingTimeNormParentId");

                    b.Property<int>("DateType");

                    // Nullable links to HrComponentDictionary with no cascade.
                    b.Property<int?>("DelegationAdditionalDictionaryId");

                    b.Property<string>("DelegationAdditionalKey");

                    b.Property<int?>("DelegationDictionaryId");

                    // decimal(18, 4): up to 14 digits before the point and 4 after, for example a
                    // per-km rate of 0.8358. This matches the Delegation columns that receive
                    // these amounts.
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

                    b.Property<int>("DeputiesGetUserListAccess");

                    b.Property<bool>("DeputyAcceptanceRequired");

                    b.Property<int>("DeputyAccess");

                    b.Property<string>("Description")
                        .HasMaxLength(254);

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

                    // Nullable link to HrEventDefinition with no cascade.
                    b.Property<int?>("HrEventDefinitionId");

                    b.Property<string>("Icon")
                        .HasMaxLength(254);

                    b.Property<string>("ImportScheduleName");

                    // Required, at most 254 characters.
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

                    b.HasKey("Id");

                    b.HasIndex("CategoryId");

                    b.HasIndex("DelegationAdditionalDictionaryId");

                    b.HasIndex("DelegationDictionaryId");

                    b.HasIndex("HrEventDefinitionId");

                    b.ToTable("Applications");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationRolePath", b =>
                {
                    // Key part together with RoleId.
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    b.Property<int>("Order");

                    // A role appears at most once in an application's delegation acceptance path.
                    // Order is not part of the key, so two roles may share an Order value. Nothing
                    // in the database prevents this.
                    b.HasKey("ApplicationId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("ApplicationAcceptanceDelegationRolePath");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", b =>
                {
                    // Key part together with RoleId.
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    b.Property<int>("Order");

                    // A role appears at most once per application in the work-time acceptance
                    // path. Order is not unique.
                    b.HasKey("ApplicationId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("ApplicationAcceptanceDelegationWorkTimeRolePath");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    // short maps to smallint, so Order ranges from -32768 to 32767.
                    b.Property<short>("Order");

                    b.Property<int>("Type");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.ToTable("ApplicationAcceptanceQueue");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
                {
                    // Key part together with RoleId.
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    b.Property<int>("Order");

                    // A role appears at most once per application in the acceptance path. Order is
                    // not unique, so ties are possible.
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

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    // Required, at most 254 characters. A company may have several categories with
                    // the same name, since there is no unique index.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(254);

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("ApplicationCategories");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationAcceptanceRoleQueue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    // Nullable role with no cascade.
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

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Refers to UserApplication.Id, not Application.Id.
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
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Required application, protected by Restrict.
                    b.Property<int>("ApplicationId");

                    b.Property<int>("GroupId");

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

                    // Protected by Restrict when the application is the parent.
                    b.Property<int>("ApplicationId");

                    // Cascaded when the application is the referenced one.
                    b.Property<int>("ApplicationRefId");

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

                    b.Property<bool>("CanCopyToDeputy");

                    // Required company.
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

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
                {
                    // Key part together with ApplicationUserId.
                    b.Property<int>("ApplicationRoleId");

                    b.Property<string>("ApplicationUserId");

                    // Each user–role pair is stored once.
                    b.HasKey("ApplicationRoleId", "ApplicationUserId");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("ApplicationRoleApplicationUser");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
                {
                    // Key part together with HrComponentModelId and ParentId.
                    b.Property<int>("ApplicationRoleId");

                    b.Property<int>("HrComponentModelId");

                    b.Property<int>("ParentId");

                    // ParentId is part of the key, so the same role and component pair may be
                    // stored once per ParentId. In this model ParentId has no foreign key to any
                    // table.
                    b.HasKey("ApplicationRoleId", "HrComponentModelId", "ParentId");

                    b.HasIndex("HrComponentModelId");

                    b.ToTable("ApplicationRoleHrComponentModel");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", b =>
                {
                    // Key part together with IdentityRoleId.
                    b.Property<int>("ApplicationRoleId");

                    // Links an ApplicationRole (int) to an Identity role (string). This table is
                    // where the two role systems meet.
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

                    // Required application, protected by Restrict.
                    b.Property<int>("ApplicationId");

                    b.Property<int>("ApplicationRoleId");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("ApplicationRoleId");

                    b.ToTable("ApplicationRoleVisibility");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUser", b =>
                {
                    // String key generated on add. Every user foreign key in the other tables
                    // holds this value.
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AccessFailedCount");

                    b.Property<DateTime>("BirthDate");

                    b.Property<bool>("Blocked");

                    b.Property<DateTime?>("BlockedTo");

                    b.Property<int>("BlockedToCount");

                    // Concurrency token. An update sends the stamp that was read in its WHERE
                    // clause. If another writer has changed the stamp since then, no row matches
                    // and EF throws DbUpdateConcurrencyException instead of overwriting.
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

                    // Domain accounts are unique, but only for users that have one. Users with
                    // DomainUser NULL are left out of the index, so there can be any number of
                    // them.
                    b.HasIndex("DomainUser")
                        .IsUnique()
                        .HasFilter("[DomainUser] IS NOT NULL");

                    // Not unique: the database accepts two users with the same normalized email.
                    // Any rule that e-mail addresses must differ has to be checked before saving.
                    b.HasIndex("NormalizedEmail")
                        .HasName("EmailIndex");

                    // Identity looks users up by this column. Unique among non-null values. The
                    // index name is fixed because Identity's own model uses the same name.
                    b.HasIndex("NormalizedUserName")
                        .IsUnique()
                        .HasName("UserNameIndex")
                        .HasFilter("[NormalizedUserName] IS NOT NULL");

                    // ApplicationUser is stored in Identity's AspNetUsers table, so Identity's
                    // columns and these added ones share one table.
                    b.ToTable("AspNetUsers");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", b =>
                {
                    // Key part together with CompanyId.
                    b.Property<string>("ApplicationUserId");

                    // Required company, key part.
                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("DisableErpUpdate");

                    b.Property<bool>("Disabled");

                    b.Property<string>("Email");

                    b.Property<bool>("ManagerAssignedManually");

                    // ManagerId refers to AspNetUsers with Restrict.
                    b.Property<string>("ManagerId");

                    b.Property<string>("PhoneNumber");

                    b.Property<string>("UserName");

                    // One row per user and company: a user's settings differ per company but
                    // cannot be repeated within one.
                    b.HasKey("ApplicationUserId", "CompanyId");

                    b.HasIndex("CompanyId");

                    b.HasIndex("ManagerId");

                    b.ToTable("ApplicationUserCompany");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Nullable UserApplication.Id. A deputy entry may exist without any request.
                    b.Property<int?>("ApplicationId");

                    b.Property<DateTime?>("CreatedDate");

                    b.Property<DateTime>("End");

                    b.Property<bool>("FromErp");

                    b.Property<DateTime>("Start");

                    // Both halves of the composite reference to ApplicationUserCompany. Set both
                    // or neither.
                    b.Property<string>("UserCompanyApplicationUserId");

                    b.Property<Guid?>("UserCompanyCompanyId");

                    // Required: every deputy entry belongs to one user and is removed with that
                    // user.
                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("UserId");

                    b.HasIndex("UserCompanyApplicationUserId", "UserCompanyCompanyId");

                    b.ToTable("ApplicationUserDeputy");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b =>
                {
                    // Key part together with GroupId.
                    b.Property<string>("ApplicationUserId");

                    b.Property<int>("GroupId");

                    // DeputyErpId, ManagerErpId and UserErpId are plain nullable ints with no
                    // relationships.
                    b.Property<int?>("DeputyErpId");

                    b.Property<string>("DeputyId");

                    b.Property<bool>("Manager");

                    b.Property<bool>("ManagerAssignedManually");

                    b.Property<bool>("ManagerErp");

                    b.Property<int?>("ManagerErpId");

                    // ManagerId refers to AspNetUsers with Restrict. DeputyId is optional.
                    b.Property<string>("ManagerId");

                    b.Property<int?>("UserErpId");

                    b.Property<bool>("Worker");

                    b.Property<bool>("WorkerErp");

                    // A user belongs to a group at most once. Roles within the group are stored as
                    // flags on this row.
                    b.HasKey("ApplicationUserId", "GroupId");

                    b.HasIndex("DeputyId");

                    b.HasIndex("GroupId");

                    b.HasIndex("ManagerId");

                    b.ToTable("ApplicationUserGroup");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserPasswordNotification", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Required user.
                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<bool>("Deleted");

                    // byte[] without a length maps to varbinary(max). Key, IV and Password are
                    // separate nullable columns, so any one of them can be NULL independently.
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
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Nullable definition.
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

                    // Required application. Deleting it removes the definition.
                    b.Property<int>("ApplicationId");

                    b.Property<string>("Description");

                    // Required, at most 50 characters.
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

                    // Nullable: a view entry can exist without an attachment.
                    b.Property<int?>("UserApplicationAttachmentId");

                    // Required user. Deleting the user removes the view rows.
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

                    // Required with no length, so nvarchar(max). SQL Server cannot use an
                    // nvarchar(max) column as an index key, and no index is declared, so looking
                    // up a token reads the whole table.
                    b.Property<string>("Token")
                        .IsRequired();

                    b.HasKey("Id");

                    b.ToTable("BearerTokenBlacklist");
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfiguration", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    // smallint position. It has no unique index, so two configurations of a
                    // company may share a number.
                    b.Property<short>("Lp");

                    // Required, at most 255 characters, not unique.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("CalendarReportConfigurations");
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationApplication", b =>
                {
                    // Key part together with ApplicationId.
                    b.Property<int>("CalendarReportConfigurationId");

                    b.Property<int>("ApplicationId");

                    // An application is listed at most once per report configuration.
                    b.HasKey("CalendarReportConfigurationId", "ApplicationId");

                    b.HasIndex("ApplicationId");

                    b.ToTable("CalendarReportConfigurationApplication");
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationRef", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Protected by Restrict on the parent side.
                    b.Property<int>("ConfigurationId");

                    // Cascaded on the sub-configuration side.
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

                    // Plain int bounds. Nothing in the database checks that BottomValue is not
                    // above TopValue.
                    b.Property<int>("BottomValue");

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    // Required, at most 255 characters.
                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.Property<string>("FontColor");

                    b.Property<short>("Lp");

                    // At most 3 characters and required.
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
                    // Key part together with ApplicationId.
                    b.Property<int>("CalendarTableConfigurationId");

                    b.Property<int>("ApplicationId");

                    // An application is listed at most once per table configuration.
                    b.HasKey("CalendarTableConfigurationId", "ApplicationId");

                    b.HasIndex("ApplicationId");

                    b.ToTable("CalendarTableConfigurationApplication");
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfigurationRef", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Protected by Restrict on the parent side.
                    b.Property<int>("ConfigurationId");

                    // Cascaded on the sub-configuration side.
                    b.Property<int>("SubConfigurationId");

                    b.HasKey("Id");

                    b.HasIndex("ConfigurationId");

                    b.HasIndex("SubConfigurationId");

                    b.ToTable("CalendarTableConfigurationRef");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
                {
                    // Guid key generated on add. Other tables store this Guid as CompanyId, so
                    // changing a company's key would orphan their rows.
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

                    // Nullable. See the relationship to PatternPeriod below for the order needed
                    // when deleting.
                    b.Property<int?>("DefaultPeriodPatterId");

                    b.Property<int>("DefaultWorkTimeType");

                    b.Property<string>("DinnerConnectionString");

                    b.Property<int?>("DinnerElementId");

                    b.Property<int?>("DinnerParentElementId");

                    b.Property<string>("DinnerQuery");

                    b.Property<string>("Domain")
                        .HasMaxLength(255);

                    b.Property<int>("EmailConfig");

                    // The ERP, SQL and mail service secrets are each stored as three
                    // varbinary(max) columns (value, IV, key) on the company row. All three are
                    // nullable.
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

                    // Required and unique across companies, at most 255 characters.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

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

                    // Required, and at most 450 characters because of the unique index below. A
                    // longer value fails on save.
                    b.Property<string>("Shortcut")
                        .IsRequired();

                    b.Property<string>("SmsFrom");

                    b.Property<int>("SmsSender");

                    b.Property<string>("SmsSid");

                    b.Property<string>("SmsToken");

                    b.Property<byte[]>("SqlPassword");

                    b.Property<byte[]>("SqlPasswordIV");

                    b.Property<byte[]>("SqlPasswordKey");

                    // Plain nullable ints with no relationships declared.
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

                    // Nullable. Unique among non-null values, which makes this the owning side of
                    // the one-to-one with WorkTimeConfiguration.
                    b.Property<int?>("WorkTimeConfigurationId");

                    b.HasKey("Id");

                    b.HasIndex("DefaultPeriodPatterId");

                    // Company names are unique across all companies, not only within one domain or
                    // server.
                    b.HasIndex("Name")
                        .IsUnique();

                    // Shortcut is unique and required. It has no maximum length, but as an indexed
                    // string it is stored as nvarchar(450), which keeps the index key within SQL
                    // Server's 900-byte limit (450 × 2 bytes).
                    b.HasIndex("Shortcut")
                        .IsUnique();

                    // A plain unique index on SQL Server accepts only one NULL, so it would let
                    // only one company be without a work-time configuration. The filter leaves
                    // NULL rows out of the index: any number of companies may have no
                    // configuration, while a set value can belong to one company only.
                    b.HasIndex("WorkTimeConfigurationId")
                        .IsUnique()
                        .HasFilter("[WorkTimeConfigurationId] IS NOT NULL");

                    b.ToTable("Companies");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Delegation", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // AcceptancePersonId and AcceptanceRoleId are plain columns here with no
                    // relationships declared, so the database does not check them.
                    b.Property<string>("AcceptancePersonId");

                    b.Property<int?>("AcceptanceRoleId");

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    // Number and year have no unique index. The database does not stop two
                    // delegations from sharing a number in the same year.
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

                    // NoteUserId is a plain string with no relationship.
                    b.Property<string>("NoteUserId");

                    b.Property<int>("Status");

                    b.Property<decimal>("TotalCost")
                        .HasColumnType("decimal(18, 4)");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("Delegations");
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAcceptanceQueue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Required delegation.
                    b.Property<int>("DelegationId");

                    // Done marks a finished step. Order is smallint and not unique, so two steps
                    // of one delegation may share a position.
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

                    // CreatedUser is required but is a plain string, not a foreign key, so
                    // deleting that user leaves it unchanged.
                    b.Property<string>("CreatedUser")
                        .IsRequired();

                    // Nullable trip link. See the relationship below for the delete order.
                    b.Property<int?>("DelegationTripId");

                    b.Property<string>("Description")
                        .HasMaxLength(255);

                    // Required link to the stored file content. Deleting the file row removes the
                    // attachment and its history.
                    b.Property<int>("FileId");

                    // Required, at most 50 characters.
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

                    b.Property<string>("File");

                    b.HasKey("Id");

                    b.ToTable("DelegationAttachmentFiles");
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentHistory", b =>
                {
                    // Id is IDENTITY. The attachment and user columns below record which user
                    // opened which attachment and when.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Required attachment. The history goes with it.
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

                    // Trip amounts use decimal(18, 2), two decimal places, while the rates on
                    // Delegation and Application keep four. A value computed from those rates must
                    // fit two places here.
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

                    // Required delegation. Trips go with it.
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

                    // time(0) keeps whole seconds only and, as with every SQL Server time column,
                    // covers 00:00:00 to 23:59:59. A TimeSpan of a full day or more, or a negative
                    // one, cannot be stored.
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

                    // Nullable trip link. A row can outlive its trip only if EF nulls this column.
                    b.Property<int?>("DelegationTripId");

                    // Required, at most 255 characters.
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

                    // Required trip. Deleting the trip removes the row.
                    b.Property<int>("DelegationTripId");

                    b.Property<string>("Description")
                        .HasMaxLength(255);

                    // Whole-second clock times within one day. An exit after midnight cannot be
                    // written as a value of 24 hours or more.
                    b.Property<TimeSpan>("Entrance")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan>("Exit")
                        .HasColumnType("time(0)");

                    // Nullable WorkTime link with no cascade.
                    b.Property<int?>("WorkTimeId");

                    b.HasKey("Id");

                    b.HasIndex("DelegationTripId");

                    b.HasIndex("WorkTimeId");

                    b.ToTable("DelegationTripWorkTime");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Dinner", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    b.Property<decimal>("Cost")
                        .HasColumnType("decimal(18, 4)");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<DateTime>("DateTime");

                    b.Property<DateTime>("LastModifiedDate");

                    b.Property<int>("Origin");

                    b.Property<int>("Status");

                    // Required user. Deleting the user removes the row.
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

                    b.Property<byte[]>("Bytes");

                    b.Property<string>("CreatedByUserId");

                    b.Property<int>("FileManagerId");

                    b.Property<bool>("Opened");

                    // Required, at most 255 characters.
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

                    // Required user. The Restrict on this link blocks deleting that user.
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

                    b.Property<int>("Badge");

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<bool>("Favourite");

                    // Nullable: entries without a file are allowed and left out of the unique
                    // index.
                    b.Property<int?>("FileId");

                    b.Property<DateTime>("LastUpdated");

                    // Required, at most 255 characters. It is part of the unique index with
                    // CompanyId and UserId.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    // Nullable: NULL marks a top-level entry.
                    b.Property<int?>("ParentId");

                    b.Property<long>("Size");

                    // Required user, part of the unique name index.
                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    // Ties each stored File to at most one FileManager entry. Entries without a
                    // file (FileId NULL) are left out of the index, so there can be any number of
                    // them.
                    b.HasIndex("FileId")
                        .IsUnique()
                        .HasFilter("[FileId] IS NOT NULL");

                    b.HasIndex("ParentId");

                    b.HasIndex("UserId");

                    // A name is unique per user and company across the whole table. ParentId is
                    // not part of the index, so the same name under two different parents is also
                    // rejected.
                    b.HasIndex("Name", "CompanyId", "UserId")
                        .IsUnique();

                    b.ToTable("FileManagers");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Group", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    // Nullable. Unique with CompanyId when set.
                    b.Property<int?>("ForeignId");

                    b.Property<string>("ImportName")
                        .HasMaxLength(255);

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    // ParentGroupId is a plain nullable int with no relationship declared, so the
                    // database does not check it.
                    b.Property<int?>("ParentGroupId");

                    b.Property<bool>("VisibleForAll");

                    b.HasKey("Id");

                    // An external group id maps to one group per company. Groups created without a
                    // ForeignId are left out of the index and may repeat.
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

                    // Cascaded with the attribute model.
                    b.Property<int>("AttributeId");

                    // Protected by Restrict on the grouped element side.
                    b.Property<int>("GroupedElementId");

                    b.Property<int>("Lp");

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

                    b.Property<int?>("HrComponentContactGroupId");

                    // Required and unique: one contact per component model.
                    b.Property<int>("HrComponentModelId");

                    b.Property<DateTime?>("LastSynchronization");

                    b.Property<int>("SortIndex");

                    b.HasKey("Id");

                    b.HasIndex("HrComponentContactGroupId");

                    // Each component model has at most one contact row, matching the one-to-one
                    // below.
                    b.HasIndex("HrComponentModelId")
                        .IsUnique();

                    b.ToTable("HrComponentContact");
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContactGroup", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    // Required, with no length limit, so nvarchar(max) and not indexable.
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

                    // Required and unlimited in length, so nvarchar(max).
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

                    // Required dictionary.
                    b.Property<int>("HrComponentDictionaryId");

                    // Required and unlimited in length.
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

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("Currency");

                    b.Property<string>("DecimalPipe");

                    b.Property<string>("Description");

                    // DictionaryId is a plain column with no relationship. The linked dictionary
                    // is HrComponentDictionaryId.
                    b.Property<int?>("DictionaryId");

                    // Nullable. Unique with CompanyId when set.
                    b.Property<int?>("ElementId");

                    // Nullable. Unique among non-null values, one model per dictionary.
                    b.Property<int?>("HrComponentDictionaryId");

                    b.Property<bool>("Multivalue");

                    b.Property<int>("MxKdType");

                    // Required and unlimited in length.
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

                    // A dictionary backs at most one component model (see the one-to-one below).
                    // Models without a dictionary are left out of the index.
                    b.HasIndex("HrComponentDictionaryId")
                        .IsUnique()
                        .HasFilter("[HrComponentDictionaryId] IS NOT NULL");

                    // An ERP element id maps to at most one component model per company. Models
                    // with no ElementId are not constrained.
                    b.HasIndex("CompanyId", "ElementId")
                        .IsUnique()
                        .HasFilter("[ElementId] IS NOT NULL");

                    // Table HrComponents holds the HrComponentModel entity. Raw SQL must use the
                    // table name.
                    b.ToTable("HrComponents");
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Nullable: part of a filtered unique index, so rows without a user are not
                    // checked for duplicates.
                    b.Property<string>("ApplicationUserId");

                    // Required component model. Rows go with it.
                    b.Property<int>("HrComponentModelId");

                    b.HasKey("Id");

                    b.HasIndex("HrComponentModelId");

                    // At most one row per user and component model. Rows with no user are left out
                    // of the index, so several such rows may exist for the same model.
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

                    // Required component user. Values go with it.
                    b.Property<int>("HrComponentUserId");

                    b.Property<int>("OperationType");

                    // ParentId has no relationship in this model. The database does not check that
                    // it names an existing value row.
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

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    b.Property<string>("Description");

                    b.Property<int>("ErpId");

                    // Required, at most 254 characters. There is no unique index, so names may
                    // repeat within a company.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(254);

                    // Required, at most 254 characters, not unique.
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

                    // Nullable user with no cascade.
                    b.Property<string>("ApplicationUserId");

                    // Nullable company. A license can exist for no company, or after a tracked
                    // company delete nulled it.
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

                    // Required user. Deleting the user removes their logs.
                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("DateTime");

                    // nvarchar(10): an OperationType longer than 10 characters makes the insert
                    // fail, which would lose the log entry itself.
                    b.Property<string>("OperationType")
                        .IsRequired()
                        .HasColumnType("nvarchar(10)");

                    // Required and unlimited in length.
                    b.Property<string>("Source")
                        .IsRequired();

                    b.Property<string>("StackTrace");

                    // Also nvarchar(10) and required, so a status longer than 10 characters makes
                    // the insert fail.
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

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    // Required Identity role id.
                    b.Property<string>("IdentityRoleId")
                        .IsRequired();

                    b.Property<bool>("IsActive");

                    b.Property<bool>("IsHeader");

                    b.Property<bool>("IsMain");

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    // Nullable self-reference: NULL means a top-level permission.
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

                    b.Property<bool>("BlockUserData");

                    b.Property<bool>("CapitalLetter");

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("Digit");

                    b.Property<int>("LengthOfPassword");

                    b.Property<int>("NotifyDaysBeforePasswordExpiry");

                    // Plain ints. The database does not check ranges, so zero or negative lengths
                    // and lifetimes are accepted.
                    b.Property<int>("NumberOfPasswordsBack");

                    b.Property<int>("PasswordLifeTime");

                    b.Property<bool>("SpecialCharacter");

                    b.HasKey("Id");

                    // Not unique, so more than one configuration per company is accepted.
                    b.HasIndex("CompanyId");

                    b.ToTable("PasswordConfigs");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PasswordHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Nullable user. Rows kept after the user link is cleared have no owner.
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

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("DayOff");

                    b.Property<int?>("ErpId");

                    b.Property<bool>("Holiday");

                    // Required, at most 255 characters, not unique.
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

                    // Required company.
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
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Required day. Its definitions are removed with it.
                    b.Property<int>("DayId");

                    // Required dictionary entry, protected by Restrict.
                    b.Property<int>("DictionaryId");

                    // No column type is given, so this maps to SQL Server's default time with
                    // fractional seconds, unlike the time(0) columns elsewhere. It is still
                    // limited to under 24 hours.
                    b.Property<TimeSpan>("EndTime");

                    b.Property<int>("Index");

                    b.Property<TimeSpan>("StartTime");

                    // Nullable long maps to bigint, so values beyond the int range fit.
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

                    // Required company, protected by Restrict.
                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<int?>("ErpId");

                    b.Property<bool>("IsActive");

                    // Required, at most 255 characters, not unique.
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
                    // First part of a three-column key together with UserId and Guid.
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

                    // Priority and Offset are plain ints with no range check in the database.
                    b.Property<int>("Priority");

                    b.Property<DateTime>("StartDate");

                    b.Property<DateTime?>("SystemCreatedDate");

                    // Guid is part of the key, so one user can hold the same pattern period
                    // several times, for example over different date ranges. Each assignment is
                    // told apart only by its Guid, so new rows need a fresh one.
                    b.HasKey("PatternPeriodId", "UserId", "Guid");

                    // The key starts with PatternPeriodId, so lookups by user alone need this
                    // separate index.
                    b.HasIndex("UserId");

                    b.ToTable("PatternPeriodApplicationUser");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodPatternDay", b =>
                {
                    // First part of the key together with PatternDayId and Guid.
                    b.Property<int>("PatternPeriodId");

                    b.Property<int>("PatternDayId");

                    b.Property<Guid>("Guid");

                    // Index is not unique, so two days of one period can share a position.
                    b.Property<int>("Index");

                    // Guid is part of the key, so the same day may appear several times in one
                    // period. Index gives the position, and it is not unique in the database.
                    b.HasKey("PatternPeriodId", "PatternDayId", "Guid");

                    b.HasIndex("PatternDayId");

                    b.ToTable("PatternPeriodPatternDay");
                });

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

            modelBuilder.Entity("ePracownik.Core.Models.PayrollValue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Each of these four ids is required and refers to a dictionary row.
                    b.Property<int>("BasePeriodDateId");

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    b.Property<int>("ComponentModelId");

                    b.Property<int>("PeriodId");

                    b.Property<int>("PeriodNameDictionaryId");

                    // Base, tax and ZUS period dates all refer to PayrollValuePeriodDictionary
                    // rows, which hold one Period date each.
                    b.Property<int>("TaxPeriodDateId");

                    // Required user.
                    b.Property<string>("UserId")
                        .IsRequired();

                    // double maps to SQL Server float, an approximate type. Values such as 0.1 are
                    // not stored exactly, unlike the decimal columns used for money elsewhere.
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

                    // One date per row, with no unique index, so the same period date can be
                    // stored twice.
                    b.Property<DateTime>("Period");

                    b.HasKey("Id");

                    b.ToTable("PayrollValuePeriodDictionaries");
                });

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

                    // A plain string column. No inheritance mapping is declared for it in this
                    // model, so EF does not fill it.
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

                    // ParentId is a plain nullable int here, with no relationship declared, so the
                    // database does not check it.
                    b.Property<int?>("ParentId");

                    b.Property<int>("SalaryConfigurationRowId");

                    b.Property<int>("Type");

                    b.HasKey("Id");

                    b.HasIndex("HrComponentId");

                    b.HasIndex("SalaryConfigurationRowId");

                    // The table name differs from the entity name (SalaryConfigurationRowElement).
                    // Raw SQL must use SalaryConfigurationColumnElements.
                    b.ToTable("SalaryConfigurationColumnElements");
                });

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationSection", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Required company.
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

                    // Nullable role, with no cascade.
                    b.Property<int?>("AcceptanceRoleId");

                    // AcceptanceUserId has no relationship declared, so the database does not
                    // check it.
                    b.Property<string>("AcceptanceUserId");

                    // Refers to UserApplication.Id, not Application.Id.
                    b.Property<int>("ApplicationId");

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("Date");

                    b.Property<string>("Description")
                        .HasMaxLength(255);

                    b.Property<int?>("ErpId");

                    b.Property<int>("ErpStatus");

                    b.Property<string>("Number");

                    // decimal(6, 2) holds at most 9999.99. A rate of 10000 or more overflows and
                    // the save fails. Only two decimal places are kept.
                    b.Property<decimal>("RatePerHour")
                        .HasColumnType("decimal(6, 2)");

                    b.Property<int>("Status");

                    b.Property<TimeSpan>("TimeEnd")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan>("TimeStart")
                        .HasColumnType("time(0)");

                    // Required user, removed with the user by cascade.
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

                    // Nullable role.
                    b.Property<int?>("RoleId");

                    // Required settlement. Its history goes with it.
                    b.Property<int>("SettlementId");

                    b.Property<int>("Status");

                    // Required user. The Restrict on this link means the user cannot be deleted
                    // while these rows exist.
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

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    b.Property<string>("Deutsch");

                    b.Property<string>("English");

                    // Key and NormalizedKey are required, but there is no unique index, so the
                    // database accepts the same key twice for one company.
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

            modelBuilder.Entity("ePracownik.Core.Models.TwilioResponse", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("AccountSid");

                    // Required user.
                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    b.Property<string>("Body");

                    // Required company.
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

                    // Required user.
                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    // Required. There is no index on Code, so lookups by code read the whole
                    // table.
                    b.Property<string>("Code")
                        .IsRequired();

                    b.Property<DateTime>("CreatedDate");

                    b.Property<string>("ResetToken");

                    // Validity is an ordinary datetime. Expired tokens stay in the table until
                    // something removes them.
                    b.Property<DateTime>("Validity");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("TwoFactorAuthenticationTokens");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Nullable role, with no cascade.
                    b.Property<int?>("AcceptanceRoleId");

                    // Nullable acceptor, protected by Restrict.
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

                    // Nullable: most requests have no delegation. A set value is unique.
                    b.Property<int?>("DelegationId");

                    b.Property<string>("DelegationReason")
                        .HasMaxLength(255);

                    b.Property<string>("DelegationTypeOfTransport")
                        .HasMaxLength(255);

                    b.Property<bool>("DeputyAccepted");

                    // Nullable deputy, protected from user deletion by Restrict.
                    b.Property<string>("DeputyId");

                    b.Property<string>("DisplayName");

                    b.Property<DateTime>("EndDate");

                    b.Property<string>("ErpError");

                    // Status and ErpStatus on requests are required strings, while most other
                    // tables store status as int. Empty is allowed, NULL is not.
                    b.Property<string>("ErpStatus")
                        .IsRequired();

                    // Nullable Guid with no index. Lookups by it read the whole table.
                    b.Property<Guid?>("Guid");

                    // Required owner, protected from user deletion by Restrict.
                    b.Property<string>("OwnerId")
                        .IsRequired();

                    // PlannedWorkDays is a nullable double, so fractional days such as 0.5 can be
                    // stored.
                    b.Property<double?>("PlannedWorkDays");

                    b.Property<DateTime>("StartDate");

                    // Required string status.
                    b.Property<string>("Status")
                        .IsRequired();

                    b.Property<string>("Substantiation")
                        .HasMaxLength(255);

                    b.Property<TimeSpan?>("TimeEnd")
                        .HasColumnType("time(0)");

                    b.Property<TimeSpan?>("TimeStart")
                        .HasColumnType("time(0)");

                    // Nullable: a request may be tied to one WorkTime record.
                    b.Property<int?>("WorkTimeId");

                    b.HasKey("Id");

                    b.HasIndex("AcceptanceRoleId");

                    b.HasIndex("AcceptanceUserId");

                    b.HasIndex("ApplicationId");

                    // One request per delegation: a delegation id may appear on only one
                    // UserApplication. The filter keeps requests without a delegation, and there
                    // can be any number of them, out of the index.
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

                    // Refers to UserApplication.Id. The matching column in
                    // ApplicationAcceptanceQueue refers to Application.Id.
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

                    // Required Attachment. Deleting that row removes this one.
                    b.Property<int>("AttachmentId");

                    b.Property<DateTime>("CreatedDate");

                    // Required and unlimited in length.
                    b.Property<string>("FileName")
                        .IsRequired();

                    // Nullable request link. A delete of the request is refused while untracked
                    // rows still name it.
                    b.Property<int?>("UserApplicationId");

                    b.HasKey("Id");

                    b.HasIndex("AttachmentId");

                    b.HasIndex("UserApplicationId");

                    b.ToTable("UserApplicationAttachments");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", b =>
                {
                    // Key part together with ChildId.
                    b.Property<int>("ParentId");

                    b.Property<int>("ChildId");

                    // A parent–child pair is stored once. A request may have many children and
                    // many parents.
                    b.HasKey("ParentId", "ChildId");

                    b.HasIndex("ChildId");

                    b.ToTable("UserApplicationChild");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Holds an ApplicationEmailActivity.Id (see the relationship below), not an
                    // application or request id.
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
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Nullable user, unique external id per company.
                    b.Property<string>("ApplicationUserId");

                    // Required company. It has no relationship declared, so deleting the company
                    // leaves these rows.
                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("ForceSynchronization");

                    b.Property<int>("ForeignId");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    // An external id is unique within a company. Both columns are non-null, so no
                    // filter is needed. ApplicationUserId may be null, so a row can exist before
                    // it is matched to a user.
                    b.HasIndex("ForeignId", "CompanyId")
                        .IsUnique();

                    b.ToTable("UserForeignIds");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    // Required and unique: one photo per user.
                    b.Property<string>("ApplicationUserId")
                        .IsRequired();

                    // All four image columns are required and unlimited in length, so
                    // nvarchar(max).
                    b.Property<string>("Avatar")
                        .IsRequired();

                    b.Property<DateTime>("LastUpdate");

                    // LastUpdateUserId is required but not a foreign key.
                    b.Property<string>("LastUpdateUserId")
                        .IsRequired();

                    b.Property<string>("Original")
                        .IsRequired();

                    b.Property<string>("ProfilePhoto")
                        .IsRequired();

                    b.HasKey("Id");

                    // At most one photo row per user. Required and unfiltered, matching the
                    // one-to-one below.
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

                    // Required company.
                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<DateTime?>("Date");

                    // Day is required, while Date, StartDate and EndDate are nullable, so a record
                    // can exist for a day before any time is entered.
                    b.Property<DateTime>("Day");

                    b.Property<bool>("EarlyExitValidated");

                    b.Property<DateTime?>("EndDate");

                    b.Property<DateTime?>("EndDateOriginal");

                    // Coordinates as float, NULL when none were captured. Start and end positions
                    // are independent.
                    b.Property<double?>("EndLatitude");

                    b.Property<double?>("EndLongitude");

                    // Nullable time(0): a missing entrance or exit is NULL. Seconds are kept,
                    // fractions of a second are not. The *Original columns keep the first recorded
                    // values next to the edited ones.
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

                    // Coordinates as float, NULL when none were captured.
                    b.Property<double?>("StartLatitude");

                    b.Property<double?>("StartLongitude");

                    // Status, TimeType and Origin are stored as plain ints. Renumbering the enums
                    // behind them changes the meaning of existing rows.
                    b.Property<int>("Status");

                    b.Property<int>("TimeType");

                    // Required user, removed with the user by cascade.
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

                    // Required company, but not a foreign key. Deleting the company leaves these
                    // rows.
                    b.Property<Guid>("CompanyId");

                    b.Property<string>("LastKey");

                    b.Property<DateTime>("LastModified");

                    // Required and unlimited in length. There is no index on Module or CompanyId.
                    b.Property<string>("Module")
                        .IsRequired();

                    b.HasKey("Id");

                    b.ToTable("WorkTimeBackground");
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeChangeHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("CreatedDate");

                    // Before/after pairs in whole seconds. NULL means the value was not set on
                    // that side of the change.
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

                    // Required WorkTime. The history goes when the WorkTime is deleted.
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

                    // All four application ids are nullable and not cascaded.
                    b.Property<int?>("AcceptanceApplicationId");

                    b.Property<bool>("AcceptanceApplicationSwitch");

                    // Not a foreign key in this model. Only its unique index ties it to a company.
                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("EarlyExitApplicationGenerateImmediatelySwitch");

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

                    // At most one configuration per company. This CompanyId is not a foreign key
                    // in this model. Navigating from Company uses Company.WorkTimeConfigurationId,
                    // so deleting a company does not remove this row through a constraint.
                    b.HasIndex("CompanyId")
                        .IsUnique();

                    b.HasIndex("EarlyExitApplicationId");

                    b.HasIndex("LatenessApplicationId");

                    b.HasIndex("OvertimeApplicationId");

                    b.ToTable("WorkTimeConfigurations");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    // Deleting an Identity role removes its claims. The user–role rows below are
                    // removed the same way.
                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
                {
                    // Deleting a user removes their claims. Logins, role memberships and tokens
                    // below are removed the same way.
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
                    // Deleting a delegation removes its acceptance history, trips, acceptance
                    // queue and, through the trips, their work-time entries.
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("Histories")
                        .HasForeignKey("DelegationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Optional with no database cascade. A role referenced by history rows cannot
                    // be deleted unless the rows are tracked and EF nulls RoleId.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    // Deleting the user removes their delegation acceptance history.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
                {
                    // ApplicationId on AcceptanceHistory refers to UserApplication, a filed
                    // request, not to the Application definition. Deleting a request removes its
                    // acceptance history.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Acceptances")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Same rule as for delegation history: the role is optional and not cascaded.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    // Deleting the user removes their acceptance history rows.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", b =>
                {
                    // Deleting the user, the company or the Identity role removes the extra
                    // permission rows.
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
                    // Deleting a category removes its request types, and with them their queues,
                    // paths, attachment definitions and filed requests.
                    b.HasOne("ePracownik.Core.Models.ApplicationCategory", "Category")
                        .WithMany("Applications")
                        .HasForeignKey("CategoryId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Optional dictionary links with no cascade. A dictionary used by any request
                    // type cannot be deleted unless those types are tracked and EF nulls the link.
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "DelegationAdditionalDictionary")
                        .WithMany()
                        .HasForeignKey("DelegationAdditionalDictionaryId");

                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "DelegationDictionary")
                        .WithMany()
                        .HasForeignKey("DelegationDictionaryId");

                    // A request type may point at an HR event definition. Deleting the definition
                    // is refused while untracked types still reference it.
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

                    // Restrict: a role used in any delegation acceptance path cannot be deleted.
                    // Remove the path rows first. Deleting the application removes them.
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

                    // Restrict: a role used in a work-time acceptance path blocks its own deletion
                    // until the path rows are removed.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationWorkTimeAcceptanceRolePath")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", b =>
                {
                    // Queue rows follow their Application. The delegation and work-time queues
                    // below do the same.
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

                    // Restrict: a role on any acceptance path cannot be deleted while the path
                    // rows remain. Deleting the application clears them.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationAcceptanceRolePaths")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationCategory", b =>
                {
                    // Company → ApplicationCategory → Application → UserApplication all cascade.
                    // Deleting a company therefore removes its categories, request types and filed
                    // requests, unless a Restrict link further down refuses it.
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

                    // No reference property on the queue side. The role is reached only from
                    // ApplicationRole's collection, and deleting a role is refused while untracked
                    // queue rows name it.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", null)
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
                    // ApplicationId refers to UserApplication. Deleting a request removes its
                    // e-mail log, and through it the e-mail tokens.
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
                    // Restrict on the application side: an Application with group visibility rows
                    // cannot be deleted until they are removed. Deleting a Group removes its rows.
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
                    // Restrict: an Application that still owns multiple-create rows (as
                    // ApplicationId) cannot be deleted. Remove those rows first.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("ApplicationMultipleCreateConfigurationsParents")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Cascade: deleting the referenced Application removes every row that points
                    // at it through ApplicationRefId.
                    b.HasOne("ePracownik.Core.Models.Application", "ApplicationRef")
                        .WithMany("ApplicationMultipleCreateConfigurations")
                        .HasForeignKey("ApplicationRefId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", b =>
                {
                    // Application roles are removed with their company.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
                {
                    // Deleting the role or the user removes the membership row.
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
                    // Deleting an application role removes its component grants. A component model
                    // cannot be removed first while grants remain.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                        .WithMany("HrComponents")
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Restrict: a component model still granted to any role cannot be deleted.
                    // Remove those rows first. Deleting the role removes them.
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

                    // Deleting an Identity role removes these links. Deleting the ApplicationRole
                    // does too.
                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                        .WithMany()
                        .HasForeignKey("IdentityRoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleVisibility", b =>
                {
                    // Restrict on the application side: remove role visibility rows before
                    // deleting an Application. Deleting the role removes them.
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
                    // Deleting the user or the company removes the user–company row and, if
                    // tracked, nulls deputies that point at it.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("ApplicationUserCompany")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("ApplicationUserCompany")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Restrict: a user who is manager on any user–company row cannot be deleted
                    // while that row remains. Deleting the user that the row belongs to
                    // (ApplicationUserId) removes it.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Manager")
                        .WithMany("CompanyRefsWhereIAmManager")
                        .HasForeignKey("ManagerId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b =>
                {
                    // Optional link to the request that created the deputy entry. The database
                    // does not cascade. Deleting the request is refused while untracked deputy
                    // rows still point at it, and tracked ones have this column set to null by EF.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany()
                        .HasForeignKey("ApplicationId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("ReplacesUsers")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Composite optional foreign key. The row is linked to ApplicationUserCompany
                    // only when both UserCompany columns are set. With no cascade, that
                    // user–company row cannot be deleted while untracked deputies point at it.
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

                    // Optional with no database cascade. Deleting the deputy user is refused while
                    // untracked rows still name them, and tracked rows get DeputyId set to null.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "DeputyRef")
                        .WithMany("GroupsWhereIAmDeputy")
                        .HasForeignKey("DeputyId");

                    // Deleting a group removes its membership rows. Deleting the member user does
                    // too.
                    b.HasOne("ePracownik.Core.Models.Group", "Group")
                        .WithMany("Users")
                        .HasForeignKey("GroupId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Restrict: a user recorded as manager in any group membership cannot be
                    // deleted until ManagerId is cleared on those rows.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ManagerRef")
                        .WithMany("GroupsWhereIAmManager")
                        .HasForeignKey("ManagerId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserPasswordNotification", b =>
                {
                    // Password notifications are removed when their user or company is deleted.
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
                    // Optional definition with no cascade. A definition still used by attachments
                    // cannot be deleted unless EF nulls the tracked ones.
                    b.HasOne("ePracownik.Core.Models.AttachmentDefinition", "Definition")
                        .WithMany()
                        .HasForeignKey("DefinitionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentDefinition", b =>
                {
                    // Deleting an Application removes its attachment definitions. Attachments that
                    // used them keep working only if EF nulls DefinitionId on tracked rows.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AttachmentDefinitions")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentViewHistory", b =>
                {
                    // View history points at an attachment without a cascade, so an attachment
                    // with view rows cannot be deleted until those rows are handled.
                    b.HasOne("ePracownik.Core.Models.UserApplicationAttachment")
                        .WithMany("ViewHistories")
                        .HasForeignKey("UserApplicationAttachmentId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("AttachmentViewHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Each calendar report and table configuration belongs to one company and is removed
            // with it, along with the link rows that cascade from it.
            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfiguration", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.CalendarReportConfigurationApplication", b =>
                {
                    // Deleting an application removes it from report and table configurations.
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
                    // Restrict on the parent side: a configuration that still lists
                    // sub-configurations cannot be deleted until those link rows are gone.
                    b.HasOne("ePracownik.Core.Models.CalendarReportConfiguration", "Configuration")
                        .WithMany("SubConfigurations")
                        .HasForeignKey("ConfigurationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Deleting a configuration removes the rows where it appears as a
                    // sub-configuration.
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
                    // Restrict on the parent side, as for the report configuration links: remove
                    // the link rows before deleting a configuration that lists sub-configurations.
                    b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "Configuration")
                        .WithMany("SubConfigurations")
                        .HasForeignKey("ConfigurationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Deleting a configuration removes the rows where it is the sub-configuration.
                    b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "SubConfiguration")
                        .WithMany("Configurations")
                        .HasForeignKey("SubConfigurationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
                {
                    // Optional link with no database cascade, and PatternPeriod.CompanyId points
                    // back at Company with Restrict, so the two tables reference each other. To
                    // delete a company, first set its DefaultPeriodPatterId to null, then delete
                    // its pattern periods, then delete the company. In any other order a foreign
                    // key refuses the delete. EF nulls this column by itself only for companies it
                    // is tracking.
                    b.HasOne("ePracownik.Core.Models.PatternPeriod", "DefaultPeriodPatter")
                        .WithMany()
                        .HasForeignKey("DefaultPeriodPatterId");

                    // One-to-one with the foreign key on the Company side, enforced by the
                    // filtered unique index on WorkTimeConfigurationId.
                    // WorkTimeConfiguration.CompanyId is a separate column and takes no part in
                    // this relationship. Nothing in the model makes the two columns agree, so code
                    // that writes one has to set the other.
                    b.HasOne("ePracownik.Core.Models.WorkTimeConfiguration", "WorkTimeConfiguration")
                        .WithOne("Company")
                        .HasForeignKey("ePracownik.Core.Models.Company", "WorkTimeConfigurationId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Delegation", b =>
                {
                    // Delegations are removed with their company.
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
                    // Optional, without a reference property, and with no database cascade.
                    // Deleting a trip is refused while untracked attachments still point at it,
                    // even when the delete comes by cascade from its Delegation. Load or detach
                    // them first.
                    b.HasOne("ePracownik.Core.Models.DelegationTrip")
                        .WithMany("Attachments")
                        .HasForeignKey("DelegationTripId");

                    // Deleting a DelegationAttachmentFile removes every attachment using it,
                    // together with their histories.
                    b.HasOne("ePracownik.Core.Models.DelegationAttachmentFile", "File")
                        .WithMany()
                        .HasForeignKey("FileId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentHistory", b =>
                {
                    // Attachment history goes with its attachment. The user link below is optional
                    // and does not cascade.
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
                    // Same as trip attachments: no cascade. A trip with extra cost rows cannot be
                    // deleted until those rows are removed or have DelegationTripId cleared.
                    b.HasOne("ePracownik.Core.Models.DelegationTrip")
                        .WithMany("Others")
                        .HasForeignKey("DelegationTripId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripWorkTime", b =>
                {
                    // Deleting a trip removes its work-time entries. The linked WorkTime rows
                    // stay.
                    b.HasOne("ePracownik.Core.Models.DelegationTrip", "DelegationTrip")
                        .WithMany("WorkTimes")
                        .HasForeignKey("DelegationTripId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Optional and without cascade: a WorkTime referenced by a trip work-time
                    // entry cannot be deleted while that entry still points at it.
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

                    // Dinners are removed when their user or company is deleted.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.File", b =>
                {
                    // Files keep existing after their creator is deleted only if EF has them
                    // loaded and nulls CreatedByUserId. Otherwise the user delete is refused.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "CreatedByUser")
                        .WithMany()
                        .HasForeignKey("CreatedByUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.FileHistory", b =>
                {
                    // Deleting a File removes its history.
                    b.HasOne("ePracownik.Core.Models.File", "File")
                        .WithMany("Histories")
                        .HasForeignKey("FileId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Restrict: a user with file history rows cannot be deleted. Deleting the File
                    // removes its history.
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

                    // One-to-one with the foreign key on FileManager, optional and without a
                    // database cascade. A File cannot be deleted while an entry still points at
                    // it, unless that entry is tracked and EF nulls its FileId.
                    b.HasOne("ePracownik.Core.Models.File", "File")
                        .WithOne("FileManager")
                        .HasForeignKey("ePracownik.Core.Models.FileManager", "FileId");

                    // Self-reference with no cascade. Deleting an entry that still has children is
                    // refused by the database. Children that are tracked get ParentId set to null
                    // instead, which moves them to the top level rather than deleting them.
                    b.HasOne("ePracownik.Core.Models.FileManager", "Parent")
                        .WithMany()
                        .HasForeignKey("ParentId");

                    // Deleting the user removes all their file manager entries.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Group", b =>
                {
                    // Groups are removed with their company, and their visibility and membership
                    // rows follow.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrAttributeToElement", b =>
                {
                    // Deleting the attribute model removes its link rows.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "Attribute")
                        .WithMany("Parents")
                        .HasForeignKey("AttributeId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Restrict on the grouped side: a component model with attributes cannot be
                    // deleted until the link rows are removed.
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

                    // Deleting the component model removes its contact row.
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
                    // Dictionary values are removed with their dictionary. User values that
                    // referenced them block that delete unless tracked.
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

                    // One-to-one, optional, foreign key on HrComponentModel, no cascade. A
                    // dictionary still linked to a model cannot be deleted unless that model is
                    // tracked, in which case EF nulls the link.
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                        .WithOne("HrComponentModel")
                        .HasForeignKey("ePracownik.Core.Models.HrComponentModel", "HrComponentDictionaryId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b =>
                {
                    // Optional user link with no cascade. A user with component rows cannot be
                    // deleted unless the rows are tracked, and then they remain with
                    // ApplicationUserId NULL.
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
                    // The dictionary value is optional with no cascade. Hidden or retired values
                    // must stay while user values still refer to them.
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
                    // Event definitions are removed with their company. Request types pointing at
                    // them follow the optional-link rule.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("HrEventDefinitions")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinitionConflict", b =>
                {
                    // Conflicts stay when their event definition is deleted only if they are
                    // tracked, in which case HrEventDefinitionId becomes NULL. Otherwise the
                    // delete is refused.
                    b.HasOne("ePracownik.Core.Models.HrEventDefinition")
                        .WithMany("Conflicts")
                        .HasForeignKey("HrEventDefinitionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.License", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId");

                    // Licenses are not deleted with their company. An untracked license blocks the
                    // company delete, and a tracked one is left with CompanyId NULL.
                    b.HasOne("ePracownik.Core.Models.Company")
                        .WithMany("Licenses")
                        .HasForeignKey("CompanyId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Log", b =>
                {
                    // Log rows are removed when their user or company is deleted, so the audit
                    // trail goes with them.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("Logs")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Log rows follow the company as well as the user.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("Logs")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.OrderedPermission", b =>
                {
                    // Permissions are removed with their company or Identity role. The self-link
                    // does not cascade.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                        .WithMany()
                        .HasForeignKey("IdentityRoleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Self-reference with no cascade. A permission that still has child
                    // permissions cannot be deleted unless the children are tracked and get
                    // OrderedPermissionId set to null.
                    b.HasOne("ePracownik.Core.Models.OrderedPermission")
                        .WithMany("Permissions")
                        .HasForeignKey("OrderedPermissionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PasswordConfig", b =>
                {
                    // One company can have several password configs: CompanyId has an index but no
                    // unique constraint.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PasswordHistory", b =>
                {
                    // Password history rows do not cascade with the user. Untracked rows block the
                    // user delete.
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
                    // Deleting a day removes its time definitions. The dictionary entries they use
                    // stay.
                    b.HasOne("ePracownik.Core.Models.PatternDay", "Day")
                        .WithMany("TimeDefinitions")
                        .HasForeignKey("DayId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Restrict: a dictionary entry used by any day time definition cannot be
                    // deleted. Deleting the day removes its definitions.
                    b.HasOne("ePracownik.Core.Models.PatternDayDictionary", "Dictionary")
                        .WithMany("Definitions")
                        .HasForeignKey("DictionaryId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", b =>
                {
                    // Restrict, unlike most company-owned tables here. Deleting a company does not
                    // remove its pattern periods, and the company delete is refused while any of
                    // them remain.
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

                    // Deleting the user removes their pattern assignments. Deleting the pattern
                    // period does the same.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("PatternPeriod")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodPatternDay", b =>
                {
                    // Deleting a pattern day removes its slots in every period. Deleting the
                    // period removes them as well.
                    b.HasOne("ePracownik.Core.Models.PatternDay", "PatternDay")
                        .WithMany("Periods")
                        .HasForeignKey("PatternDayId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.PatternPeriod", "PatternPeriod")
                        .WithMany("Days")
                        .HasForeignKey("PatternPeriodId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PayrollLog", b =>
                {
                    // Both links are optional with no cascade. A user appearing as subject or
                    // viewer in payroll logs cannot be deleted while untracked log rows remain.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Viewer")
                        .WithMany()
                        .HasForeignKey("ViewerId");
                });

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

            modelBuilder.Entity("ePracownik.Core.Models.SalaryConfigurationColumn", b =>
                {
                    // Section → column → row → element all cascade, so deleting a company's salary
                    // section removes the whole layout under it.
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
                    // Optional component link with no cascade. A component model used in a salary
                    // layout cannot be deleted while untracked elements still point at it.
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

            modelBuilder.Entity("ePracownik.Core.Models.Settlement", b =>
                {
                    // Optional acceptance role with no cascade. A role referenced by settlements
                    // or requests cannot be deleted while untracked rows still name it.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                        .WithMany()
                        .HasForeignKey("AcceptanceRoleId");

                    // ApplicationId refers to UserApplication. Settlements go when their request
                    // is deleted, and their acceptance history goes with them.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Settlements")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Settlements are removed with their company, their user, or their request.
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
                    // Optional role. Deleting it is refused while untracked history rows name it.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    b.HasOne("ePracownik.Core.Models.Settlement", "Settlement")
                        .WithMany("AcceptanceHistories")
                        .HasForeignKey("SettlementId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Restrict: a user who appears in any settlement acceptance history cannot be
                    // deleted until those rows are removed.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("SettlementAcceptanceHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Translation", b =>
                {
                    // Translations are removed with their company.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("EDictionaries")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.TwilioResponse", b =>
                {
                    // SMS responses are removed when the user or the company is deleted.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Removed with the company as well.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.TwoFactorAuthenticationToken", b =>
                {
                    // Two-factor tokens are removed with their user.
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

                    // Restrict: a user who is the current acceptor of any request cannot be
                    // deleted while those requests exist.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "AcceptanceUser")
                        .WithMany("AcceptanceApplications")
                        .HasForeignKey("AcceptanceUserId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Deleting a request type removes every request filed under it. Those requests
                    // in turn take their acceptance history, acceptance queue, e-mail log and
                    // settlements with them. The delete is still refused if one of them is another
                    // request's child, or if untracked attachment or deputy rows point at it.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("Applications")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // One-to-one with the foreign key on UserApplication. Deleting a Delegation
                    // does not cascade to the request. EF nulls DelegationId on tracked requests,
                    // and the database refuses the delete while untracked ones still point at it.
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithOne("UserApplication")
                        .HasForeignKey("ePracownik.Core.Models.UserApplication", "DelegationId");

                    // Restrict: a user named as deputy on any request cannot be deleted while
                    // those requests exist.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Deputy")
                        .WithMany("DeputyApplications")
                        .HasForeignKey("DeputyId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Restrict: a user who owns requests cannot be deleted until the requests are
                    // removed. Only deleting the Application definition removes requests by
                    // cascade.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Owner")
                        .WithMany("UserApplications")
                        .HasForeignKey("OwnerId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Requests are not deleted with their WorkTime. A WorkTime that still has
                    // requests cannot be deleted unless those requests are tracked and EF nulls
                    // WorkTimeId.
                    b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany("Applications")
                        .HasForeignKey("WorkTimeId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", b =>
                {
                    // Acceptance steps of one filed request. This ApplicationId refers to
                    // UserApplication, while ApplicationAcceptanceQueue.ApplicationId refers to
                    // the Application definition.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("AcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAttachment", b =>
                {
                    // Deleting the Attachment row removes the request attachments that use it.
                    b.HasOne("ePracownik.Core.Models.Attachment", "Attachment")
                        .WithMany()
                        .HasForeignKey("AttachmentId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // No cascade from the request. Attachment rows must be removed or detached
                    // before a request is deleted, otherwise the delete fails.
                    b.HasOne("ePracownik.Core.Models.UserApplication")
                        .WithMany("Attachments")
                        .HasForeignKey("UserApplicationId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", b =>
                {
                    // Restrict: a request cannot be deleted while it is still listed as another
                    // request's child. Remove the link row first. Together with the cascade on
                    // ParentId, deleting a parent leaves the child request itself in place.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Child")
                        .WithMany("Parents")
                        .HasForeignKey("ChildId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Deleting a parent request removes its parent–child link rows.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Parent")
                        .WithMany("Children")
                        .HasForeignKey("ParentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", b =>
                {
                    // Despite its name, ApplicationId here points at ApplicationEmailActivity.Id,
                    // not at Application or UserApplication. Tokens are removed when their e-mail
                    // activity row is deleted.
                    b.HasOne("ePracownik.Core.Models.ApplicationEmailActivity", "Application")
                        .WithMany("Tokens")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", b =>
                {
                    // No database cascade. A user with foreign-id rows cannot be deleted unless
                    // those rows are tracked and EF nulls ApplicationUserId.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany("ForeignIds")
                        .HasForeignKey("ApplicationUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b =>
                {
                    // Deleting the user removes the photo. LastUpdateUserId is a plain column, not
                    // a foreign key, so deleting that other user leaves the photo as it is.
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

                    // Deleting a user removes their work-time records, along with those records'
                    // change histories.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("WorkTimes")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeChangeHistory", b =>
                {
                    // The change author is optional. Deleting the WorkTime removes its change
                    // history, while deleting the author is refused for untracked rows.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");

                    b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany("ChangeHistories")
                        .HasForeignKey("WorkTimeId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeConfiguration", b =>
                {
                    // All four links are optional with no cascade. An Application chosen as the
                    // acceptance, early-exit, lateness or overtime type cannot be deleted until
                    // the configuration stops pointing at it.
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

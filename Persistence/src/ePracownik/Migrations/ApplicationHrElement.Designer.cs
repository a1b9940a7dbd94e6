using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    public partial class ApplicationHrElement : Migration
    {
        /// <summary>
        /// Records the whole entity model as it stands once this migration is applied: every table,
        /// column type, key, index and foreign key with its delete rule. Editing this method runs
        /// no SQL and changes no table.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Integer keys default to SQL Server IDENTITY columns, so their values are set by the
            // database and are only known after SaveChanges. Identifiers are limited to 128
            // characters, the SQL Server limit, and longer constraint or index names are shortened
            // to fit.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRole", b =>
                {
                    // String keys and indexed strings without a length are created as
                    // nvarchar(450) so they fit in an index key. Other strings without
                    // HasMaxLength become nvarchar(max).
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    // The stamp is compared in the WHERE clause of every UPDATE and DELETE. If
                    // another writer changed the role first, no row matches and SaveChanges throws
                    // a concurrency exception instead of overwriting.
                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken();

                    // HasMaxLength becomes the column size, which only the database enforces. A
                    // 257-character name makes SaveChanges fail with a truncation error, not a
                    // validation message.
                    b.Property<string>("Name")
                        .HasMaxLength(256);

                    b.Property<string>("NormalizedName")
                        .HasMaxLength(256);

                    b.HasKey("Id");

                    // Unique among non-null names only. Without the filter SQL Server would allow
                    // just one role with a null NormalizedName. A second role normalized to
                    // "ADMIN" is rejected.
                    b.HasIndex("NormalizedName")
                        .IsUnique()
                        .HasName("RoleNameIndex")
                        .HasFilter("[NormalizedName] IS NOT NULL");

                    b.ToTable("AspNetRoles");
                });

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

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
                {
                    b.Property<string>("LoginProvider");

                    b.Property<string>("ProviderKey");

                    b.Property<string>("ProviderDisplayName");

                    b.Property<string>("UserId")
                        .IsRequired();

                    // An external login (provider plus provider key) can belong to only one user.
                    // Linking it to a second account is rejected.
                    b.HasKey("LoginProvider", "ProviderKey");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetUserLogins");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("RoleId");

                    // The composite key prevents granting the same Identity role to a user twice.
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

                    // One value per user, provider and token name. Storing the same name again
                    // must update the existing row, because a second insert is rejected.
                    b.HasKey("UserId", "LoginProvider", "Name");

                    b.ToTable("AspNetUserTokens");
                });

            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<System.DateTime>("DateTime");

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

            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

                    // These norm, element and balance ids are plain int columns with no foreign
                    // key. The database does not check that they point at anything.
                    b.Property<int?>("DailyWorkingTimeNormElementId");

                    b.Property<int?>("DailyWorkingTimeNormParentId");

                    b.Property<int>("DateType");

                    b.Property<int?>("DelegationAdditionalDictionaryId");

                    b.Property<string>("DelegationAdditionalKey");

                    b.Property<int?>("DelegationDictionaryId");

                    // Rates are decimal(18, 4): four decimal places, so 0.8358 is kept exactly
                    // while a fifth digit is not. The per-trip amounts on DelegationTrips use only
                    // two places.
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

                    // HrElementId, HrElementParentId and the other *ParentId columns here are
                    // unchecked numbers as well; only HrEventDefinitionId (460) is a real foreign
                    // key.
                    b.Property<int?>("HrElementId");

                    b.Property<int?>("HrElementParentId");

                    b.Property<int?>("HrEventDefinitionId");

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

                    // Order is a smallint, so valid values run from -32768 to 32767.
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

                    // The key leaves out Order, so a role can appear at most once in one
                    // application's delegation path. Nothing stops two roles in the path from
                    // sharing the same Order value.
                    b.HasKey("ApplicationId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("ApplicationAcceptanceDelegationRolePath");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", b =>
                {
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    b.Property<int>("Order");

                    // The same rule applies: one row per application and role, and Order is not
                    // unique.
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

                    // The queue position is a smallint. Nothing makes two rows of one
                    // application's queue have different Order values.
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

                    // One row per application and role. Putting the same role at two steps of one
                    // path is rejected as a duplicate key.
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

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(254);

                    b.Property<short>("Order");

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

                    b.Property<int>("ApplicationId");

                    b.Property<int>("ApplicationRefId");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("ApplicationRefId");

                    b.ToTable("ApplicationMultipleCreateConfiguration");
                });

            // Separate from AspNetRoles. These roles reach Identity roles only through
            // ApplicationRolePermission rows. NormalizedName has no unique index, so two roles in
            // one company may carry the same name.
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

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<string>("ApplicationUserId");

                    // The composite key stops the same user from being added to the same
                    // ApplicationRole twice.
                    b.HasKey("ApplicationRoleId", "ApplicationUserId");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("ApplicationRoleApplicationUser");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<int>("HrComponentModelId");

                    b.Property<int>("ParentId");

                    // ParentId is part of the key but has no foreign key. The same role and
                    // component pair may be stored once per ParentId value, and the database does
                    // not check what ParentId refers to.
                    b.HasKey("ApplicationRoleId", "HrComponentModelId", "ParentId");

                    b.HasIndex("HrComponentModelId");

                    b.ToTable("ApplicationRoleHrComponentModel");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<string>("IdentityRoleId");

                    // An ApplicationRole maps to each Identity role at most once.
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

            // A user cannot be deleted while any Restrict link still points at them. These are
            // owner, accepter or deputy of a UserApplication; manager in ApplicationUserCompany or
            // ApplicationUserGroup; FileHistories; and SettlementAcceptanceHistory. Most other
            // dependents (claims, roles, work times, logs, photo) are deleted with the user.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUser", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AccessFailedCount");

                    b.Property<DateTime>("BirthDate");

                    b.Property<bool>("Blocked");

                    b.Property<DateTime?>("BlockedTo");

                    b.Property<int>("BlockedToCount");

                    // The concurrency token means two saves of the same user read with the same
                    // stamp cannot both succeed. The second one throws.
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

                    // The datetimeoffset column keeps the offset stored with the lockout end, not
                    // just the local time.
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

                    // The filtered unique index means each domain account maps to one user, while
                    // any number of users may have no domain account.
                    b.HasIndex("DomainUser")
                        .IsUnique()
                        .HasFilter("[DomainUser] IS NOT NULL");

                    // Not unique: several users may share the same normalized email, so a lookup
                    // by email can match more than one account.
                    b.HasIndex("NormalizedEmail")
                        .HasName("EmailIndex");

                    // User names are unique once normalized. The filter lets any number of users
                    // have no user name.
                    b.HasIndex("NormalizedUserName")
                        .IsUnique()
                        .HasName("UserNameIndex")
                        .HasFilter("[NormalizedUserName] IS NOT NULL");

                    // The custom user type is stored in the standard Identity users table, so the
                    // Identity user store reads and writes these extra columns in the same row.
                    b.ToTable("AspNetUsers");
                });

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

                    // One membership row per user per company. Per-company Email, PhoneNumber and
                    // UserName live here, apart from the AspNetUsers values.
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

                    // One membership row per user per group. Manager and deputy are held on that
                    // row, not on the group.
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

                    // IV, Key and Password are varbinary(max) columns with no length limit.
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

                    b.Property<int?>("DefinitionId");

                    b.Property<byte[]>("File");

                    // Size is a bigint, so sizes above the int limit of 2,147,483,647 bytes can be
                    // recorded.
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

                    // Definition names are capped at 50 characters, shorter than most name columns
                    // here (255).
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

                    // Token is required nvarchar(max). SQL Server cannot use an nvarchar(max)
                    // column as an index key.
                    b.Property<string>("Token")
                        .IsRequired();

                    b.HasKey("Id");

                    b.ToTable("BearerTokenBlacklist");
                });

            modelBuilder.Entity("ePracownik.Core.Models.BillingPeriod", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<DateTime>("Date");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("BillingPeriods");
                });

            modelBuilder.Entity("ePracownik.Core.Models.BillingPeriodApplicationUser", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId");

                    b.Property<int?>("BillingPeriodId");

                    // The balance is a double, with the same rounding behavior as other
                    // floating-point values.
                    b.Property<double>("OvertimeBalance");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.HasIndex("BillingPeriodId");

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

                    // Each application appears once per report configuration.
                    b.HasKey("CalendarReportConfigurationId", "ApplicationId");

                    b.HasIndex("ApplicationId");

                    b.ToTable("CalendarReportConfigurationApplication");
                });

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

                    b.Property<int>("BottomValue");

                    b.Property<Guid>("CompanyId");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.Property<string>("FontColor");

                    b.Property<short>("Lp");

                    // At most three characters. A shortcut such as "ABCD" is rejected on save.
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

                    // Each application appears once per table configuration.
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

                    // A user is a participant of a conversation at most once. Access is stored per
                    // participant.
                    b.HasKey("ConversationId", "UserId");

                    b.HasIndex("UserId");

                    b.ToTable("ChatConversationParticipants");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ChatMessage", b =>
                {
                    // The message key is a bigint identity, so it runs well past the int limit of
                    // 2,147,483,647 that the other tables' keys stop at.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ConversationId");

                    b.Property<DateTime>("CreatedDate");

                    // nvarchar allows at most 4000 as an explicit length, so a 4096 limit is
                    // created as nvarchar(max). The database does not stop a message longer than
                    // 4096 characters.
                    b.Property<string>("Message")
                        .HasMaxLength(4096);

                    b.Property<int>("MessageType");

                    b.Property<int>("Status");

                    // The same applies as for Message: the 4096 limit is larger than nvarchar
                    // allows, so the column is nvarchar(max) and the length is not enforced by the
                    // database.
                    b.Property<string>("SystemMessageArgument")
                        .HasMaxLength(4096);

                    b.Property<string>("UserId");

                    b.HasKey("Id");

                    b.HasIndex("ConversationId");

                    b.HasIndex("UserId");

                    b.ToTable("ChatMessages");
                });

            // Deleting a company cascades into most company-owned tables (categories, roles,
            // groups, logs, work times and others). It is refused while pattern periods still
            // exist (see 4420).
            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
                {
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

                    // These id columns on Company (norms, dinner element, Stanowisko, work norm)
                    // have no foreign keys. DefaultPeriodPatterId and WorkTimeConfigurationId are
                    // the only company columns linked to other tables.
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

                    // Unique and required, with no filter: no two companies may share a Name, and
                    // a second insert with an existing name fails.
                    b.HasIndex("Name")
                        .IsUnique();

                    // Shortcut is required and has no length, but because it is indexed it is
                    // created as nvarchar(450) and must be unique across all companies.
                    b.HasIndex("Shortcut")
                        .IsUnique();

                    // Filtered unique so that many companies can have no configuration while each
                    // configuration belongs to at most one company.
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

            modelBuilder.Entity("ePracownik.Core.Models.CompanyOvertimeConfiguration", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<int?>("DayCollectApplicationId");

                    b.Property<int?>("HourCollectApplicationId");

                    b.HasKey("Id");

                    // The unique index makes this one-to-one: at most one overtime configuration
                    // per company, and a second insert for the same company fails. It is removed
                    // together with its company.
                    b.HasIndex("CompanyId")
                        .IsUnique();

                    b.HasIndex("DayCollectApplicationId");

                    b.HasIndex("HourCollectApplicationId");

                    b.ToTable("CompanyOvertimeConfigurations");
                });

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

                    // Delegation amounts keep four decimal places, matching the rates copied from
                    // the Application definition (272–286).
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

                    // TotalCost keeps four decimal places, while the trip expenses it may be built
                    // from are stored with two (1728 onward).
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

                    // Attachment names are capped at 50 characters. A longer file name must be cut
                    // before saving or the insert fails.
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

                    // Stored with two decimal places. 12.345 cannot be kept exactly; only two
                    // decimals survive.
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

                    // time(0) keeps whole seconds only, so 08:30:15.7 does not come back
                    // unchanged. A TimeSpan of 24 hours or more, or a negative one, cannot be
                    // stored in a time column and fails on save.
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

                    // Entrance and Exit are times of day in whole seconds. A shift that ends after
                    // midnight cannot be written as an Exit of 24:00 or more.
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

                    // Filtered so that any number of entries may have no file (FileId null). An
                    // entry can link to at most one File, and a File to at most one entry, which
                    // makes the relationship at 4191 one-to-one.
                    b.HasIndex("FileId")
                        .IsUnique()
                        .HasFilter("[FileId] IS NOT NULL");

                    b.HasIndex("ParentId");

                    b.HasIndex("UserId");

                    // Names are unique per company and user regardless of ParentId. The same user
                    // cannot have two entries called "Docs" in one company, even in different
                    // folders.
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

                    b.Property<string>("ImportName")
                        .HasMaxLength(255);

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    // ParentGroupId has no foreign key. Deleting a group does not touch or block
                    // the groups whose ParentGroupId names it.
                    b.Property<int?>("ParentGroupId");

                    b.Property<bool>("VisibleForAll");

                    b.HasKey("Id");

                    // ForeignId is unique within a company. Groups with a null ForeignId are left
                    // out by the filter, so any number of them may exist.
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

                    // Unique, so each HrComponentModel has at most one contact entry. That entry
                    // is deleted with its model (see 4232).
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

                    // Filtered unique on a nullable key, so many components may have no dictionary
                    // while one dictionary belongs to at most one component. This backs the
                    // one-to-one link at 4261.
                    b.HasIndex("HrComponentDictionaryId")
                        .IsUnique()
                        .HasFilter("[HrComponentDictionaryId] IS NOT NULL");

                    // ElementId is unique within a company. Components with a null ElementId are
                    // not constrained.
                    b.HasIndex("CompanyId", "ElementId")
                        .IsUnique()
                        .HasFilter("[ElementId] IS NOT NULL");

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

                    // The filter only tests ApplicationUserId. Rows with a user may hold each
                    // component once, while rows without a user are not limited at all.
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

                    // Guid is an ordinary column here, not part of the key, and is not generated.
                    b.Property<Guid>("Guid");

                    b.Property<int?>("HrComponentDictionaryValueId");

                    b.Property<int>("HrComponentUserId");

                    b.Property<int>("OperationType");

                    // ParentId is a plain column without a foreign key, so deleting the row it
                    // names leaves this value in place.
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

                    // Table name "Jobs". Hour, Minute, StartDay and EndDay are plain int columns
                    // with no range check in the schema.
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

                    // JobId is a Guid with no foreign key. It cannot hold a Jobs.Id, which is an
                    // int identity.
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

                    // A fixed nvarchar(10) column. An operation type of 11 or more characters
                    // makes the insert fail, which loses the log entry itself.
                    b.Property<string>("OperationType")
                        .IsRequired()
                        .HasColumnType("nvarchar(10)");

                    b.Property<string>("Source")
                        .IsRequired();

                    b.Property<string>("StackTrace");

                    // Also nvarchar(10). Any status text written here must fit in ten characters.
                    b.Property<string>("Status")
                        .IsRequired()
                        .HasColumnType("nvarchar(10)");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationUserId");

                    b.HasIndex("CompanyId");

                    b.ToTable("Logs");
                });

            modelBuilder.Entity("ePracownik.Core.Models.MigrationHelper", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<bool>("ApplicationFixErpStatus");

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

                    b.Property<DateTime>("CreatedDate");

                    b.Property<DateTime>("Day");

                    // This is a double, so values are approximate. Compare with a tolerance rather
                    // than for exact equality.
                    b.Property<double>("MillisecondsToWork");

                    b.Property<string>("UserId");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("UserId");

                    // The Overtime class is stored in the ApplicationUserOvertimes table. Queries
                    // written in SQL must use that name.
                    b.ToTable("ApplicationUserOvertimes");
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

            modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("DayId");

                    b.Property<int>("DictionaryId");

                    // Without a column type these become time(7), which keeps sub-second
                    // precision. They are still limited to values below 24 hours.
                    b.Property<TimeSpan>("EndTime");

                    b.Property<int>("Index");

                    b.Property<TimeSpan>("StartTime");

                    // This nullable long may be empty. No unit is stored with it.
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

                    // The key includes Guid, so the same user can be assigned to the same pattern
                    // period several times, for example with different start dates. Guid is not
                    // generated here; the caller must give each assignment a distinct value or the
                    // insert is rejected as a duplicate key.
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

                    // Guid is part of the key, so one PatternDay can appear more than once in a
                    // period, for example at different Index positions. The caller supplies the
                    // Guid; it is not generated.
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

                    b.Property<int>("BasePeriodDateId");

                    b.Property<Guid>("CompanyId");

                    b.Property<int>("ComponentModelId");

                    b.Property<DateTime>("LastModifiedDate");

                    b.Property<int>("PeriodId");

                    b.Property<int>("PeriodNameDictionaryId");

                    b.Property<int>("TaxPeriodDateId");

                    b.Property<string>("UserId")
                        .IsRequired();

                    // The payroll amount is stored as a double, not as decimal like the delegation
                    // amounts. Fractional values may not round-trip exactly.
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

                    // Discriminator is mapped here as an ordinary string column.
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

                    // ParentId is not linked to any table here. Only HrComponentId and
                    // SalaryConfigurationRowId are checked by the database.
                    b.Property<int?>("ParentId");

                    b.Property<int>("SalaryConfigurationRowId");

                    b.Property<int>("Type");

                    b.HasKey("Id");

                    b.HasIndex("HrComponentId");

                    b.HasIndex("SalaryConfigurationRowId");

                    // SalaryConfigurationRowElement rows live in a table named
                    // SalaryConfigurationColumnElements. Raw SQL has to use the table name, not
                    // the class name.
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

                    // decimal(6, 2) holds at most 9999.99. A rate of 10000 overflows and the save
                    // fails, and a third decimal place is not kept.
                    b.Property<decimal>("RatePerHour")
                        .HasColumnType("decimal(6, 2)");

                    b.Property<int>("Status");

                    // Same time(0) rule: whole seconds, and never 24:00 or more.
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

                    // Key and NormalizedKey are required but not indexed. Both are nvarchar(max),
                    // and duplicates within one company are not rejected.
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

                    b.Property<int?>("AcceptanceRoleId");

                    b.Property<string>("AcceptanceStep");

                    b.Property<string>("AcceptanceUserId");

                    b.Property<int>("ApplicationId");

                    b.Property<int?>("CalendarDays");

                    // CompanyId is nullable on requests. A request may carry no company, and the
                    // company link (4621) uses the default optional rule.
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

                    // ErpStatus and Status (3167) are required strings on requests. An insert
                    // without them fails even though other status columns in this model are ints.
                    b.Property<string>("ErpStatus")
                        .IsRequired();

                    b.Property<int?>("GroupId");

                    b.Property<Guid?>("Guid");

                    b.Property<double?>("Latitude");

                    b.Property<double?>("Longitude");

                    // OwnerId is required, so every request has an owner. Because of the Restrict
                    // link at 4642, that owner cannot be deleted while the request exists.
                    b.Property<string>("OwnerId")
                        .IsRequired();

                    b.Property<double?>("PlannedWorkDays");

                    b.Property<DateTime>("StartDate");

                    b.Property<DateTime?>("StartTime");

                    b.Property<string>("Status")
                        .IsRequired();

                    b.Property<string>("Substantiation")
                        .HasMaxLength(255);

                    // Nullable time(0) columns. A request may leave both times empty, but a value,
                    // when given, must be under 24 hours.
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

                    // One request per Delegation, which backs the one-to-one link at 4629. Any
                    // number of requests may have no delegation.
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

                    // FileName is required with no length limit (nvarchar(max)). This differs from
                    // the 50-character names on the definition and delegation attachment tables.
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

                    b.HasKey("ParentId", "ChildId");

                    b.HasIndex("ChildId");

                    b.ToTable("UserApplicationChild");
                });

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

                    // The pair is unique, not ForeignId alone. Foreign id 17 can map to only one
                    // user in a given company, but the same 17 can be used again in another
                    // company. The index is not filtered; ForeignId is never null.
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

                    // Unique, so a user has at most one photo row, and it is deleted with the user
                    // (4702).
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

                    // Entrance, Exit and their Original copies are whole-second times of day. An
                    // empty value is allowed and is stored as NULL, not as midnight.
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

                    b.Property<int?>("OvertimeId");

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

                    b.HasIndex("OvertimeId");

                    b.HasIndex("UserId");

                    b.ToTable("WorkTimes");
                });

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

                    b.Property<DateTime?>("StartDate");

                    b.HasKey("Id");

                    b.ToTable("WorkTimeBackground");
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeChangeHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<DateTime>("CreatedDate");

                    // Before and after values are stored with whole-second precision. A change
                    // that differs only by fractional seconds compares equal once saved.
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

                    // CompanyId is unique but takes part in no relationship in this model. The
                    // database allows at most one configuration row per company id and checks
                    // nothing else about it.
                    b.HasIndex("CompanyId")
                        .IsUnique();

                    b.HasIndex("EarlyExitApplicationId");

                    b.HasIndex("LatenessApplicationId");

                    b.HasIndex("OvertimeApplicationId");

                    b.ToTable("WorkTimeConfigurations");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    // Deleting an Identity role removes its claims, and through 3557 its user
                    // assignments.
                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
                {
                    // The Identity claims, logins, user-role rows and tokens (3549–3570) all
                    // cascade, so they disappear with the user.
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
                    // History belongs to its Delegation and to the acting user (3587). Deleting
                    // either one removes the entries.
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("Histories")
                        .HasForeignKey("DelegationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // An optional link with no delete rule, so the default applies. History rows
                    // loaded in the context get RoleId set to null when the role is deleted. Rows
                    // that are not loaded make the database refuse the delete. Every optional link
                    // below without OnDelete behaves the same way.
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
                    // "Application" here is a UserApplication, meaning a filed request, not the
                    // Application definition. Deleting the request removes its acceptance history.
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
                    // Extra permissions are deleted when either the user, the company (3617) or
                    // the Identity role (3622) is deleted.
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
                    // Deleting a category deletes its Applications. Through 4616 it also deletes
                    // every UserApplication filed against them. The Restrict links into
                    // Applications (3737, 3750, 3810) can make that delete fail.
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

                    // Companies reach this table both through ApplicationRole and through
                    // ApplicationCategory → Application, so only one side may cascade. A role that
                    // still appears in any delegation acceptance path cannot be deleted.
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

                    // Restrict for the same two-path reason as the other role paths. A role used
                    // in any work-time acceptance path cannot be deleted until it is taken out of
                    // that path.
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

                    // Restrict keeps a single cascade path from Companies. Deleting an
                    // ApplicationRole fails while it is still a step in any application's
                    // acceptance path.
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
                    // ApplicationId is a UserApplication key. Email activity rows go away with the
                    // request they belong to.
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
                    // Companies already cascade into this table through Group and through
                    // ApplicationCategory → Application. Making this link Cascade as well would
                    // give SQL Server a second cascade path, which it refuses when creating the
                    // key. Deleting an Application is therefore refused while any group visibility
                    // row points at it.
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
                    // Both ends are Applications, so one side has to stay Restrict to avoid two
                    // cascade paths from Applications into this table. Deleting the referenced
                    // application (ApplicationRefId) removes these rows. Deleting the owning
                    // application (ApplicationId) is refused while any row still names it.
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

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                        .WithMany("HrComponents")
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Companies reach this table through ApplicationRole and through
                    // HrComponentModel, so the component side stays Restrict. A component still
                    // granted to any role cannot be deleted.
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
                    // Companies already reach this table through ApplicationRole and through
                    // ApplicationCategory → Application, so this side stays Restrict. Remove the
                    // visibility rows before deleting an Application.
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

                    // ApplicationUserId already cascades from AspNetUsers, so a second cascading
                    // key from the same table is not allowed. A user who is still the manager on
                    // any membership row cannot be deleted.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Manager")
                        .WithMany("CompanyRefsWhereIAmManager")
                        .HasForeignKey("ManagerId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", b =>
                {
                    // ApplicationId refers to a UserApplication, and the link is optional with the
                    // default rule. Deleting that request nulls the column on loaded deputy rows,
                    // or is refused while unloaded ones point at it.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany()
                        .HasForeignKey("ApplicationId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("ReplacesUsers")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Both key columns are nullable, and SQL Server checks a composite foreign key
                    // only when every column has a value. A row with just one of the two set is
                    // not checked against ApplicationUserCompany at all.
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

                    // An optional link with no delete rule: rows loaded in the context get
                    // DeputyId set to null when the deputy user is deleted. Rows that are not
                    // loaded make the database refuse the delete.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "DeputyRef")
                        .WithMany("GroupsWhereIAmDeputy")
                        .HasForeignKey("DeputyId");

                    b.HasOne("ePracownik.Core.Models.Group", "Group")
                        .WithMany("Users")
                        .HasForeignKey("GroupId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // A third key from this table to AspNetUsers. Only the member side cascades,
                    // so a user who is still the manager of any group membership cannot be
                    // deleted.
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
                    // Both ends are CalendarReportConfigurations, so only the SubConfiguration
                    // side may cascade. Deleting a configuration removes the rows where it is the
                    // sub-configuration. It cannot be deleted while it is still the parent of any
                    // row.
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
                    // Both ends are CalendarTableConfigurations, so only the SubConfiguration side
                    // may cascade. A configuration that is still the parent of a ref row cannot be
                    // deleted until those rows are gone.
                    b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "Configuration")
                        .WithMany("SubConfigurations")
                        .HasForeignKey("ConfigurationId")
                        .OnDelete(DeleteBehavior.Restrict);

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
                    b.HasOne("ePracownik.Core.Models.PatternPeriod", "DefaultPeriodPatter")
                        .WithMany()
                        .HasForeignKey("DefaultPeriodPatterId");

                    // The key is on the Company side (WorkTimeConfigurationId), with no delete
                    // rule. A configuration still referenced by a loaded company gets that
                    // company's id cleared on delete. An unloaded company blocks the delete.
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
                    // This is a one-to-one link on CompanyId, deleted with its company.
                    // DayCollectApplication and HourCollectApplication are optional links with the
                    // default rule.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithOne("OvertimeConfiguration")
                        .HasForeignKey("ePracownik.Core.Models.CompanyOvertimeConfiguration", "CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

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
                    // The acceptance queue is removed with its Delegation.
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("DelegationAcceptanceQueues")
                        .HasForeignKey("DelegationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachment", b =>
                {
                    // The link to the trip has no delete rule. Deleting a trip, directly or
                    // through its Delegation's cascade, nulls DelegationTripId on loaded
                    // attachments and is refused if unloaded attachments still point at it.
                    b.HasOne("ePracownik.Core.Models.DelegationTrip")
                        .WithMany("Attachments")
                        .HasForeignKey("DelegationTripId");

                    // Many attachments may share one DelegationAttachmentFile. Deleting that file
                    // row deletes every attachment that references it.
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
                    // Trips, and through them their work-time rows (4141), are deleted with their
                    // Delegation.
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("DelegationTrips")
                        .HasForeignKey("DelegationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.DelegationTripOther", b =>
                {
                    // This uses the same optional rule as trip attachments. Other-cost rows keep a
                    // trip from being deleted unless they are loaded, and then they are left with
                    // a null DelegationTripId.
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

                    // Restrict, so a user with any file history entries cannot be deleted until
                    // those entries are removed. The same entries are still removed when their
                    // File is deleted (4173).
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

                    // This is a one-to-one link on the FileManager side, with no delete rule.
                    // Deleting a File with its entry loaded clears FileId. Otherwise the delete is
                    // refused.
                    b.HasOne("ePracownik.Core.Models.File", "File")
                        .WithOne("FileManager")
                        .HasForeignKey("ePracownik.Core.Models.FileManager", "FileId");

                    // Folders reference their parent without a delete rule. Deleting a folder
                    // whose children are loaded sets their ParentId to null, which moves them to
                    // the top level. If the children are not loaded, the delete is refused.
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
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "Attribute")
                        .WithMany("Parents")
                        .HasForeignKey("AttributeId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Both links point at HrComponentModels, so only the Attribute side cascades.
                    // A component that is still the GroupedElement of any row cannot be deleted
                    // until those rows are removed.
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

                    // This is a one-to-one link that is required on the contact side. Deleting the
                    // HrComponentModel deletes its contact entry.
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

                    // This is an optional one-to-one link (see the filtered unique index at 2159).
                    // Deleting a dictionary clears HrComponentDictionaryId on loaded components
                    // and is refused otherwise.
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                        .WithOne("HrComponentModel")
                        .HasForeignKey("ePracownik.Core.Models.HrComponentModel", "HrComponentDictionaryId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b =>
                {
                    // The user link is optional. Component rows can exist without a user, and
                    // those rows are outside the uniqueness rule at 2184.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("HrComponentContactUsers")
                        .HasForeignKey("ApplicationUserId");

                    // Deleting a component model removes each user's row for it and, through 4284,
                    // all of that row's values.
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

            modelBuilder.Entity("ePracownik.Core.Models.Job", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.JobCron", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Job", "Job")
                        .WithMany("Crons")
                        .HasForeignKey("JobId")
                        .OnDelete(DeleteBehavior.Cascade);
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

                    // This is a self-reference on OrderedPermissions with the default optional
                    // rule. Loaded children lose their OrderedPermissionId when the parent is
                    // deleted, and unloaded ones block the delete.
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

                    // Companies reach this table through PatternDay and through
                    // PatternDayDictionary, so the dictionary side stays Restrict. A dictionary
                    // entry used by any time definition cannot be deleted.
                    b.HasOne("ePracownik.Core.Models.PatternDayDictionary", "Dictionary")
                        .WithMany("Definitions")
                        .HasForeignKey("DictionaryId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", b =>
                {
                    // This is the only company link shown here that does not cascade. Companies
                    // already reach PatternPeriodPatternDay through PatternDay, and a second path
                    // through PatternPeriod would be refused. A company cannot be deleted while it
                    // still has pattern periods. Deleting those periods first cascades to their
                    // user assignments and day rows.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("PatternPeriods")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            // PatternPeriodId, UserId and Guid together form the key. See 2666 for why Guid is
            // needed.
            modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodApplicationUser", b =>
                {
                    // Assignments are removed when either the pattern period (here) or the user
                    // (4433) is deleted.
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
                    // A day row is removed when either its PatternDay or its PatternPeriod is
                    // deleted.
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
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Viewer")
                        .WithMany()
                        .HasForeignKey("ViewerId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.PayrollValue", b =>
                {
                    // Three separate links (BasePeriodDate, TaxPeriodDate, ZusPeriodDate) go to
                    // the same PayrollValuePeriodDictionaries table. One period row can be shared
                    // by any or all of them.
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

                    // ApplicationId is a UserApplication key, not an Application definition key.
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

                    // Users already cascade into Settlements, and Settlements cascade into this
                    // table, so a direct cascade from users would be a second path. A user who
                    // appears in any settlement acceptance entry cannot be deleted until those
                    // entries are gone.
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

                    // Three links go from UserApplications to AspNetUsers (AcceptanceUser, Deputy,
                    // Owner), and none of them cascades. A user cannot be deleted while they own,
                    // accept or stand in for any request.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "AcceptanceUser")
                        .WithMany("AcceptanceApplications")
                        .HasForeignKey("AcceptanceUserId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Removing an Application definition removes every request filed against it,
                    // along with the requests' acceptance history, emails, queue rows and
                    // settlements.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("Applications")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId");

                    b.HasOne("ePracownik.Core.Models.ChatConversation", "Conversation")
                        .WithMany()
                        .HasForeignKey("ConversationId");

                    // The foreign key sits on the request side. Deleting a Delegation with the
                    // request loaded nulls DelegationId; otherwise the delete is refused.
                    b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithOne("UserApplication")
                        .HasForeignKey("ePracownik.Core.Models.UserApplication", "DelegationId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Deputy")
                        .WithMany("DeputyApplications")
                        .HasForeignKey("DeputyId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("ePracownik.Core.Models.Group", "Group")
                        .WithMany()
                        .HasForeignKey("GroupId");

                    // The owner is required (OwnerId), and the link is Restrict. Deleting a user
                    // therefore never removes their requests; the delete is refused instead.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Owner")
                        .WithMany("UserApplications")
                        .HasForeignKey("OwnerId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // The link to the work time is optional. Requests outlive a deleted WorkTime
                    // only when they are loaded so that WorkTimeId can be set to null first.
                    b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany("Applications")
                        .HasForeignKey("WorkTimeId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", b =>
                {
                    // This queue hangs off a filed UserApplication. ApplicationAcceptanceQueue, by
                    // contrast, hangs off the Application definition.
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

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", b =>
                {
                    // Both keys point at UserApplications, so only one of them may cascade: SQL
                    // Server will not create a foreign key that adds a second cascade path from
                    // the same table. Deleting a parent removes its link rows. Deleting an
                    // application that is still listed as a child is refused until the link row is
                    // removed.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Child")
                        .WithMany("Parents")
                        .HasForeignKey("ChildId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // The parent side carries the cascade, so removing a parent request drops its
                    // links to children but leaves the child requests themselves in place.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Parent")
                        .WithMany("Children")
                        .HasForeignKey("ParentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", b =>
                {
                    // Despite its name, ApplicationId points at ApplicationEmailActivity rows, not
                    // at UserApplications or Applications. Deleting an email activity removes its
                    // tokens.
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
                    // This is a one-to-one link, deleted with the user. It matches the unique
                    // index at 3342.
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

                    // The link to Overtime is optional, with the default rule. Deleting an
                    // overtime record nulls OvertimeId on loaded work times and is refused while
                    // unloaded ones reference it.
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

                    // Change history is kept only as long as its WorkTime. Deleting the work time
                    // removes every history row for it.
                    b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany("ChangeHistories")
                        .HasForeignKey("WorkTimeId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTimeConfiguration", b =>
                {
                    // All five application links are optional with the default rule. An
                    // Application used by a loaded configuration has that slot cleared on delete.
                    // If the configuration is not loaded, the delete is refused.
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

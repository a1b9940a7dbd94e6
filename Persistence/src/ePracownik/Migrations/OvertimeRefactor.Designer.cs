namespace ePracownik.Migrations
{
    using System;
    using Persistence.Database;

    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    
    public partial class OvertimeRefactor : Migration
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            modelBuilder
                .Entity("Microsoft.AspNetCore.Identity.IdentityRole", novelle =>
                {
                    novelle
                        .Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    novelle
                        .Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken();

                    novelle
                        .Property<string>("Name")
                        .HasMaxLength(256);

                    novelle
                        .Property<string>("NormalizedName")
                        .HasMaxLength(256);

                    novelle.HasKey("Id");

                    novelle
                        .HasIndex("NormalizedName")
                        .IsUnique()
                        .HasName("RoleNameIndex")
                        .HasFilter("[NormalizedName] IS NOT NULL");

                    novelle.ToTable("AspNetRoles");
                });

            modelBuilder
                .Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("ClaimType");

                    novelle
                        .Property<string>("ClaimValue");

                    novelle
                        .Property<string>("RoleId")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.HasIndex("RoleId");

                    novelle.ToTable("AspNetRoleClaims");
                });

            modelBuilder
                .Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("ClaimType");

                    novelle
                        .Property<string>("ClaimValue");

                    novelle
                        .Property<string>("UserId")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.HasIndex("UserId");

                    novelle.ToTable("AspNetUserClaims");
                });

            modelBuilder
                .Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", novelle =>
                {
                    novelle
                        .Property<string>("LoginProvider");

                    novelle
                        .Property<string>("ProviderKey");

                    novelle
                        .Property<string>("ProviderDisplayName");

                    novelle
                        .Property<string>("UserId")
                        .IsRequired();

                    novelle.HasKey("LoginProvider", "ProviderKey");

                    novelle.HasIndex("UserId");

                    novelle.ToTable("AspNetUserLogins");
                });

            modelBuilder
                .Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", novelle =>
                {
                    novelle
                        .Property<string>("UserId");

                    novelle
                        .Property<string>("RoleId");

                    novelle.HasKey("UserId", "RoleId");

                    novelle.HasIndex("RoleId");

                    novelle.ToTable("AspNetUserRoles");
                });

            modelBuilder
                .Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", novelle =>
                {
                    novelle
                        .Property<string>("UserId");

                    novelle
                        .Property<string>("LoginProvider");

                    novelle
                        .Property<string>("Name");

                    novelle
                        .Property<string>("Value");

                    novelle.HasKey("UserId", "LoginProvider", "Name");

                    novelle.ToTable("AspNetUserTokens");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<DateTime>("DateTime");

                    novelle
                        .Property<int>("DelegationId");

                    novelle
                        .Property<string>("Note")
                        .HasMaxLength(255);

                    novelle
                        .Property<int?>("RoleId");

                    novelle
                        .Property<int>("Status");

                    novelle
                        .Property<string>("UserId")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.HasIndex("DelegationId");

                    novelle.HasIndex("RoleId");

                    novelle.HasIndex("UserId");

                    novelle.ToTable("AcceptanceDelegationHistory");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.AcceptanceHistory", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("ApplicationId");

                    novelle
                        .Property<DateTime>("DateTime");

                    novelle
                        .Property<string>("Note")
                        .HasMaxLength(255);

                    novelle
                        .Property<int?>("RoleId");

                    novelle
                        .Property<int>("Status");

                    novelle
                        .Property<string>("UserId")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationId");

                    novelle.HasIndex("RoleId");

                    novelle.HasIndex("UserId");

                    novelle.ToTable("AcceptanceHistories");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.AdditionalUserPermission", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("ApplicationUserId")
                        .IsRequired();

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<string>("IdentityRoleId")
                        .IsRequired();

                    novelle
                        .Property<bool>("IsParent");

                    novelle
                        .Property<string>("Name")
                        .HasMaxLength(255);

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationUserId");

                    novelle.HasIndex("CompanyId");

                    novelle.HasIndex("IdentityRoleId");

                    novelle.ToTable("AdditionalUserPermissions");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Application", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("AcceptanceType");

                    novelle
                        .Property<bool>("BlockFriday");

                    novelle
                        .Property<bool>("BlockMonday");

                    novelle
                        .Property<bool>("BlockSaturday");

                    novelle
                        .Property<bool>("BlockSunday");

                    novelle
                        .Property<bool>("BlockThursday");

                    novelle
                        .Property<bool>("BlockTuesday");

                    novelle
                        .Property<bool>("BlockWednesday");

                    novelle
                        .Property<int>("CalculationType");

                    novelle
                        .Property<bool>("CantCreateForMySelf");

                    novelle
                        .Property<int>("CategoryId");

                    novelle
                        .Property<string>("Color");

                    novelle
                        .Property<int?>("DailyWorkingTimeNormElementId");

                    novelle
                        .Property<int?>("DailyWorkingTimeNormParentId");

                    novelle
                        .Property<int>("DateType");

                    novelle
                        .Property<int?>("DelegationAdditionalDictionaryId");

                    novelle
                        .Property<string>("DelegationAdditionalKey");

                    novelle
                        .Property<int?>("DelegationDictionaryId");

                    novelle
                        .Property<decimal>("DelegationDietAmount")
                        .HasColumnType("decimal(18, 4)");

                    novelle
                        .Property<int?>("DelegationElementId");

                    novelle
                        .Property<decimal>("DelegationKmCarBiggerAmount")
                        .HasColumnType("decimal(18, 4)");

                    novelle
                        .Property<decimal>("DelegationKmCarSmallerAmount")
                        .HasColumnType("decimal(18, 4)");

                    novelle
                        .Property<decimal>("DelegationKmMopedAmount")
                        .HasColumnType("decimal(18, 4)");

                    novelle
                        .Property<decimal>("DelegationKmMotorcycleAmount")
                        .HasColumnType("decimal(18, 4)");

                    novelle
                        .Property<int>("DeputiesGetUserListAccess");

                    novelle
                        .Property<bool>("DeputyAcceptanceRequired");

                    novelle
                        .Property<int>("DeputyAccess");

                    novelle
                        .Property<string>("Description")
                        .HasMaxLength(254);

                    novelle
                        .Property<string>("EmailHtmlAcceptanceDeputy");

                    novelle
                        .Property<bool>("EmailHtmlAcceptanceDeputyDisabled");

                    novelle
                        .Property<string>("EmailHtmlAcceptanceDeputyForce");

                    novelle
                        .Property<bool>("EmailHtmlAcceptanceDeputyForceDisabled");

                    novelle
                        .Property<string>("EmailHtmlAcceptanceDeputyForceSubTitle");

                    novelle
                        .Property<string>("EmailHtmlAcceptanceDeputyForceTitle");

                    novelle
                        .Property<string>("EmailHtmlAcceptanceDeputySubTitle");

                    novelle
                        .Property<string>("EmailHtmlAcceptanceDeputyTitle");

                    novelle
                        .Property<string>("EmailHtmlAcceptanceUser");

                    novelle
                        .Property<bool>("EmailHtmlAcceptanceUserDisabled");

                    novelle
                        .Property<string>("EmailHtmlAcceptanceUserSubTitle");

                    novelle
                        .Property<string>("EmailHtmlAcceptanceUserTitle");

                    novelle
                        .Property<string>("EmailHtmlAcceptanceUserWithoutLastAcceptancePerson");

                    novelle
                        .Property<bool>("EmailHtmlAcceptanceUserWithoutLastAcceptancePersonDisabled");

                    novelle
                        .Property<string>("EmailHtmlAcceptanceUserWithoutLastAcceptancePersonSubTitle");

                    novelle
                        .Property<string>("EmailHtmlAcceptanceUserWithoutLastAcceptancePersonTitle");

                    novelle
                        .Property<string>("EmailHtmlCanceled");

                    novelle
                        .Property<bool>("EmailHtmlCanceledDisabled");

                    novelle
                        .Property<string>("EmailHtmlCanceledSubTitle");

                    novelle
                        .Property<string>("EmailHtmlCanceledTitle");

                    novelle
                        .Property<string>("EmailHtmlDeputyAccepted");

                    novelle
                        .Property<bool>("EmailHtmlDeputyAcceptedDisabled");

                    novelle
                        .Property<string>("EmailHtmlDeputyAcceptedSubTitle");

                    novelle
                        .Property<string>("EmailHtmlDeputyAcceptedTitle");

                    novelle
                        .Property<string>("EmailHtmlOwnerEnd");

                    novelle
                        .Property<bool>("EmailHtmlOwnerEndDisabled");

                    novelle
                        .Property<string>("EmailHtmlOwnerEndSubTitle");

                    novelle
                        .Property<string>("EmailHtmlOwnerEndTitle");

                    novelle
                        .Property<string>("EmailHtmlOwnerStart");

                    novelle
                        .Property<bool>("EmailHtmlOwnerStartDisabled");

                    novelle
                        .Property<string>("EmailHtmlOwnerStartNoDeputy");

                    novelle
                        .Property<bool>("EmailHtmlOwnerStartNoDeputyDisabled");

                    novelle
                        .Property<string>("EmailHtmlOwnerStartNoDeputySubTitle");

                    novelle
                        .Property<string>("EmailHtmlOwnerStartNoDeputyTitle");

                    novelle
                        .Property<string>("EmailHtmlOwnerStartSubTitle");

                    novelle
                        .Property<string>("EmailHtmlOwnerStartTitle");

                    novelle
                        .Property<string>("EmailHtmlRejected");

                    novelle
                        .Property<bool>("EmailHtmlRejectedDisabled");

                    novelle
                        .Property<string>("EmailHtmlRejectedSubTitle");

                    novelle
                        .Property<string>("EmailHtmlRejectedTitle");

                    novelle
                        .Property<string>("EmailHtmlRemovedFromErp");

                    novelle
                        .Property<bool>("EmailHtmlRemovedFromErpDisabled");

                    novelle
                        .Property<string>("EmailHtmlRemovedFromErpSubTitle");

                    novelle
                        .Property<string>("EmailHtmlRemovedFromErpTitle");

                    novelle
                        .Property<string>("EmailHtmlSentToErp");

                    novelle
                        .Property<bool>("EmailHtmlSentToErpDisabled");

                    novelle
                        .Property<string>("EmailHtmlSentToErpSubTitle");

                    novelle
                        .Property<string>("EmailHtmlSentToErpTitle");

                    novelle
                        .Property<int?>("HrEventDefinitionId");

                    novelle
                        .Property<string>("Icon")
                        .HasMaxLength(254);

                    novelle
                        .Property<string>("ImportScheduleName");

                    novelle
                        .Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(254);

                    novelle
                        .Property<bool>("NotEarlierThanTheCurrentMonth");

                    novelle
                        .Property<int>("NoteAcceptance");

                    novelle
                        .Property<int>("NoteReject");

                    novelle
                        .Property<int?>("NumberOfDaysBack");

                    novelle
                        .Property<string>("PrintHtml");

                    novelle
                        .Property<string>("Shortcut")
                        .HasMaxLength(254);

                    novelle
                        .Property<bool>("ShowConflicts");

                    novelle
                        .Property<bool>("ShowValueField");

                    novelle
                        .Property<int?>("StartDateFilter");

                    novelle
                        .Property<int>("SubstantiationAccess");

                    novelle
                        .Property<bool>("TimeRequired");

                    novelle
                        .Property<bool>("UseDelegations");

                    novelle
                        .Property<bool>("UseEmailService");

                    novelle
                        .Property<bool>("UsePrint");

                    novelle
                        .Property<bool>("UseSettlements");

                    novelle
                        .Property<int?>("VacationBalanceId");

                    novelle
                        .Property<int?>("VacationBalanceParentId");

                    novelle
                        .Property<bool>("WorkTimeConflict");

                    novelle.HasKey("Id");

                    novelle.HasIndex("CategoryId");

                    novelle.HasIndex("DelegationAdditionalDictionaryId");

                    novelle.HasIndex("DelegationDictionaryId");

                    novelle.HasIndex("HrEventDefinitionId");

                    novelle.ToTable("Applications");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationRolePath", novelle =>
                {
                    novelle
                        .Property<int>("ApplicationId");

                    novelle
                        .Property<int>("RoleId");

                    novelle
                        .Property<int>("Order");

                    novelle.HasKey("ApplicationId", "RoleId");

                    novelle.HasIndex("RoleId");

                    novelle.ToTable("ApplicationAcceptanceDelegationRolePath");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", novelle =>
                {
                    novelle
                        .Property<int>("ApplicationId");

                    novelle
                        .Property<int>("RoleId");

                    novelle
                        .Property<int>("Order");

                    novelle.HasKey("ApplicationId", "RoleId");

                    novelle.HasIndex("RoleId");

                    novelle.ToTable("ApplicationAcceptanceDelegationWorkTimeRolePath");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("ApplicationId");

                    novelle
                        .Property<short>("Order");

                    novelle
                        .Property<int>("Type");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationId");

                    novelle.ToTable("ApplicationAcceptanceQueue");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", novelle =>
                {
                    novelle
                        .Property<int>("ApplicationId");

                    novelle
                        .Property<int>("RoleId");

                    novelle
                        .Property<int>("Order");

                    novelle.HasKey("ApplicationId", "RoleId");

                    novelle.HasIndex("RoleId");

                    novelle.ToTable("ApplicationAcceptanceRolePath");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationCategory", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<bool>("Active");

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(254);

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("ApplicationCategories");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationDelegationAcceptanceRoleQueue", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("ApplicationId");

                    novelle
                        .Property<int?>("ApplicationRoleId");

                    novelle
                        .Property<short>("Order");

                    novelle
                        .Property<int>("Type");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationId");

                    novelle.HasIndex("ApplicationRoleId");

                    novelle.ToTable("ApplicationDelegationAcceptanceRoleQueue");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationDelegationWorkTimeAcceptanceRoleQueue", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("ApplicationId");

                    novelle
                        .Property<short>("Order");

                    novelle
                        .Property<int>("Type");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationId");

                    novelle.ToTable("ApplicationDelegationWorkTimeAcceptanceRoleQueue");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationEmailActivity", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("ApplicationId");

                    novelle
                        .Property<string>("Body");

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<string>("Note");

                    novelle
                        .Property<int>("Type");

                    novelle
                        .Property<string>("UserId");

                    novelle
                        .Property<DateTime?>("WasSendDate");

                    novelle
                        .Property<string>("WasSendTo");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationId");

                    novelle.HasIndex("UserId");

                    novelle.ToTable("ApplicationEmailActivity");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationGroupVisibility", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("ApplicationId");

                    novelle
                        .Property<int>("GroupId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationId");

                    novelle.HasIndex("GroupId");

                    novelle.ToTable("ApplicationGroupVisibility");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationMultipleCreateConfiguration", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("ApplicationId");

                    novelle
                        .Property<int>("ApplicationRefId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationId");

                    novelle.HasIndex("ApplicationRefId");

                    novelle.ToTable("ApplicationMultipleCreateConfiguration");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationRole", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<bool>("CanCopyToDeputy");

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<string>("ErpName")
                        .HasMaxLength(255);

                    novelle
                        .Property<bool>("IsActive");

                    novelle
                        .Property<string>("Name")
                        .HasMaxLength(255);

                    novelle
                        .Property<string>("NormalizedName")
                        .HasMaxLength(255);

                    novelle
                        .Property<string>("Shortcut")
                        .HasMaxLength(255);

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("ApplicationRoles");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", novelle =>
                {
                    novelle
                        .Property<int>("ApplicationRoleId");

                    novelle
                        .Property<string>("ApplicationUserId");

                    novelle.HasKey("ApplicationRoleId", "ApplicationUserId");

                    novelle.HasIndex("ApplicationUserId");

                    novelle.ToTable("ApplicationRoleApplicationUser");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", novelle =>
                {
                    novelle
                        .Property<int>("ApplicationRoleId");

                    novelle
                        .Property<int>("HrComponentModelId");

                    novelle
                        .Property<int>("ParentId");

                    novelle.HasKey("ApplicationRoleId", "HrComponentModelId", "ParentId");

                    novelle.HasIndex("HrComponentModelId");

                    novelle.ToTable("ApplicationRoleHrComponentModel");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationRolePermission", novelle =>
                {
                    novelle
                        .Property<int>("ApplicationRoleId");

                    novelle
                        .Property<string>("IdentityRoleId");

                    novelle.HasKey("ApplicationRoleId", "IdentityRoleId");

                    novelle.HasIndex("IdentityRoleId");

                    novelle.ToTable("ApplicationRolePermission");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationRoleVisibility", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("ApplicationId");

                    novelle
                        .Property<int>("ApplicationRoleId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationId");

                    novelle.HasIndex("ApplicationRoleId");

                    novelle.ToTable("ApplicationRoleVisibility");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationUser", novelle =>
                {
                    novelle
                        .Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    novelle
                        .Property<int>("AccessFailedCount");

                    novelle
                        .Property<DateTime>("BirthDate");

                    novelle
                        .Property<bool>("Blocked");

                    novelle
                        .Property<DateTime?>("BlockedTo");

                    novelle
                        .Property<int>("BlockedToCount");

                    novelle
                        .Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken();

                    novelle
                        .Property<bool>("DisableErpUpdate");

                    novelle
                        .Property<string>("DisplayName")
                        .HasMaxLength(256);

                    novelle
                        .Property<string>("DomainUser")
                        .HasMaxLength(256);

                    novelle
                        .Property<string>("Email")
                        .HasMaxLength(256);

                    novelle
                        .Property<bool>("EmailConfirmed");

                    novelle
                        .Property<string>("FacebookId")
                        .HasMaxLength(256);

                    novelle
                        .Property<DateTime?>("FirstLogin");

                    novelle
                        .Property<string>("FirstName")
                        .HasMaxLength(256);

                    novelle
                        .Property<string>("GoogleId")
                        .HasMaxLength(256);

                    novelle
                        .Property<bool>("HasPhoto");

                    novelle
                        .Property<DateTime?>("LastLogin");

                    novelle
                        .Property<string>("LastName")
                        .HasMaxLength(256);

                    novelle
                        .Property<bool>("LockoutEnabled");

                    novelle
                        .Property<DateTimeOffset?>("LockoutEnd");

                    novelle
                        .Property<string>("NormalizedEmail")
                        .HasMaxLength(256);

                    novelle
                        .Property<string>("NormalizedFirstName")
                        .HasMaxLength(256);

                    novelle
                        .Property<string>("NormalizedLastName")
                        .HasMaxLength(256);

                    novelle
                        .Property<string>("NormalizedUserName")
                        .HasMaxLength(256);

                    novelle
                        .Property<string>("PasswordHash");

                    novelle
                        .Property<bool>("PasswordWasReset");

                    novelle
                        .Property<string>("Pesel");

                    novelle
                        .Property<string>("PhoneNumber");

                    novelle
                        .Property<bool>("PhoneNumberConfirmed");

                    novelle
                        .Property<string>("SecurityStamp");

                    novelle
                        .Property<bool>("TwoFactorEnabled");

                    novelle
                        .Property<string>("UserName")
                        .HasMaxLength(256);

                    novelle.HasKey("Id");

                    novelle
                        .HasIndex("DomainUser")
                        .IsUnique()
                        .HasFilter("[DomainUser] IS NOT NULL");

                    novelle
                        .HasIndex("NormalizedEmail")
                        .HasName("EmailIndex");

                    novelle
                        .HasIndex("NormalizedUserName")
                        .IsUnique()
                        .HasName("UserNameIndex")
                        .HasFilter("[NormalizedUserName] IS NOT NULL");

                    novelle.ToTable("AspNetUsers");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationUserCompany", novelle =>
                {
                    novelle
                        .Property<string>("ApplicationUserId");

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<bool>("DisableErpUpdate");

                    novelle
                        .Property<bool>("Disabled");

                    novelle
                        .Property<string>("Email");

                    novelle
                        .Property<bool>("ManagerAssignedManually");

                    novelle
                        .Property<string>("ManagerId");

                    novelle
                        .Property<string>("PhoneNumber");

                    novelle
                        .Property<string>("UserName");

                    novelle.HasKey("ApplicationUserId", "CompanyId");

                    novelle.HasIndex("CompanyId");

                    novelle.HasIndex("ManagerId");

                    novelle.ToTable("ApplicationUserCompany");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationUserDeputy", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int?>("ApplicationId");

                    novelle
                        .Property<DateTime?>("CreatedDate");

                    novelle
                        .Property<DateTime>("End");

                    novelle
                        .Property<bool>("FromErp");

                    novelle
                        .Property<DateTime>("Start");

                    novelle
                        .Property<string>("UserCompanyApplicationUserId");

                    novelle
                        .Property<Guid?>("UserCompanyCompanyId");

                    novelle
                        .Property<string>("UserId")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationId");

                    novelle.HasIndex("UserId");

                    novelle.HasIndex("UserCompanyApplicationUserId", "UserCompanyCompanyId");

                    novelle.ToTable("ApplicationUserDeputy");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationUserGroup", novelle =>
                {
                    novelle
                        .Property<string>("ApplicationUserId");

                    novelle
                        .Property<int>("GroupId");

                    novelle
                        .Property<int?>("DeputyErpId");

                    novelle
                        .Property<string>("DeputyId");

                    novelle
                        .Property<bool>("Manager");

                    novelle
                        .Property<bool>("ManagerAssignedManually");

                    novelle
                        .Property<bool>("ManagerErp");

                    novelle
                        .Property<int?>("ManagerErpId");

                    novelle
                        .Property<string>("ManagerId");

                    novelle
                        .Property<int?>("UserErpId");

                    novelle
                        .Property<bool>("Worker");

                    novelle
                        .Property<bool>("WorkerErp");

                    novelle.HasKey("ApplicationUserId", "GroupId");

                    novelle.HasIndex("DeputyId");

                    novelle.HasIndex("GroupId");

                    novelle.HasIndex("ManagerId");

                    novelle.ToTable("ApplicationUserGroup");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationUserOvertime", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<DateTime>("Day");

                    novelle
                        .Property<double>("MillisecondsToWork");

                    novelle
                        .Property<string>("UserId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.HasIndex("UserId");

                    novelle.ToTable("ApplicationUserOvertimes");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationUserPasswordNotification", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("ApplicationUserId")
                        .IsRequired();

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<bool>("Deleted");

                    novelle
                        .Property<byte[]>("IV");

                    novelle
                        .Property<byte[]>("Key");

                    novelle
                        .Property<int>("NotificationType");

                    novelle
                        .Property<byte[]>("Password");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationUserId");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("ApplicationUserPasswordNotifications");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Attachment", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int?>("DefinitionId");

                    novelle
                        .Property<byte[]>("File");

                    novelle
                        .Property<long>("Size");

                    novelle
                        .Property<string>("Type");

                    novelle.HasKey("Id");

                    novelle.HasIndex("DefinitionId");

                    novelle.ToTable("Attachments");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.AttachmentDefinition", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("ApplicationId");

                    novelle
                        .Property<string>("Description");

                    novelle
                        .Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(50);

                    novelle
                        .Property<bool>("Removable");

                    novelle
                        .Property<bool>("Required");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationId");

                    novelle.ToTable("AttachmentDefinitions");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.AttachmentViewHistory", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<DateTime>("DateTime");

                    novelle
                        .Property<int?>("UserApplicationAttachmentId");

                    novelle
                        .Property<string>("UserId")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.HasIndex("UserApplicationAttachmentId");

                    novelle.HasIndex("UserId");

                    novelle.ToTable("AttachmentViewHistories");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.BearerTokenBlacklist", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<string>("Token")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.ToTable("BearerTokenBlacklist");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.BillingPeriod", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<DateTime>("Date");

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("BillingPeriods");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.BillingPeriodApplicationUser", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("ApplicationUserId");

                    novelle
                        .Property<int?>("BillingPeriodId");

                    novelle
                        .Property<double>("OvertimeBalance");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationUserId");

                    novelle.HasIndex("BillingPeriodId");

                    novelle.ToTable("BillingPeriodApplicationUsers");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.CalendarReportConfiguration", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<short>("Lp");

                    novelle
                        .Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("CalendarReportConfigurations");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.CalendarReportConfigurationApplication", novelle =>
                {
                    novelle
                        .Property<int>("CalendarReportConfigurationId");

                    novelle
                        .Property<int>("ApplicationId");

                    novelle.HasKey("CalendarReportConfigurationId", "ApplicationId");

                    novelle.HasIndex("ApplicationId");

                    novelle.ToTable("CalendarReportConfigurationApplication");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.CalendarReportConfigurationRef", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("ConfigurationId");

                    novelle
                        .Property<int>("SubConfigurationId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ConfigurationId");

                    novelle.HasIndex("SubConfigurationId");

                    novelle.ToTable("CalendarReportConfigurationRef");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.CalendarTableConfiguration", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("BackgroundColor");

                    novelle
                        .Property<int>("BottomValue");

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(255);

                    novelle
                        .Property<string>("FontColor");

                    novelle
                        .Property<short>("Lp");

                    novelle
                        .Property<string>("Shortcut")
                        .IsRequired()
                        .HasMaxLength(3);

                    novelle
                        .Property<int>("TopValue");

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("CalendarTableConfigurations");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.CalendarTableConfigurationApplication", novelle =>
                {
                    novelle
                        .Property<int>("CalendarTableConfigurationId");

                    novelle
                        .Property<int>("ApplicationId");

                    novelle.HasKey("CalendarTableConfigurationId", "ApplicationId");

                    novelle.HasIndex("ApplicationId");

                    novelle.ToTable("CalendarTableConfigurationApplication");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.CalendarTableConfigurationRef", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("ConfigurationId");

                    novelle
                        .Property<int>("SubConfigurationId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ConfigurationId");

                    novelle.HasIndex("SubConfigurationId");

                    novelle.ToTable("CalendarTableConfigurationRef");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Company", novelle =>
                {
                    novelle
                        .Property<Guid>("Id")
                        .ValueGeneratedOnAdd();

                    novelle
                        .Property<string>("AdministrationEmail");

                    novelle
                        .Property<string>("ApartmentNumber")
                        .HasMaxLength(255);

                    novelle
                        .Property<bool>("CanTranslateDe");

                    novelle
                        .Property<bool>("CanTranslateEn");

                    novelle
                        .Property<bool>("CanTranslatePl");

                    novelle
                        .Property<bool>("CanTranslateRu");

                    novelle
                        .Property<bool>("CanTranslateUa");

                    novelle
                        .Property<string>("City")
                        .HasMaxLength(255);

                    novelle
                        .Property<bool>("ClearHolidays");

                    novelle
                        .Property<bool>("ContactHrElementsByGroup");

                    novelle
                        .Property<bool>("ContactHrElementsCaptionFromPrint");

                    novelle
                        .Property<bool>("ContactShowPhoto");

                    novelle
                        .Property<int?>("DailyNormId");

                    novelle
                        .Property<int?>("DailyNormParentId");

                    novelle
                        .Property<int?>("DefaultPeriodPatterId");

                    novelle
                        .Property<int>("DefaultWorkTimeType");

                    novelle
                        .Property<string>("DinnerConnectionString");

                    novelle
                        .Property<int?>("DinnerElementId");

                    novelle
                        .Property<int?>("DinnerParentElementId");

                    novelle
                        .Property<string>("DinnerQuery");

                    novelle
                        .Property<string>("Domain")
                        .HasMaxLength(255);

                    novelle
                        .Property<int>("EmailConfig");

                    novelle
                        .Property<byte[]>("ErpPassword");

                    novelle
                        .Property<byte[]>("ErpPasswordIV");

                    novelle
                        .Property<byte[]>("ErpPasswordKey");

                    novelle
                        .Property<string>("HouseNumber")
                        .HasMaxLength(255);

                    novelle
                        .Property<int>("ImportStatus");

                    novelle
                        .Property<string>("InitialCatalog")
                        .HasMaxLength(255);

                    novelle
                        .Property<bool>("IsActive");

                    novelle
                        .Property<DateTime?>("LastSynchronizationDate");

                    novelle
                        .Property<DateTime?>("LastSynchronizationHrComponentDate");

                    novelle
                        .Property<DateTime?>("LastSynchronizationScheduleDate");

                    novelle
                        .Property<int>("LoginAdConfig");

                    novelle
                        .Property<int>("LoginConfig");

                    novelle
                        .Property<string>("LoginDomain")
                        .HasMaxLength(255);

                    novelle
                        .Property<bool>("LoginForbidDetails");

                    novelle
                        .Property<string>("LogoLink");

                    novelle
                        .Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    novelle
                        .Property<TimeSpan?>("NightHourEnd");

                    novelle
                        .Property<TimeSpan?>("NightHourStart");

                    novelle
                        .Property<string>("Nip")
                        .HasMaxLength(255);

                    novelle
                        .Property<string>("Password")
                        .HasMaxLength(255);

                    novelle
                        .Property<string>("PasswordErp")
                        .HasMaxLength(255);

                    novelle
                        .Property<int>("PasswordGenerationType");

                    novelle
                        .Property<string>("PostalCode")
                        .HasMaxLength(255);

                    novelle
                        .Property<string>("Server")
                        .HasMaxLength(255);

                    novelle
                        .Property<string>("ServiceDisplayName");

                    novelle
                        .Property<string>("ServiceEmail");

                    novelle
                        .Property<bool>("ServiceEnableSsl");

                    novelle
                        .Property<byte[]>("ServiceHashPassword");

                    novelle
                        .Property<byte[]>("ServiceHashPasswordIV");

                    novelle
                        .Property<byte[]>("ServiceHashPasswordKey");

                    novelle
                        .Property<string>("ServiceHost");

                    novelle
                        .Property<string>("ServicePassword");

                    novelle
                        .Property<int>("ServicePort");

                    novelle
                        .Property<bool>("ServiceUseDefaultCredentials");

                    novelle
                        .Property<string>("ServiceUserName");

                    novelle
                        .Property<string>("Shortcut")
                        .IsRequired();

                    novelle
                        .Property<string>("SmsFrom");

                    novelle
                        .Property<int>("SmsSender");

                    novelle
                        .Property<string>("SmsSid");

                    novelle
                        .Property<string>("SmsToken");

                    novelle
                        .Property<byte[]>("SqlPassword");

                    novelle
                        .Property<byte[]>("SqlPasswordIV");

                    novelle
                        .Property<byte[]>("SqlPasswordKey");

                    novelle
                        .Property<int?>("StanowiskoId");

                    novelle
                        .Property<int?>("StanowiskoParentId");

                    novelle
                        .Property<string>("Street")
                        .HasMaxLength(255);

                    novelle
                        .Property<bool>("TwoFactorAuthentication");

                    novelle
                        .Property<bool>("UseErp");

                    novelle
                        .Property<string>("User")
                        .HasMaxLength(255);

                    novelle
                        .Property<string>("UserErp")
                        .HasMaxLength(255);

                    novelle
                        .Property<string>("UserTemplate");

                    novelle
                        .Property<string>("ViewVersion")
                        .HasMaxLength(255);

                    novelle
                        .Property<int?>("WorkNormId");

                    novelle
                        .Property<int?>("WorkNormParentId");

                    novelle
                        .Property<int?>("WorkTimeConfigurationId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("DefaultPeriodPatterId");

                    novelle.HasIndex("Name")
                        .IsUnique();

                    novelle.HasIndex("Shortcut")
                        .IsUnique();

                    novelle.HasIndex("WorkTimeConfigurationId")
                        .IsUnique()
                        .HasFilter("[WorkTimeConfigurationId] IS NOT NULL");

                    novelle.ToTable("Companies");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.CompanyOvertimeConfiguration", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<int?>("DayCollectApplicationId");

                    novelle
                        .Property<int?>("HourCollectApplicationId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId")
                        .IsUnique();

                    novelle.HasIndex("DayCollectApplicationId");

                    novelle.HasIndex("HourCollectApplicationId");

                    novelle.ToTable("CompanyOvertimeConfigurations");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Delegation", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("AcceptancePersonId");

                    novelle
                        .Property<int?>("AcceptanceRoleId");

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<int>("DelegationNumber");

                    novelle
                        .Property<int>("DelegationYear");

                    novelle
                        .Property<decimal>("DietAmount")
                        .HasColumnType("decimal(18, 4)");

                    novelle
                        .Property<int?>("ErpElementId");

                    novelle
                        .Property<decimal>("KmCarBiggerAmount")
                        .HasColumnType("decimal(18, 4)");

                    novelle
                        .Property<decimal>("KmCarSmallerAmount")
                        .HasColumnType("decimal(18, 4)");

                    novelle
                        .Property<decimal>("KmMopedAmount")
                        .HasColumnType("decimal(18, 4)");

                    novelle
                        .Property<decimal>("KmMotorcycleAmount")
                        .HasColumnType("decimal(18, 4)");

                    novelle
                        .Property<string>("Note")
                        .HasMaxLength(255);

                    novelle
                        .Property<DateTime?>("NoteCreatedDate");

                    novelle
                        .Property<string>("NoteUserId");

                    novelle
                        .Property<int>("Status");

                    novelle
                        .Property<decimal>("TotalCost")
                        .HasColumnType("decimal(18, 4)");

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("Delegations");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.DelegationAcceptanceQueue", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("DelegationId");

                    novelle
                        .Property<bool>("Done");

                    novelle
                        .Property<short>("Order");

                    novelle
                        .Property<int>("QueueType");

                    novelle
                        .Property<int>("Type");

                    novelle.HasKey("Id");

                    novelle.HasIndex("DelegationId");

                    novelle.ToTable("DelegationAcceptanceQueue");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.DelegationAttachment", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<string>("CreatedUser")
                        .IsRequired();

                    novelle
                        .Property<int?>("DelegationTripId");

                    novelle
                        .Property<string>("Description")
                        .HasMaxLength(255);

                    novelle
                        .Property<int>("FileId");

                    novelle
                        .Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(50);

                    novelle
                        .Property<int>("Section");

                    novelle
                        .Property<long>("Size");

                    novelle
                        .Property<string>("Type");

                    novelle.HasKey("Id");

                    novelle.HasIndex("DelegationTripId");

                    novelle.HasIndex("FileId");

                    novelle.ToTable("DelegationAttachments");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.DelegationAttachmentFile", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("File");

                    novelle.HasKey("Id");

                    novelle.ToTable("DelegationAttachmentFiles");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.DelegationAttachmentHistory", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("AttachmentId");

                    novelle
                        .Property<DateTime>("DateTime");

                    novelle
                        .Property<string>("UserId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("AttachmentId");

                    novelle.HasIndex("UserId");

                    novelle.ToTable("DelegationAttachmentHistory");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.DelegationTrip", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("AccommodationDays");

                    novelle
                        .Property<decimal>("AccommodationExpenses")
                        .HasColumnType("decimal(18, 2)");

                    novelle
                        .Property<bool>("AccommodationExpensesCardPay");

                    novelle
                        .Property<decimal>("AccommodationExpensesCardPayValue")
                        .HasColumnType("decimal(18, 2)");

                    novelle
                        .Property<decimal>("AdvancePayment")
                        .HasColumnType("decimal(18, 2)");

                    novelle
                        .Property<int>("BreakfastCount");

                    novelle
                        .Property<DateTime>("DateEnd");

                    novelle
                        .Property<DateTime>("DateStart");

                    novelle
                        .Property<int>("DelegationId");

                    novelle
                        .Property<int>("DinnerCount");

                    novelle
                        .Property<string>("Goal")
                        .HasMaxLength(255);

                    novelle
                        .Property<int>("KmCarBigger");

                    novelle
                        .Property<int>("KmCarSmaller");

                    novelle
                        .Property<int>("KmMoped");

                    novelle
                        .Property<int>("KmMotorcycle");

                    novelle
                        .Property<decimal>("LocalTransportExpenses")
                        .HasColumnType("decimal(18, 2)");

                    novelle
                        .Property<bool>("LocalTransportExpensesCardPay");

                    novelle
                        .Property<decimal>("LocalTransportExpensesCardPayValue")
                        .HasColumnType("decimal(18, 2)");

                    novelle
                        .Property<int>("LocalTransportLumpSumDays");

                    novelle
                        .Property<string>("Name")
                        .HasMaxLength(255);

                    novelle
                        .Property<string>("Reason")
                        .HasMaxLength(255);

                    novelle
                        .Property<int>("SupperCount");

                    novelle
                        .Property<decimal>("TicketPrice")
                        .HasColumnType("decimal(18, 2)");

                    novelle
                        .Property<bool>("TicketPriceCardPay");

                    novelle
                        .Property<decimal>("TicketPriceCardPayValue")
                        .HasColumnType("decimal(18, 2)");

                    novelle
                        .Property<TimeSpan>("TimeEnd")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<TimeSpan>("TimeStart")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<string>("TypeOfTransport")
                        .HasMaxLength(255);

                    novelle.HasKey("Id");

                    novelle.HasIndex("DelegationId");

                    novelle.ToTable("DelegationTrips");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.DelegationTripOther", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<bool>("CardPay");

                    novelle
                        .Property<decimal>("CardPayValue")
                        .HasColumnType("decimal(18, 2)");

                    novelle
                        .Property<decimal>("Cost")
                        .HasColumnType("decimal(18, 2)");

                    novelle
                        .Property<int?>("DelegationTripId");

                    novelle
                        .Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    novelle.HasKey("Id");

                    novelle.HasIndex("DelegationTripId");

                    novelle.ToTable("DelegationTripOthers");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.DelegationTripWorkTime", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<DateTime>("Date");

                    novelle
                        .Property<int>("DelegationTripId");

                    novelle
                        .Property<string>("Description")
                        .HasMaxLength(255);

                    novelle
                        .Property<TimeSpan>("Entrance")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<TimeSpan>("Exit")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<int?>("WorkTimeId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("DelegationTripId");

                    novelle.HasIndex("WorkTimeId");

                    novelle.ToTable("DelegationTripWorkTime");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Dinner", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<decimal>("Cost")
                        .HasColumnType("decimal(18, 4)");

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<DateTime>("DateTime");

                    novelle
                        .Property<DateTime>("LastModifiedDate");

                    novelle
                        .Property<int>("Origin");

                    novelle
                        .Property<int>("Status");

                    novelle
                        .Property<string>("UserId")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.HasIndex("UserId");

                    novelle.ToTable("Dinners");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.File", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<byte[]>("Bytes");

                    novelle
                        .Property<string>("CreatedByUserId");

                    novelle
                        .Property<int>("FileManagerId");

                    novelle
                        .Property<bool>("Opened");

                    novelle
                        .Property<string>("Type")
                        .IsRequired()
                        .HasMaxLength(255);

                    novelle.HasKey("Id");

                    novelle.HasIndex("CreatedByUserId");

                    novelle.ToTable("Files");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.FileHistory", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<DateTime>("DateTime");

                    novelle
                        .Property<int>("FileId");

                    novelle
                        .Property<string>("UserId")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.HasIndex("FileId");

                    novelle.HasIndex("UserId");

                    novelle.ToTable("FileHistories");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.FileManager", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("Badge");

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<bool>("Favourite");

                    novelle
                        .Property<int?>("FileId");

                    novelle
                        .Property<DateTime>("LastUpdated");

                    novelle
                        .Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    novelle
                        .Property<int?>("ParentId");

                    novelle
                        .Property<long>("Size");

                    novelle
                        .Property<string>("UserId")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle
                        .HasIndex("FileId")
                        .IsUnique()
                        .HasFilter("[FileId] IS NOT NULL");

                    novelle.HasIndex("ParentId");

                    novelle.HasIndex("UserId");

                    novelle.HasIndex("Name", "CompanyId", "UserId")
                        .IsUnique();

                    novelle.ToTable("FileManagers");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Group", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<int?>("ForeignId");

                    novelle
                        .Property<string>("ImportName")
                        .HasMaxLength(255);

                    novelle
                        .Property<string>("Name")
                        .HasMaxLength(255);

                    novelle
                        .Property<int?>("ParentGroupId");

                    novelle
                        .Property<bool>("VisibleForAll");

                    novelle.HasKey("Id");

                    novelle
                        .HasIndex("CompanyId", "ForeignId")
                        .IsUnique()
                        .HasFilter("[ForeignId] IS NOT NULL");

                    novelle.ToTable("Groups");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrAttributeToElement", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("AttributeId");

                    novelle
                        .Property<int>("GroupedElementId");

                    novelle
                        .Property<int>("Lp");

                    novelle.HasKey("Id");

                    novelle.HasIndex("AttributeId");

                    novelle.HasIndex("GroupedElementId");

                    novelle.ToTable("HrAttributeToElement");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrComponentContact", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int?>("HrComponentContactGroupId");

                    novelle
                        .Property<int>("HrComponentModelId");

                    novelle
                        .Property<DateTime?>("LastSynchronization");

                    novelle
                        .Property<int>("SortIndex");

                    novelle.HasKey("Id");

                    novelle.HasIndex("HrComponentContactGroupId");

                    novelle.HasIndex("HrComponentModelId")
                        .IsUnique();

                    novelle.ToTable("HrComponentContact");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrComponentContactGroup", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<string>("Name")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("HrComponentContactGroups");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrComponentDictionary", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("Name")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.ToTable("HrComponentDictionaries");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrComponentDictionaryValue", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<bool>("Hide");

                    novelle
                        .Property<int>("HrComponentDictionaryId");

                    novelle
                        .Property<string>("Value")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.HasIndex("HrComponentDictionaryId");

                    novelle.ToTable("HrComponentDictionaryValue");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrComponentModel", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<bool>("Currency");

                    novelle
                        .Property<string>("DecimalPipe");

                    novelle
                        .Property<string>("Description");

                    novelle
                        .Property<int?>("DictionaryId");

                    novelle
                        .Property<int?>("ElementId");

                    novelle
                        .Property<int?>("HrComponentDictionaryId");

                    novelle
                        .Property<bool>("Multivalue");

                    novelle
                        .Property<int>("MxKdType");

                    novelle
                        .Property<string>("Name")
                        .IsRequired();

                    novelle
                        .Property<string>("PrintDescription");

                    novelle
                        .Property<bool>("Procent");

                    novelle
                        .Property<bool>("SkipRoles");

                    novelle
                        .Property<bool>("SumMultivalueAmounts");

                    novelle
                        .Property<bool>("TranslateValues");

                    novelle
                        .Property<int>("Type");

                    novelle
                        .Property<int>("ValueType");

                    novelle
                        .Property<bool>("VisibleInContactList");

                    novelle
                        .Property<bool>("VisibleInUserDetails");

                    novelle.HasKey("Id");

                    novelle
                        .HasIndex("HrComponentDictionaryId")
                        .IsUnique()
                        .HasFilter("[HrComponentDictionaryId] IS NOT NULL");

                    novelle
                        .HasIndex("CompanyId", "ElementId")
                        .IsUnique()
                        .HasFilter("[ElementId] IS NOT NULL");

                    novelle.ToTable("HrComponents");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrComponentUser", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("ApplicationUserId");

                    novelle
                        .Property<int>("HrComponentModelId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("HrComponentModelId");

                    novelle
                        .HasIndex("ApplicationUserId", "HrComponentModelId")
                        .IsUnique()
                        .HasFilter("[ApplicationUserId] IS NOT NULL");

                    novelle.ToTable("HrComponentUser");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrComponentUserValue", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<DateTime?>("EndDate");

                    novelle
                        .Property<int>("ErpStatus");

                    novelle
                        .Property<Guid>("Guid");

                    novelle
                        .Property<int?>("HrComponentDictionaryValueId");

                    novelle
                        .Property<int>("HrComponentUserId");

                    novelle
                        .Property<int>("OperationType");

                    novelle
                        .Property<int?>("ParentId");

                    novelle
                        .Property<DateTime?>("StartDate");

                    novelle
                        .Property<string>("Value");

                    novelle
                        .Property<int>("ValueIndex");

                    novelle.HasKey("Id");

                    novelle.HasIndex("HrComponentDictionaryValueId");

                    novelle.HasIndex("HrComponentUserId");

                    novelle.ToTable("HrComponentUserValue");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrEventDefinition", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<string>("Description");

                    novelle
                        .Property<int>("ErpId");

                    novelle
                        .Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(254);

                    novelle
                        .Property<string>("Shortcut")
                        .IsRequired()
                        .HasMaxLength(254);

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("HrEventDefinitions");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrEventDefinitionConflict", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int?>("HrEventDefinitionId");

                    novelle
                        .Property<int>("Value");

                    novelle.HasKey("Id");

                    novelle.HasIndex("HrEventDefinitionId");

                    novelle.ToTable("HrEventDefinitionConflicts");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.License", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("ApplicationUserId");

                    novelle
                        .Property<Guid?>("CompanyId");

                    novelle
                        .Property<string>("File");

                    novelle
                        .Property<bool>("IsActive");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationUserId");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("Licenses");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Log", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("AdditionalInformation");

                    novelle
                        .Property<string>("ApplicationUserId")
                        .IsRequired();

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<DateTime>("DateTime");

                    novelle
                        .Property<string>("OperationType")
                        .IsRequired()
                        .HasColumnType("nvarchar(10)");

                    novelle
                        .Property<string>("Source")
                        .IsRequired();

                    novelle
                        .Property<string>("StackTrace");

                    novelle
                        .Property<string>("Status")
                        .IsRequired()
                        .HasColumnType("nvarchar(10)");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationUserId");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("Logs");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.OrderedPermission", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<string>("IdentityRoleId")
                        .IsRequired();

                    novelle
                        .Property<bool>("IsActive");

                    novelle
                        .Property<bool>("IsHeader");

                    novelle
                        .Property<bool>("IsMain");

                    novelle
                        .Property<string>("Name")
                        .HasMaxLength(255);

                    novelle
                        .Property<int?>("OrderedPermissionId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.HasIndex("IdentityRoleId");

                    novelle.HasIndex("OrderedPermissionId");

                    novelle.ToTable("OrderedPermissions");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PasswordConfig", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<bool>("BlockUserData");

                    novelle
                        .Property<bool>("CapitalLetter");

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<bool>("Digit");

                    novelle
                        .Property<int>("LengthOfPassword");

                    novelle
                        .Property<int>("NotifyDaysBeforePasswordExpiry");

                    novelle
                        .Property<int>("NumberOfPasswordsBack");

                    novelle
                        .Property<int>("PasswordLifeTime");

                    novelle
                        .Property<bool>("SpecialCharacter");

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("PasswordConfigs");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PasswordHistory", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("ApplicationUserId");

                    novelle
                        .Property<string>("Hash");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationUserId");

                    novelle.ToTable("PasswordHistories");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PatternDay", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("BackgroundColor");

                    novelle
                        .Property<string>("Color");

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<bool>("DayOff");

                    novelle
                        .Property<int?>("ErpId");

                    novelle
                        .Property<bool>("Holiday");

                    novelle
                        .Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    novelle
                        .Property<bool>("Sunday");

                    novelle
                        .Property<bool>("Temp");

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("PatternDays");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PatternDayDictionary", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<int?>("ErpId");

                    novelle
                        .Property<bool>("Temp");

                    novelle
                        .Property<string>("Value");

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("PatternDayDictionary");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PatternDayTimeDefinition", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("DayId");

                    novelle
                        .Property<int>("DictionaryId");

                    novelle
                        .Property<TimeSpan>("EndTime");

                    novelle
                        .Property<int>("Index");

                    novelle
                        .Property<TimeSpan>("StartTime");

                    novelle
                        .Property<long?>("WorkTimeTicks");

                    novelle.HasKey("Id");

                    novelle.HasIndex("DayId");

                    novelle.HasIndex("DictionaryId");

                    novelle.ToTable("PatternDayTimeDefinition");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PatternPeriod", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<int?>("ErpId");

                    novelle
                        .Property<bool>("IsActive");

                    novelle
                        .Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    novelle
                        .Property<bool>("Temp");

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("PatternPeriods");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PatternPeriodApplicationUser", novelle =>
                {
                    novelle
                        .Property<int>("PatternPeriodId");

                    novelle
                        .Property<string>("UserId");

                    novelle
                        .Property<Guid>("Guid");

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<DateTime?>("EndDate");

                    novelle
                        .Property<string>("ErpError");

                    novelle
                        .Property<int>("ErpStatus");

                    novelle
                        .Property<DateTime?>("GlobalEndDate");

                    novelle
                        .Property<DateTime?>("GlobalStartDate");

                    novelle
                        .Property<int?>("InstanceId");

                    novelle
                        .Property<int>("Offset");

                    novelle
                        .Property<int>("Priority");

                    novelle
                        .Property<DateTime>("StartDate");

                    novelle
                        .Property<DateTime?>("SystemCreatedDate");

                    novelle.HasKey("PatternPeriodId", "UserId", "Guid");

                    novelle.HasIndex("UserId");

                    novelle.ToTable("PatternPeriodApplicationUser");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PatternPeriodPatternDay", novelle =>
                {
                    novelle
                        .Property<int>("PatternPeriodId");

                    novelle
                        .Property<int>("PatternDayId");

                    novelle
                        .Property<Guid>("Guid");

                    novelle
                        .Property<int>("Index");

                    novelle.HasKey("PatternPeriodId", "PatternDayId", "Guid");

                    novelle.HasIndex("PatternDayId");

                    novelle.ToTable("PatternPeriodPatternDay");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PayrollLog", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<string>("UserId");

                    novelle
                        .Property<string>("ViewerId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("UserId");

                    novelle.HasIndex("ViewerId");

                    novelle.ToTable("PayrollLogs");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PayrollValue", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("BasePeriodDateId");

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<int>("ComponentModelId");

                    novelle
                        .Property<int>("PeriodId");

                    novelle
                        .Property<int>("PeriodNameDictionaryId");

                    novelle
                        .Property<int>("TaxPeriodDateId");

                    novelle
                        .Property<string>("UserId")
                        .IsRequired();

                    novelle
                        .Property<double>("Value");

                    novelle
                        .Property<int>("ZusPeriodDateId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("BasePeriodDateId");

                    novelle.HasIndex("CompanyId");

                    novelle.HasIndex("ComponentModelId");

                    novelle.HasIndex("PeriodNameDictionaryId");

                    novelle.HasIndex("TaxPeriodDateId");

                    novelle.HasIndex("UserId");

                    novelle.HasIndex("ZusPeriodDateId");

                    novelle.ToTable("PayrollValues");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PayrollValueDictionary", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("Value");

                    novelle.HasKey("Id");

                    novelle.ToTable("PayrollValueDictionaries");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PayrollValuePeriodDictionary", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<DateTime>("Period");

                    novelle.HasKey("Id");

                    novelle.ToTable("PayrollValuePeriodDictionaries");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.SalaryConfigurationColumn", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<short?>("Flex");

                    novelle
                        .Property<short>("Order");

                    novelle
                        .Property<int>("SalaryConfigurationSectionId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("SalaryConfigurationSectionId");

                    novelle.ToTable("SalaryConfigurationColumns");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.SalaryConfigurationRow", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("Discriminator");

                    novelle
                        .Property<short>("Order");

                    novelle
                        .Property<int>("SalaryConfigurationColumnId");

                    novelle
                        .Property<string>("Title");

                    novelle.HasKey("Id");

                    novelle.HasIndex("SalaryConfigurationColumnId");

                    novelle.ToTable("SalaryConfigurationRows");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.SalaryConfigurationRowElement", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("CalculateType");

                    novelle
                        .Property<short?>("Flex");

                    novelle
                        .Property<bool>("HideZeroValues");

                    novelle
                        .Property<int?>("HrComponentId");

                    novelle
                        .Property<short>("Order");

                    novelle
                        .Property<int?>("ParentId");

                    novelle
                        .Property<int>("SalaryConfigurationRowId");

                    novelle
                        .Property<int>("Type");

                    novelle.HasKey("Id");

                    novelle.HasIndex("HrComponentId");

                    novelle.HasIndex("SalaryConfigurationRowId");

                    novelle.ToTable("SalaryConfigurationColumnElements");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.SalaryConfigurationSection", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<short>("Order");

                    novelle
                        .Property<string>("SubTitle");

                    novelle
                        .Property<string>("Title");

                    novelle
                        .Property<int>("Type");

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("SalaryConfigurationSections");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Settlement", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int?>("AcceptanceRoleId");

                    novelle
                        .Property<string>("AcceptanceUserId");

                    novelle
                        .Property<int>("ApplicationId");

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<DateTime>("Date");

                    novelle
                        .Property<string>("Description")
                        .HasMaxLength(255);

                    novelle
                        .Property<int?>("ErpId");

                    novelle
                        .Property<int>("ErpStatus");

                    novelle
                        .Property<string>("Number");

                    novelle
                        .Property<decimal>("RatePerHour")
                        .HasColumnType("decimal(6, 2)");

                    novelle
                        .Property<int>("Status");

                    novelle
                        .Property<TimeSpan>("TimeEnd")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<TimeSpan>("TimeStart")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<string>("UserId")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.HasIndex("AcceptanceRoleId");

                    novelle.HasIndex("ApplicationId");

                    novelle.HasIndex("CompanyId");

                    novelle.HasIndex("UserId");

                    novelle.ToTable("Settlements");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.SettlementAcceptanceHistory", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<DateTime>("DateTime");

                    novelle
                        .Property<int?>("RoleId");

                    novelle
                        .Property<int>("SettlementId");

                    novelle
                        .Property<int>("Status");

                    novelle
                        .Property<string>("UserId")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.HasIndex("RoleId");

                    novelle.HasIndex("SettlementId");

                    novelle.HasIndex("UserId");

                    novelle.ToTable("SettlementAcceptanceHistory");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.SmsEagleResponse", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("Body");

                    novelle
                        .Property<DateTime>("DateSent");

                    novelle
                        .Property<string>("Error");

                    novelle
                        .Property<string>("From");

                    novelle
                        .Property<bool>("IsSuccessfully");

                    novelle
                        .Property<string>("To");

                    novelle.HasKey("Id");

                    novelle.ToTable("SmsEagleResponses");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Translation", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<string>("Deutsch");

                    novelle
                        .Property<string>("English");

                    novelle
                        .Property<string>("Key")
                        .IsRequired();

                    novelle
                        .Property<string>("NormalizedKey")
                        .IsRequired();

                    novelle
                        .Property<string>("Polish");

                    novelle
                        .Property<string>("Russian");

                    novelle
                        .Property<int>("Type");

                    novelle
                        .Property<string>("Ukrainian");

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("Translations");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.TwilioResponse", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("AccountSid");

                    novelle
                        .Property<string>("ApplicationUserId")
                        .IsRequired();

                    novelle
                        .Property<string>("Body");

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<DateTime?>("DateCreated");

                    novelle
                        .Property<DateTime?>("DateSent");

                    novelle
                        .Property<DateTime?>("DateUpdated");

                    novelle
                        .Property<string>("Direction");

                    novelle
                        .Property<int?>("ErrorCode");

                    novelle
                        .Property<string>("ErrorMessage");

                    novelle
                        .Property<string>("From");

                    novelle
                        .Property<string>("MessagingServiceSid");

                    novelle
                        .Property<string>("NumMedia");

                    novelle
                        .Property<string>("NumSegments");

                    novelle
                        .Property<string>("Price");

                    novelle
                        .Property<string>("PriceUnit");

                    novelle
                        .Property<string>("Sid");

                    novelle
                        .Property<string>("Status");

                    novelle
                        .Property<string>("To");

                    novelle
                        .Property<string>("Uri");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationUserId");

                    novelle.HasIndex("CompanyId");

                    novelle.ToTable("TwilioResponses");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.TwoFactorAuthenticationToken", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("ApplicationUserId")
                        .IsRequired();

                    novelle
                        .Property<string>("Code")
                        .IsRequired();

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<string>("ResetToken");

                    novelle
                        .Property<DateTime>("Validity");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationUserId");

                    novelle.ToTable("TwoFactorAuthenticationTokens");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.UserApplication", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int?>("AcceptanceRoleId");

                    novelle
                        .Property<string>("AcceptanceUserId");

                    novelle
                        .Property<int>("ApplicationId");

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<decimal>("DelegationAdvancePayment")
                        .HasColumnType("decimal(18, 2)");

                    novelle
                        .Property<bool>("DelegationAdvancePaymentRejected");

                    novelle
                        .Property<string>("DelegationDestination")
                        .HasMaxLength(255);

                    novelle
                        .Property<string>("DelegationGoal")
                        .HasMaxLength(255);

                    novelle
                        .Property<int?>("DelegationId");

                    novelle
                        .Property<string>("DelegationReason")
                        .HasMaxLength(255);

                    novelle
                        .Property<string>("DelegationTypeOfTransport")
                        .HasMaxLength(255);

                    novelle
                        .Property<bool>("DeputyAccepted");

                    novelle
                        .Property<string>("DeputyId");

                    novelle
                        .Property<string>("DisplayName");

                    novelle
                        .Property<DateTime>("EndDate");

                    novelle
                        .Property<string>("ErpError");

                    novelle
                        .Property<string>("ErpStatus")
                        .IsRequired();

                    novelle
                        .Property<Guid?>("Guid");

                    novelle
                        .Property<string>("OwnerId")
                        .IsRequired();

                    novelle
                        .Property<double?>("PlannedWorkDays");

                    novelle
                        .Property<DateTime>("StartDate");

                    novelle
                        .Property<string>("Status")
                        .IsRequired();

                    novelle
                        .Property<string>("Substantiation")
                        .HasMaxLength(255);

                    novelle
                        .Property<TimeSpan?>("TimeEnd")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<TimeSpan?>("TimeStart")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<int?>("WorkTimeId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("AcceptanceRoleId");

                    novelle.HasIndex("AcceptanceUserId");

                    novelle.HasIndex("ApplicationId");

                    novelle
                        .HasIndex("DelegationId")
                        .IsUnique()
                        .HasFilter("[DelegationId] IS NOT NULL");

                    novelle.HasIndex("DeputyId");

                    novelle.HasIndex("OwnerId");

                    novelle.HasIndex("WorkTimeId");

                    novelle.ToTable("UserApplications");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("ApplicationId");

                    novelle
                        .Property<bool>("Done");

                    novelle
                        .Property<short>("Order");

                    novelle
                        .Property<int>("Type");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationId");

                    novelle.ToTable("UserApplicationAcceptanceQueue");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.UserApplicationAttachment", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("AttachmentId");

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<string>("FileName")
                        .IsRequired();

                    novelle
                        .Property<int?>("UserApplicationId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("AttachmentId");

                    novelle.HasIndex("UserApplicationId");

                    novelle.ToTable("UserApplicationAttachments");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.UserApplicationChild", novelle =>
                {
                    novelle
                        .Property<int>("ParentId");

                    novelle
                        .Property<int>("ChildId");

                    novelle.HasKey("ParentId", "ChildId");

                    novelle.HasIndex("ChildId");

                    novelle.ToTable("UserApplicationChild");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.UserApplicationEmailToken", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int>("ApplicationId");

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<Guid>("Guid");

                    novelle
                        .Property<Guid>("Token");

                    novelle
                        .Property<int>("TokenType");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationId");

                    novelle.ToTable("UserApplicationEmailToken");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.UserForeignId", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("ApplicationUserId");

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<bool>("ForceSynchronization");

                    novelle
                        .Property<int>("ForeignId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationUserId");

                    novelle.HasIndex("ForeignId", "CompanyId")
                        .IsUnique();

                    novelle.ToTable("UserForeignIds");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.UserPhoto", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<string>("ApplicationUserId")
                        .IsRequired();

                    novelle
                        .Property<string>("Avatar")
                        .IsRequired();

                    novelle
                        .Property<DateTime>("LastUpdate");

                    novelle
                        .Property<string>("LastUpdateUserId")
                        .IsRequired();

                    novelle
                        .Property<string>("Original")
                        .IsRequired();

                    novelle
                        .Property<string>("ProfilePhoto")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.HasIndex("ApplicationUserId")
                        .IsUnique();

                    novelle.ToTable("UserPhotos");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.WorkTime", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<bool>("BusinessExit");

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<DateTime?>("Date");

                    novelle
                        .Property<DateTime>("Day");

                    novelle
                        .Property<bool>("EarlyExitValidated");

                    novelle
                        .Property<DateTime?>("EndDate");

                    novelle
                        .Property<DateTime?>("EndDateOriginal");

                    novelle
                        .Property<double?>("EndLatitude");

                    novelle
                        .Property<double?>("EndLongitude");

                    novelle
                        .Property<TimeSpan?>("Entrance")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<string>("EntranceDescription");

                    novelle
                        .Property<TimeSpan?>("EntranceOriginal")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<TimeSpan?>("Exit")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<string>("ExitDescription");

                    novelle
                        .Property<TimeSpan?>("ExitOriginal")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<DateTime?>("LastModified");

                    novelle
                        .Property<int>("Origin");

                    novelle
                        .Property<int?>("OvertimeId");

                    novelle
                        .Property<DateTime?>("StartDate");

                    novelle
                        .Property<DateTime?>("StartDateOriginal");

                    novelle
                        .Property<double?>("StartLatitude");

                    novelle
                        .Property<double?>("StartLongitude");

                    novelle
                        .Property<int>("Status");

                    novelle
                        .Property<int>("TimeType");

                    novelle
                        .Property<string>("UserId")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.HasIndex("CompanyId");

                    novelle.HasIndex("OvertimeId");

                    novelle.HasIndex("UserId");

                    novelle.ToTable("WorkTimes");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.WorkTimeBackground", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<string>("LastKey");

                    novelle
                        .Property<DateTime>("LastModified");

                    novelle
                        .Property<string>("Module")
                        .IsRequired();

                    novelle.HasKey("Id");

                    novelle.ToTable("WorkTimeBackground");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.WorkTimeChangeHistory", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<DateTime>("CreatedDate");

                    novelle
                        .Property<TimeSpan?>("EntranceAfter")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<TimeSpan?>("EntranceBefore")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<TimeSpan?>("ExitAfter")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<TimeSpan?>("ExitBefore")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<TimeSpan?>("OriginalEntrance")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<TimeSpan?>("OriginalExit")
                        .HasColumnType("time(0)");

                    novelle
                        .Property<string>("UserId");

                    novelle
                        .Property<int>("WorkTimeId");

                    novelle.HasKey("Id");

                    novelle.HasIndex("UserId");

                    novelle.HasIndex("WorkTimeId");

                    novelle.ToTable("WorkTimeChangeHistories");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.WorkTimeConfiguration", novelle =>
                {
                    novelle
                        .Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    novelle
                        .Property<int?>("AcceptanceApplicationId");

                    novelle
                        .Property<bool>("AcceptanceApplicationSwitch");

                    novelle
                        .Property<Guid>("CompanyId");

                    novelle
                        .Property<bool>("EarlyExitApplicationGenerateImmediatelySwitch");

                    novelle
                        .Property<int?>("EarlyExitApplicationId");

                    novelle
                        .Property<bool>("EarlyExitApplicationSwitch");

                    novelle
                        .Property<int?>("LatenessApplicationId");

                    novelle
                        .Property<bool>("LatenessApplicationSwitch");

                    novelle
                        .Property<int?>("OvertimeApplicationId");

                    novelle
                        .Property<bool>("OvertimeApplicationSwitch");

                    novelle
                        .Property<bool>("RoundingBackward");

                    novelle
                        .Property<bool>("RoundingForward");

                    novelle.HasKey("Id");

                    novelle.HasIndex("AcceptanceApplicationId");

                    novelle.HasIndex("CompanyId")
                        .IsUnique();

                    novelle.HasIndex("EarlyExitApplicationId");

                    novelle.HasIndex("LatenessApplicationId");

                    novelle.HasIndex("OvertimeApplicationId");

                    novelle.ToTable("WorkTimeConfigurations");
                });

            modelBuilder
                .Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", novelle =>
                {
                    novelle
                        .HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", novelle =>
                {
                    novelle
                        .HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("Histories")
                        .HasForeignKey("DelegationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.AcceptanceHistory", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Acceptances")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.AdditionalUserPermission", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("AdditionalRoles")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                        .WithMany()
                        .HasForeignKey("IdentityRoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Application", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationCategory", "Category")
                        .WithMany("Applications")
                        .HasForeignKey("CategoryId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.HrComponentDictionary", "DelegationAdditionalDictionary")
                        .WithMany()
                        .HasForeignKey("DelegationAdditionalDictionaryId");

                    novelle
                        .HasOne("ePracownik.Core.Models.HrComponentDictionary", "DelegationDictionary")
                        .WithMany()
                        .HasForeignKey("DelegationDictionaryId");

                    novelle
                        .HasOne("ePracownik.Core.Models.HrEventDefinition", "HrEventDefinition")
                        .WithMany()
                        .HasForeignKey("HrEventDefinitionId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationRolePath", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("DelegationAcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationDelegationAcceptanceRolePath")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("WorkTimeAcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationWorkTimeAcceptanceRolePath")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationAcceptanceRolePaths")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationCategory", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("ApplicationCategories")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationDelegationAcceptanceRoleQueue", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("DelegationAcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationRole")
                        .WithMany("ApplicationDelegationAcceptanceRoleQueues")
                        .HasForeignKey("ApplicationRoleId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationDelegationWorkTimeAcceptanceRoleQueue", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("WorkTimeAcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationEmailActivity", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Emails")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationGroupVisibility", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("GroupVisibility")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    novelle
                        .HasOne("ePracownik.Core.Models.Group", "Group")
                        .WithMany()
                        .HasForeignKey("GroupId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationMultipleCreateConfiguration", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("ApplicationMultipleCreateConfigurationsParents")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "ApplicationRef")
                        .WithMany("ApplicationMultipleCreateConfigurations")
                        .HasForeignKey("ApplicationRefId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationRole", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                        .WithMany("ApplicationRoleApplicationUser")
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("ApplicationRoleApplicationUser")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                        .WithMany("HrComponents")
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                        .WithMany("Roles")
                        .HasForeignKey("HrComponentModelId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationRolePermission", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                        .WithMany("ApplicationRolePermission")
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                        .WithMany()
                        .HasForeignKey("IdentityRoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationRoleVisibility", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("RoleVisibility")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
                        .WithMany()
                        .HasForeignKey("ApplicationRoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationUserCompany", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("ApplicationUserCompany")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("ApplicationUserCompany")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "Manager")
                        .WithMany("CompanyRefsWhereIAmManager")
                        .HasForeignKey("ManagerId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationUserDeputy", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany()
                        .HasForeignKey("ApplicationId");

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("ReplacesUsers")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUserCompany", "UserCompany")
                        .WithMany("UserDeputies")
                        .HasForeignKey("UserCompanyApplicationUserId", "UserCompanyCompanyId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationUserGroup", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("Groups")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "DeputyRef")
                        .WithMany("GroupsWhereIAmDeputy")
                        .HasForeignKey("DeputyId");

                    novelle
                        .HasOne("ePracownik.Core.Models.Group", "Group")
                        .WithMany("Users")
                        .HasForeignKey("GroupId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "ManagerRef")
                        .WithMany("GroupsWhereIAmManager")
                        .HasForeignKey("ManagerId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationUserOvertime", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("Overtimes")
                        .HasForeignKey("UserId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.ApplicationUserPasswordNotification", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Attachment", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.AttachmentDefinition", "Definition")
                        .WithMany()
                        .HasForeignKey("DefinitionId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.AttachmentDefinition", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AttachmentDefinitions")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.AttachmentViewHistory", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.UserApplicationAttachment")
                        .WithMany("ViewHistories")
                        .HasForeignKey("UserApplicationAttachmentId");

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("AttachmentViewHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.BillingPeriod", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("BillingPeriods")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.BillingPeriodApplicationUser", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId");

                    novelle
                        .HasOne("ePracownik.Core.Models.BillingPeriod")
                        .WithMany("Users")
                        .HasForeignKey("BillingPeriodId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.CalendarReportConfiguration", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.CalendarReportConfigurationApplication", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany()
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.CalendarReportConfiguration", "CalendarReportConfiguration")
                        .WithMany("Applications")
                        .HasForeignKey("CalendarReportConfigurationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.CalendarReportConfigurationRef", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.CalendarReportConfiguration", "Configuration")
                        .WithMany("SubConfigurations")
                        .HasForeignKey("ConfigurationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    novelle
                        .HasOne("ePracownik.Core.Models.CalendarReportConfiguration", "SubConfiguration")
                        .WithMany("Configurations")
                        .HasForeignKey("SubConfigurationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.CalendarTableConfiguration", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.CalendarTableConfigurationApplication", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany()
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "CalendarTableConfiguration")
                        .WithMany("SubApplications")
                        .HasForeignKey("CalendarTableConfigurationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.CalendarTableConfigurationRef", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "Configuration")
                        .WithMany("SubConfigurations")
                        .HasForeignKey("ConfigurationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    novelle
                        .HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "SubConfiguration")
                        .WithMany("Configurations")
                        .HasForeignKey("SubConfigurationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Company", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.PatternPeriod", "DefaultPeriodPatter")
                        .WithMany()
                        .HasForeignKey("DefaultPeriodPatterId");

                    novelle
                        .HasOne("ePracownik.Core.Models.WorkTimeConfiguration", "WorkTimeConfiguration")
                        .WithOne("Company")
                        .HasForeignKey("ePracownik.Core.Models.Company", "WorkTimeConfigurationId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.CompanyOvertimeConfiguration", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithOne("OvertimeConfiguration")
                        .HasForeignKey("ePracownik.Core.Models.CompanyOvertimeConfiguration", "CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "DayCollectApplication")
                        .WithMany()
                        .HasForeignKey("DayCollectApplicationId");

                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "HourCollectApplication")
                        .WithMany()
                        .HasForeignKey("HourCollectApplicationId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Delegation", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.DelegationAcceptanceQueue", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("DelegationAcceptanceQueues")
                        .HasForeignKey("DelegationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.DelegationAttachment", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.DelegationTrip")
                        .WithMany("Attachments")
                        .HasForeignKey("DelegationTripId");

                    novelle
                        .HasOne("ePracownik.Core.Models.DelegationAttachmentFile", "File")
                        .WithMany()
                        .HasForeignKey("FileId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.DelegationAttachmentHistory", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.DelegationAttachment", "Attachment")
                        .WithMany("Histories")
                        .HasForeignKey("AttachmentId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.DelegationTrip", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithMany("DelegationTrips")
                        .HasForeignKey("DelegationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.DelegationTripOther", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.DelegationTrip")
                        .WithMany("Others")
                        .HasForeignKey("DelegationTripId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.DelegationTripWorkTime", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.DelegationTrip", "DelegationTrip")
                        .WithMany("WorkTimes")
                        .HasForeignKey("DelegationTripId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany()
                        .HasForeignKey("WorkTimeId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Dinner", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.File", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "CreatedByUser")
                        .WithMany()
                        .HasForeignKey("CreatedByUserId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.FileHistory", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.File", "File")
                        .WithMany("Histories")
                        .HasForeignKey("FileId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("FileHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.FileManager", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.File", "File")
                        .WithOne("FileManager")
                        .HasForeignKey("ePracownik.Core.Models.FileManager", "FileId");

                    novelle
                        .HasOne("ePracownik.Core.Models.FileManager", "Parent")
                        .WithMany()
                        .HasForeignKey("ParentId");

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Group", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrAttributeToElement", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.HrComponentModel", "Attribute")
                        .WithMany("Parents")
                        .HasForeignKey("AttributeId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.HrComponentModel", "GroupedElement")
                        .WithMany("Attributes")
                        .HasForeignKey("GroupedElementId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrComponentContact", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.HrComponentContactGroup", "HrComponentContactGroup")
                        .WithMany("HrComponentContacts")
                        .HasForeignKey("HrComponentContactGroupId");

                    novelle
                        .HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                        .WithOne("HrComponentContact")
                        .HasForeignKey("ePracownik.Core.Models.HrComponentContact", "HrComponentModelId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrComponentContactGroup", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrComponentDictionaryValue", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                        .WithMany("Values")
                        .HasForeignKey("HrComponentDictionaryId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrComponentModel", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("HrComponents")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                        .WithOne("HrComponentModel")
                        .HasForeignKey("ePracownik.Core.Models.HrComponentModel", "HrComponentDictionaryId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrComponentUser", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("HrComponentContactUsers")
                        .HasForeignKey("ApplicationUserId");

                    novelle
                        .HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
                        .WithMany("HrComponentContactUsers")
                        .HasForeignKey("HrComponentModelId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrComponentUserValue", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.HrComponentDictionaryValue", "HrComponentDictionaryValue")
                        .WithMany()
                        .HasForeignKey("HrComponentDictionaryValueId");

                    novelle
                        .HasOne("ePracownik.Core.Models.HrComponentUser", "HrComponentUser")
                        .WithMany("Values")
                        .HasForeignKey("HrComponentUserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrEventDefinition", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("HrEventDefinitions")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.HrEventDefinitionConflict", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.HrEventDefinition")
                        .WithMany("Conflicts")
                        .HasForeignKey("HrEventDefinitionId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.License", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId");

                    novelle
                        .HasOne("ePracownik.Core.Models.Company")
                        .WithMany("Licenses")
                        .HasForeignKey("CompanyId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Log", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("Logs")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("Logs")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.OrderedPermission", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                        .WithMany()
                        .HasForeignKey("IdentityRoleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.OrderedPermission")
                        .WithMany("Permissions")
                        .HasForeignKey("OrderedPermissionId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PasswordConfig", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PasswordHistory", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("PasswordHistories")
                        .HasForeignKey("ApplicationUserId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PatternDay", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PatternDayDictionary", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PatternDayTimeDefinition", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.PatternDay", "Day")
                        .WithMany("TimeDefinitions")
                        .HasForeignKey("DayId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.PatternDayDictionary", "Dictionary")
                        .WithMany("Definitions")
                        .HasForeignKey("DictionaryId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PatternPeriod", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("PatternPeriods")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PatternPeriodApplicationUser", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.PatternPeriod", "PatternPeriod")
                        .WithMany("Users")
                        .HasForeignKey("PatternPeriodId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("PatternPeriod")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PatternPeriodPatternDay", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.PatternDay", "PatternDay")
                        .WithMany("Periods")
                        .HasForeignKey("PatternDayId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.PatternPeriod", "PatternPeriod")
                        .WithMany("Days")
                        .HasForeignKey("PatternPeriodId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PayrollLog", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "Viewer")
                        .WithMany()
                        .HasForeignKey("ViewerId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.PayrollValue", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.PayrollValuePeriodDictionary", "BasePeriodDate")
                        .WithMany()
                        .HasForeignKey("BasePeriodDateId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.HrComponentModel", "ComponentModel")
                        .WithMany()
                        .HasForeignKey("ComponentModelId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.PayrollValueDictionary", "PeriodNameDictionary")
                        .WithMany()
                        .HasForeignKey("PeriodNameDictionaryId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.PayrollValuePeriodDictionary", "TaxPeriodDate")
                        .WithMany()
                        .HasForeignKey("TaxPeriodDateId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.PayrollValuePeriodDictionary", "ZusPeriodDate")
                        .WithMany()
                        .HasForeignKey("ZusPeriodDateId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.SalaryConfigurationColumn", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.SalaryConfigurationSection", "SalaryConfigurationSection")
                        .WithMany("Columns")
                        .HasForeignKey("SalaryConfigurationSectionId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.SalaryConfigurationRow", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.SalaryConfigurationColumn", "SalaryConfigurationColumn")
                        .WithMany("Rows")
                        .HasForeignKey("SalaryConfigurationColumnId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.SalaryConfigurationRowElement", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponent")
                        .WithMany()
                        .HasForeignKey("HrComponentId");

                    novelle
                        .HasOne("ePracownik.Core.Models.SalaryConfigurationRow", "SalaryConfigurationRow")
                        .WithMany("Elements")
                        .HasForeignKey("SalaryConfigurationRowId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.SalaryConfigurationSection", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Settlement", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                        .WithMany()
                        .HasForeignKey("AcceptanceRoleId");

                    novelle
                        .HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Settlements")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.SettlementAcceptanceHistory", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    novelle
                        .HasOne("ePracownik.Core.Models.Settlement", "Settlement")
                        .WithMany("AcceptanceHistories")
                        .HasForeignKey("SettlementId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("SettlementAcceptanceHistories")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.Translation", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("EDictionaries")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.TwilioResponse", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.TwoFactorAuthenticationToken", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("TwoFactorAuthenticationTokens")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.UserApplication", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                        .WithMany()
                        .HasForeignKey("AcceptanceRoleId");

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "AcceptanceUser")
                        .WithMany("AcceptanceApplications")
                        .HasForeignKey("AcceptanceUserId")
                        .OnDelete(DeleteBehavior.Restrict);

                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("Applications")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.Delegation", "Delegation")
                        .WithOne("UserApplication")
                        .HasForeignKey("ePracownik.Core.Models.UserApplication", "DelegationId");

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "Deputy")
                        .WithMany("DeputyApplications")
                        .HasForeignKey("DeputyId")
                        .OnDelete(DeleteBehavior.Restrict);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "Owner")
                        .WithMany("UserApplications")
                        .HasForeignKey("OwnerId")
                        .OnDelete(DeleteBehavior.Restrict);

                    novelle
                        .HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany("Applications")
                        .HasForeignKey("WorkTimeId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("AcceptanceQueue")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.UserApplicationAttachment", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Attachment", "Attachment")
                        .WithMany()
                        .HasForeignKey("AttachmentId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.UserApplication")
                        .WithMany("Attachments")
                        .HasForeignKey("UserApplicationId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.UserApplicationChild", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.UserApplication", "Child")
                        .WithMany("Parents")
                        .HasForeignKey("ChildId")
                        .OnDelete(DeleteBehavior.Restrict);

                    novelle
                        .HasOne("ePracownik.Core.Models.UserApplication", "Parent")
                        .WithMany("Children")
                        .HasForeignKey("ParentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.UserApplicationEmailToken", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationEmailActivity", "Application")
                        .WithMany("Tokens")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.UserForeignId", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany("ForeignIds")
                        .HasForeignKey("ApplicationUserId");
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.UserPhoto", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithOne("Photo")
                        .HasForeignKey("ePracownik.Core.Models.UserPhoto", "ApplicationUserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.WorkTime", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUserOvertime", "Overtime")
                        .WithMany("WorkTimes")
                        .HasForeignKey("OvertimeId");

                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("WorkTimes")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.WorkTimeChangeHistory", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");

                    novelle
                        .HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
                        .WithMany("ChangeHistories")
                        .HasForeignKey("WorkTimeId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder
                .Entity("ePracownik.Core.Models.WorkTimeConfiguration", novelle =>
                {
                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "AcceptanceApplication")
                        .WithMany()
                        .HasForeignKey("AcceptanceApplicationId");

                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "EarlyExitApplication")
                        .WithMany()
                        .HasForeignKey("EarlyExitApplicationId");

                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "LatenessApplication")
                        .WithMany()
                        .HasForeignKey("LatenessApplicationId");

                    novelle
                        .HasOne("ePracownik.Core.Models.Application", "OvertimeApplication")
                        .WithMany()
                        .HasForeignKey("OvertimeApplicationId");
                });
        }
    }
}

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    /// <summary>
    /// This attribute ties the migration to AppDbContext, and the Migration attribute below gives
    /// it its id. EF orders migrations by that id and records it in the migrations history table,
    /// so changing it makes this step look unapplied.
    /// </summary>
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20191006091910_AttachmentAddContentType")]
    public class AttachmentAddContentType : Migration
    {
        /// <summary>
        /// The new column is nullable and has no default, so adding it to a filled Attachments
        /// table succeeds. Every row stored before this step reads back with a null Type, so code
        /// that reads Type has to handle null for older attachments.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The model gives no length, so the SQL Server provider creates this column as
            // nvarchar(max). That matches the property declared further down.
            migrationBuilder.AddColumn<string>(
                name: "Type",
                table: "Attachments",
                nullable: true);
        }

        /// <summary>
        /// Dropping the column throws away every stored Type value. Running Up again brings the
        /// column back with nulls, not the old values.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "Type",
                table: "Attachments");
        }

        protected override void BuildTargetModel(Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // 128 is the SQL Server identifier limit, so EF shortens longer key, index and
            // constraint names to fit. IdentityColumn is the default strategy, which is why every
            // int Id below carries the identity annotation.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRole", b =>
                {
                    // A string key with no identity annotation, so the database does not produce
                    // it. The value has to be set on the entity before insert.
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    // Used as an optimistic concurrency token. An update sends the old stamp in
                    // its WHERE clause, and if another write changed it first, no row matches and
                    // EF throws a concurrency exception.
                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken();

                    b.Property<string>("Name")
                        .HasMaxLength(256);

                    b.Property<string>("NormalizedName")
                        .HasMaxLength(256);

                    b.HasKey("Id");

                    // Filtered so that any number of roles may have a null NormalizedName. A plain
                    // unique index on SQL Server would allow only one null row.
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

                    // Provider plus provider key is the key, so one external login can belong to
                    // only one user.
                    b.HasKey("LoginProvider", "ProviderKey");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetUserLogins");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("RoleId");

                    // The composite key stops the same role being given to a user twice. Lookups
                    // by user use the key itself, so only RoleId needs its own index.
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

                    // One token value per user, provider and token name. Writing the same triple
                    // again replaces the row rather than adding one.
                    b.HasKey("UserId", "LoginProvider", "Name");

                    b.ToTable("AspNetUserTokens");
                });

            // ApplicationId here refers to UserApplications (a submitted request), not to
            // Applications, as the relationship below shows.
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

            // All three references cascade, so removing the user, the company or the Identity role
            // removes the extra permission row.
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

            // Request type definition. CategoryId is required and cascades from
            // ApplicationCategories, which cascade from Companies, so deleting a company removes
            // its request types along that path. The e-mail template columns have no length, so
            // they are nvarchar(max).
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

                    b.Property<int>("CategoryId");

                    b.Property<int>("DateType");

                    b.Property<int>("DeputyAccess");

                    b.Property<string>("Description")
                        .HasMaxLength(254);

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

                    b.Property<int?>("HrEventDefinitionId");

                    b.Property<string>("Icon")
                        .HasMaxLength(254);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(254);

                    b.Property<bool>("NotEarlierThanTheCurrentMonth");

                    b.Property<int?>("NumberOfDaysBack");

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

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
                {
                    b.Property<int>("ApplicationId");

                    b.Property<int>("RoleId");

                    b.Property<int>("Order");

                    // The key is request type plus role, so a role appears at most once in one
                    // request type's acceptance path. Order is neither in the key nor unique, so
                    // two roles on the same path may hold the same Order value.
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

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("ApplicationCategories");
                });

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

                    b.Property<DateTime?>("WasSendDate");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.ToTable("ApplicationEmailActivity");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationGroupVisibility", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    b.Property<int>("GroupId");

                    // A surrogate Id is the key and no unique index covers ApplicationId and
                    // GroupId, so the schema does not stop the same group being listed twice for
                    // one request type.
                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("GroupId");

                    b.ToTable("ApplicationGroupVisibility");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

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

                    b.HasKey("ApplicationRoleId", "ApplicationUserId");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("ApplicationRoleApplicationUser");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<int>("HrComponentModelId");

                    b.Property<int>("ParentId");

                    // ParentId is part of the key, so the same role and component pair can appear
                    // once for each ParentId. No foreign key is declared for ParentId.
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
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    b.Property<int>("ApplicationRoleId");

                    // As with group visibility, nothing in the schema prevents duplicate request
                    // type and role pairs.
                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("ApplicationRoleId");

                    b.ToTable("ApplicationRoleVisibility");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUser", b =>
                {
                    // String key with no identity column, so the Id must exist before insert. As a
                    // key with no length limit, the SQL Server provider maps it to nvarchar(450)
                    // so it fits in an index, and every string UserId foreign key below follows
                    // the same width.
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AccessFailedCount");

                    b.Property<DateTime>("BirthDate");

                    b.Property<bool>("Blocked");

                    // Concurrency token, as on roles: saving a user loaded before another change
                    // fails instead of overwriting that change.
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

                    b.HasIndex("NormalizedEmail")
                        .HasName("EmailIndex");

                    // Filtered unique index: one account per normalized user name, while rows
                    // without a user name do not collide. The email index above is not unique, so
                    // the schema lets two accounts share an email.
                    b.HasIndex("NormalizedUserName")
                        .IsUnique()
                        .HasName("UserNameIndex")
                        .HasFilter("[NormalizedUserName] IS NOT NULL");

                    b.ToTable("AspNetUsers");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", b =>
                {
                    // One row per user and company; Email and UserName are not indexed, so nothing
                    // stops duplicates within a company.
                    b.Property<string>("ApplicationUserId");

                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("Disabled");

                    b.Property<string>("Email");

                    b.Property<string>("UserName");

                    b.HasKey("ApplicationUserId", "CompanyId");

                    b.HasIndex("CompanyId");

                    b.ToTable("ApplicationUserCompany");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b =>
                {
                    b.Property<string>("ApplicationUserId");

                    b.Property<int>("GroupId");

                    // The Erp ids are plain ints with no foreign keys. DeputyId and ManagerId are
                    // the checked references to AspNetUsers.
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

                    // One membership row per user and group. Manager and deputy are attributes of
                    // that row, not separate rows.
                    b.HasKey("ApplicationUserId", "GroupId");

                    b.HasIndex("DeputyId");

                    b.HasIndex("GroupId");

                    b.HasIndex("ManagerId");

                    b.ToTable("ApplicationUserGroup");
                });

            // Size and File are separate columns, and nothing in the schema keeps Size equal to
            // the length of File. File is varbinary(max), so the whole content is held in the row.
            modelBuilder.Entity("ePracownik.Core.Models.Attachment", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int?>("DefinitionId");

                    b.Property<byte[]>("File");

                    b.Property<long>("Size");

                    // The column added by this migration. It is nullable with no length, matching
                    // the AddColumn call in Up.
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

            modelBuilder.Entity("ePracownik.Core.Models.Company", b =>
                {
                    // Companies use a Guid key, not an int identity, so every CompanyId column
                    // below is a uniqueidentifier.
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

                    // Required and uniquely indexed but with no max length. The SQL Server
                    // provider therefore maps it to nvarchar(450) so it can be an index key, and a
                    // shortcut longer than 450 characters cannot be stored.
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

                    // Company names and shortcuts are each unique across all companies. A
                    // duplicate insert fails at the database.
                    b.HasIndex("Name")
                        .IsUnique();

                    b.HasIndex("Shortcut")
                        .IsUnique();

                    b.ToTable("Companies");
                });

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

                    // One row per external id within a company, and the same ForeignId may repeat
                    // across companies. ParentGroupId has no relationship declared, so the
                    // database does not check that it names an existing group.
                    b.HasIndex("CompanyId", "ForeignId")
                        .IsUnique();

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

                    // Unique, so a component model has at most one contact row. This unique index
                    // is what backs the one-to-one relationship configured below.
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

                    // Filtered so that any number of components without an ElementId may exist in
                    // a company. A non-null ElementId may occur only once per company.
                    // DictionaryId and ElementId have no foreign key, so only
                    // HrComponentDictionaryId is checked against HrComponentDictionaries.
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

                    b.HasIndex("ApplicationUserId");

                    b.HasIndex("HrComponentModelId");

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

                    // ParentId has no foreign key, so the database does not check what it points
                    // to.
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

                    // HrEventDefinitionId is optional, so a conflict row can exist without a
                    // definition. It has no cascade, so an event definition with unloaded
                    // conflicts cannot be deleted at the database.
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

                    b.Property<string>("ApplicationUserId");

                    // CompanyId is optional, so a license row can exist with no company. It has
                    // the default delete rule, so a company with licenses that are not loaded
                    // cannot be deleted at the database.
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

                    // The width is given as a column type, not as a max length, so EF does not
                    // check it before saving. A value longer than 10 characters makes SQL Server
                    // reject the whole insert, which loses the log entry.
                    b.Property<string>("OperationType")
                        .IsRequired()
                        .HasColumnType("nvarchar(10)");

                    b.Property<string>("Source")
                        .IsRequired();

                    b.Property<string>("StackTrace");

                    // Same nvarchar(10) limit as OperationType. Status text longer than 10
                    // characters fails at the database, not in EF.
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

                    // Index only, not unique, so the schema allows more than one password
                    // configuration per company.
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

                    b.Property<string>("AcceptanceUserId");

                    b.Property<int>("ApplicationId");

                    b.Property<DateTime>("Date");

                    b.Property<string>("Description")
                        .HasMaxLength(255);

                    b.Property<int?>("ErpId");

                    b.Property<int>("ErpStatus");

                    b.Property<string>("Number");

                    // decimal(6, 2) holds at most four digits before the point, so the largest
                    // rate is 9999.99. A larger value makes the insert fail with an overflow.
                    // Extra decimals are rounded by SQL Server, so 12.345 is stored as 12.35.
                    b.Property<decimal>("RatePerHour")
                        .HasColumnType("decimal(6, 2)");

                    b.Property<int>("Status");

                    // time(0) keeps whole seconds only, so fractional seconds sent from a TimeSpan
                    // are not kept. The SQL Server time type covers 00:00:00 to 23:59:59, so a
                    // TimeSpan of a day or more, or a negative one, cannot be saved.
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

                    // Key and NormalizedKey are required, but only CompanyId is indexed. The
                    // schema does not stop the same key being stored twice for one company.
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

                    // Status and ErpStatus are required strings with no length limit on submitted
                    // requests, while Settlement and WorkTime keep Status as an int.
                    b.Property<string>("ErpStatus")
                        .IsRequired();

                    b.Property<Guid?>("Guid");

                    b.Property<string>("OwnerId")
                        .IsRequired();

                    // Null means no planned working-day count was stored. StartDate and EndDate
                    // are always present.
                    b.Property<int?>("PlannedWorkDays");

                    b.Property<DateTime>("StartDate");

                    b.Property<string>("Status")
                        .IsRequired();

                    b.Property<string>("Substantiation")
                        .HasMaxLength(255);

                    // Same whole-second time(0) columns as on Settlement. Null means no time of
                    // day was given, and any value must be under 24 hours.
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

                    // Each external id maps to one row per company. ApplicationUserId is optional
                    // here, so a row may exist before it is matched to a user.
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

                    // Unique, so each user has at most one photo row. It backs the one-to-one
                    // Photo relationship, and deleting the user deletes the photo.
                    b.HasIndex("ApplicationUserId")
                        .IsUnique();

                    b.ToTable("UserPhotos");
                });

            modelBuilder.Entity("ePracownik.Core.Models.WorkTime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("Date");

                    // These are time columns with the default precision. Each holds one time of
                    // day below 24 hours, and null means not recorded.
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

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    // The Identity tables follow the usual rule: claims, logins, tokens and role
                    // links cascade from their user or role.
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

            // Removing either a role or a user removes the link row between them.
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

            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
                {
                    // The navigation is named Application but points at UserApplication. Deleting
                    // a submitted request deletes its acceptance history.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Acceptances")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // This is an optional relationship with no delete rule, so EF nulls RoleId
                    // only on rows it has loaded. In the database the constraint takes no action,
                    // so deleting a role still referenced by unloaded history rows fails.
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

                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
                        .WithMany()
                        .HasForeignKey("IdentityRoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            // Deleting a category deletes its request types. Their visibility rows have to be gone
            // first, because those foreign keys are Restrict.
            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationCategory", "Category")
                        .WithMany("Applications")
                        .HasForeignKey("CategoryId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Optional reference. A request type keeps working without an HR event
                    // definition, but an event definition in use by request types cannot be
                    // deleted unless they are loaded and cleared.
                    b.HasOne("ePracownik.Core.Models.HrEventDefinition", "HrEventDefinition")
                        .WithMany()
                        .HasForeignKey("HrEventDefinitionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AcceptanceRolePath")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Restrict here is needed because a company delete would otherwise reach these
                    // rows along two cascade paths: through ApplicationRoles, and through
                    // ApplicationCategories and Applications. SQL Server refuses to create a
                    // foreign key that allows that. The cost is that a role still listed in any
                    // acceptance path cannot be deleted until its path rows are removed.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany("ApplicationAcceptanceRolePaths")
                        .HasForeignKey("RoleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationCategory", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("ApplicationCategories")
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", b =>
                {
                    // The email log belongs to a submitted request (UserApplication), and it is
                    // removed together with that request.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Emails")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationGroupVisibility", b =>
                {
                    // Restrict because Companies already cascade into this table through Groups. A
                    // second cascading path through ApplicationCategories and Applications would
                    // give SQL Server two delete paths from one company, which it rejects. A
                    // request type with visibility rows cannot be deleted until those rows go.
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("GroupVisibility")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                    b.HasOne("ePracownik.Core.Models.Group", "Group")
                        .WithMany()
                        .HasForeignKey("GroupId")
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

                    // Restrict because HrComponentModel rows cascade from the company, and
                    // ApplicationRole rows do too. Two cascading paths from Companies into this
                    // table would be refused by SQL Server. A component model still linked to a
                    // role has to be unlinked before it can be deleted.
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
                    // Restrict on the request-type side for the same reason as the group
                    // visibility table. Companies reach this table through ApplicationRoles and
                    // also through categories and Applications, so only one of the two foreign
                    // keys can cascade.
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
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("ApplicationUserCompany")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("ApplicationUserCompany")
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("Groups")
                        .HasForeignKey("ApplicationUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Three foreign keys on this table point at AspNetUsers. Only the owning user
                    // cascades; deputy and manager are Restrict, because SQL Server will not
                    // accept several cascading paths from one table into another. A user named as
                    // deputy or manager in any group membership must be cleared from those rows
                    // before the user can be deleted.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "DeputyRef")
                        .WithMany("GroupsWhereIAmDeputy")
                        .HasForeignKey("DeputyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                    b.HasOne("ePracownik.Core.Models.Group", "Group")
                        .WithMany("Users")
                        .HasForeignKey("GroupId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ManagerRef")
                        .WithMany("GroupsWhereIAmManager")
                        .HasForeignKey("ManagerId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.Attachment", b =>
                {
                    // Optional, with the default delete rule: an attachment definition still
                    // referenced by stored files cannot be deleted at the database unless those
                    // files are loaded and EF nulls DefinitionId.
                    b.HasOne("ePracownik.Core.Models.AttachmentDefinition", "Definition")
                        .WithMany()
                        .HasForeignKey("DefinitionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentDefinition", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("AttachmentDefinitions")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentViewHistory", b =>
                {
                    // Optional link with no cascade. A request attachment with view history rows
                    // cannot be deleted unless those rows are loaded so EF can null the reference.
                    b.HasOne("ePracownik.Core.Models.UserApplicationAttachment")
                        .WithMany("ViewHistories")
                        .HasForeignKey("UserApplicationAttachmentId");

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("AttachmentViewHistories")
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
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "Attribute")
                        .WithMany("Parents")
                        .HasForeignKey("AttributeId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Both ends of this link point at HrComponents, so only one of them may
                    // cascade. Deleting a component removes the rows where it is the attribute.
                    // Deleting a component that still groups attributes is refused until those
                    // rows are removed.
                    b.HasOne("ePracownik.Core.Models.HrComponentModel", "GroupedElement")
                        .WithMany("Attributes")
                        .HasForeignKey("GroupedElementId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentContact", b =>
                {
                    b.HasOne("ePracownik.Core.Models.HrComponentContactGroup", "HrComponentContactGroup")
                        .WithMany("HrComponentContacts")
                        .HasForeignKey("HrComponentContactGroupId");

                    // The foreign key sits on the contact side, so a contact cannot exist without
                    // its component model and is deleted with it.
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

            // Dictionary values are deleted with their dictionary. A value still referenced by
            // user values that are not loaded blocks that delete, because that reference does not
            // cascade.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionaryValue", b =>
                {
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                        .WithMany("Values")
                        .HasForeignKey("HrComponentDictionaryId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            // Components cascade from their company. The dictionary reference is optional and does
            // not cascade, so a dictionary still used by unloaded components cannot be deleted.
            modelBuilder.Entity("ePracownik.Core.Models.HrComponentModel", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("HrComponents")
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                        .WithMany()
                        .HasForeignKey("HrComponentDictionaryId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b =>
                {
                    // Optional user reference with no cascade, while the component model side
                    // cascades. A user with HR component rows cannot be deleted at the database
                    // unless those rows are loaded or removed.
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

                    // Values live only under their HR component user and are deleted with it. The
                    // dictionary value reference above is optional and does not cascade.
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
                    b.HasOne("ePracownik.Core.Models.HrEventDefinition")
                        .WithMany("Conflicts")
                        .HasForeignKey("HrEventDefinitionId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.License", b =>
                {
                    // Optional user reference with no cascade, so license rows pointing at a user
                    // block that user's deletion at the database.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId");

                    b.HasOne("ePracownik.Core.Models.Company")
                        .WithMany("Licenses")
                        .HasForeignKey("CompanyId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Log", b =>
                {
                    // Log rows are deleted with either their user or their company.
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

                    // A self-reference that forms a tree of permissions. Deleting a parent that
                    // still has unloaded children fails at the database; loaded children get a
                    // null OrderedPermissionId instead.
                    b.HasOne("ePracownik.Core.Models.OrderedPermission")
                        .WithMany("Permissions")
                        .HasForeignKey("OrderedPermissionId");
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
                    // Optional user reference with no cascade. Together with reset tokens,
                    // licenses, foreign ids and HR component users, these rows block deleting a
                    // user at the database unless they are loaded or removed first.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("PasswordHistories")
                        .HasForeignKey("ApplicationUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ResetPasswordToken", b =>
                {
                    // Optional user reference; reset tokens that are not loaded prevent deleting
                    // the user at the database.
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
                    // Optional role reference on a settlement; a role still named here cannot be
                    // deleted at the database unless these rows are loaded.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                        .WithMany()
                        .HasForeignKey("AcceptanceRoleId");

                    // Settlements belong to a submitted request and are deleted with it. Their
                    // acceptance histories then cascade from the settlement.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Settlements")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.SettlementAcceptanceHistory", b =>
                {
                    // Optional role reference; the same blocking applies when deleting a role that
                    // history rows still name.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");

                    b.HasOne("ePracownik.Core.Models.Settlement", "Settlement")
                        .WithMany("AcceptanceHistories")
                        .HasForeignKey("SettlementId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Restrict because deleting a user already cascades to their Settlements and
                    // from there to these history rows. A direct cascade from AspNetUsers would be
                    // a second path to the same rows.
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

            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
                {
                    // Optional role reference with the default delete rule, so deleting a role
                    // named as acceptor on unloaded requests fails.
                    b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
                        .WithMany()
                        .HasForeignKey("AcceptanceRoleId");

                    // All three user references on a request instance are Restrict. AspNetUsers
                    // already cascades into AcceptanceHistories and Settlements directly, so
                    // cascading here too would open a second path into those tables. A user who
                    // owns, deputises for or is the acceptor of any request cannot be deleted
                    // while those requests still point at them.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "AcceptanceUser")
                        .WithMany("AcceptanceApplications")
                        .HasForeignKey("AcceptanceUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                    b.HasOne("ePracownik.Core.Models.Application", "Application")
                        .WithMany("Applications")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Deputy")
                        .WithMany("DeputyApplications")
                        .HasForeignKey("DeputyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "Owner")
                        .WithMany("UserApplications")
                        .HasForeignKey("OwnerId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAttachment", b =>
                {
                    // Deleting a stored attachment deletes every request link to it. The link rows
                    // cannot outlive the file row they name.
                    b.HasOne("ePracownik.Core.Models.Attachment", "Attachment")
                        .WithMany()
                        .HasForeignKey("AttachmentId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // An optional link with no cascade. Deleting a request whose attachment rows
                    // are not loaded fails at the database; when they are loaded, EF nulls
                    // UserApplicationId and the rows stay.
                    b.HasOne("ePracownik.Core.Models.UserApplication")
                        .WithMany("Attachments")
                        .HasForeignKey("UserApplicationId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", b =>
                {
                    // Optional and without cascade, like the other nullable user references:
                    // unloaded rows block deleting the user.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany("ForeignIds")
                        .HasForeignKey("ApplicationUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b =>
                {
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

                    // Work time rows cascade from both the company and the user. These are
                    // different source tables, so there is no double path into this table.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("WorkTimes")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });
#pragma warning restore 612, 618
        }
    }
}

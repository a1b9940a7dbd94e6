/*
 * Adds six nullable text columns to the Applications table, three for the AcceptanceDeputyForce
 * email and three for the RemovedFromErp email (a body, a SubTitle and a Title each), and drops
 * the same six again on rollback. Up and Down name the same columns, so running Up then Down
 * returns the table to its earlier shape, but any text stored in those columns is lost.
 * BuildTargetModel describes the whole AppDbContext model as it stands once Up has run. EF Core
 * reads that model from this class rather than from the live database.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <summary>
    /// Binds the migration to AppDbContext, so the EF Core tools and Database.Migrate list it only
    /// when migrating that context type.
    /// </summary>
    [DbContext(typeof(AppDbContext))]
    [Migration("20190725182342_AddNewMailTypesForApplication")]
    public class AddNewMailTypesForApplication : Migration
    {
        /// <summary>
        /// The operations are only recorded into migrationBuilder here; EF Core turns them into SQL
        /// afterwards. On SQL Server it runs that SQL by default in one transaction together with
        /// the history-table insert, so if any of the six AddColumn calls fails, none of the
        /// columns stays added.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No column type is given, so the SQL generator derives it from the string CLR type
            // and the matching property in the target model below. That property has no
            // HasMaxLength, which on SQL Server yields nvarchar(max). nullable: true lets existing
            // Applications rows hold NULL without any default value.
            migrationBuilder.AddColumn<string>(
                name: "EmailHtmlAcceptanceDeputyForce",
                table: "Applications",
                nullable: true);

            // SubTitle for the same AcceptanceDeputyForce message. The columns are added in
            // alphabetical order of name rather than as body, title, subtitle groups. SQL Server
            // appends them to the table in this order, which has no effect on EF Core because it
            // addresses columns by name.
            migrationBuilder.AddColumn<string>(
                name: "EmailHtmlAcceptanceDeputyForceSubTitle",
                table: "Applications",
                nullable: true);

            // Title, completing the AcceptanceDeputyForce trio. Each of the three is nullable on
            // its own, so a row may hold a body without a title. Rows that existed before this
            // migration start with NULL in all three, and code reading them has to cope with that.
            migrationBuilder.AddColumn<string>(
                name: "EmailHtmlAcceptanceDeputyForceTitle",
                table: "Applications",
                nullable: true);

            // Body for the RemovedFromErp message, configured like the AcceptanceDeputyForce body:
            // a string with no length limit, nullable, and with no default value.
            migrationBuilder.AddColumn<string>(
                name: "EmailHtmlRemovedFromErp",
                table: "Applications",
                nullable: true);

            // SubTitle for RemovedFromErp. Adding a nullable column with no default changes only
            // table metadata in SQL Server, so existing rows are not rewritten when it appears.
            migrationBuilder.AddColumn<string>(
                name: "EmailHtmlRemovedFromErpSubTitle",
                table: "Applications",
                nullable: true);

            // Last of the six. Its name must match the EmailHtmlRemovedFromErpTitle property in
            // the target model below and the name Down drops. A mismatch in either place leaves a
            // column the model does not map, or one that a revert does not remove.
            migrationBuilder.AddColumn<string>(
                name: "EmailHtmlRemovedFromErpTitle",
                table: "Applications",
                nullable: true);
        }

        /// <summary>
        /// Reverses Up by dropping the same six columns, which deletes any email text saved in them
        /// without keeping a copy. No index or foreign key in the target model includes these
        /// columns, so the drops need no other operations before them, and their order among
        /// themselves does not matter.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down is written out separately from Up. The two lists have to name the same six
            // columns for a revert to remove everything Up added.
            migrationBuilder.DropColumn(
                name: "EmailHtmlAcceptanceDeputyForce",
                table: "Applications");

            // After Down completes, EF Core deletes this migration's row from the history table,
            // so running Up again re-creates the column empty.
            migrationBuilder.DropColumn(
                name: "EmailHtmlAcceptanceDeputyForceSubTitle",
                table: "Applications");

            // When reverting several migrations, EF Core runs Down in reverse order of identifier,
            // so these drops run before the Down methods of any earlier migrations.
            migrationBuilder.DropColumn(
                name: "EmailHtmlAcceptanceDeputyForceTitle",
                table: "Applications");

            // Once this is dropped, any code still mapping the RemovedFromErp properties gets an
            // invalid column error from SQL Server, because Down changes the database and not the
            // entity classes.
            migrationBuilder.DropColumn(
                name: "EmailHtmlRemovedFromErp",
                table: "Applications");

            // The RemovedFromErp SubTitle and Title are dropped last, mirroring their place at the
            // end of Up.
            migrationBuilder.DropColumn(
                name: "EmailHtmlRemovedFromErpSubTitle",
                table: "Applications");

            migrationBuilder.DropColumn(
                name: "EmailHtmlRemovedFromErpTitle",
                table: "Applications");
        }

        /// <summary>
        /// Describes every entity, property, key, index and relationship of AppDbContext as they
        /// stand once Up has run, including the six new Application properties. Entities are named
        /// by string and properties are typed explicitly, so the description does not depend on the
        /// current model classes. The method builds metadata only and issues no SQL.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Identity role table. The string Id is ValueGeneratedOnAdd but carries no IDENTITY
            // annotation: the database does not create it, and EF Core fills an unset string key
            // with a GUID string on the client before the insert.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRole", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    // As a concurrency token, the value EF Core loaded is added to the WHERE
                    // clause of UPDATE and DELETE for this row. If another writer changed the
                    // stamp in the meantime, no row matches and SaveChanges throws
                    // DbUpdateConcurrencyException.
                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken();

                    b.Property<string>("Name")
                        .HasMaxLength(256);

                    b.Property<string>("NormalizedName")
                        .HasMaxLength(256);

                    b.HasKey("Id");

                    // Unique index with a NOT NULL filter. Two roles cannot share a normalized
                    // name, yet any number of roles may have a NULL one. A plain unique index on
                    // SQL Server would allow only one NULL.
                    b.HasIndex("NormalizedName")
                        .IsUnique()
                        .HasName("RoleNameIndex")
                        .HasFilter("[NormalizedName] IS NOT NULL");

                    b.ToTable("AspNetRoles");
                });

            // Role claim rows use an int IDENTITY key. RoleId is required and indexed; its foreign
            // key to AspNetRoles is declared in the relationship section further down.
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

            // External logins are keyed by LoginProvider plus ProviderKey, so one provider account
            // can belong to at most one user. UserId is indexed separately so that a user's logins
            // can be listed.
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

            // The key (UserId, RoleId) also blocks duplicate role assignments. Only RoleId gets an
            // extra index, because lookups by UserId can already use the key, whose first column
            // it is.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("RoleId");

                    b.HasKey("UserId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("AspNetUserRoles");
                });

            // Keyed by UserId, LoginProvider and Name, so a user holds one token value per
            // provider and name. No separate index is declared, since the key already starts with
            // UserId.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("LoginProvider");

                    b.Property<string>("Name");

                    b.Property<string>("Value");

                    b.HasKey("UserId", "LoginProvider", "Name");

                    b.ToTable("AspNetUserTokens");
                });

            // Despite its name, ApplicationId here points at UserApplications, not at
            // Applications, as the relationship section below shows. Status is a plain int with no
            // database check on its range.
            modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    b.Property<DateTime>("DateTime");

                    // Maps to nvarchar(255). Saving a longer string makes SQL Server reject the
                    // statement instead of shortening the text.
                    b.Property<string>("Note")
                        .HasMaxLength(255);

                    b.Property<int>("Status");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("UserId");

                    b.ToTable("AcceptanceHistories");
                });

            // Extra Identity roles for a user within one company. No unique index covers user,
            // company and role together, so the same combination may be stored more than once.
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

            // The table Up changes. Its email texts come in groups of three properties per message
            // kind: a body named EmailHtmlX, plus EmailHtmlXSubTitle and EmailHtmlXTitle. None of
            // them has IsRequired or HasMaxLength, so all are nullable nvarchar(max).
            modelBuilder.Entity("ePracownik.Core.Models.Application", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<bool>("Attachment");

                    b.Property<int>("AttachmentsAccess");

                    b.Property<string>("AttachmentsFormat");

                    // Seven Block flags, one per weekday, listed in alphabetical rather than week
                    // order. Each maps to its own bit column.
                    b.Property<bool>("BlockFriday");

                    b.Property<bool>("BlockMonday");

                    b.Property<bool>("BlockSaturday");

                    b.Property<bool>("BlockSunday");

                    b.Property<bool>("BlockThursday");

                    b.Property<bool>("BlockTuesday");

                    b.Property<bool>("BlockWednesday");

                    // CategoryId is a non-nullable int, so an Application must belong to a
                    // category. Deleting the category cascades to the Application and, through it,
                    // to the UserApplications made from it.
                    b.Property<int>("CategoryId");

                    b.Property<int>("CountOfAttachments");

                    b.Property<int>("DateType");

                    b.Property<int>("DeputyAccess");

                    b.Property<string>("Description")
                        .HasMaxLength(254);

                    b.Property<string>("EmailHtmlAcceptanceDeputy");

                    // The model lists properties alphabetically, so the three
                    // AcceptanceDeputyForce properties added by Up sit between the
                    // AcceptanceDeputy body and its SubTitle.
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

                    // The RemovedFromErp trio added by Up, placed just before the SentToErp trio.
                    // These property names equal the column names used in Up and Down, because no
                    // HasColumnName overrides them.
                    b.Property<string>("EmailHtmlRemovedFromErp");

                    b.Property<string>("EmailHtmlRemovedFromErpSubTitle");

                    b.Property<string>("EmailHtmlRemovedFromErpTitle");

                    b.Property<string>("EmailHtmlSentToErp");

                    b.Property<string>("EmailHtmlSentToErpSubTitle");

                    b.Property<string>("EmailHtmlSentToErpTitle");

                    // Nullable, so an Application may have no HrEventDefinition. How deleting a
                    // definition affects Applications is set by the relationship further down.
                    b.Property<int?>("HrEventDefinitionId");

                    b.Property<string>("Icon")
                        .HasMaxLength(254);

                    // Name is required and limited to 254 characters, so it maps to nvarchar(254)
                    // NOT NULL. Description and Icon share that limit but accept NULL.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(254);

                    b.Property<bool>("NotEarlierThanTheCurrentMonth");

                    b.Property<int?>("NumberOfDaysBack");

                    b.Property<bool>("ShowValueField");

                    b.Property<int?>("StartDateFilter");

                    b.Property<int>("SubstantiationAccess");

                    b.Property<bool>("UseEmailService");

                    // VacationBalanceId and VacationBalanceParentId are plain nullable ints. No
                    // relationship below uses them, so the database keeps no link from them to any
                    // table.
                    b.Property<int?>("VacationBalanceId");

                    b.Property<int?>("VacationBalanceParentId");

                    b.HasKey("Id");

                    // These two indexes back the foreign keys on CategoryId and
                    // HrEventDefinitionId, which are configured in the relationship section.
                    b.HasIndex("CategoryId");

                    b.HasIndex("HrEventDefinitionId");

                    b.ToTable("Applications");
                });

            // Categories belong to a company through CompanyId. Deleting the company cascades to
            // them and, from there, to their Applications.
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

            // Email log rows. As with AcceptanceHistory, ApplicationId refers to a
            // UserApplication, whose Emails collection holds these rows, and deleting that
            // UserApplication deletes them. WasSendDate is nullable, so NULL marks a row with no
            // recorded send time.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("ApplicationId");

                    b.Property<string>("Body");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<string>("Note");

                    b.Property<string>("To");

                    b.Property<int>("Type");

                    b.Property<DateTime?>("WasSendDate");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.ToTable("ApplicationEmailActivity");
                });

            // Name, NormalizedName and Shortcut are capped at 255 characters. None is indexed or
            // unique, so the database allows two roles with the same name in a company.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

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

            // The composite key stops the same role from being assigned twice to one user. The
            // extra index on ApplicationUserId serves lookups from the user side, which the key
            // cannot, since the key begins with ApplicationRoleId.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<string>("ApplicationUserId");

                    b.HasKey("ApplicationRoleId", "ApplicationUserId");

                    b.HasIndex("ApplicationUserId");

                    b.ToTable("ApplicationRoleApplicationUser");
                });

            // Three-part key: a role may be linked to the same HR component once for each distinct
            // ParentId. ParentId is a non-nullable int with no relationship, so the database does
            // not check what it refers to.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<int>("HrComponentModelId");

                    b.Property<int>("ParentId");

                    b.HasKey("ApplicationRoleId", "HrComponentModelId", "ParentId");

                    b.HasIndex("HrComponentModelId");

                    b.ToTable("ApplicationRoleHrComponentModel");
                });

            // Join between application roles and Identity roles. Both ends cascade below, so
            // removing either side clears the link rows.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", b =>
                {
                    b.Property<int>("ApplicationRoleId");

                    b.Property<string>("IdentityRoleId");

                    b.HasKey("ApplicationRoleId", "IdentityRoleId");

                    b.HasIndex("IdentityRoleId");

                    b.ToTable("ApplicationRolePermission");
                });

            // Application users are stored in the Identity table AspNetUsers, with extra columns
            // such as names, birth date and a photo flag. NormalizedFirstName and
            // NormalizedLastName sit beside NormalizedEmail and NormalizedUserName, but only those
            // last two are indexed.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUser", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AccessFailedCount");

                    // A non-nullable DateTime, so every user row holds some birth date value; an
                    // unset property is saved as DateTime.MinValue, which datetime2 accepts.
                    b.Property<DateTime>("BirthDate");

                    b.Property<bool>("Blocked");

                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken();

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

                    // A nullable DateTimeOffset mapped to datetimeoffset, so the lockout end keeps
                    // its UTC offset; NULL means no lockout end is stored.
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

                    // EmailIndex is not unique, so the database lets two users share a normalized
                    // email; any uniqueness there has to come from application code. UserNameIndex
                    // below is unique but filtered, so only non-NULL normalized user names must
                    // differ.
                    b.HasIndex("NormalizedEmail")
                        .HasName("EmailIndex");

                    b.HasIndex("NormalizedUserName")
                        .IsUnique()
                        .HasName("UserNameIndex")
                        .HasFilter("[NormalizedUserName] IS NOT NULL");

                    b.ToTable("AspNetUsers");
                });

            // Links a user to a company, with per-company Email, UserName and Disabled values. The
            // composite key allows one row per user and company, and both sides cascade on delete.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", b =>
                {
                    b.Property<string>("ApplicationUserId");

                    b.Property<Guid>("CompanyId");

                    b.Property<bool>("Disabled");

                    b.Property<string>("Email");

                    b.Property<string>("UserName");

                    b.HasKey("ApplicationUserId", "CompanyId");

                    b.HasIndex("CompanyId");

                    b.ToTable("ApplicationUserCompany");
                });

            // One row per user and group. DeputyId and ManagerId hold strings, and DeputyErpId,
            // ManagerErpId and UserErpId hold ints, but the relationship section gives them no
            // foreign keys, so the database does not check them against AspNetUsers or any other
            // table.
            modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", b =>
                {
                    b.Property<string>("ApplicationUserId");

                    b.Property<int>("GroupId");

                    b.Property<int?>("DeputyErpId");

                    b.Property<string>("DeputyId");

                    b.Property<bool>("Manager");

                    b.Property<bool>("ManagerErp");

                    b.Property<int?>("ManagerErpId");

                    b.Property<string>("ManagerId");

                    b.Property<int?>("UserErpId");

                    b.Property<bool>("Worker");

                    b.Property<bool>("WorkerErp");

                    b.HasKey("ApplicationUserId", "GroupId");

                    b.HasIndex("GroupId");

                    b.ToTable("ApplicationUserGroup");
                });

            // File content is stored inline as varbinary(max), with Size as bigint. The row has no
            // link of its own to a user application; that link lives in
            // UserApplicationAttachments.
            modelBuilder.Entity("ePracownik.Core.Models.Attachment", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<byte[]>("File");

                    b.Property<long>("Size");

                    b.HasKey("Id");

                    b.ToTable("Attachments");
                });

            // View log for attachments. UserApplicationAttachmentId is nullable and its
            // relationship below sets no OnDelete, while UserId is required and cascades from the
            // user.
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

            // Company keys are Guids that EF Core creates on the client when unset, since a Guid
            // cannot be an IDENTITY column. Most text columns are capped at 255; LogoLink, the
            // Service settings and Shortcut have no cap.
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

                    // Shortcut has no HasMaxLength, yet the unique index below covers it. For
                    // indexed strings the SQL Server provider picks nvarchar(450) instead of
                    // nvarchar(max), which cannot be an index key.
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

                    // Name and Shortcut are each unique across all companies, so inserting a
                    // company whose value is already in use fails with a unique index violation.
                    // Both are required, so unlike the Identity indexes these need no NOT NULL
                    // filter.
                    b.HasIndex("Name")
                        .IsUnique();

                    b.HasIndex("Shortcut")
                        .IsUnique();

                    b.ToTable("Companies");
                });

            // Groups are scoped to a company. ForeignId is a plain int and ParentGroupId a
            // nullable int, and neither has a relationship, so the database does not enforce the
            // group hierarchy.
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

                    // A group name may repeat across companies but not within one. Rows with a
                    // NULL Name are left out of the index, so a company can have several unnamed
                    // groups.
                    b.HasIndex("CompanyId", "Name")
                        .IsUnique()
                        .HasFilter("[Name] IS NOT NULL");

                    b.ToTable("Groups");
                });

            // Links one HrComponentModel acting as attribute to another acting as grouped element,
            // with Lp stored as an int beside the link. Both ends point into the same HrComponents
            // table.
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

            // HrComponentModelId is required and uniquely indexed below, which makes the link to
            // HrComponentModel one-to-one in the database. The contact group link is optional.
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

            // DictionaryId and HrComponentDictionaryId are both nullable ints, but only
            // HrComponentDictionaryId has a relationship below, so the database does not check
            // DictionaryId.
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

                    // Within a company, ElementId must be unique when it is set. The filter leaves
                    // out rows whose ElementId is NULL, so a company may have many components
                    // without one.
                    b.HasIndex("CompanyId", "ElementId")
                        .IsUnique()
                        .HasFilter("[ElementId] IS NOT NULL");

                    b.ToTable("HrComponents");
                });

            // Ties a user to an HR component; the values for that pairing live in
            // HrComponentUserValue. No unique index covers the two columns, so the same user and
            // component pair may appear twice.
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

                    // ParentId is a nullable int with no relationship, so the database does not
                    // check links between value rows.
                    b.Property<int?>("ParentId");

                    b.Property<DateTime?>("StartDate");

                    b.Property<string>("Value");

                    b.Property<int>("ValueIndex");

                    b.HasKey("Id");

                    b.HasIndex("HrComponentDictionaryValueId");

                    b.HasIndex("HrComponentUserId");

                    b.ToTable("HrComponentUserValue");
                });

            // Name and Shortcut are required and capped at 254 characters, but neither is unique,
            // so a company may hold two definitions with the same shortcut.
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

            // Both ApplicationUserId and CompanyId are optional, so a license row may name a user,
            // a company, both or neither.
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

            // Log rows require both a user and a company, and they cascade from both, so deleting
            // either one removes its log history.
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

                    b.Property<int>("OperationType");

                    b.Property<string>("Source")
                        .IsRequired();

                    b.Property<string>("StackTrace");

                    b.Property<int>("Status");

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

            // CompanyId is indexed but not unique, so the database accepts more than one password
            // config row for a company.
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

            // CompanyId here is a string, while the Company relationship further down uses the
            // nullable Guid CompanyId1. Only CompanyId1 is indexed and acts as a foreign key;
            // CompanyId stays an ordinary text column.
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

            // Key and NormalizedKey are required and capped at 255 characters, but neither is
            // indexed or unique, so the database allows the same key twice for a company.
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

            // OwnerId is required, while AcceptanceUserId and DeputyId are optional. StartDate and
            // EndDate are non-nullable. Guid is nullable with no value generation configured, so
            // it stays NULL unless code sets it.
            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("AcceptanceUserId");

                    b.Property<int>("ApplicationId");

                    b.Property<DateTime>("CreatedDate");

                    b.Property<bool>("DeputyAccepted");

                    b.Property<string>("DeputyId");

                    b.Property<string>("DisplayName");

                    b.Property<DateTime>("EndDate");

                    b.Property<int>("ErpStatus");

                    b.Property<Guid?>("Guid");

                    b.Property<string>("OwnerId")
                        .IsRequired();

                    b.Property<DateTime>("StartDate");

                    b.Property<int>("Status");

                    b.Property<string>("Substantiation")
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    b.HasIndex("AcceptanceUserId");

                    b.HasIndex("ApplicationId");

                    b.HasIndex("DeputyId");

                    b.HasIndex("OwnerId");

                    b.ToTable("UserApplications");
                });

            // FileName is required. UserApplicationId is nullable, so an attachment record can
            // exist without a user application.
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

            // UserId has its own index besides the unique (CompanyId, UserId) one, because that
            // composite index begins with CompanyId and cannot serve lookups by UserId alone. The
            // pair allows at most one cache per user in a company.
            modelBuilder.Entity("ePracownik.Core.Models.UserCache", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("UserId");

                    b.HasIndex("CompanyId", "UserId")
                        .IsUnique();

                    b.ToTable("UserCaches");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserCacheAvailableUser", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId");

                    b.Property<long>("UserCacheId");

                    b.HasKey("Id");

                    b.HasIndex("UserCacheId");

                    b.ToTable("UserCacheAvailableUser");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserCacheGroup", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<int>("GroupId");

                    b.Property<bool>("IsAvailable");

                    b.Property<long>("UserCacheId");

                    b.HasKey("Id");

                    b.HasIndex("UserCacheId");

                    b.ToTable("UserCacheGroup");
                });

            // Holds Manager, Worker, ManagerId and DeputyId values along with their Erp flags,
            // alongside a GroupId. None of its ids has a foreign key, so the database keeps them
            // even after the referenced rows are gone.
            modelBuilder.Entity("ePracownik.Core.Models.UserCacheGroupUser", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<string>("ApplicationUserId");

                    b.Property<string>("DeputyId");

                    b.Property<int>("GroupId");

                    b.Property<bool>("IsAvailable");

                    b.Property<bool>("Manager");

                    b.Property<bool>("ManagerErp");

                    b.Property<string>("ManagerId");

                    b.Property<long>("UserCacheGroupId");

                    b.Property<int?>("ValidatedGroupId");

                    b.Property<bool>("Worker");

                    b.Property<bool>("WorkerErp");

                    b.HasKey("Id");

                    b.HasIndex("UserCacheGroupId");

                    b.ToTable("UserCacheGroupUser");
                });

            // The unique index, led by ForeignId, lets a ForeignId occur once per company.
            // ApplicationUserId is optional, so a mapping row can exist without a user.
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

                    b.HasIndex("ForeignId", "CompanyId")
                        .IsUnique();

                    b.ToTable("UserForeignIds");
                });

            // Original, ProfilePhoto and Avatar are all required, so a photo row holds all three.
            // The unique index on ApplicationUserId limits a user to one photo row.
            // LastUpdateUserId is required but has no foreign key.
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

            // Entrance and Exit are nullable TimeSpans mapped to SQL Server time, so a day can be
            // stored with only one of the two times, or with neither.
            modelBuilder.Entity("ePracownik.Core.Models.WorkTime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

                    b.Property<Guid>("CompanyId");

                    b.Property<DateTime>("Date");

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

            // Calling Entity again with the same name returns the builder for the entity described
            // above, so these calls add foreign keys to it rather than define a new entity. Here,
            // deleting a role cascades to its claims.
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

            // Both ends of the user-role join cascade, so removing either a role or a user clears
            // the matching assignments.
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
                    // Deleting a UserApplication removes its acceptance history. Deleting the
                    // acting user removes the history rows they created, even when the
                    // UserApplication they acted on remains.
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Acceptances")
                        .HasForeignKey("ApplicationId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", b =>
                {
                    // The user exposes these rows as AdditionalRoles. Company and Identity role
                    // links below also cascade; they come from different parent tables, so SQL
                    // Server accepts the multiple cascades.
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
                    b.HasOne("ePracownik.Core.Models.ApplicationCategory", "Category")
                        .WithMany("Applications")
                        .HasForeignKey("CategoryId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // No OnDelete is set, so EF Core's default for optional links applies
                    // (ClientSetNull): the SQL Server foreign key takes no action. Deleting a
                    // definition still referenced by Applications that EF Core has not loaded
                    // therefore fails on the constraint; loaded ones get their key set to NULL.
                    b.HasOne("ePracownik.Core.Models.HrEventDefinition", "HrEventDefinition")
                        .WithMany()
                        .HasForeignKey("HrEventDefinitionId");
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
                    b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
                        .WithMany("Emails")
                        .HasForeignKey("ApplicationId")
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

                    // A cascade here would give SQL Server two cascade paths from Companies into
                    // this table, one through ApplicationRoles and one through HrComponents, and
                    // it refuses that. With Restrict, deleting a component still linked to a role
                    // fails until those link rows are removed.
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

                    b.HasOne("ePracownik.Core.Models.Group", "Group")
                        .WithMany("Users")
                        .HasForeignKey("GroupId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.AttachmentViewHistory", b =>
                {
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
                    // Only the Attribute side cascades. A second cascade from HrComponents through
                    // GroupedElement would give SQL Server two cascade paths into this table,
                    // which it refuses. So deleting a component that is still some row's
                    // GroupedElement fails until those rows are removed.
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
                    b.HasOne("ePracownik.Core.Models.HrComponentContactGroup", "HrComponentContactGroup")
                        .WithMany("HrComponentContacts")
                        .HasForeignKey("HrComponentContactGroupId");

                    // In a one-to-one, EF Core cannot tell which side holds the key, so
                    // HasForeignKey names HrComponentContact as the dependent. The unique index on
                    // HrComponentModelId above enforces the pairing in the database.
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

                    // Optional dictionary link with default ClientSetNull behaviour. Deleting a
                    // dictionary still used by components that EF Core has not loaded fails on
                    // this key, even though the dictionary's values are cascaded away by the
                    // relationship above.
                    b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
                        .WithMany()
                        .HasForeignKey("HrComponentDictionaryId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", b =>
                {
                    // The user link is optional and does not cascade, while the component link
                    // does. Deleting a component removes these rows and, through the next
                    // relationship, their values; deleting a user who is referenced here fails
                    // unless EF Core has the rows loaded.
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
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId");

                    // No navigation exists on the License side; Company exposes these rows as
                    // Licenses. The link is optional and has no cascade.
                    b.HasOne("ePracownik.Core.Models.Company")
                        .WithMany("Licenses")
                        .HasForeignKey("CompanyId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Log", b =>
                {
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

                    // Self-reference: a permission can sit under another through
                    // OrderedPermissionId, and the parent lists it in Permissions. The link does
                    // not cascade, so deleting a parent whose children EF Core has not loaded
                    // fails on the foreign key.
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
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany("PasswordHistories")
                        .HasForeignKey("ApplicationUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.ResetPasswordToken", b =>
                {
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
                        .WithMany()
                        .HasForeignKey("ApplicationUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Security", b =>
                {
                    // The foreign key column is CompanyId1, the nullable Guid, so the string
                    // CompanyId plays no part in this link. Without OnDelete the relationship
                    // takes the ClientSetNull default.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId1");
                });

            modelBuilder.Entity("ePracownik.Core.Models.Translation", b =>
                {
                    // Company exposes its translations under the collection name EDictionaries,
                    // and deleting a company cascades to them.
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany("EDictionaries")
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserApplication", b =>
                {
                    // Three links to AspNetUsers, for the acceptor, the deputy and the owner, all
                    // set to Restrict, since cascading on more than one would give SQL Server
                    // multiple cascade paths from AspNetUsers. A user who still owns, deputizes
                    // for or has accepted an application cannot be deleted until those rows are
                    // dealt with.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "AcceptanceUser")
                        .WithMany("AcceptanceApplications")
                        .HasForeignKey("AcceptanceUserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

                    // Deleting an Application cascades to the UserApplications made from it, and
                    // from them to their acceptance history and email rows. Attachment rows do not
                    // cascade, so while any remain unloaded the delete fails.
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
                    b.HasOne("ePracownik.Core.Models.Attachment", "Attachment")
                        .WithMany()
                        .HasForeignKey("AttachmentId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Deleting an Attachment cascades to these records, but this optional link to
                    // UserApplication does not cascade. Deleting a UserApplication that still has
                    // attachment rows EF Core has not loaded fails on this foreign key.
                    b.HasOne("ePracownik.Core.Models.UserApplication")
                        .WithMany("Attachments")
                        .HasForeignKey("UserApplicationId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserCache", b =>
                {
                    b.HasOne("ePracownik.Core.Models.Company", "Company")
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

                    // Deleting a user cascades in the database to their UserCaches, and from there
                    // to UserCacheAvailableUser and UserCacheGroup, then on to UserCacheGroupUser,
                    // which clears the whole cache tree.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("UserCaches")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserCacheAvailableUser", b =>
                {
                    b.HasOne("ePracownik.Core.Models.UserCache", "UserCache")
                        .WithMany("AvailableUsers")
                        .HasForeignKey("UserCacheId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserCacheGroup", b =>
                {
                    b.HasOne("ePracownik.Core.Models.UserCache", "UserCache")
                        .WithMany("Groups")
                        .HasForeignKey("UserCacheId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserCacheGroupUser", b =>
                {
                    b.HasOne("ePracownik.Core.Models.UserCacheGroup", "UserCacheGroup")
                        .WithMany("Users")
                        .HasForeignKey("UserCacheGroupId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", b =>
                {
                    // Optional link with no navigation on the UserForeignId side; the user exposes
                    // these rows as ForeignIds, and they do not cascade.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser")
                        .WithMany("ForeignIds")
                        .HasForeignKey("ApplicationUserId");
                });

            modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", b =>
                {
                    // One-to-one with the user's Photo navigation; HasForeignKey names UserPhoto
                    // as the dependent, and deleting the user removes the photo row.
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

                    // Work times cascade from both the company and the user, so deleting either
                    // one removes all of its work time rows.
                    b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
                        .WithMany("WorkTimes")
                        .HasForeignKey("UserId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
                });
#pragma warning restore 612, 618
        }
    }
}

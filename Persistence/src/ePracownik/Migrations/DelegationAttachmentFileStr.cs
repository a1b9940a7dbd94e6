/*
 * Converts the File column of DelegationAttachmentFiles from binary to text that holds base64, and
 * records the EF Core model as it stands once that change is applied. Up adds a text column, fills
 * it from the existing bytes with a SQL Server XQuery base64 cast, drops the binary column, then
 * renames the new column into its place; each step needs the one before it. Down changes the
 * column's type back to a byte array in a single alteration. BuildTargetModel describes the whole
 * model in two passes. The first declares each entity's properties, keys, indexes and table, and
 * the second wires the relationships and delete rules between those entities.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
	/// <summary>
	/// DbContext binds this migration to AppDbContext, so the migrations tooling applies it only
	/// for that context. The Migration id is what EF writes to its history table once Up succeeds.
	/// EF also sorts by this id when it decides the order against other migrations. If the id
	/// changes, EF treats this as a different migration that has not been applied.
	/// </summary>
	[DbContext(typeof(AppDbContext))]
	[Migration("20200522104625_DelegationAttachmentFileStr")]
	public class DelegationAttachmentFileStr : Migration
	{
		/// <summary>
		/// Up keeps every stored attachment by moving its content through a second column, rather
		/// than altering the type in place. After it runs, the column is still named File and is
		/// nullable, but it holds text. Rows that were null stay null, because the copy step skips
		/// them and the new column allows nulls.
		/// </summary>
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			// The column moves from varbinary(max) to nvarchar(max). Bytes already stored are
			// copied into a new text column as base64, so existing files keep their content, and
			// the new column then takes the old column's place and name.
			migrationBuilder.AddColumn<string>(
				name: "FileText",
				table: "DelegationAttachmentFiles",
				nullable: true);
			// CROSS APPLY exposes each row's bytes under the alias x.Bin, so sql:column can read
			// them inside the XQuery expression. xs:base64Binary casts that binary value to
			// base64, and .value returns the result as nvarchar(max). For example, the three bytes
			// 0x010203 become 'AQID'. In general n bytes become 4 × ceil(n / 3) characters, so 10
			// bytes give 16 characters. The WHERE clause leaves null rows untouched.
			migrationBuilder.Sql("UPDATE t SET t.[FileText] = CAST('' AS XML).value('xs:base64Binary(sql:column(\"x.Bin\"))', 'nvarchar(max)') FROM [DelegationAttachmentFiles] t CROSS APPLY (SELECT t.[File] AS Bin) x WHERE t.[File] IS NOT NULL");
			// The drop must come after the UPDATE, because it destroys the source bytes. It must
			// also come before the rename, because the name File is still taken until this column
			// is gone.
			migrationBuilder.DropColumn(
				name: "File",
				table: "DelegationAttachmentFiles");
			// Renaming gives the text column the old name, so the File property on
			// DelegationAttachmentFile keeps working without a column-name mapping. The target
			// model below records that property as a string. The renamed column stays where
			// AddColumn put it in the table, which is after the other columns.
			migrationBuilder.RenameColumn(
				name: "FileText",
				table: "DelegationAttachmentFiles",
				newName: "File");
		}

		/// <summary>
		/// Down reverses the type change with one column alteration and keeps the column nullable
		/// on both sides. It adds no second column and runs no SQL of its own.
		/// </summary>
		protected override void Down(MigrationBuilder migrationBuilder)
		{
			// oldClrType and oldNullable tell EF what the column looks like before this step,
			// which is the state Up leaves: a nullable string. EF compares them with the new
			// settings to build the ALTER COLUMN statement.
			migrationBuilder.AlterColumn<byte[]>(
				name: "File",
				table: "DelegationAttachmentFiles",
				nullable: true,
				oldClrType: typeof(string),
				oldNullable: true);
		}

		/// <summary>
		/// The target model is the full EF model as it stands after this migration, written out by
		/// entity name as a string. It therefore does not need the entity classes to exist in their
		/// current form. The only part that differs from the previous state is the File property of
		/// DelegationAttachmentFile, which becomes a string.
		/// </summary>
		protected override void BuildTargetModel(ModelBuilder modelBuilder)
		{
			// MaxIdentifierLength 128 matches SQL Server's limit on identifier length. The
			// IdentityColumn strategy makes every integer key below that is marked
			// ValueGeneratedOnAdd an IDENTITY column, so SQL Server assigns its value on insert.
			// EF then reads the value back into the entity.
			modelBuilder.HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
				.HasAnnotation("Relational:MaxIdentifierLength", 128)
				.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
			// The ASP.NET Core Identity role table. Its string key is generated when the entity is
			// added rather than by the database. Name and NormalizedName are capped at 256
			// characters.
			modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRole", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<string>("Id")
					.ValueGeneratedOnAdd();
				// EF adds a concurrency token's original value to the WHERE clause of its UPDATE
				// and DELETE statements. If another writer changed the stamp in the meantime, the
				// statement affects 0 rows and SaveChanges throws DbUpdateConcurrencyException.
				b.Property<string>("ConcurrencyStamp")
					.IsConcurrencyToken(true);
				b.Property<string>("Name")
					.HasMaxLength(256);
				b.Property<string>("NormalizedName")
					.HasMaxLength(256);
				b.HasKey(new string[]
				{
					"Id"
				});
				// The index is filtered, so uniqueness applies only to rows whose NormalizedName
				// is not null. Any number of roles may have a null name, but two roles with the
				// same normalized name are rejected.
				b.HasIndex(new string[]
				{
					"NormalizedName"
				}).IsUnique(true).HasName("RoleNameIndex").HasFilter("[NormalizedName] IS NOT NULL");
				b.ToTable("AspNetRoles");
			});
			// Role claims use an integer IDENTITY key. RoleId is required and indexed, which
			// serves the cascade from AspNetRoles declared in the relationship pass.
			modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<string>("ClaimType");
				b.Property<string>("ClaimValue");
				b.Property<string>("RoleId")
					.IsRequired();
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"RoleId"
				});
				b.ToTable("AspNetRoleClaims");
			});
			// User claims have the same shape as role claims. Here the required, indexed foreign
			// key is UserId, which the relationship pass points at ApplicationUser rather than at
			// the plain Identity user.
			modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<string>("ClaimType");
				b.Property<string>("ClaimValue");
				b.Property<string>("UserId")
					.IsRequired();
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"UserId"
				});
				b.ToTable("AspNetUserClaims");
			});
			// The key is the pair of login provider and provider key, so one external login maps
			// to at most one row, whichever user it belongs to. UserId is indexed separately for
			// lookups by user.
			modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<string>("LoginProvider");
				b.Property<string>("ProviderKey");
				b.Property<string>("ProviderDisplayName");
				b.Property<string>("UserId")
					.IsRequired();
				b.HasKey(new string[]
				{
					"LoginProvider",
					"ProviderKey"
				});
				b.HasIndex(new string[]
				{
					"UserId"
				});
				b.ToTable("AspNetUserLogins");
			});
			// The composite key lets a user hold each role at most once. Its leading column is
			// UserId, so the extra index on RoleId serves queries and cascades that start from the
			// role.
			modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<string>("UserId");
				b.Property<string>("RoleId");
				b.HasKey(new string[]
				{
					"UserId",
					"RoleId"
				});
				b.HasIndex(new string[]
				{
					"RoleId"
				});
				b.ToTable("AspNetUserRoles");
			});
			// A token is identified by user, provider and token name together. Writing a second
			// token with the same three values conflicts with the key instead of adding a row.
			modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<string>("UserId");
				b.Property<string>("LoginProvider");
				b.Property<string>("Name");
				b.Property<string>("Value");
				b.HasKey(new string[]
				{
					"UserId",
					"LoginProvider",
					"Name"
				});
				b.ToTable("AspNetUserTokens");
			});
			// Each row records one step in the acceptance of a delegation. The note is capped at
			// 255 characters. RoleId is a nullable int, so a step need not name a role, but UserId
			// is required. There is one index for each of the three foreign keys.
			modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<DateTime>("DateTime");
				b.Property<int>("DelegationId");
				b.Property<string>("Note")
					.HasMaxLength(255);
				b.Property<int?>("RoleId");
				b.Property<int>("Status");
				b.Property<string>("UserId")
					.IsRequired();
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"DelegationId"
				});
				b.HasIndex(new string[]
				{
					"RoleId"
				});
				b.HasIndex(new string[]
				{
					"UserId"
				});
				b.ToTable("AcceptanceDelegationHistory");
			});
			// Same shape as the delegation history. ApplicationId here is tied in the relationship
			// pass to UserApplication, not to the Application definition entity, despite its name.
			modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("ApplicationId");
				b.Property<DateTime>("DateTime");
				b.Property<string>("Note")
					.HasMaxLength(255);
				b.Property<int?>("RoleId");
				b.Property<int>("Status");
				b.Property<string>("UserId")
					.IsRequired();
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationId"
				});
				b.HasIndex(new string[]
				{
					"RoleId"
				});
				b.HasIndex(new string[]
				{
					"UserId"
				});
				b.ToTable("AcceptanceHistories");
			});
			// Both the user and the identity role are required strings, and CompanyId is a
			// non-nullable Guid. All three references are therefore mandatory, and each one gets
			// its own index for its foreign key.
			modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<string>("ApplicationUserId")
					.IsRequired();
				b.Property<Guid>("CompanyId");
				b.Property<string>("IdentityRoleId")
					.IsRequired();
				b.Property<bool>("IsParent");
				b.Property<string>("Name")
					.HasMaxLength(255);
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationUserId"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				b.HasIndex(new string[]
				{
					"IdentityRoleId"
				});
				b.ToTable("AdditionalUserPermissions");
			});
			// The application definition holds most per-type configuration in one wide row:
			// booleans for features, ints for enumerated settings, nullable ints for optional
			// external references, and template text. Only CategoryId and HrEventDefinitionId take
			// part in relationships here. The other Id-named ints are plain columns.
			modelBuilder.Entity("ePracownik.Core.Models.Application", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("AcceptanceType");
				// The seven Block flags are one boolean per weekday, each a non-null bit column.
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
				b.Property<int?>("DailyWorkingTimeNormElementId");
				b.Property<int?>("DailyWorkingTimeNormParentId");
				b.Property<int>("DateType");
				// decimal(18, 4) keeps four digits after the point and at most 14 before it. For
				// example, 0.8358 is stored exactly, and 12.5 is stored as 12.5000. The four
				// delegation rates below use the same type.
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
				// Notification templates come in groups of four columns that share a prefix: the
				// HTML body, a Disabled flag, a Title and a SubTitle. For example, Rejected has
				// EmailHtmlRejected, EmailHtmlRejectedDisabled, EmailHtmlRejectedTitle and
				// EmailHtmlRejectedSubTitle. None of the text columns has a maximum length, so
				// each maps to nvarchar(max).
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
				// Name is the only required string on this entity and is capped at 254 characters,
				// like Description, Icon and Shortcut. A null Name fails on insert.
				b.Property<string>("Name")
					.IsRequired()
					.HasMaxLength(254);
				b.Property<bool>("NotEarlierThanTheCurrentMonth");
				b.Property<int>("NoteAcceptance");
				b.Property<int>("NoteReject");
				// A nullable int like NumberOfDaysBack maps to a column that allows null, so null
				// and zero are distinct stored values.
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
				b.HasKey(new string[]
				{
					"Id"
				});
				// The index on CategoryId serves the required relationship to ApplicationCategory.
				// The index on HrEventDefinitionId serves the optional one to HrEventDefinition.
				// No other column of this table is indexed.
				b.HasIndex(new string[]
				{
					"CategoryId"
				});
				b.HasIndex(new string[]
				{
					"HrEventDefinitionId"
				});
				b.ToTable("Applications");
			});
			// A role path has no surrogate key. The pair of application and role is the key, so a
			// role can appear only once in one application's path, and Order gives its position. A
			// path that puts role 7 at positions 1 and 2 violates the key on the second row.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationRolePath", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("ApplicationId");
				b.Property<int>("RoleId");
				b.Property<int>("Order");
				b.HasKey(new string[]
				{
					"ApplicationId",
					"RoleId"
				});
				b.HasIndex(new string[]
				{
					"RoleId"
				});
				b.ToTable("ApplicationAcceptanceDelegationRolePath");
			});
			// Same keyed-pair structure as the delegation role path, kept in its own table so the
			// two paths are stored apart. A role still appears at most once per application.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("ApplicationId");
				b.Property<int>("RoleId");
				b.Property<int>("Order");
				b.HasKey(new string[]
				{
					"ApplicationId",
					"RoleId"
				});
				b.HasIndex(new string[]
				{
					"RoleId"
				});
				b.ToTable("ApplicationAcceptanceDelegationWorkTimeRolePath");
			});
			// Unlike the role paths, queue entries have an IDENTITY key, so the same application
			// can hold several entries of the same Type. Order is a short, which maps to smallint
			// and has a range up to 32767.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("ApplicationId");
				b.Property<short>("Order");
				b.Property<int>("Type");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationId"
				});
				b.ToTable("ApplicationAcceptanceQueue");
			});
			// The general acceptance role path uses the same composite key of application and
			// role, with an int Order.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("ApplicationId");
				b.Property<int>("RoleId");
				b.Property<int>("Order");
				b.HasKey(new string[]
				{
					"ApplicationId",
					"RoleId"
				});
				b.HasIndex(new string[]
				{
					"RoleId"
				});
				b.ToTable("ApplicationAcceptanceRolePath");
			});
			// Categories belong to a company through a required Guid and carry an Active flag. The
			// name is required and capped at 254 characters.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationCategory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<bool>("Active");
				b.Property<Guid>("CompanyId");
				b.Property<string>("Name")
					.IsRequired()
					.HasMaxLength(254);
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				b.ToTable("ApplicationCategories");
			});
			// This queue may name a role through the nullable ApplicationRoleId. The relationship
			// pass ties that column to ApplicationRole without a navigation on this side.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationAcceptanceRoleQueue", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("ApplicationId");
				b.Property<int?>("ApplicationRoleId");
				b.Property<short>("Order");
				b.Property<int>("Type");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationId"
				});
				b.HasIndex(new string[]
				{
					"ApplicationRoleId"
				});
				b.ToTable("ApplicationDelegationAcceptanceRoleQueue");
			});
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationWorkTimeAcceptanceRoleQueue", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("ApplicationId");
				b.Property<short>("Order");
				b.Property<int>("Type");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationId"
				});
				b.ToTable("ApplicationDelegationWorkTimeAcceptanceRoleQueue");
			});
			// Each row describes one email tied to a user application. Body and Note are
			// nvarchar(max). WasSendDate is nullable, so a row can exist before a send time is
			// recorded. UserId is an optional string reference to ApplicationUser.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("ApplicationId");
				b.Property<string>("Body");
				b.Property<DateTime>("CreatedDate");
				b.Property<string>("Note");
				b.Property<int>("Type");
				b.Property<string>("UserId");
				b.Property<DateTime?>("WasSendDate");
				b.Property<string>("WasSendTo");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationId"
				});
				b.HasIndex(new string[]
				{
					"UserId"
				});
				b.ToTable("ApplicationEmailActivity");
			});
			// Visibility rows have their own IDENTITY key. Nothing at the database level stops the
			// same application and group pair from appearing twice.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationGroupVisibility", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("ApplicationId");
				b.Property<int>("GroupId");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationId"
				});
				b.HasIndex(new string[]
				{
					"GroupId"
				});
				b.ToTable("ApplicationGroupVisibility");
			});
			// Both ApplicationId and ApplicationRefId reference Applications. Each has its own
			// index, and the relationship pass gives the two foreign keys different delete rules.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationMultipleCreateConfiguration", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("ApplicationId");
				b.Property<int>("ApplicationRefId");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationId"
				});
				b.HasIndex(new string[]
				{
					"ApplicationRefId"
				});
				b.ToTable("ApplicationMultipleCreateConfiguration");
			});
			// Roles here are company-scoped. NormalizedName has no unique index, unlike
			// AspNetRoles, so two roles in one company may share a normalized name.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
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
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				b.ToTable("ApplicationRoles");
			});
			// A pure join table between roles and users. The composite key starts with the role,
			// so the extra index on ApplicationUserId serves lookups from the user side.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("ApplicationRoleId");
				b.Property<string>("ApplicationUserId");
				b.HasKey(new string[]
				{
					"ApplicationRoleId",
					"ApplicationUserId"
				});
				b.HasIndex(new string[]
				{
					"ApplicationUserId"
				});
				b.ToTable("ApplicationRoleApplicationUser");
			});
			// The key spans three columns, so the same role and component pair may appear once for
			// each distinct ParentId. ParentId takes part in no relationship in this model.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("ApplicationRoleId");
				b.Property<int>("HrComponentModelId");
				b.Property<int>("ParentId");
				b.HasKey(new string[]
				{
					"ApplicationRoleId",
					"HrComponentModelId",
					"ParentId"
				});
				b.HasIndex(new string[]
				{
					"HrComponentModelId"
				});
				b.ToTable("ApplicationRoleHrComponentModel");
			});
			// Links a company role to an Identity role. The composite key keeps each pair unique,
			// and IdentityRoleId has its own index for the reverse direction.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("ApplicationRoleId");
				b.Property<string>("IdentityRoleId");
				b.HasKey(new string[]
				{
					"ApplicationRoleId",
					"IdentityRoleId"
				});
				b.HasIndex(new string[]
				{
					"IdentityRoleId"
				});
				b.ToTable("ApplicationRolePermission");
			});
			// Like group visibility, this table uses a surrogate IDENTITY key, so duplicate
			// application and role pairs are not blocked by the key.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleVisibility", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("ApplicationId");
				b.Property<int>("ApplicationRoleId");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationId"
				});
				b.HasIndex(new string[]
				{
					"ApplicationRoleId"
				});
				b.ToTable("ApplicationRoleVisibility");
			});
			// The application's user entity is mapped onto the Identity table AspNetUsers, adding
			// its own columns beside the Identity ones. Its string key is generated on add. Most
			// names and addresses are capped at 256 characters, while PasswordHash, SecurityStamp
			// and PhoneNumber are nvarchar(max).
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationUser", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<string>("Id")
					.ValueGeneratedOnAdd();
				b.Property<int>("AccessFailedCount");
				// BirthDate is a non-nullable DateTime, so every row stores a value. An entity
				// that never sets it is saved with DateTime's default value.
				b.Property<DateTime>("BirthDate");
				b.Property<bool>("Blocked");
				b.Property<string>("ConcurrencyStamp")
					.IsConcurrencyToken(true);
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
				// LockoutEnd is a nullable DateTimeOffset and maps to a datetimeoffset column.
				// Null means the row carries no lockout end.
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
				b.HasKey(new string[]
				{
					"Id"
				});
				// The filtered unique index lets any number of users have no DomainUser. Two users
				// with the same non-null DomainUser are rejected on save.
				b.HasIndex(new string[]
				{
					"DomainUser"
				}).IsUnique(true).HasFilter("[DomainUser] IS NOT NULL");
				// EmailIndex is not unique, so the database allows two users to share a normalized
				// email.
				b.HasIndex(new string[]
				{
					"NormalizedEmail"
				}).HasName("EmailIndex");
				// UserNameIndex is unique and filtered, so only non-null normalized user names
				// have to be distinct.
				b.HasIndex(new string[]
				{
					"NormalizedUserName"
				}).IsUnique(true).HasName("UserNameIndex").HasFilter("[NormalizedUserName] IS NOT NULL");
				b.ToTable("AspNetUsers");
			});
			// One row per user and company pair, fixed by the composite key. ManagerId is an
			// optional string reference to another user and is indexed. The Email and UserName
			// columns here are separate from those on AspNetUsers.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<string>("ApplicationUserId");
				b.Property<Guid>("CompanyId");
				b.Property<bool>("DisableErpUpdate");
				b.Property<bool>("Disabled");
				b.Property<string>("Email");
				b.Property<bool>("ManagerAssignedManually");
				b.Property<string>("ManagerId");
				b.Property<string>("UserName");
				b.HasKey(new string[]
				{
					"ApplicationUserId",
					"CompanyId"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				b.HasIndex(new string[]
				{
					"ManagerId"
				});
				b.ToTable("ApplicationUserCompany");
			});
			// A deputy assignment requires UserId, Start and End. The other references are
			// optional: ApplicationId points at a UserApplication, and the pair of UserCompany
			// columns points at an ApplicationUserCompany row.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int?>("ApplicationId");
				b.Property<DateTime?>("CreatedDate");
				b.Property<DateTime>("End");
				b.Property<bool>("FromErp");
				b.Property<DateTime>("Start");
				b.Property<string>("UserCompanyApplicationUserId");
				b.Property<Guid?>("UserCompanyCompanyId");
				b.Property<string>("UserId")
					.IsRequired();
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationId"
				});
				b.HasIndex(new string[]
				{
					"UserId"
				});
				// The composite index lists user then company, in the same order as the key of
				// ApplicationUserCompany. This is the order in which the two-column foreign key
				// below matches it.
				b.HasIndex(new string[]
				{
					"UserCompanyApplicationUserId",
					"UserCompanyCompanyId"
				});
				b.ToTable("ApplicationUserDeputy");
			});
			// One row per user and group pair. DeputyId and ManagerId are optional string
			// references to other users. The ErpId ints are plain nullable columns with no
			// relationship.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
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
				b.HasKey(new string[]
				{
					"ApplicationUserId",
					"GroupId"
				});
				b.HasIndex(new string[]
				{
					"DeputyId"
				});
				b.HasIndex(new string[]
				{
					"GroupId"
				});
				b.HasIndex(new string[]
				{
					"ManagerId"
				});
				b.ToTable("ApplicationUserGroup");
			});
			// Attachment.File stays a byte array, mapped to varbinary(max). This migration changes
			// only the DelegationAttachmentFiles table, so this entity still stores raw bytes.
			modelBuilder.Entity("ePracownik.Core.Models.Attachment", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int?>("DefinitionId");
				b.Property<byte[]>("File");
				b.Property<long>("Size");
				b.Property<string>("Type");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"DefinitionId"
				});
				b.ToTable("Attachments");
			});
			// Definition names are required and limited to 50 characters. Required and Removable
			// are plain flags.
			modelBuilder.Entity("ePracownik.Core.Models.AttachmentDefinition", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("ApplicationId");
				b.Property<string>("Description");
				b.Property<string>("Name")
					.IsRequired()
					.HasMaxLength(50);
				b.Property<bool>("Removable");
				b.Property<bool>("Required");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationId"
				});
				b.ToTable("AttachmentDefinitions");
			});
			// A view record must name its user. The attachment reference is nullable and links to
			// UserApplicationAttachment without a navigation on this side.
			modelBuilder.Entity("ePracownik.Core.Models.AttachmentViewHistory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<DateTime>("DateTime");
				b.Property<int?>("UserApplicationAttachmentId");
				b.Property<string>("UserId")
					.IsRequired();
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"UserApplicationAttachmentId"
				});
				b.HasIndex(new string[]
				{
					"UserId"
				});
				b.ToTable("AttachmentViewHistories");
			});
			// Shortcut is required and at most 3 characters, so a four-letter value such as ABCD
			// fails on save. TopValue and BottomValue are non-null ints, and Lp is a smallint.
			modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfiguration", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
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
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				b.ToTable("CalendarTableConfigurations");
			});
			// The key starts with the configuration, so the separate index on ApplicationId covers
			// lookups and cascades that start from the application.
			modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfigurationApplication", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("CalendarTableConfigurationId");
				b.Property<int>("ApplicationId");
				b.HasKey(new string[]
				{
					"CalendarTableConfigurationId",
					"ApplicationId"
				});
				b.HasIndex(new string[]
				{
					"ApplicationId"
				});
				b.ToTable("CalendarTableConfigurationApplication");
			});
			// A link table between two calendar configurations, with an IDENTITY key and one index
			// for each side. The same pair may be linked more than once.
			modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfigurationRef", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("ConfigurationId");
				b.Property<int>("SubConfigurationId");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ConfigurationId"
				});
				b.HasIndex(new string[]
				{
					"SubConfigurationId"
				});
				b.ToTable("CalendarTableConfigurationRef");
			});
			// Company keys are Guids marked ValueGeneratedOnAdd. The IdentityColumn strategy
			// covers only integer keys, so EF Core assigns the Guid when the entity is added.
			modelBuilder.Entity("ePracownik.Core.Models.Company", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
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
				b.Property<bool>("ClearHolidays");
				b.Property<bool>("ContactHrElementsByGroup");
				b.Property<bool>("ContactHrElementsCaptionFromPrint");
				b.Property<bool>("ContactShowPhoto");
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
				// Shortcut is required and has no maximum length. Because it is part of a unique
				// index, EF Core's SQL Server provider maps it to nvarchar(450) rather than
				// nvarchar(max).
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
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"DefaultPeriodPatterId"
				});
				// Company names are unique across the table, so a second company with the same
				// name fails on insert, and the same holds for Shortcut.
				b.HasIndex(new string[]
				{
					"Name"
				}).IsUnique(true);
				b.HasIndex(new string[]
				{
					"Shortcut"
				}).IsUnique(true);
				// The filtered unique index backs the one-to-one link to WorkTimeConfiguration.
				// Any number of companies may have no configuration, but a non-null configuration
				// id may appear on only one company.
				b.HasIndex(new string[]
				{
					"WorkTimeConfigurationId"
				}).IsUnique(true).HasFilter("[WorkTimeConfigurationId] IS NOT NULL");
				b.ToTable("Companies");
			});
			// Delegation stores its amounts with four decimal places and has no foreign keys of
			// its own. Its trips, queues and histories reference it, and so does at most one
			// UserApplication.
			modelBuilder.Entity("ePracownik.Core.Models.Delegation", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<string>("AcceptancePersonId");
				b.Property<int?>("AcceptanceRoleId");
				b.Property<DateTime>("CreatedDate");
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
				b.HasKey(new string[]
				{
					"Id"
				});
				b.ToTable("Delegations");
			});
			// Queue entries for a delegation carry a Done flag, a smallint Order and two int type
			// codes. They are indexed by DelegationId.
			modelBuilder.Entity("ePracownik.Core.Models.DelegationAcceptanceQueue", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("DelegationId");
				b.Property<bool>("Done");
				b.Property<short>("Order");
				b.Property<int>("QueueType");
				b.Property<int>("Type");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"DelegationId"
				});
				b.ToTable("DelegationAcceptanceQueue");
			});
			// Metadata about a delegation attachment. The content lives in
			// DelegationAttachmentFile, reached through the required FileId. The name is required
			// and capped at 50 characters. Size is a long, and the trip reference is optional.
			modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachment", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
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
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"DelegationTripId"
				});
				b.HasIndex(new string[]
				{
					"FileId"
				});
				b.ToTable("DelegationAttachments");
			});
			// The file entity has only its IDENTITY key and the content column. This is the table
			// Up rewrites.
			modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentFile", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				// File is now a string, mapped to nvarchar(max) as Up left it, and it holds base64
				// text. Code that reads it must decode the text to get bytes. Base64 grows the
				// content by a third: a 3,000-byte file becomes 4,000 characters, which is 8,000
				// bytes as nvarchar.
				b.Property<string>("File");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.ToTable("DelegationAttachmentFiles");
			});
			// History rows require an attachment through AttachmentId. The user reference is an
			// optional string.
			modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentHistory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("AttachmentId");
				b.Property<DateTime>("DateTime");
				b.Property<string>("UserId");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"AttachmentId"
				});
				b.HasIndex(new string[]
				{
					"UserId"
				});
				b.ToTable("DelegationAttachmentHistory");
			});
			// Trip money columns use decimal(18, 2), so 12.345 keeps only two places. Delegation
			// totals use four places. The Km and meal counts are non-null ints.
			modelBuilder.Entity("ePracownik.Core.Models.DelegationTrip", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("AccommodationDays");
				b.Property<decimal>("AccommodationExpenses")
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
				b.Property<int>("LocalTransportLumpSumDays");
				b.Property<string>("Name")
					.IsRequired()
					.HasMaxLength(255);
				b.Property<string>("Reason")
					.HasMaxLength(255);
				b.Property<int>("SupperCount");
				b.Property<decimal>("TicketPrice")
					.HasColumnType("decimal(18, 2)");
				// time(0) stores times of day without fractional seconds, so values are kept to
				// whole seconds.
				b.Property<TimeSpan>("TimeEnd")
					.HasColumnType("time(0)");
				b.Property<TimeSpan>("TimeStart")
					.HasColumnType("time(0)");
				b.Property<string>("TypeOfTransport")
					.HasMaxLength(255);
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"DelegationId"
				});
				b.ToTable("DelegationTrips");
			});
			// Other trip costs take a required name and a decimal(18, 2) cost. The trip reference
			// is nullable and has no navigation on this side.
			modelBuilder.Entity("ePracownik.Core.Models.DelegationTripOther", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<decimal>("Cost")
					.HasColumnType("decimal(18, 2)");
				b.Property<int?>("DelegationTripId");
				b.Property<string>("Name")
					.IsRequired()
					.HasMaxLength(255);
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"DelegationTripId"
				});
				b.ToTable("DelegationTripOthers");
			});
			// Each row ties a trip day to optional recorded work time, storing entrance and exit
			// at whole-second precision.
			modelBuilder.Entity("ePracownik.Core.Models.DelegationTripWorkTime", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<DateTime>("Date");
				b.Property<int>("DelegationTripId");
				b.Property<TimeSpan>("Entrance")
					.HasColumnType("time(0)");
				b.Property<TimeSpan>("Exit")
					.HasColumnType("time(0)");
				b.Property<int?>("WorkTimeId");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"DelegationTripId"
				});
				b.HasIndex(new string[]
				{
					"WorkTimeId"
				});
				b.ToTable("DelegationTripWorkTime");
			});
			// Dinner rows require both a company and a user. Cost uses four decimal places, and
			// Origin and Status are int codes.
			modelBuilder.Entity("ePracownik.Core.Models.Dinner", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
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
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				b.HasIndex(new string[]
				{
					"UserId"
				});
				b.ToTable("Dinners");
			});
			// Generic files keep raw bytes in varbinary(max). FileManagerId is a plain int. The
			// one-to-one with FileManager is carried by FileManager.FileId, not by this column.
			modelBuilder.Entity("ePracownik.Core.Models.File", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<byte[]>("Bytes");
				b.Property<string>("CreatedByUserId");
				b.Property<int>("FileManagerId");
				b.Property<bool>("Opened");
				b.Property<string>("Type")
					.IsRequired()
					.HasMaxLength(255);
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"CreatedByUserId"
				});
				b.ToTable("Files");
			});
			// A file history row requires both the file and the user. Each has its own index.
			modelBuilder.Entity("ePracownik.Core.Models.FileHistory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<DateTime>("DateTime");
				b.Property<int>("FileId");
				b.Property<string>("UserId")
					.IsRequired();
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"FileId"
				});
				b.HasIndex(new string[]
				{
					"UserId"
				});
				b.ToTable("FileHistories");
			});
			// FileManager rows form a tree through the optional ParentId. Each may point at one
			// File, and they are scoped by company and user.
			modelBuilder.Entity("ePracownik.Core.Models.FileManager", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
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
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				// The filtered unique index on FileId makes the link to File one-to-one. Many
				// entries can have no file, but a given file id can sit under only one entry.
				b.HasIndex(new string[]
				{
					"FileId"
				}).IsUnique(true).HasFilter("[FileId] IS NOT NULL");
				b.HasIndex(new string[]
				{
					"ParentId"
				});
				b.HasIndex(new string[]
				{
					"UserId"
				});
				// Uniqueness covers name, company and user, but not ParentId. Two entries named
				// Docs for the same user and company clash even under different parents.
				b.HasIndex(new string[]
				{
					"Name",
					"CompanyId",
					"UserId"
				}).IsUnique(true);
				b.ToTable("FileManagers");
			});
			// Groups belong to a company. ParentGroupId is a plain nullable int with no
			// relationship declared in this model.
			modelBuilder.Entity("ePracownik.Core.Models.Group", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<Guid>("CompanyId");
				b.Property<int?>("ForeignId");
				b.Property<string>("ImportName")
					.HasMaxLength(255);
				b.Property<string>("Name")
					.HasMaxLength(255);
				b.Property<int?>("ParentGroupId");
				b.Property<bool>("VisibleForAll");
				b.HasKey(new string[]
				{
					"Id"
				});
				// The pair of company and foreign id is unique only where ForeignId is not null.
				// Groups without an external id are unconstrained, while two groups in one company
				// with external id 42 are rejected.
				b.HasIndex(new string[]
				{
					"CompanyId",
					"ForeignId"
				}).IsUnique(true).HasFilter("[ForeignId] IS NOT NULL");
				b.ToTable("Groups");
			});
			// Links two HrComponentModel rows, one as attribute and one as grouped element, with
			// an Lp ordering value. Both ends are required and indexed.
			modelBuilder.Entity("ePracownik.Core.Models.HrAttributeToElement", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("AttributeId");
				b.Property<int>("GroupedElementId");
				b.Property<int>("Lp");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"AttributeId"
				});
				b.HasIndex(new string[]
				{
					"GroupedElementId"
				});
				b.ToTable("HrAttributeToElement");
			});
			// The unique index on HrComponentModelId allows each component model at most one
			// contact row, matching the one-to-one declared in the relationship pass.
			modelBuilder.Entity("ePracownik.Core.Models.HrComponentContact", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int?>("HrComponentContactGroupId");
				b.Property<int>("HrComponentModelId");
				b.Property<DateTime?>("LastSynchronization");
				b.Property<int>("SortIndex");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"HrComponentContactGroupId"
				});
				b.HasIndex(new string[]
				{
					"HrComponentModelId"
				}).IsUnique(true);
				b.ToTable("HrComponentContact");
			});
			// Contact groups need a name and a company. Contacts join a group through their
			// optional group id.
			modelBuilder.Entity("ePracownik.Core.Models.HrComponentContactGroup", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<Guid>("CompanyId");
				b.Property<string>("Name")
					.IsRequired();
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				b.ToTable("HrComponentContactGroups");
			});
			modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionary", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<string>("Name")
					.IsRequired();
				b.HasKey(new string[]
				{
					"Id"
				});
				b.ToTable("HrComponentDictionaries");
			});
			// Dictionary values require text and a parent dictionary. Hide is a plain flag.
			modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionaryValue", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<bool>("Hide");
				b.Property<int>("HrComponentDictionaryId");
				b.Property<string>("Value")
					.IsRequired();
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"HrComponentDictionaryId"
				});
				b.ToTable("HrComponentDictionaryValue");
			});
			// Component models map to the HrComponents table. ElementId and
			// HrComponentDictionaryId are optional, and DictionaryId is a plain int outside any
			// relationship.
			modelBuilder.Entity("ePracownik.Core.Models.HrComponentModel", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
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
				b.HasKey(new string[]
				{
					"Id"
				});
				// A dictionary can serve at most one component model. Models without a dictionary
				// are not constrained.
				b.HasIndex(new string[]
				{
					"HrComponentDictionaryId"
				}).IsUnique(true).HasFilter("[HrComponentDictionaryId] IS NOT NULL");
				// Within a company, a non-null ElementId may belong to one model only. Models
				// whose ElementId is null are exempt.
				b.HasIndex(new string[]
				{
					"CompanyId",
					"ElementId"
				}).IsUnique(true).HasFilter("[ElementId] IS NOT NULL");
				b.ToTable("HrComponents");
			});
			// Ties a user to a component model. The pair is unique only where the user is present,
			// so rows without a user may repeat for the same model.
			modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<string>("ApplicationUserId");
				b.Property<int>("HrComponentModelId");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"HrComponentModelId"
				});
				b.HasIndex(new string[]
				{
					"ApplicationUserId",
					"HrComponentModelId"
				}).IsUnique(true).HasFilter("[ApplicationUserId] IS NOT NULL");
				b.ToTable("HrComponentUser");
			});
			// Values belong to a required component user and may point at a dictionary value.
			// Guid, ValueIndex and the int status codes are plain columns.
			modelBuilder.Entity("ePracownik.Core.Models.HrComponentUserValue", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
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
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"HrComponentDictionaryValueId"
				});
				b.HasIndex(new string[]
				{
					"HrComponentUserId"
				});
				b.ToTable("HrComponentUserValue");
			});
			// Event definitions require a company, a name and a shortcut, with both strings capped
			// at 254 characters. ErpId is a non-null int with no relationship.
			modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinition", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<Guid>("CompanyId");
				b.Property<string>("Description");
				b.Property<int>("ErpId");
				b.Property<string>("Name")
					.IsRequired()
					.HasMaxLength(254);
				b.Property<string>("Shortcut")
					.IsRequired()
					.HasMaxLength(254);
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				b.ToTable("HrEventDefinitions");
			});
			// Conflict rows hold an int Value and an optional, navigationless link to their event
			// definition.
			modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinitionConflict", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int?>("HrEventDefinitionId");
				b.Property<int>("Value");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"HrEventDefinitionId"
				});
				b.ToTable("HrEventDefinitionConflicts");
			});
			// License content is text in nvarchar(max). Both the user and the company references
			// are optional.
			modelBuilder.Entity("ePracownik.Core.Models.License", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<string>("ApplicationUserId");
				b.Property<Guid?>("CompanyId");
				b.Property<string>("File");
				b.Property<bool>("IsActive");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationUserId"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				b.ToTable("Licenses");
			});
			// OperationType and Status are nvarchar(10), so SQL Server rejects longer values on
			// save. Source and ApplicationUserId are required, while StackTrace and
			// AdditionalInformation are unbounded.
			modelBuilder.Entity("ePracownik.Core.Models.Log", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<string>("AdditionalInformation");
				b.Property<string>("ApplicationUserId")
					.IsRequired();
				b.Property<Guid>("CompanyId");
				b.Property<DateTime>("DateTime");
				b.Property<string>("OperationType")
					.IsRequired()
					.HasColumnType("nvarchar(10)");
				b.Property<string>("Source")
					.IsRequired();
				b.Property<string>("StackTrace");
				b.Property<string>("Status")
					.IsRequired()
					.HasColumnType("nvarchar(10)");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationUserId"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				b.ToTable("Logs");
			});
			// Permissions nest through the optional OrderedPermissionId, which points at another
			// row of the same table. IdentityRoleId and CompanyId are required.
			modelBuilder.Entity("ePracownik.Core.Models.OrderedPermission", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<Guid>("CompanyId");
				b.Property<string>("IdentityRoleId")
					.IsRequired();
				b.Property<bool>("IsActive");
				b.Property<bool>("IsHeader");
				b.Property<bool>("IsMain");
				b.Property<string>("Name")
					.HasMaxLength(255);
				b.Property<int?>("OrderedPermissionId");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				b.HasIndex(new string[]
				{
					"IdentityRoleId"
				});
				b.HasIndex(new string[]
				{
					"OrderedPermissionId"
				});
				b.ToTable("OrderedPermissions");
			});
			// CompanyId is indexed but not unique, so the database allows several password
			// configurations for one company. The int settings are all non-null.
			modelBuilder.Entity("ePracownik.Core.Models.PasswordConfig", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<bool>("CapitalLetter");
				b.Property<Guid>("CompanyId");
				b.Property<bool>("Digit");
				b.Property<int>("LengthOfPassword");
				b.Property<int>("NotifyDaysBeforePasswordExpiry");
				b.Property<int>("NumberOfPasswordsBack");
				b.Property<int>("PasswordLifeTime");
				b.Property<bool>("SpecialCharacter");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				b.ToTable("PasswordConfigs");
			});
			// Each row keeps a Hash for a user through an optional string reference.
			modelBuilder.Entity("ePracownik.Core.Models.PasswordHistory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<string>("ApplicationUserId");
				b.Property<string>("Hash");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationUserId"
				});
				b.ToTable("PasswordHistories");
			});
			// Pattern days require a name capped at 255 characters and a company. ErpId is
			// optional, and the remaining flags are non-null bits.
			modelBuilder.Entity("ePracownik.Core.Models.PatternDay", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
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
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				b.ToTable("PatternDays");
			});
			modelBuilder.Entity("ePracownik.Core.Models.PatternDayDictionary", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<Guid>("CompanyId");
				b.Property<int?>("ErpId");
				b.Property<bool>("Temp");
				b.Property<string>("Value");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				b.ToTable("PatternDayDictionary");
			});
			// Time definitions use TimeSpan without a column type, so SQL Server's default time
			// type keeps fractional seconds, unlike the time(0) columns elsewhere. The day and the
			// dictionary entry are both required.
			modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("DayId");
				b.Property<int>("DictionaryId");
				b.Property<TimeSpan>("EndTime");
				b.Property<int>("Index");
				b.Property<TimeSpan>("StartTime");
				b.Property<long?>("WorkTimeTicks");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"DayId"
				});
				b.HasIndex(new string[]
				{
					"DictionaryId"
				});
				b.ToTable("PatternDayTimeDefinition");
			});
			// Periods require a name and a company. CreatedDate is non-null, and ErpId is
			// optional.
			modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<Guid>("CompanyId");
				b.Property<DateTime>("CreatedDate");
				b.Property<int?>("ErpId");
				b.Property<bool>("IsActive");
				b.Property<string>("Name")
					.IsRequired()
					.HasMaxLength(255);
				b.Property<bool>("Temp");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				b.ToTable("PatternPeriods");
			});
			// The key includes Guid, so one user can be assigned the same period several times as
			// long as each assignment has its own Guid. UserId is indexed for lookups by user.
			modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodApplicationUser", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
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
				b.HasKey(new string[]
				{
					"PatternPeriodId",
					"UserId",
					"Guid"
				});
				b.HasIndex(new string[]
				{
					"UserId"
				});
				b.ToTable("PatternPeriodApplicationUser");
			});
			// As with user assignments, Guid in the key lets the same day appear more than once in
			// one period. Index is a separate int column.
			modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodPatternDay", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("PatternPeriodId");
				b.Property<int>("PatternDayId");
				b.Property<Guid>("Guid");
				b.Property<int>("Index");
				b.HasKey(new string[]
				{
					"PatternPeriodId",
					"PatternDayId",
					"Guid"
				});
				b.HasIndex(new string[]
				{
					"PatternDayId"
				});
				b.ToTable("PatternPeriodPatternDay");
			});
			// Tokens reference a user optionally. Released and WasUsed are non-null, and Token is
			// an unbounded string.
			modelBuilder.Entity("ePracownik.Core.Models.ResetPasswordToken", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<string>("ApplicationUserId");
				b.Property<DateTime>("Released");
				b.Property<string>("Token");
				b.Property<bool>("WasUsed");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationUserId"
				});
				b.ToTable("ResetPasswordTokens");
			});
			// Security carries a string CompanyId and a nullable Guid CompanyId1. The relationship
			// to Company in the second pass uses CompanyId1, and only that column is indexed.
			modelBuilder.Entity("ePracownik.Core.Models.Security", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<bool>("CanDownloadPdf");
				b.Property<string>("CompanyId");
				b.Property<Guid?>("CompanyId1");
				b.Property<bool>("TablePaymantModule");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"CompanyId1"
				});
				b.ToTable("Securities");
			});
			// RatePerHour is decimal(6, 2), so the largest value it holds is 9999.99. TimeStart
			// and TimeEnd are whole-second times, and UserId is required.
			modelBuilder.Entity("ePracownik.Core.Models.Settlement", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int?>("AcceptanceRoleId");
				b.Property<string>("AcceptanceUserId");
				b.Property<int>("ApplicationId");
				b.Property<DateTime>("Date");
				b.Property<string>("Description")
					.HasMaxLength(255);
				b.Property<int?>("ErpId");
				b.Property<int>("ErpStatus");
				b.Property<string>("Number");
				b.Property<decimal>("RatePerHour")
					.HasColumnType("decimal(6, 2)");
				b.Property<int>("Status");
				b.Property<TimeSpan>("TimeEnd")
					.HasColumnType("time(0)");
				b.Property<TimeSpan>("TimeStart")
					.HasColumnType("time(0)");
				b.Property<string>("UserId")
					.IsRequired();
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"AcceptanceRoleId"
				});
				b.HasIndex(new string[]
				{
					"ApplicationId"
				});
				b.HasIndex(new string[]
				{
					"UserId"
				});
				b.ToTable("Settlements");
			});
			// Settlement acceptance history requires a settlement, a user and a status. The role
			// is optional.
			modelBuilder.Entity("ePracownik.Core.Models.SettlementAcceptanceHistory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<DateTime>("DateTime");
				b.Property<int?>("RoleId");
				b.Property<int>("SettlementId");
				b.Property<int>("Status");
				b.Property<string>("UserId")
					.IsRequired();
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"RoleId"
				});
				b.HasIndex(new string[]
				{
					"SettlementId"
				});
				b.HasIndex(new string[]
				{
					"UserId"
				});
				b.ToTable("SettlementAcceptanceHistory");
			});
			// Translations keep one column per language, capped at 255 characters. Key and
			// NormalizedKey are required, but no unique index exists, so duplicate keys within a
			// company are allowed.
			modelBuilder.Entity("ePracownik.Core.Models.Translation", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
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
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				b.ToTable("Translations");
			});
			// UserApplication is one submitted request: it references its definition, an owner,
			// optional acceptor, deputy, delegation and work time. Status and ErpStatus are
			// required strings, and Substantiation is capped at 255 characters.
			modelBuilder.Entity("ePracownik.Core.Models.UserApplication", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int?>("AcceptanceRoleId");
				b.Property<string>("AcceptanceUserId");
				b.Property<int>("ApplicationId");
				b.Property<DateTime>("CreatedDate");
				b.Property<int?>("DelegationId");
				b.Property<bool>("DeputyAccepted");
				b.Property<string>("DeputyId");
				b.Property<string>("DisplayName");
				b.Property<DateTime>("EndDate");
				b.Property<string>("ErpError");
				b.Property<string>("ErpStatus")
					.IsRequired();
				b.Property<Guid?>("Guid");
				b.Property<string>("OwnerId")
					.IsRequired();
				// PlannedWorkDays is a nullable double and maps to SQL Server float, so fractional
				// day counts such as 0.5 are kept.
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
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"AcceptanceRoleId"
				});
				b.HasIndex(new string[]
				{
					"AcceptanceUserId"
				});
				b.HasIndex(new string[]
				{
					"ApplicationId"
				});
				// The filtered unique index backs the one-to-one link with Delegation. Many
				// requests may have no delegation, but a given delegation id may be used by only
				// one request.
				b.HasIndex(new string[]
				{
					"DelegationId"
				}).IsUnique(true).HasFilter("[DelegationId] IS NOT NULL");
				b.HasIndex(new string[]
				{
					"DeputyId"
				});
				b.HasIndex(new string[]
				{
					"OwnerId"
				});
				b.HasIndex(new string[]
				{
					"WorkTimeId"
				});
				b.ToTable("UserApplications");
			});
			// Request acceptance queue entries carry a Done flag and a smallint Order. Their
			// ApplicationId points at UserApplication.
			modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("ApplicationId");
				b.Property<bool>("Done");
				b.Property<short>("Order");
				b.Property<int>("Type");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationId"
				});
				b.ToTable("UserApplicationAcceptanceQueue");
			});
			// Request attachments require a file name and an Attachment. The link back to the
			// request is optional and navigationless.
			modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAttachment", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("AttachmentId");
				b.Property<DateTime>("CreatedDate");
				b.Property<string>("FileName")
					.IsRequired();
				b.Property<int?>("UserApplicationId");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"AttachmentId"
				});
				b.HasIndex(new string[]
				{
					"UserApplicationId"
				});
				b.ToTable("UserApplicationAttachments");
			});
			// The composite key of parent and child lets the same pair be linked only once.
			// ChildId has its own index for lookups from the child side.
			modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("ParentId");
				b.Property<int>("ChildId");
				b.HasKey(new string[]
				{
					"ParentId",
					"ChildId"
				});
				b.HasIndex(new string[]
				{
					"ChildId"
				});
				b.ToTable("UserApplicationChild");
			});
			// Despite its name, ApplicationId here is tied in the relationship pass to
			// ApplicationEmailActivity, not to a request. Guid, Token and TokenType are all
			// non-null.
			modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<int>("ApplicationId");
				b.Property<DateTime>("CreatedDate");
				b.Property<Guid>("Guid");
				b.Property<Guid>("Token");
				b.Property<int>("TokenType");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationId"
				});
				b.ToTable("UserApplicationEmailToken");
			});
			// The pair of foreign id and company is unique without a filter, because ForeignId is
			// a non-null int. One external id maps to one row per company.
			modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<string>("ApplicationUserId");
				b.Property<Guid>("CompanyId");
				b.Property<bool>("ForceSynchronization");
				b.Property<int>("ForeignId");
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationUserId"
				});
				b.HasIndex(new string[]
				{
					"ForeignId",
					"CompanyId"
				}).IsUnique(true);
				b.ToTable("UserForeignIds");
			});
			// All four image strings and both user references are required. The unique index on
			// ApplicationUserId allows at most one photo row per user.
			modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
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
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"ApplicationUserId"
				}).IsUnique(true);
				b.ToTable("UserPhotos");
			});
			// Entrance and Exit are nullable whole-second times with Original copies beside them.
			// Type and UserId are required, and each row belongs to a company.
			modelBuilder.Entity("ePracownik.Core.Models.WorkTime", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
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
				b.Property<int>("Status");
				b.Property<string>("Type")
					.IsRequired()
					.HasMaxLength(255);
				b.Property<string>("UserId")
					.IsRequired();
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				});
				b.HasIndex(new string[]
				{
					"UserId"
				});
				b.ToTable("WorkTimes");
			});
			// Background records have only the primary key index. Module is required, while
			// LastKey is optional text.
			modelBuilder.Entity("ePracownik.Core.Models.WorkTimeBackground", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
				b.Property<Guid>("CompanyId");
				b.Property<string>("LastKey");
				b.Property<DateTime>("LastModified");
				b.Property<string>("Module")
					.IsRequired();
				b.HasKey(new string[]
				{
					"Id"
				});
				b.ToTable("WorkTimeBackground");
			});
			// Each change keeps the entrance and exit before and after the change, plus the
			// originals, all at whole-second precision. The work time is required, and the user is
			// optional.
			modelBuilder.Entity("ePracownik.Core.Models.WorkTimeChangeHistory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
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
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"UserId"
				});
				b.HasIndex(new string[]
				{
					"WorkTimeId"
				});
				b.ToTable("WorkTimeChangeHistories");
			});
			// The unique index on CompanyId allows at most one configuration per company. The four
			// optional Application ids each have their own non-unique index.
			modelBuilder.Entity("ePracownik.Core.Models.WorkTimeConfiguration", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.Property<int>("Id")
					.ValueGeneratedOnAdd()
					.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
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
				b.HasKey(new string[]
				{
					"Id"
				});
				b.HasIndex(new string[]
				{
					"AcceptanceApplicationId"
				});
				b.HasIndex(new string[]
				{
					"CompanyId"
				}).IsUnique(true);
				b.HasIndex(new string[]
				{
					"EarlyExitApplicationId"
				});
				b.HasIndex(new string[]
				{
					"LatenessApplicationId"
				});
				b.HasIndex(new string[]
				{
					"OvertimeApplicationId"
				});
				b.ToTable("WorkTimeConfigurations");
			});
			// The second pass adds relationships only. Every entity above is already declared, so
			// each HasOne can name its principal by string. Cascade maps to ON DELETE CASCADE and
			// Restrict to no database action. Optional keys without an OnDelete use EF Core's
			// ClientSetNull default, which nulls only dependents that are loaded in the context.
			modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"RoleId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// User claims depend on ApplicationUser, so deleting a row in AspNetUsers removes that
			// user's claims in the database.
			modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationUser")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"UserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationUser")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"UserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// User roles cascade from both the role and the user. Deleting either one removes the
			// link rows.
			modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"RoleId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.ApplicationUser")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"UserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationUser")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"UserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// Deleting a delegation or a user removes history rows. Deleting a role does not
			// cascade, because RoleId is optional and has no OnDelete.
			modelBuilder.Entity("ePracownik.Core.Models.AcceptanceDelegationHistory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
					.WithMany("Histories")
					.HasForeignKey(new string[]
					{
						"DelegationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"RoleId"
					});
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"UserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// Histories cascade from UserApplication and from the user directly. UserApplication's
			// owner link is Restrict, so deleting a user reaches this table by only one cascading
			// path, which SQL Server requires.
			modelBuilder.Entity("ePracownik.Core.Models.AcceptanceHistory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
					.WithMany("Acceptances")
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"RoleId"
					});
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"UserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// Extra permissions are removed when their user, company or Identity role is deleted,
			// through three independent cascades.
			modelBuilder.Entity("ePracownik.Core.Models.AdditionalUserPermission", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
					.WithMany("AdditionalRoles")
					.HasForeignKey(new string[]
					{
						"ApplicationUserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"IdentityRoleId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// Deleting a category removes its applications. Categories themselves cascade from
			// Company, so deleting a company removes its categories, their applications and the
			// role paths, queues and attachment definitions that cascade from those applications.
			modelBuilder.Entity("ePracownik.Core.Models.Application", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationCategory", "Category")
					.WithMany("Applications")
					.HasForeignKey(new string[]
					{
						"CategoryId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.HrEventDefinition", "HrEventDefinition")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"HrEventDefinitionId"
					});
			});
			// The application side cascades, but the role side is Restrict. Deleting a role that
			// any path still uses fails until those path rows are removed.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationRolePath", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Application", "Application")
					.WithMany("DelegationAcceptanceRolePath")
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
					.WithMany("ApplicationDelegationAcceptanceRolePath")
					.HasForeignKey(new string[]
					{
						"RoleId"
					})
					.OnDelete(DeleteBehavior.Restrict);
			});
			// Same rule as the delegation path: path rows go with their application, but a role
			// still used by a path cannot be deleted.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceDelegationWorkTimeRolePath", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Application", "Application")
					.WithMany("WorkTimeAcceptanceRolePath")
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
					.WithMany("ApplicationWorkTimeAcceptanceRolePath")
					.HasForeignKey(new string[]
					{
						"RoleId"
					})
					.OnDelete(DeleteBehavior.Restrict);
			});
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceQueue", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Application", "Application")
					.WithMany("AcceptanceQueue")
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationAcceptanceRolePath", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Application", "Application")
					.WithMany("AcceptanceRolePath")
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				// General role paths follow the same pattern, with Cascade from the application
				// and Restrict from the role.
				b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
					.WithMany("ApplicationAcceptanceRolePaths")
					.HasForeignKey(new string[]
					{
						"RoleId"
					})
					.OnDelete(DeleteBehavior.Restrict);
			});
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationCategory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany("ApplicationCategories")
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationAcceptanceRoleQueue", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Application", "Application")
					.WithMany("DelegationAcceptanceQueue")
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				// The role link has no navigation on this side and no OnDelete. The database does
				// not remove these queue rows when the role is deleted.
				b.HasOne("ePracownik.Core.Models.ApplicationRole")
					.WithMany("ApplicationDelegationAcceptanceRoleQueues")
					.HasForeignKey(new string[]
					{
						"ApplicationRoleId"
					});
			});
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationDelegationWorkTimeAcceptanceRoleQueue", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Application", "Application")
					.WithMany("WorkTimeAcceptanceQueue")
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationEmailActivity", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				// Email activity rows go with their request. The user link is optional and has no
				// cascade.
				b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
					.WithMany("Emails")
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"UserId"
					});
			});
			// Deleting an application that still has visibility rows fails, because that side is
			// Restrict. Deleting a group removes its visibility rows.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationGroupVisibility", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Application", "Application")
					.WithMany("GroupVisibility")
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					})
					.OnDelete(DeleteBehavior.Restrict);
				b.HasOne("ePracownik.Core.Models.Group", "Group")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"GroupId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// Both keys reference Applications. SQL Server rejects two cascading paths from one
			// table into another, so only the ApplicationRef side cascades, and deleting an
			// application that owns configurations fails while they exist.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationMultipleCreateConfiguration", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Application", "Application")
					.WithMany("ApplicationMultipleCreateConfigurationsParents")
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					})
					.OnDelete(DeleteBehavior.Restrict);
				b.HasOne("ePracownik.Core.Models.Application", "ApplicationRef")
					.WithMany("ApplicationMultipleCreateConfigurations")
					.HasForeignKey(new string[]
					{
						"ApplicationRefId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationRole", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// The join rows disappear when either the role or the user is deleted.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleApplicationUser", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
					.WithMany("ApplicationRoleApplicationUser")
					.HasForeignKey(new string[]
					{
						"ApplicationRoleId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
					.WithMany("ApplicationRoleApplicationUser")
					.HasForeignKey(new string[]
					{
						"ApplicationUserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// Deleting a role removes its component links. Deleting a component model that is
			// still linked fails, because that side is Restrict.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleHrComponentModel", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
					.WithMany("HrComponents")
					.HasForeignKey(new string[]
					{
						"ApplicationRoleId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
					.WithMany("Roles")
					.HasForeignKey(new string[]
					{
						"HrComponentModelId"
					})
					.OnDelete(DeleteBehavior.Restrict);
			});
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationRolePermission", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
					.WithMany("ApplicationRolePermission")
					.HasForeignKey(new string[]
					{
						"ApplicationRoleId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"IdentityRoleId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// Visibility rows block deletion of their application, but they are removed with their
			// role.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationRoleVisibility", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Application", "Application")
					.WithMany("RoleVisibility")
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					})
					.OnDelete(DeleteBehavior.Restrict);
				b.HasOne("ePracownik.Core.Models.ApplicationRole", "ApplicationRole")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"ApplicationRoleId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// The membership row cascades from its user and company. The Manager link is a second
			// reference to AspNetUsers and uses Restrict, so a user who still manages a membership
			// cannot be deleted.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserCompany", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
					.WithMany("ApplicationUserCompany")
					.HasForeignKey(new string[]
					{
						"ApplicationUserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany("ApplicationUserCompany")
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "Manager")
					.WithMany("CompanyRefsWhereIAmManager")
					.HasForeignKey(new string[]
					{
						"ManagerId"
					})
					.OnDelete(DeleteBehavior.Restrict);
			});
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserDeputy", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					});
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
					.WithMany("ReplacesUsers")
					.HasForeignKey(new string[]
					{
						"UserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				// This foreign key spans two columns, matching the two-column key of
				// ApplicationUserCompany in order. Both parts are nullable, so the link is
				// optional.
				b.HasOne("ePracownik.Core.Models.ApplicationUserCompany", "UserCompany")
					.WithMany("UserDeputies")
					.HasForeignKey(new string[]
					{
						"UserCompanyApplicationUserId",
						"UserCompanyCompanyId"
					});
			});
			// Group membership cascades from the member user and from the group. DeputyRef has no
			// cascade, and ManagerRef is Restrict, so a user still named as a group's manager
			// cannot be deleted.
			modelBuilder.Entity("ePracownik.Core.Models.ApplicationUserGroup", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
					.WithMany("Groups")
					.HasForeignKey(new string[]
					{
						"ApplicationUserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "DeputyRef")
					.WithMany("GroupsWhereIAmDeputy")
					.HasForeignKey(new string[]
					{
						"DeputyId"
					});
				b.HasOne("ePracownik.Core.Models.Group", "Group")
					.WithMany("Users")
					.HasForeignKey(new string[]
					{
						"GroupId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "ManagerRef")
					.WithMany("GroupsWhereIAmManager")
					.HasForeignKey(new string[]
					{
						"ManagerId"
					})
					.OnDelete(DeleteBehavior.Restrict);
			});
			// The definition link is optional. Deleting a definition does not cascade to its
			// attachments.
			modelBuilder.Entity("ePracownik.Core.Models.Attachment", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.AttachmentDefinition", "Definition")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"DefinitionId"
					});
			});
			modelBuilder.Entity("ePracownik.Core.Models.AttachmentDefinition", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Application", "Application")
					.WithMany("AttachmentDefinitions")
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.AttachmentViewHistory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.UserApplicationAttachment")
					.WithMany("ViewHistories")
					.HasForeignKey(new string[]
					{
						"UserApplicationAttachmentId"
					});
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
					.WithMany("AttachmentViewHistories")
					.HasForeignKey(new string[]
					{
						"UserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfiguration", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfigurationApplication", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Application", "Application")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				// Calendar-to-application links are removed when either side is deleted.
				b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "CalendarTableConfiguration")
					.WithMany("SubApplications")
					.HasForeignKey(new string[]
					{
						"CalendarTableConfigurationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// Both keys reference the same table, so only one side can cascade. Deleting a
			// configuration that others use as a sub-configuration removes those links. Deleting
			// one that still has sub-configurations fails.
			modelBuilder.Entity("ePracownik.Core.Models.CalendarTableConfigurationRef", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "Configuration")
					.WithMany("SubConfigurations")
					.HasForeignKey(new string[]
					{
						"ConfigurationId"
					})
					.OnDelete(DeleteBehavior.Restrict);
				b.HasOne("ePracownik.Core.Models.CalendarTableConfiguration", "SubConfiguration")
					.WithMany("Configurations")
					.HasForeignKey(new string[]
					{
						"SubConfigurationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.Company", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.PatternPeriod", "DefaultPeriodPatter")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"DefaultPeriodPatterId"
					});
				// The one-to-one puts the foreign key on Company, backed by the filtered unique
				// index on WorkTimeConfigurationId. Deleting a configuration does not cascade to
				// the company.
				b.HasOne("ePracownik.Core.Models.WorkTimeConfiguration", "WorkTimeConfiguration")
					.WithOne("Company")
					.HasForeignKey("ePracownik.Core.Models.Company", new string[]
					{
						"WorkTimeConfigurationId"
					});
			});
			modelBuilder.Entity("ePracownik.Core.Models.DelegationAcceptanceQueue", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
					.WithMany("DelegationAcceptanceQueues")
					.HasForeignKey(new string[]
					{
						"DelegationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// The trip link is optional and navigationless. The file link is required and runs
			// from file to attachment: deleting a DelegationAttachmentFile removes every
			// attachment that uses it, but deleting an attachment leaves the file row.
			modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachment", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.DelegationTrip")
					.WithMany("Attachments")
					.HasForeignKey(new string[]
					{
						"DelegationTripId"
					});
				b.HasOne("ePracownik.Core.Models.DelegationAttachmentFile", "File")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"FileId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// History rows go with their attachment. The user link is optional and has no cascade.
			modelBuilder.Entity("ePracownik.Core.Models.DelegationAttachmentHistory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.DelegationAttachment", "Attachment")
					.WithMany("Histories")
					.HasForeignKey(new string[]
					{
						"AttachmentId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"UserId"
					});
			});
			modelBuilder.Entity("ePracownik.Core.Models.DelegationTrip", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
					.WithMany("DelegationTrips")
					.HasForeignKey(new string[]
					{
						"DelegationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// Other costs link to their trip without a cascade. Deleting a trip whose other-cost
			// rows are not loaded fails on the foreign key.
			modelBuilder.Entity("ePracownik.Core.Models.DelegationTripOther", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.DelegationTrip")
					.WithMany("Others")
					.HasForeignKey(new string[]
					{
						"DelegationTripId"
					});
			});
			// Trip work-time rows go with their trip. The optional WorkTime link does not cascade.
			modelBuilder.Entity("ePracownik.Core.Models.DelegationTripWorkTime", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.DelegationTrip", "DelegationTrip")
					.WithMany("WorkTimes")
					.HasForeignKey(new string[]
					{
						"DelegationTripId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"WorkTimeId"
					});
			});
			modelBuilder.Entity("ePracownik.Core.Models.Dinner", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"UserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.File", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "CreatedByUser")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"CreatedByUserId"
					});
			});
			// File history is removed with its file, but a user who still has history rows cannot
			// be deleted, because the user side is Restrict.
			modelBuilder.Entity("ePracownik.Core.Models.FileHistory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.File", "File")
					.WithMany("Histories")
					.HasForeignKey(new string[]
					{
						"FileId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
					.WithMany("FileHistories")
					.HasForeignKey(new string[]
					{
						"UserId"
					})
					.OnDelete(DeleteBehavior.Restrict);
			});
			// FileManager cascades from company and user. The File link is one-to-one with its key
			// on this side. The Parent self-reference has no cascade, because SQL Server rejects
			// cascading cycles, so a folder with children cannot be deleted before they are moved
			// or removed.
			modelBuilder.Entity("ePracownik.Core.Models.FileManager", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.File", "File")
					.WithOne("FileManager")
					.HasForeignKey("ePracownik.Core.Models.FileManager", new string[]
					{
						"FileId"
					});
				b.HasOne("ePracownik.Core.Models.FileManager", "Parent")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"ParentId"
					});
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"UserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.Group", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// Both ends point at HrComponents. The attribute side cascades, and the grouped
			// element side is Restrict, so a model still used as a grouped element cannot be
			// deleted.
			modelBuilder.Entity("ePracownik.Core.Models.HrAttributeToElement", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.HrComponentModel", "Attribute")
					.WithMany("Parents")
					.HasForeignKey(new string[]
					{
						"AttributeId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.HrComponentModel", "GroupedElement")
					.WithMany("Attributes")
					.HasForeignKey(new string[]
					{
						"GroupedElementId"
					})
					.OnDelete(DeleteBehavior.Restrict);
			});
			modelBuilder.Entity("ePracownik.Core.Models.HrComponentContact", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.HrComponentContactGroup", "HrComponentContactGroup")
					.WithMany("HrComponentContacts")
					.HasForeignKey(new string[]
					{
						"HrComponentContactGroupId"
					});
				// The contact is the dependent side of a one-to-one with the component model,
				// backed by the unique index on HrComponentModelId. It is removed when the model
				// is deleted.
				b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
					.WithOne("HrComponentContact")
					.HasForeignKey("ePracownik.Core.Models.HrComponentContact", new string[]
					{
						"HrComponentModelId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.HrComponentContactGroup", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.HrComponentDictionaryValue", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
					.WithMany("Values")
					.HasForeignKey(new string[]
					{
						"HrComponentDictionaryId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.HrComponentModel", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany("HrComponents")
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				// The model holds the foreign key of its one-to-one with a dictionary. That key is
				// optional, and deleting a dictionary does not cascade to the model.
				b.HasOne("ePracownik.Core.Models.HrComponentDictionary", "HrComponentDictionary")
					.WithOne("HrComponentModel")
					.HasForeignKey("ePracownik.Core.Models.HrComponentModel", new string[]
					{
						"HrComponentDictionaryId"
					});
			});
			modelBuilder.Entity("ePracownik.Core.Models.HrComponentUser", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
					.WithMany("HrComponentContactUsers")
					.HasForeignKey(new string[]
					{
						"ApplicationUserId"
					});
				// Component users go with their model. The user side is optional and has no
				// cascade.
				b.HasOne("ePracownik.Core.Models.HrComponentModel", "HrComponentModel")
					.WithMany("HrComponentContactUsers")
					.HasForeignKey(new string[]
					{
						"HrComponentModelId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.HrComponentUserValue", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.HrComponentDictionaryValue", "HrComponentDictionaryValue")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"HrComponentDictionaryValueId"
					});
				// Values are removed with their component user. The dictionary value reference
				// stays optional.
				b.HasOne("ePracownik.Core.Models.HrComponentUser", "HrComponentUser")
					.WithMany("Values")
					.HasForeignKey(new string[]
					{
						"HrComponentUserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinition", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany("HrEventDefinitions")
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.HrEventDefinitionConflict", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.HrEventDefinition")
					.WithMany("Conflicts")
					.HasForeignKey(new string[]
					{
						"HrEventDefinitionId"
					});
			});
			modelBuilder.Entity("ePracownik.Core.Models.License", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"ApplicationUserId"
					});
				b.HasOne("ePracownik.Core.Models.Company")
					.WithMany("Licenses")
					.HasForeignKey(new string[]
					{
						"CompanyId"
					});
			});
			modelBuilder.Entity("ePracownik.Core.Models.Log", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				// Log rows cascade from both the user and the company. Deleting either one removes
				// the matching logs.
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
					.WithMany("Logs")
					.HasForeignKey(new string[]
					{
						"ApplicationUserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany("Logs")
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.OrderedPermission", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", "IdentityRole")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"IdentityRoleId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				// The self-reference has no navigation on the dependent side and no cascade. Child
				// permissions therefore need handling before their parent is deleted.
				b.HasOne("ePracownik.Core.Models.OrderedPermission")
					.WithMany("Permissions")
					.HasForeignKey(new string[]
					{
						"OrderedPermissionId"
					});
			});
			modelBuilder.Entity("ePracownik.Core.Models.PasswordConfig", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.PasswordHistory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
					.WithMany("PasswordHistories")
					.HasForeignKey(new string[]
					{
						"ApplicationUserId"
					});
			});
			modelBuilder.Entity("ePracownik.Core.Models.PatternDay", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.PatternDayDictionary", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// Time definitions go with their day. A dictionary entry that definitions still use
			// cannot be deleted, because that side is Restrict.
			modelBuilder.Entity("ePracownik.Core.Models.PatternDayTimeDefinition", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.PatternDay", "Day")
					.WithMany("TimeDefinitions")
					.HasForeignKey(new string[]
					{
						"DayId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.PatternDayDictionary", "Dictionary")
					.WithMany("Definitions")
					.HasForeignKey(new string[]
					{
						"DictionaryId"
					})
					.OnDelete(DeleteBehavior.Restrict);
			});
			// Unlike most company children, periods are Restrict. Period-day links already cascade
			// from both PatternDay and PatternPeriod, and days cascade from Company. A second
			// cascade from Company through periods would give SQL Server two paths into the link
			// table.
			modelBuilder.Entity("ePracownik.Core.Models.PatternPeriod", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany("PatternPeriods")
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Restrict);
			});
			// Period assignments are removed with their period or their user.
			modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodApplicationUser", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.PatternPeriod", "PatternPeriod")
					.WithMany("Users")
					.HasForeignKey(new string[]
					{
						"PatternPeriodId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
					.WithMany("PatternPeriod")
					.HasForeignKey(new string[]
					{
						"UserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// Period-day links are removed when either the day or the period is deleted.
			modelBuilder.Entity("ePracownik.Core.Models.PatternPeriodPatternDay", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.PatternDay", "PatternDay")
					.WithMany("Periods")
					.HasForeignKey(new string[]
					{
						"PatternDayId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.PatternPeriod", "PatternPeriod")
					.WithMany("Days")
					.HasForeignKey(new string[]
					{
						"PatternPeriodId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.ResetPasswordToken", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"ApplicationUserId"
					});
			});
			modelBuilder.Entity("ePracownik.Core.Models.Security", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				// The relationship uses CompanyId1, the Guid column. The string CompanyId plays no
				// part in it, and deleting a company does not cascade here.
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"CompanyId1"
					});
			});
			// Settlements go with their request and with their user. The acceptance role link is
			// optional and does not cascade.
			modelBuilder.Entity("ePracownik.Core.Models.Settlement", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"AcceptanceRoleId"
					});
				b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
					.WithMany("Settlements")
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"UserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.SettlementAcceptanceHistory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationRole", "Role")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"RoleId"
					});
				// History cascades from its settlement. The user side is Restrict because
				// settlements already cascade from AspNetUsers, and a direct cascade too would
				// give SQL Server two paths.
				b.HasOne("ePracownik.Core.Models.Settlement", "Settlement")
					.WithMany("AcceptanceHistories")
					.HasForeignKey(new string[]
					{
						"SettlementId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
					.WithMany("SettlementAcceptanceHistories")
					.HasForeignKey(new string[]
					{
						"UserId"
					})
					.OnDelete(DeleteBehavior.Restrict);
			});
			modelBuilder.Entity("ePracownik.Core.Models.Translation", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany("EDictionaries")
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// Requests carry three references to AspNetUsers: acceptor, deputy and owner. All
			// three are Restrict, so a user in any of these roles on a request cannot be deleted.
			// Deleting the request's definition removes the request.
			modelBuilder.Entity("ePracownik.Core.Models.UserApplication", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationRole", "AcceptanceRole")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"AcceptanceRoleId"
					});
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "AcceptanceUser")
					.WithMany("AcceptanceApplications")
					.HasForeignKey(new string[]
					{
						"AcceptanceUserId"
					})
					.OnDelete(DeleteBehavior.Restrict);
				b.HasOne("ePracownik.Core.Models.Application", "Application")
					.WithMany("Applications")
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				// The request holds the foreign key of its one-to-one with Delegation, backed by
				// the filtered unique index on DelegationId. Deleting a delegation does not
				// cascade to the request.
				b.HasOne("ePracownik.Core.Models.Delegation", "Delegation")
					.WithOne("UserApplication")
					.HasForeignKey("ePracownik.Core.Models.UserApplication", new string[]
					{
						"DelegationId"
					});
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "Deputy")
					.WithMany("DeputyApplications")
					.HasForeignKey(new string[]
					{
						"DeputyId"
					})
					.OnDelete(DeleteBehavior.Restrict);
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "Owner")
					.WithMany("UserApplications")
					.HasForeignKey(new string[]
					{
						"OwnerId"
					})
					.OnDelete(DeleteBehavior.Restrict);
				b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
					.WithMany("Applications")
					.HasForeignKey(new string[]
					{
						"WorkTimeId"
					});
			});
			modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAcceptanceQueue", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.UserApplication", "Application")
					.WithMany("AcceptanceQueue")
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// A request attachment is removed when its Attachment is deleted. The request link is
			// optional and navigationless, with no cascade.
			modelBuilder.Entity("ePracownik.Core.Models.UserApplicationAttachment", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Attachment", "Attachment")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"AttachmentId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.UserApplication")
					.WithMany("Attachments")
					.HasForeignKey(new string[]
					{
						"UserApplicationId"
					});
			});
			// Parent and child both point at UserApplications, so only the parent side cascades.
			// Deleting a parent removes its child links, while deleting a request that is still
			// linked as a child fails.
			modelBuilder.Entity("ePracownik.Core.Models.UserApplicationChild", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.UserApplication", "Child")
					.WithMany("Parents")
					.HasForeignKey(new string[]
					{
						"ChildId"
					})
					.OnDelete(DeleteBehavior.Restrict);
				b.HasOne("ePracownik.Core.Models.UserApplication", "Parent")
					.WithMany("Children")
					.HasForeignKey(new string[]
					{
						"ParentId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.UserApplicationEmailToken", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				// Tokens belong to an email activity row and are removed with it.
				b.HasOne("ePracownik.Core.Models.ApplicationEmailActivity", "Application")
					.WithMany("Tokens")
					.HasForeignKey(new string[]
					{
						"ApplicationId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.UserForeignId", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationUser")
					.WithMany("ForeignIds")
					.HasForeignKey(new string[]
					{
						"ApplicationUserId"
					});
			});
			modelBuilder.Entity("ePracownik.Core.Models.UserPhoto", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				// Photo is a one-to-one whose foreign key sits on UserPhoto, with the unique index
				// on ApplicationUserId. Deleting the user removes the photo.
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "ApplicationUser")
					.WithOne("Photo")
					.HasForeignKey("ePracownik.Core.Models.UserPhoto", new string[]
					{
						"ApplicationUserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// Work times are removed when their company or their user is deleted. Through the
			// cascade on their WorkTime link, change histories go with them.
			modelBuilder.Entity("ePracownik.Core.Models.WorkTime", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Company", "Company")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"CompanyId"
					})
					.OnDelete(DeleteBehavior.Cascade);
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
					.WithMany("WorkTimes")
					.HasForeignKey(new string[]
					{
						"UserId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			modelBuilder.Entity("ePracownik.Core.Models.WorkTimeChangeHistory", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.ApplicationUser", "User")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"UserId"
					});
				b.HasOne("ePracownik.Core.Models.WorkTime", "WorkTime")
					.WithMany("ChangeHistories")
					.HasForeignKey(new string[]
					{
						"WorkTimeId"
					})
					.OnDelete(DeleteBehavior.Cascade);
			});
			// The four Application references are optional and do not cascade. An application
			// named here cannot be deleted from the database while this configuration still points
			// at it, unless the reference is cleared first.
			modelBuilder.Entity("ePracownik.Core.Models.WorkTimeConfiguration", delegate(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder b)
			{
				b.HasOne("ePracownik.Core.Models.Application", "AcceptanceApplication")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"AcceptanceApplicationId"
					});
				b.HasOne("ePracownik.Core.Models.Application", "EarlyExitApplication")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"EarlyExitApplicationId"
					});
				b.HasOne("ePracownik.Core.Models.Application", "LatenessApplication")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"LatenessApplicationId"
					});
				b.HasOne("ePracownik.Core.Models.Application", "OvertimeApplication")
					.WithMany()
					.HasForeignKey(new string[]
					{
						"OvertimeApplicationId"
					});
			});
		}
	}
}

/*
 * Schema migration that reshapes the delegation acceptance queue table and adds a delegation
 * acceptance type to applications. The queue table loses its composite key on application and
 * role, and instead gets its own identity key, a nullable role reference and a type column. Up
 * also replaces the work-time acceptance queue table with a new delegation work-time queue table
 * and creates a role path table. Down reverses each step in roughly mirrored order. Within each
 * method, constraints and indexes are removed before the columns they cover, and keys are rebuilt
 * only after their columns exist.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200320115939_DelegationAcceptancePathConfiguration")]
    public partial class DelegationAcceptancePathConfiguration : Migration
    {
        /// <summary>
        /// All drops come before the additions, so names such as
        /// PK_ApplicationDelegationAcceptanceRoleQueue are free to be reused for the new key.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The foreign key on RoleId goes first, because SQL Server will not drop the RoleId
            // column while a constraint still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_ApplicationDelegationAcceptanceRoleQueue_ApplicationRoles_RoleId",
                table: "ApplicationDelegationAcceptanceRoleQueue");

            // The old work-time queue table is dropped outright, so its rows are not carried into
            // the table created further down.
            migrationBuilder.DropTable(
                name: "ApplicationWorkTimeAcceptanceRoleQueue");

            // The old primary key spans ApplicationId and RoleId, as Down rebuilds it. It has to
            // go before RoleId can be dropped and before a new key on Id can be added.
            migrationBuilder.DropPrimaryKey(
                name: "PK_ApplicationDelegationAcceptanceRoleQueue",
                table: "ApplicationDelegationAcceptanceRoleQueue");

            migrationBuilder.DropIndex(
                name: "IX_ApplicationDelegationAcceptanceRoleQueue_RoleId",
                table: "ApplicationDelegationAcceptanceRoleQueue");

            // Existing role assignments are discarded here and are not copied into
            // ApplicationRoleId, so surviving rows keep only ApplicationId and Order.
            migrationBuilder.DropColumn(
                name: "RoleId",
                table: "ApplicationDelegationAcceptanceRoleQueue");

            // Applications already stored get DelegationAcceptanceType 0, since the column is
            // non-nullable and needs a value for rows already present.
            migrationBuilder.AddColumn<int>(
                name: "DelegationAcceptanceType",
                table: "Applications",
                nullable: false,
                defaultValue: 0);

            // Narrowing Order from int to short means SQL Server rejects the change if any stored
            // value lies outside -32768 to 32767.
            migrationBuilder.AlterColumn<short>(
                name: "Order",
                table: "ApplicationDelegationAcceptanceRoleQueue",
                nullable: false,
                oldClrType: typeof(int));

            // Adding an identity column to a populated table makes SQL Server number the existing
            // rows, which gives each one a distinct value for the primary key added below.
            migrationBuilder.AddColumn<int>(
                name: "Id",
                table: "ApplicationDelegationAcceptanceRoleQueue",
                nullable: false,
                defaultValue: 0)
                .Annotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable, so existing rows, whose role was just dropped, can be kept with
            // ApplicationRoleId null.
            migrationBuilder.AddColumn<int>(
                name: "ApplicationRoleId",
                table: "ApplicationDelegationAcceptanceRoleQueue",
                nullable: true);

            // Existing queue rows all get Type 0.
            migrationBuilder.AddColumn<int>(
                name: "Type",
                table: "ApplicationDelegationAcceptanceRoleQueue",
                nullable: false,
                defaultValue: 0);

            // Reuses the old key's name, which works only because that key was dropped above.
            migrationBuilder.AddPrimaryKey(
                name: "PK_ApplicationDelegationAcceptanceRoleQueue",
                table: "ApplicationDelegationAcceptanceRoleQueue",
                column: "Id");

            // Three non-nullable int columns; only RoleId gets an index, created further down.
            migrationBuilder.CreateTable(
                name: "ApplicationAcceptanceDelegationRolePath",
                columns: table => new
                {
                    Order = table.Column<int>(nullable: false),
                    ApplicationId = table.Column<int>(nullable: false),
                    RoleId = table.Column<int>(nullable: false)
                });

            // Takes the place of the dropped work-time queue table, with the role column named
            // ApplicationRoleId instead of RoleId.
            migrationBuilder.CreateTable(
                name: "ApplicationDelegationWorkTimeAcceptanceRoleQueue",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn),
                    ApplicationId = table.Column<int>(nullable: false),
                    ApplicationRoleId = table.Column<int>(nullable: false),
                    Order = table.Column<short>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ApplicationDelegationWorkTimeAcceptanceRoleQueue", x => x.Id);
                    // Deleting an application cascades to its rows in this table.
                    table.ForeignKey(
                        name: "FK_ApplicationDelegationWorkTimeAcceptanceRoleQueue_Applications_ApplicationId",
                        column: x => x.ApplicationId,
                        principalTable: "Applications",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade,
                        onUpdate: ReferentialAction.NoAction);
                });

            // With the composite key gone, ApplicationId no longer leads any index, so it gets its
            // own for lookups by application.
            migrationBuilder.CreateIndex(
                name: "IX_ApplicationDelegationAcceptanceRoleQueue_ApplicationId",
                table: "ApplicationDelegationAcceptanceRoleQueue",
                column: "ApplicationId");

            migrationBuilder.CreateIndex(
                name: "IX_ApplicationDelegationAcceptanceRoleQueue_ApplicationRoleId",
                table: "ApplicationDelegationAcceptanceRoleQueue",
                column: "ApplicationRoleId");

            migrationBuilder.CreateIndex(
                name: "IX_ApplicationAcceptanceDelegationRolePath_RoleId",
                table: "ApplicationAcceptanceDelegationRolePath",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_ApplicationDelegationWorkTimeAcceptanceRoleQueue_ApplicationId",
                table: "ApplicationDelegationWorkTimeAcceptanceRoleQueue",
                column: "ApplicationId");

            // Restrict keeps a role from being deleted while queue rows still point at it. Rows
            // with a null ApplicationRoleId are not checked.
            migrationBuilder.AddForeignKey(
                name: "FK_ApplicationDelegationAcceptanceRoleQueue_ApplicationRoles_ApplicationRoleId",
                table: "ApplicationDelegationAcceptanceRoleQueue",
                column: "ApplicationRoleId",
                principalTable: "ApplicationRoles",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict,
                onUpdate: ReferentialAction.NoAction);
        }

        /// <summary>
        /// Restores the previous schema. Rows in the two new tables are discarded, as are the
        /// values in Type, Id, ApplicationRoleId and DelegationAcceptanceType.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropped first so that the ApplicationRoleId column and its index can be removed.
            migrationBuilder.DropForeignKey(
                name: "FK_ApplicationDelegationAcceptanceRoleQueue_ApplicationRoles_ApplicationRoleId",
                table: "ApplicationDelegationAcceptanceRoleQueue");

            migrationBuilder.DropTable(
                name: "ApplicationAcceptanceDelegationRolePath");

            // The old work-time table is recreated empty further down, so these rows are not kept.
            migrationBuilder.DropTable(
                name: "ApplicationDelegationWorkTimeAcceptanceRoleQueue");

            // The key on Id must go before the Id column is dropped.
            migrationBuilder.DropPrimaryKey(
                name: "PK_ApplicationDelegationAcceptanceRoleQueue",
                table: "ApplicationDelegationAcceptanceRoleQueue");

            migrationBuilder.DropIndex(
                name: "IX_ApplicationDelegationAcceptanceRoleQueue_ApplicationId",
                table: "ApplicationDelegationAcceptanceRoleQueue");

            migrationBuilder.DropIndex(
                name: "IX_ApplicationDelegationAcceptanceRoleQueue_ApplicationRoleId",
                table: "ApplicationDelegationAcceptanceRoleQueue");

            migrationBuilder.DropColumn(
                name: "DelegationAcceptanceType",
                table: "Applications");

            migrationBuilder.DropColumn(
                name: "Id",
                table: "ApplicationDelegationAcceptanceRoleQueue");

            migrationBuilder.DropColumn(
                name: "ApplicationRoleId",
                table: "ApplicationDelegationAcceptanceRoleQueue");

            migrationBuilder.DropColumn(
                name: "Type",
                table: "ApplicationDelegationAcceptanceRoleQueue");

            // Widening Order back to int cannot overflow.
            migrationBuilder.AlterColumn<int>(
                name: "Order",
                table: "ApplicationDelegationAcceptanceRoleQueue",
                nullable: false,
                oldClrType: typeof(short));

            // Every surviving row gets RoleId 0, so the composite key below requires each
            // ApplicationId to appear at most once at this point. For example, two rows for
            // application 5 would both become (5, 0) and collide.
            migrationBuilder.AddColumn<int>(
                name: "RoleId",
                table: "ApplicationDelegationAcceptanceRoleQueue",
                nullable: false,
                defaultValue: 0);

            // Added only after RoleId exists, since the key covers that column.
            migrationBuilder.AddPrimaryKey(
                name: "PK_ApplicationDelegationAcceptanceRoleQueue",
                table: "ApplicationDelegationAcceptanceRoleQueue",
                columns: new[] { "ApplicationId", "RoleId" });

            migrationBuilder.CreateTable(
                name: "ApplicationWorkTimeAcceptanceRoleQueue",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn),
                    ApplicationId = table.Column<int>(nullable: false),
                    Order = table.Column<short>(nullable: false),
                    RoleId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ApplicationWorkTimeAcceptanceRoleQueue", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ApplicationWorkTimeAcceptanceRoleQueue_Applications_ApplicationId",
                        column: x => x.ApplicationId,
                        principalTable: "Applications",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade,
                        onUpdate: ReferentialAction.NoAction);
                });

            // Restores the RoleId index that Up dropped.
            migrationBuilder.CreateIndex(
                name: "IX_ApplicationDelegationAcceptanceRoleQueue_RoleId",
                table: "ApplicationDelegationAcceptanceRoleQueue",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_ApplicationWorkTimeAcceptanceRoleQueue_ApplicationId",
                table: "ApplicationWorkTimeAcceptanceRoleQueue",
                column: "ApplicationId");

            // Added last, once RoleId exists. With rows present, it requires ApplicationRoles to
            // hold a row with Id 0.
            migrationBuilder.AddForeignKey(
                name: "FK_ApplicationDelegationAcceptanceRoleQueue_ApplicationRoles_RoleId",
                table: "ApplicationDelegationAcceptanceRoleQueue",
                column: "RoleId",
                principalTable: "ApplicationRoles",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict,
                onUpdate: ReferentialAction.NoAction);
        }
    }
}

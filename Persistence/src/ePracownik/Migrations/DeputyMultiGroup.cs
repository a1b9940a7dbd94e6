/*
 * Replaces the single-group column on deputy rows and on user applications with two many-to-many
 * link tables. Up creates the link tables with composite keys and indexes on GroupId. It copies
 * every non-null group value into them as one link row each, then drops the old columns and
 * renames the restriction flag. Down runs the reverse path: it renames the flag back, adds
 * nullable single-group columns, fills each one from a link row, and then drops the link tables.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20260613102829_DeputyMultiGroup")]
    public partial class DeputyMultiGroup : Migration
    {
        /// <summary>
        /// Order matters: the link tables are filled from the single-group columns before those
        /// columns are dropped.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ApplicationUserDeputyId is int so it matches the type of ApplicationUserDeputy.Id,
            // which the foreign key below must reference.
            migrationBuilder.CreateTable(
                name: "ApplicationUserDeputyGroups",
                columns: table => new
                {
                    ApplicationUserDeputyId = table.Column<int>(type: "int", nullable: false),
                    GroupId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The pair is the key, so a deputy can link to a given group at most once.
                    table.PrimaryKey("PK_ApplicationUserDeputyGroups", x => new { x.ApplicationUserDeputyId, x.GroupId });
                    // Deleting a deputy row removes its group links with it.
                    table.ForeignKey(
                        name: "FK_ApplicationUserDeputyGroups_ApplicationUserDeputy_ApplicationUserDeputyId",
                        column: x => x.ApplicationUserDeputyId,
                        principalTable: "ApplicationUserDeputy",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Here deleting a group also removes its deputy links. The application link
                    // table below rejects that delete instead.
                    table.ForeignKey(
                        name: "FK_ApplicationUserDeputyGroups_Groups_GroupId",
                        column: x => x.GroupId,
                        principalTable: "Groups",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "UserApplicationDeputyGroups",
                columns: table => new
                {
                    UserApplicationId = table.Column<int>(type: "int", nullable: false),
                    GroupId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserApplicationDeputyGroups", x => new { x.UserApplicationId, x.GroupId });
                    // NoAction: deleting a group that any application still links to fails until
                    // those links are removed.
                    table.ForeignKey(
                        name: "FK_UserApplicationDeputyGroups_Groups_GroupId",
                        column: x => x.GroupId,
                        principalTable: "Groups",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.NoAction);
                    // Deleting an application removes its group links with it.
                    table.ForeignKey(
                        name: "FK_UserApplicationDeputyGroups_UserApplications_UserApplicationId",
                        column: x => x.UserApplicationId,
                        principalTable: "UserApplications",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The key starts with the deputy Id, so lookups by group alone need this separate
            // index.
            migrationBuilder.CreateIndex(
                name: "IX_ApplicationUserDeputyGroups_GroupId",
                table: "ApplicationUserDeputyGroups",
                column: "GroupId");

            // Same reason as the deputy index: the key leads with UserApplicationId.
            migrationBuilder.CreateIndex(
                name: "IX_UserApplicationDeputyGroups_GroupId",
                table: "UserApplicationDeputyGroups",
                column: "GroupId");

            // Migracja danych jeszcze w istniejącym modelu pojedynczej grupy.
            migrationBuilder.Sql(@"
                INSERT INTO ApplicationUserDeputyGroups (ApplicationUserDeputyId, GroupId)
                SELECT Id, GroupId FROM ApplicationUserDeputy WHERE GroupId IS NOT NULL;
            ");

            // Applications with a null DeputyGroupId get no link row, so Down restores them as
            // null.
            migrationBuilder.Sql(@"
                INSERT INTO UserApplicationDeputyGroups (UserApplicationId, GroupId)
                SELECT Id, DeputyGroupId FROM UserApplications WHERE DeputyGroupId IS NOT NULL;
            ");

            // Runs only after both copies above; dropping earlier would lose every existing group
            // assignment.
            migrationBuilder.DropColumn(
                name: "DeputyGroupId",
                table: "UserApplications");

            // Its non-null values now sit in ApplicationUserDeputyGroups, so dropping the column
            // loses no assignment made before Up.
            migrationBuilder.DropColumn(
                name: "GroupId",
                table: "ApplicationUserDeputy");

            // A rename keeps the existing flag values; only the column name changes.
            migrationBuilder.RenameColumn(
                name: "RestrictDeputyToSingleGroup",
                table: "Applications",
                newName: "RestrictDeputyToGroups");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Only the name changes back; the stored flag values are kept as they are.
            migrationBuilder.RenameColumn(
                name: "RestrictDeputyToGroups",
                table: "Applications",
                newName: "RestrictDeputyToSingleGroup");

            // Nullable because records without any link row have no group to restore.
            migrationBuilder.AddColumn<int>(
                name: "DeputyGroupId",
                table: "UserApplications",
                type: "int",
                nullable: true);

            // Nullable for the same reason as DeputyGroupId: a deputy with no link row has nothing
            // to restore.
            migrationBuilder.AddColumn<int>(
                name: "GroupId",
                table: "ApplicationUserDeputy",
                type: "int",
                nullable: true);

            // A deputy with no link rows gets null. With several, only one group is kept and the
            // rest are lost.
            migrationBuilder.Sql(@"
                UPDATE d SET d.GroupId = (
                    SELECT TOP 1 GroupId FROM ApplicationUserDeputyGroups
                    WHERE ApplicationUserDeputyId = d.Id)
                FROM ApplicationUserDeputy d;
            ");

            // TOP 1 has no ORDER BY, so the group kept for an application with several links is
            // not fixed. For example, an application linked to groups 3 and 7 may get either 3 or
            // 7. An application with no links gets null.
            migrationBuilder.Sql(@"
                UPDATE u SET u.DeputyGroupId = (
                    SELECT TOP 1 GroupId FROM UserApplicationDeputyGroups
                    WHERE UserApplicationId = u.Id)
                FROM UserApplications u;
            ");

            // The tables are dropped only after both updates have copied a group back.
            migrationBuilder.DropTable(name: "ApplicationUserDeputyGroups");
            // This drop also removes the table's foreign keys to Groups and UserApplications, so
            // nothing blocks later deletes there.
            migrationBuilder.DropTable(name: "UserApplicationDeputyGroups");
        }
    }
}

/*
 * Replaces the two single-value forward-edit columns on ScheduleOptions with a child table of
 * forward-edit entries. Each entry holds a day and a next-month flag, and a join table links each
 * entry to application roles. Up drops the old columns, then creates both tables and their
 * indexes. Down undoes this by dropping the join table before its parent and then re-adding the
 * columns.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20241118101635_ScheduleForwardEditOptionsCollectionMigration")]
    public partial class ScheduleForwardEditOptionsCollectionMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No copy step runs before the drop, so the values in these columns never reach the
            // new entry rows.
            migrationBuilder.DropColumn(
                name: "ScheduleForwardEditMonthDay",
                table: "ScheduleOptions");

            migrationBuilder.DropColumn(
                name: "ScheduleForwardEditNextMonth",
                table: "ScheduleOptions");

            // Each row is one forward-edit entry. ScheduleOptionId is nullable, so an entry may
            // exist without a parent option, and one option may own several entries.
            migrationBuilder.CreateTable(
                name: "ScheduleOptionForward",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Day = table.Column<int>(type: "int", nullable: false),
                    NextMonth = table.Column<bool>(type: "bit", nullable: false),
                    ScheduleOptionId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ScheduleOptionForward", x => x.Id);
                    // No onDelete is given, so this key uses NoAction. A ScheduleOptions row that
                    // still has entries cannot be deleted until those entries are removed or
                    // detached.
                    table.ForeignKey(
                        name: "FK_ScheduleOptionForward_ScheduleOptions_ScheduleOptionId",
                        column: x => x.ScheduleOptionId,
                        principalTable: "ScheduleOptions",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "ScheduleOptionForwardRole",
                columns: table => new
                {
                    EditableRolesId = table.Column<int>(type: "int", nullable: false),
                    ScheduleOptionForwardId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets a role appear at most once per entry.
                    table.PrimaryKey("PK_ScheduleOptionForwardRole", x => new { x.EditableRolesId, x.ScheduleOptionForwardId });
                    // Deleting a role removes its join rows, but the entries stay.
                    table.ForeignKey(
                        name: "FK_ScheduleOptionForwardRole_ApplicationRoles_EditableRolesId",
                        column: x => x.EditableRolesId,
                        principalTable: "ApplicationRoles",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting an entry removes its role links as well.
                    table.ForeignKey(
                        name: "FK_ScheduleOptionForwardRole_ScheduleOptionForward_ScheduleOptionForwardId",
                        column: x => x.ScheduleOptionForwardId,
                        principalTable: "ScheduleOptionForward",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_ScheduleOptionForward_ScheduleOptionId",
                table: "ScheduleOptionForward",
                column: "ScheduleOptionId");

            // The composite primary key leads with EditableRolesId, so only the second column
            // needs its own index for lookups by entry.
            migrationBuilder.CreateIndex(
                name: "IX_ScheduleOptionForwardRole_ScheduleOptionForwardId",
                table: "ScheduleOptionForwardRole",
                column: "ScheduleOptionForwardId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The join table references ScheduleOptionForward, so it must be dropped first, or its
            // foreign key would block dropping the parent.
            migrationBuilder.DropTable(
                name: "ScheduleOptionForwardRole");

            migrationBuilder.DropTable(
                name: "ScheduleOptionForward");

            // Existing rows need a value for the restored non-nullable columns, so they get 0 and
            // false rather than any earlier setting.
            migrationBuilder.AddColumn<int>(
                name: "ScheduleForwardEditMonthDay",
                table: "ScheduleOptions",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<bool>(
                name: "ScheduleForwardEditNextMonth",
                table: "ScheduleOptions",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }
    }
}

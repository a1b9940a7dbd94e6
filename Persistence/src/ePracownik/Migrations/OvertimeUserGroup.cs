/*
 * Entity Framework Core migration that gives each overtime summary an optional link to a group and
 * adds a boolean flag to MigrationHelper; Up adds the column, index and foreign key, and Down
 * removes them in reverse order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210324115441_OvertimeUserGroup")]
    public partial class OvertimeUserGroup : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing OvertimeSummaries rows stay valid and hold null until a group
            // is set.
            migrationBuilder.AddColumn<int>(
                name: "GroupId",
                table: "OvertimeSummaries",
                nullable: true);

            // Non-null with default true, so every existing MigrationHelper row gets true when the
            // column is added.
            migrationBuilder.AddColumn<bool>(
                name: "FillOvertimeUserGroups",
                table: "MigrationHelper",
                nullable: false,
                defaultValue: true);

            migrationBuilder.CreateIndex(
                name: "IX_OvertimeSummaries_GroupId",
                table: "OvertimeSummaries",
                column: "GroupId");

            // Restrict makes the database refuse to delete a Groups row while any summary still
            // references it.
            migrationBuilder.AddForeignKey(
                name: "FK_OvertimeSummaries_Groups_GroupId",
                table: "OvertimeSummaries",
                column: "GroupId",
                principalTable: "Groups",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The key goes first because it depends on GroupId, which is dropped below.
            migrationBuilder.DropForeignKey(
                name: "FK_OvertimeSummaries_Groups_GroupId",
                table: "OvertimeSummaries");

            migrationBuilder.DropIndex(
                name: "IX_OvertimeSummaries_GroupId",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "GroupId",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "FillOvertimeUserGroups",
                table: "MigrationHelper");
        }
    }
}

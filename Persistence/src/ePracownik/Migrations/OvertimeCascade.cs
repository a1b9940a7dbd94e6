/*
 * Renames the Overtimes column that links each overtime row to its OvertimeSummaries row from
 * OvertimeSummaryId to SummaryId, and renames its index and foreign key to match. Up and Down
 * mirror each other: each drops the existing key, renames the column and index, then adds the key
 * back, so running Down after Up restores the earlier names.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210113112535_OvertimeCascade")]
    public partial class OvertimeCascade : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The key is dropped before the rename so it can be recreated under a name built from
            // the new column name.
            migrationBuilder.DropForeignKey(
                name: "FK_Overtimes_OvertimeSummaries_OvertimeSummaryId",
                table: "Overtimes");

            migrationBuilder.RenameColumn(
                name: "OvertimeSummaryId",
                table: "Overtimes",
                newName: "SummaryId");

            migrationBuilder.RenameIndex(
                name: "IX_Overtimes_OvertimeSummaryId",
                table: "Overtimes",
                newName: "IX_Overtimes_SummaryId");

            // Restrict makes deleting a summary fail while any overtime row still references it.
            migrationBuilder.AddForeignKey(
                name: "FK_Overtimes_OvertimeSummaries_SummaryId",
                table: "Overtimes",
                column: "SummaryId",
                principalTable: "OvertimeSummaries",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_Overtimes_OvertimeSummaries_SummaryId",
                table: "Overtimes");

            migrationBuilder.RenameColumn(
                name: "SummaryId",
                table: "Overtimes",
                newName: "OvertimeSummaryId");

            migrationBuilder.RenameIndex(
                name: "IX_Overtimes_SummaryId",
                table: "Overtimes",
                newName: "IX_Overtimes_OvertimeSummaryId");

            // The key is recreated with the same Restrict rule, so Down changes only names.
            migrationBuilder.AddForeignKey(
                name: "FK_Overtimes_OvertimeSummaries_OvertimeSummaryId",
                table: "Overtimes",
                column: "OvertimeSummaryId",
                principalTable: "OvertimeSummaries",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }
    }
}

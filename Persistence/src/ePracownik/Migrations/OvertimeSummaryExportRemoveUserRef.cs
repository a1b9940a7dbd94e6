/*
 * Removes the UserId link between OvertimeSummaryExportHistories and AspNetUsers by dropping the
 * foreign key, its index and the column, and Down restores all three in reverse order. Each step
 * depends on the one before, because the constraint and index reference the column.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20210329090851_OvertimeSummaryExportRemoveUserRef")]
    public partial class OvertimeSummaryExportRemoveUserRef : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The foreign key goes first, since the index and column cannot be removed while the
            // constraint still uses them.
            migrationBuilder.DropForeignKey(
                name: "FK_OvertimeSummaryExportHistories_AspNetUsers_UserId",
                table: "OvertimeSummaryExportHistories");

            migrationBuilder.DropIndex(
                name: "IX_OvertimeSummaryExportHistories_UserId",
                table: "OvertimeSummaryExportHistories");

            // Dropping the column discards its stored values, so Down can bring back the structure
            // but not the data.
            migrationBuilder.DropColumn(
                name: "UserId",
                table: "OvertimeSummaryExportHistories");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing rows receive the empty-string default when
            // it is added back.
            migrationBuilder.AddColumn<string>(
                name: "UserId",
                table: "OvertimeSummaryExportHistories",
                nullable: false,
                defaultValue: "");

            migrationBuilder.CreateIndex(
                name: "IX_OvertimeSummaryExportHistories_UserId",
                table: "OvertimeSummaryExportHistories",
                column: "UserId");

            // With Cascade, deleting an AspNetUsers row also deletes the export history rows that
            // reference it.
            migrationBuilder.AddForeignKey(
                name: "FK_OvertimeSummaryExportHistories_AspNetUsers_UserId",
                table: "OvertimeSummaryExportHistories",
                column: "UserId",
                principalTable: "AspNetUsers",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}

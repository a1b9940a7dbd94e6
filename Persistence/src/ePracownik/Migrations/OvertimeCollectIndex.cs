/*
 * Replaces the non-unique index on OvertimeCollects.SourceId with a unique index over SourceId,
 * DestinationId and UserApplicationId, and Down reverses this.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20210128115106_OvertimeCollectIndex")]
    public partial class OvertimeCollectIndex : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_OvertimeCollects_SourceId",
                table: "OvertimeCollects");

            // Uniqueness allows one row per combination of the three columns, and building the
            // index fails if existing rows already repeat a combination.
            migrationBuilder.CreateIndex(
                name: "IX_OvertimeCollects_SourceId_DestinationId_UserApplicationId",
                table: "OvertimeCollects",
                columns: new[] { "SourceId", "DestinationId", "UserApplicationId" },
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops the composite index before recreating the single-column one, mirroring Up
            // in reverse.
            migrationBuilder.DropIndex(
                name: "IX_OvertimeCollects_SourceId_DestinationId_UserApplicationId",
                table: "OvertimeCollects");

            // The restored index is not unique, so duplicate combinations stay allowed after
            // rollback.
            migrationBuilder.CreateIndex(
                name: "IX_OvertimeCollects_SourceId",
                table: "OvertimeCollects",
                column: "SourceId");
        }
    }
}

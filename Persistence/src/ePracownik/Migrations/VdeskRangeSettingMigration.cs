/*
 * Entity Framework Core migration that adds two nullable int columns, VDeskSyncFutureDays and
 * VDeskSyncPastDays, to the Companies table, and drops them again on rollback, with Down undoing
 * exactly what Up adds.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20260610074831_VdeskRangeSettingMigration")]
    public partial class VdeskRangeSettingMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable with no default, so existing Companies rows simply get NULL when the column
            // is added.
            migrationBuilder.AddColumn<int>(
                name: "VDeskSyncFutureDays",
                table: "Companies",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "VDeskSyncPastDays",
                table: "Companies",
                type: "int",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping discards any values stored in these columns since Up ran.
            migrationBuilder.DropColumn(
                name: "VDeskSyncFutureDays",
                table: "Companies");

            migrationBuilder.DropColumn(
                name: "VDeskSyncPastDays",
                table: "Companies");
        }
    }
}

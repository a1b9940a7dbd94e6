/*
 * Adds two non-nullable columns to the ScheduleOptions table on upgrade and drops them on
 * rollback, as an EF Core migration bound to AppDbContext. The timestamped identifier in the
 * Migration attribute places it in the sequence in which EF Core applies migrations.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20241115143015_ScheduleForwardEditOptionsMigration")]
    public partial class ScheduleForwardEditOptionsMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so every existing ScheduleOptions row is filled with the
            // default value 1.
            migrationBuilder.AddColumn<int>(
                name: "ScheduleForwardEditMonthDay",
                table: "ScheduleOptions",
                type: "int",
                nullable: false,
                defaultValue: 1);

            // Existing rows get false, which is stored as 0 in the bit column.
            migrationBuilder.AddColumn<bool>(
                name: "ScheduleForwardEditNextMonth",
                table: "ScheduleOptions",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back removes both columns and discards any values stored in them.
            migrationBuilder.DropColumn(
                name: "ScheduleForwardEditMonthDay",
                table: "ScheduleOptions");

            migrationBuilder.DropColumn(
                name: "ScheduleForwardEditNextMonth",
                table: "ScheduleOptions");
        }
    }
}

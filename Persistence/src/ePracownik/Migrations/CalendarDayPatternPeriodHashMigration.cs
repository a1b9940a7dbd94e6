/*
 * EF Core schema migration that adds two nullable int columns, one to CalendarTableConfigurations
 * and one to CalendarDays, and drops both again when it is rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20251107105402_CalendarDayPatternPeriodHashMigration")]
    public partial class CalendarDayPatternPeriodHashMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing configuration rows stay valid with NULL and no
            // default value is needed.
            migrationBuilder.AddColumn<int>(
                name: "FilterScheduleId",
                table: "CalendarTableConfigurations",
                type: "int",
                nullable: true);

            // This column is also nullable, so rows already in CalendarDays hold NULL until
            // something writes a value.
            migrationBuilder.AddColumn<int>(
                name: "ScheduleHash",
                table: "CalendarDays",
                type: "int",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back removes both columns added in Up and discards any values stored in
            // them.
            migrationBuilder.DropColumn(
                name: "FilterScheduleId",
                table: "CalendarTableConfigurations");

            migrationBuilder.DropColumn(
                name: "ScheduleHash",
                table: "CalendarDays");
        }
    }
}

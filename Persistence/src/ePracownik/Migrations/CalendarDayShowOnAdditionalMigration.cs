/*
 * Adds a true-by-default boolean flag to pattern days and a matching schedule flag to calendar
 * days, and drops both on rollback.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20240417085014_CalendarDayShowOnAdditionalMigration")]
    public partial class CalendarDayShowOnAdditionalMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Since the column is non-nullable, existing rows need a value, so every stored
            // pattern day starts as true.
            migrationBuilder.AddColumn<bool>(
                name: "ShowOnAdditional",
                table: "PatternDays",
                type: "bit",
                nullable: false,
                defaultValue: true);

            // Calendar days get the same true default, so both tables agree on existing rows.
            migrationBuilder.AddColumn<bool>(
                name: "ScheduleShowOnAdditional",
                table: "CalendarDays",
                type: "bit",
                nullable: false,
                defaultValue: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards any values set since the upgrade; reapplying Up resets them to
            // true.
            migrationBuilder.DropColumn(
                name: "ShowOnAdditional",
                table: "PatternDays");

            migrationBuilder.DropColumn(
                name: "ScheduleShowOnAdditional",
                table: "CalendarDays");
        }
    }
}

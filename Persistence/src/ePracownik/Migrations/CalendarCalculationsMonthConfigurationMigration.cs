/*
 * Adds two non-nullable integer columns to the Companies table when the migration is applied, and
 * drops them again when it is rolled back.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20241203085240_CalendarCalculationsMonthConfigurationMigration")]
    public partial class CalendarCalculationsMonthConfigurationMigration :
        Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing company rows get 12 here, because a non-nullable column added to a
            // populated table needs a value for every row.
            migrationBuilder.AddColumn<int>(
                name: "CalendarCalculationNextMonths",
                table: "Companies",
                type: "int",
                nullable: false,
                defaultValue: 12);

            // Existing rows get 1 in this column.
            migrationBuilder.AddColumn<int>(
                name: "CalendarCalculationPrevMonths",
                table: "Companies",
                type: "int",
                nullable: false,
                defaultValue: 1);
        }

        /// <summary>
        /// Rolling back removes both columns, so any per-company values stored in them are lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "CalendarCalculationNextMonths",
                table: "Companies");

            migrationBuilder.DropColumn(
                name: "CalendarCalculationPrevMonths",
                table: "Companies");
        }
    }
}

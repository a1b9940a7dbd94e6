/*
 * Schema migration that adds matching paid and transferred counters to both the OvertimeSummaries
 * and Overtimes tables: whole days as int, and holiday and worked hours as double. Up adds the
 * twelve columns as non-nullable with zero defaults. Down drops exactly those twelve, so the two
 * methods must stay mirrored. EF Core finds the class through the DbContext and Migration
 * attributes, and runs Up or Down when the database is moved forward or back past this migration.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Extensions.DependencyInjection;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210202123353_OvertimeToPayModel")]
    public partial class OvertimeToPayModel : Migration
    {
        /// <summary>
        /// Every column is non-nullable, so the zero defaultValue is what gives rows already in the
        /// table a value when the column appears. The existing rows start with 0 paid and 0
        /// transferred rather than with no value.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Day counts are int with default 0. The hour amounts further down are double with
            // default 0.0, so fractional hours such as 1.5 can be stored.
            migrationBuilder.AddColumn<int>(
                name: "DaysPayed",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "DaysTransferred",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursPayed",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursTransferred",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "WorkedHoursPayed",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "WorkedHoursTransferred",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: 0.0);

            // The same six columns, with identical names, types and defaults, are added to
            // Overtimes, so rows in both tables carry the same paid and transferred breakdown.
            migrationBuilder.AddColumn<int>(
                name: "DaysPayed",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "DaysTransferred",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursPayed",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursTransferred",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "WorkedHoursPayed",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "WorkedHoursTransferred",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);
        }

        /// <summary>
        /// Reverses Up by dropping all twelve added columns. Any values written into them since Up
        /// ran are lost. A column added in Up must also be dropped here, or rolling back would
        /// leave it behind.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "DaysPayed",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "DaysTransferred",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "HolidayHoursPayed",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "HolidayHoursTransferred",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "WorkedHoursPayed",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "WorkedHoursTransferred",
                table: "OvertimeSummaries");

            // The Overtimes columns are dropped after the OvertimeSummaries ones, in the same
            // order they were added.
            migrationBuilder.DropColumn(
                name: "DaysPayed",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "DaysTransferred",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "HolidayHoursPayed",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "HolidayHoursTransferred",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "WorkedHoursPayed",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "WorkedHoursTransferred",
                table: "Overtimes");
        }
    }
}

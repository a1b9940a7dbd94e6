/*
 * An Entity Framework Core migration that moves overtime payment and transfer tracking off the
 * Overtimes table and onto OvertimeSummaries. Up drops seven columns from Overtimes and adds nine
 * non-nullable columns to OvertimeSummaries. Down reverses both steps. No statement copies values
 * between the tables, so figures in dropped columns do not survive in either direction.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
[DbContext(typeof(AppDbContext))]
[Migration("20210211131434_OvertimeSummaryTransfer")]
public partial class OvertimeSummaryTransfer : Migration
{
/// <summary>
/// Runs when this migration is applied; the drops and adds are independent, so their order within
/// the method does not matter.
/// </summary>
protected override void Up(MigrationBuilder migrationBuilder)
{
// Dropping these columns discards their stored values for every existing Overtimes row.
migrationBuilder.DropColumn(
name: "DaysToPay",
table: "Overtimes");

migrationBuilder.DropColumn(
name: "DaysTransferred",
table: "Overtimes");

migrationBuilder.DropColumn(
name: "ErpStatus",
table: "Overtimes");

migrationBuilder.DropColumn(
name: "HolidayHoursToPay",
table: "Overtimes");

migrationBuilder.DropColumn(
name: "HolidayHoursTransferred",
table: "Overtimes");

migrationBuilder.DropColumn(
name: "WorkedHoursToPay",
table: "Overtimes");

migrationBuilder.DropColumn(
name: "WorkedHoursTransferred",
table: "Overtimes");

migrationBuilder.AddColumn<int>(
name: "DaysPayed",
table: "OvertimeSummaries",
nullable: false,
defaultValue: 0);

migrationBuilder.AddColumn<int>(
name: "DaysToTransfer",
table: "OvertimeSummaries",
nullable: false,
defaultValue: 0);

migrationBuilder.AddColumn<int>(
name: "DaysTransferredHistory",
table: "OvertimeSummaries",
nullable: false,
defaultValue: 0);

// Existing summary rows get 0.0, since a non-nullable column added to a populated table needs a
// default for rows already present.
migrationBuilder.AddColumn<double>(
name: "HolidayHoursPayed",
table: "OvertimeSummaries",
nullable: false,
defaultValue: 0.0);

migrationBuilder.AddColumn<double>(
name: "HolidayHoursToTransfer",
table: "OvertimeSummaries",
nullable: false,
defaultValue: 0.0);

migrationBuilder.AddColumn<double>(
name: "HolidayHoursTransferredHistory",
table: "OvertimeSummaries",
nullable: false,
defaultValue: 0.0);

migrationBuilder.AddColumn<double>(
name: "WorkedHoursPayed",
table: "OvertimeSummaries",
nullable: false,
defaultValue: 0.0);

migrationBuilder.AddColumn<double>(
name: "WorkedHoursToTransfer",
table: "OvertimeSummaries",
nullable: false,
defaultValue: 0.0);

migrationBuilder.AddColumn<double>(
name: "WorkedHoursTransferredHistory",
table: "OvertimeSummaries",
nullable: false,
defaultValue: 0.0);
}

/// <summary>
/// Runs when rolling back and undoes Up with the two tables in swapped roles.
/// </summary>
protected override void Down(MigrationBuilder migrationBuilder)
{
// Removes the nine summary columns along with any values written to them after Up.
migrationBuilder.DropColumn(
name: "DaysPayed",
table: "OvertimeSummaries");

migrationBuilder.DropColumn(
name: "DaysToTransfer",
table: "OvertimeSummaries");

migrationBuilder.DropColumn(
name: "DaysTransferredHistory",
table: "OvertimeSummaries");

migrationBuilder.DropColumn(
name: "HolidayHoursPayed",
table: "OvertimeSummaries");

migrationBuilder.DropColumn(
name: "HolidayHoursToTransfer",
table: "OvertimeSummaries");

migrationBuilder.DropColumn(
name: "HolidayHoursTransferredHistory",
table: "OvertimeSummaries");

migrationBuilder.DropColumn(
name: "WorkedHoursPayed",
table: "OvertimeSummaries");

migrationBuilder.DropColumn(
name: "WorkedHoursToTransfer",
table: "OvertimeSummaries");

migrationBuilder.DropColumn(
name: "WorkedHoursTransferredHistory",
table: "OvertimeSummaries");

// The restored Overtimes columns come back zero-filled, not with their values from before Up.
migrationBuilder.AddColumn<int>(
name: "DaysToPay",
table: "Overtimes",
nullable: false,
defaultValue: 0);

migrationBuilder.AddColumn<int>(
name: "DaysTransferred",
table: "Overtimes",
nullable: false,
defaultValue: 0);

// ErpStatus returns as a non-nullable int defaulting to 0 on every existing row.
migrationBuilder.AddColumn<int>(
name: "ErpStatus",
table: "Overtimes",
nullable: false,
defaultValue: 0);

migrationBuilder.AddColumn<double>(
name: "HolidayHoursToPay",
table: "Overtimes",
nullable: false,
defaultValue: 0.0);

migrationBuilder.AddColumn<double>(
name: "HolidayHoursTransferred",
table: "Overtimes",
nullable: false,
defaultValue: 0.0);

migrationBuilder.AddColumn<double>(
name: "WorkedHoursToPay",
table: "Overtimes",
nullable: false,
defaultValue: 0.0);

migrationBuilder.AddColumn<double>(
name: "WorkedHoursTransferred",
table: "Overtimes",
nullable: false,
defaultValue: 0.0);
}
}
}

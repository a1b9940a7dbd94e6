/*
 * Removes a table and a set of columns from the database schema. Up drops one whole table, then
 * deletes fourteen columns from OvertimeSummaries, thirteen from Overtimes and eighteen from
 * CompanyOvertimeConfigurations, one operation per call. EF Core runs Up when its migrator brings
 * a database past this migration. The attributes bind the migration to AppDbContext and give the
 * identifier EF uses to order it among the other migrations and to record it as applied. Each
 * operation deletes stored values and nothing here copies them, so any data still needed must be
 * moved before this runs.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20240319131310_OvertimeRemoveUnusedDataMigration")]
    public partial class OvertimeRemoveUnusedDataMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The whole table goes with all its rows, and nothing in this method recreates it or
            // moves its contents.
            migrationBuilder.DropTable(
                name: "OvertimeSummaryExportHistories");

            // Each DropColumn becomes its own schema operation in the generated SQL, run in the
            // order written here. Queries or mappings that still read these columns fail once they
            // are gone.
            migrationBuilder.DropColumn(
                name: "DaysPayed",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "DaysToPay",
                table: "OvertimeSummaries");

            // ExportStatus is dropped only from OvertimeSummaries. Overtimes has no matching drop,
            // which is why it loses thirteen columns against fourteen here.
            migrationBuilder.DropColumn(
                name: "ExportStatus",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "HolidayHoursPayed",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "HolidayHoursToPay",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "HolidayHoursTotalToPay",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "NightDaysPayed",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "NightHolidayHoursPayed",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "NightHolidayHoursToPay",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "NightHolidayHoursTotalToPay",
                table: "OvertimeSummaries");

            // The Night columns mirror the day columns above. Each kind of hours has a Payed and a
            // ToPay column, and holiday hours also have a TotalToPay column, so all three must go
            // together to leave no half of a set behind.
            migrationBuilder.DropColumn(
                name: "NightWorkedHoursPayed",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "NightWorkedHoursToPay",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "WorkedHoursPayed",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "WorkedHoursToPay",
                table: "OvertimeSummaries");

            // From here Overtimes loses the same payment columns, by name, as OvertimeSummaries.
            // Both entity mappings must drop the matching properties as well, or EF would keep
            // generating SQL that selects columns that no longer exist.
            migrationBuilder.DropColumn(
                name: "DaysPayed",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "DaysToPay",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "HolidayHoursPayed",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "HolidayHoursToPay",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "HolidayHoursTotalToPay",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "NightDaysPayed",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "NightHolidayHoursPayed",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "NightHolidayHoursToPay",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "NightHolidayHoursTotalToPay",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "NightWorkedHoursPayed",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "NightWorkedHoursToPay",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "WorkedHoursPayed",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "WorkedHoursToPay",
                table: "Overtimes");

            // The columns on CompanyOvertimeConfigurations come in pairs, an ElementId and a
            // ParentId for each of nine settings. Those settings are Closure, Deadline,
            // FirstBillingPeriod, the three LastBalanceFrom kinds, ToPayDay, ToPayHolidayHours and
            // ToPayWorkHours, giving 9 × 2 = 18 drops with both halves of every pair removed.
            migrationBuilder.DropColumn(
                name: "ClosureElementId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "ClosureParentId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "DeadlineElementId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "DeadlineParentId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "FirstBillingPeriodElementId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "FirstBillingPeriodParentId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "LastBalanceFromDaysElementId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "LastBalanceFromDaysParentId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "LastBalanceFromHolidaysElementId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "LastBalanceFromHolidaysParentId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "LastBalanceFromWorkDaysElementId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "LastBalanceFromWorkDaysParentId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "ToPayDayElementId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "ToPayDayParentId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "ToPayHolidayHoursElementId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "ToPayHolidayHoursParentId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "ToPayWorkHoursElementId",
                table: "CompanyOvertimeConfigurations");

            // This is the last drop. Once Up returns, EF writes this migration's identifier to its
            // history table, so the method is not run again against the same database.
            migrationBuilder.DropColumn(
                name: "ToPayWorkHoursParentId",
                table: "CompanyOvertimeConfigurations");
        }
    }
}

/*
 * Reshapes two tables of AppDbContext's schema through an Entity Framework Core migration. Up
 * drops two scalar columns from CompanyOvertimeConfigurations, renames three columns across both
 * tables, and adds nullable ElementId/ParentId integer pairs plus two non-nullable balance columns
 * on OvertimeSummaries. Down reverses each step so the schema returns to its shape before Up. The
 * DbContext and Migration attributes tie the class to AppDbContext and give the identifier under
 * which the migrations history records that it has run. Values in dropped columns are not carried
 * over in either direction.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210209131549_OvertimeConfigurationByUser")]
    public partial class OvertimeConfigurationByUser : Migration
    {
        /// <summary>
        /// Applies the schema change when the database is updated to this migration or a later one;
        /// its operations execute in the order written.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping discards every stored value in this column, and nothing in Up copies it
            // elsewhere first; Down recreates it filled with 0, not with the old values.
            migrationBuilder.DropColumn(
                name: "ClosureType",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "Deadline",
                table: "CompanyOvertimeConfigurations");

            // A rename keeps existing row values, so balances already stored under the old name
            // stay under LastBalanceFromWorkDays.
            migrationBuilder.RenameColumn(
                name: "LastBalance",
                table: "OvertimeSummaries",
                newName: "LastBalanceFromWorkDays");

            // This rename and the next reuse the existing column pair, so the old pair's current
            // values now sit in the ToPayWorkHours pair rather than being reset.
            migrationBuilder.RenameColumn(
                name: "LastBalanceParentId",
                table: "CompanyOvertimeConfigurations",
                newName: "ToPayWorkHoursParentId");

            migrationBuilder.RenameColumn(
                name: "LastBalanceId",
                table: "CompanyOvertimeConfigurations",
                newName: "ToPayWorkHoursElementId");

            // Non-nullable with a default, so rows already in OvertimeSummaries receive 0 here
            // instead of the add failing for lack of a value.
            migrationBuilder.AddColumn<int>(
                name: "LastBalanceDays",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: 0);

            // Stored as a double, unlike LastBalanceDays; existing rows get 0.0.
            migrationBuilder.AddColumn<double>(
                name: "LastBalanceFromHolidays",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: 0.0);

            // From here on each setting is added as a nullable ElementId/ParentId pair, so
            // existing configuration rows start with both values NULL and need no default.
            migrationBuilder.AddColumn<int>(
                name: "ClosureElementId",
                table: "CompanyOvertimeConfigurations",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ClosureParentId",
                table: "CompanyOvertimeConfigurations",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "DeadlineElementId",
                table: "CompanyOvertimeConfigurations",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "DeadlineParentId",
                table: "CompanyOvertimeConfigurations",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "LastBalanceFromDaysElementId",
                table: "CompanyOvertimeConfigurations",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "LastBalanceFromDaysParentId",
                table: "CompanyOvertimeConfigurations",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "LastBalanceFromHolidaysElementId",
                table: "CompanyOvertimeConfigurations",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "LastBalanceFromHolidaysParentId",
                table: "CompanyOvertimeConfigurations",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "LastBalanceFromWorkDaysElementId",
                table: "CompanyOvertimeConfigurations",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "LastBalanceFromWorkDaysParentId",
                table: "CompanyOvertimeConfigurations",
                nullable: true);

            // The ToPayDay and ToPayHolidayHours pairs join the ToPayWorkHours pair created by
            // rename earlier, giving three pairs with the ToPay prefix.
            migrationBuilder.AddColumn<int>(
                name: "ToPayDayElementId",
                table: "CompanyOvertimeConfigurations",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ToPayDayParentId",
                table: "CompanyOvertimeConfigurations",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ToPayHolidayHoursElementId",
                table: "CompanyOvertimeConfigurations",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ToPayHolidayHoursParentId",
                table: "CompanyOvertimeConfigurations",
                nullable: true);
        }

        /// <summary>
        /// Reverts Up in three groups: it first drops the sixteen columns Up added, then renames
        /// the three columns back, then re-adds the two dropped columns. Values held only in added
        /// columns are lost on the way down.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping this column and the next discards the values in both columns Up added to
            // OvertimeSummaries; only LastBalanceFromWorkDays survives, under its old name.
            migrationBuilder.DropColumn(
                name: "LastBalanceDays",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "LastBalanceFromHolidays",
                table: "OvertimeSummaries");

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

            // This is the last of the drops that mirror Up's additions one for one.
            migrationBuilder.DropColumn(
                name: "ToPayHolidayHoursParentId",
                table: "CompanyOvertimeConfigurations");

            // These renames run after the drops and keep the values the columns held while the
            // migration was applied.
            migrationBuilder.RenameColumn(
                name: "LastBalanceFromWorkDays",
                table: "OvertimeSummaries",
                newName: "LastBalance");

            migrationBuilder.RenameColumn(
                name: "ToPayWorkHoursParentId",
                table: "CompanyOvertimeConfigurations",
                newName: "LastBalanceParentId");

            migrationBuilder.RenameColumn(
                name: "ToPayWorkHoursElementId",
                table: "CompanyOvertimeConfigurations",
                newName: "LastBalanceId");

            // Recreated as NOT NULL with default 0, so every existing row gets 0 rather than
            // whatever it held before Up dropped the column.
            migrationBuilder.AddColumn<int>(
                name: "ClosureType",
                table: "CompanyOvertimeConfigurations",
                nullable: false,
                defaultValue: 0);

            // As with ClosureType, values dropped in Up are not recovered; each row gets 0.
            migrationBuilder.AddColumn<int>(
                name: "Deadline",
                table: "CompanyOvertimeConfigurations",
                nullable: false,
                defaultValue: 0);
        }
    }
}

/*
 * An Entity Framework Core schema migration that adds twelve non-nullable double columns, each
 * defaulting to 0.0, to each of the OvertimeSummaries and Overtimes tables, and removes them again
 * when rolled back. Up and Down touch the same twenty-four table and column pairs, so applying one
 * after the other leaves the schema as it was before. The migrations runner calls these methods,
 * choosing the migration by the identifier and the AppDbContext type in the attributes on the
 * class. No rows are read or rewritten. Existing rows receive only the default value, so any real
 * night-hour figures must be filled in by code outside this migration.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20210907072623_OvertimeNightHours")]
public partial class OvertimeNightHours : Migration {
    /// <summary>
    /// Each AddColumn call adds one column to the migration's operation list, and the operations
    /// run in the order written. The twelve column names for OvertimeSummaries and the twelve for
    /// Overtimes are the same, so both tables end up with identical night-hour columns.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder) {
        // nullable: false together with defaultValue: 0.0 lets the column be added to a table that
        // already has rows, because every existing row is given 0.0. Without a default, a NOT NULL
        // column could not be filled for those rows and adding it could fail.
        migrationBuilder.AddColumn<double>(
            name: "NightHolidayHoursToPay",
            table: "OvertimeSummaries",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightHolidayHoursToTransfer",
            table: "OvertimeSummaries",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        // The NightHoliday group has eight columns here: ToPay, ToTransfer, Transferred and
        // TransferredHistory, each in a plain form and a Total form. The NightWorked group that
        // starts further down has only the four plain forms, which gives twelve columns per table.
        migrationBuilder.AddColumn<double>(
            name: "NightHolidayHoursTotalToPay",
            table: "OvertimeSummaries",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightHolidayHoursTotalToTransfer",
            table: "OvertimeSummaries",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightHolidayHoursTotalTransferred",
            table: "OvertimeSummaries",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightHolidayHoursTotalTransferredHistory",
            table: "OvertimeSummaries",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightHolidayHoursTransferred",
            table: "OvertimeSummaries",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightHolidayHoursTransferredHistory",
            table: "OvertimeSummaries",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        // The NightWorked columns use the same type, nullability and default as the NightHoliday
        // ones. Code that reads these rows can therefore treat 0.0 as the value for any row
        // written before this migration ran.
        migrationBuilder.AddColumn<double>(
            name: "NightWorkedHoursToPay",
            table: "OvertimeSummaries",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightWorkedHoursToTransfer",
            table: "OvertimeSummaries",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightWorkedHoursTransferred",
            table: "OvertimeSummaries",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightWorkedHoursTransferredHistory",
            table: "OvertimeSummaries",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        // This begins the same set of twelve columns on the Overtimes table, with the same names
        // in the same order as on OvertimeSummaries. If a column is added, renamed or retyped in
        // one block, the matching block for the other table and the matching DropColumn calls in
        // Down must be changed as well.
        migrationBuilder.AddColumn<double>(
            name: "NightHolidayHoursToPay",
            table: "Overtimes",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightHolidayHoursToTransfer",
            table: "Overtimes",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightHolidayHoursTotalToPay",
            table: "Overtimes",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightHolidayHoursTotalToTransfer",
            table: "Overtimes",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightHolidayHoursTotalTransferred",
            table: "Overtimes",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightHolidayHoursTotalTransferredHistory",
            table: "Overtimes",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightHolidayHoursTransferred",
            table: "Overtimes",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightHolidayHoursTransferredHistory",
            table: "Overtimes",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightWorkedHoursToPay",
            table: "Overtimes",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightWorkedHoursToTransfer",
            table: "Overtimes",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightWorkedHoursTransferred",
            table: "Overtimes",
            type: "float",
            nullable: false,
            defaultValue: 0.0);

        migrationBuilder.AddColumn<double>(
            name: "NightWorkedHoursTransferredHistory",
            table: "Overtimes",
            type: "float",
            nullable: false,
            defaultValue: 0.0);
    }

    /// <summary>
    /// Down reverses Up by dropping the same twenty-four columns in the same order. The columns do
    /// not depend on one another, so the order of the drops makes no difference.
    /// </summary>
    protected override void Down(MigrationBuilder migrationBuilder) {
        // Dropping a column throws away the values stored in it. If Up is applied again after a
        // rollback, every row gets 0.0, not the values it held before.
        migrationBuilder.DropColumn(
            table: "OvertimeSummaries",
            name: "NightHolidayHoursToPay");

        migrationBuilder.DropColumn(
            table: "OvertimeSummaries",
            name: "NightHolidayHoursToTransfer");

        migrationBuilder.DropColumn(
            table: "OvertimeSummaries",
            name: "NightHolidayHoursTotalToPay");

        migrationBuilder.DropColumn(
            table: "OvertimeSummaries",
            name: "NightHolidayHoursTotalToTransfer");

        migrationBuilder.DropColumn(
            table: "OvertimeSummaries",
            name: "NightHolidayHoursTotalTransferred");

        migrationBuilder.DropColumn(
            table: "OvertimeSummaries",
            name: "NightHolidayHoursTotalTransferredHistory");

        migrationBuilder.DropColumn(
            table: "OvertimeSummaries",
            name: "NightHolidayHoursTransferred");

        migrationBuilder.DropColumn(
            table: "OvertimeSummaries",
            name: "NightHolidayHoursTransferredHistory");

        migrationBuilder.DropColumn(
            table: "OvertimeSummaries",
            name: "NightWorkedHoursToPay");

        migrationBuilder.DropColumn(
            table: "OvertimeSummaries",
            name: "NightWorkedHoursToTransfer");

        migrationBuilder.DropColumn(
            table: "OvertimeSummaries",
            name: "NightWorkedHoursTransferred");

        migrationBuilder.DropColumn(
            table: "OvertimeSummaries",
            name: "NightWorkedHoursTransferredHistory");

        // These twelve drops undo the Overtimes block of Up name for name. A column left out here
        // would remain after a rollback, and a later Up would then try to add a column that
        // already exists.
        migrationBuilder.DropColumn(
            table: "Overtimes",
            name: "NightHolidayHoursToPay");

        migrationBuilder.DropColumn(
            table: "Overtimes",
            name: "NightHolidayHoursToTransfer");

        migrationBuilder.DropColumn(
            table: "Overtimes",
            name: "NightHolidayHoursTotalToPay");

        migrationBuilder.DropColumn(
            table: "Overtimes",
            name: "NightHolidayHoursTotalToTransfer");

        migrationBuilder.DropColumn(
            table: "Overtimes",
            name: "NightHolidayHoursTotalTransferred");

        migrationBuilder.DropColumn(
            table: "Overtimes",
            name: "NightHolidayHoursTotalTransferredHistory");

        migrationBuilder.DropColumn(
            table: "Overtimes",
            name: "NightHolidayHoursTransferred");

        migrationBuilder.DropColumn(
            table: "Overtimes",
            name: "NightHolidayHoursTransferredHistory");

        migrationBuilder.DropColumn(
            table: "Overtimes",
            name: "NightWorkedHoursToPay");

        migrationBuilder.DropColumn(
            table: "Overtimes",
            name: "NightWorkedHoursToTransfer");

        migrationBuilder.DropColumn(
            table: "Overtimes",
            name: "NightWorkedHoursTransferred");

        // This is the last of the twelve Overtimes drops and ends the rollback. Once it runs, both
        // tables have the same columns they had before Up was applied.
        migrationBuilder.DropColumn(
            table: "Overtimes",
            name: "NightWorkedHoursTransferredHistory");
    }
}

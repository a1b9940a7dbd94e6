/*
 * Reshapes the OvertimeSummaries and Overtimes tables under Entity Framework Core into columns for
 * amounts to pay, paid, to transfer and transferred. Up drops one summary column, renames six
 * existing columns so their stored values carry over under new names, then adds eighteen
 * non-nullable numeric columns that start at zero in every existing row. Down reverses these steps
 * in mirror order. It drops the added columns, renames the six back, and re-creates the dropped
 * column last. The directive below turns off nullable reference annotations for this file.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210310185248_OvertimeToPayToTransferColumns")]
    public partial class OvertimeToPayToTransferColumns : Migration
    {
        /// <summary>
        /// Runs when migrating forward, and the operations are emitted in the order written, so the
        /// drop and renames happen before any column is added.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Up discards every value in OvertimeSummaries.DaysToCollect. Down can only re-create
            // the column filled with 0, so rolling back does not bring those numbers back. The
            // same-named column in Overtimes is renamed below instead, so its values survive.
            migrationBuilder.DropColumn(
                name: "DaysToCollect",
                table: "OvertimeSummaries");

            // A rename keeps each row's value as it is. Existing OvertimeFromWorkedDays numbers
            // become the starting HolidayHoursTotalTransferredHistory values, and nothing is
            // recalculated.
            migrationBuilder.RenameColumn(
                name: "OvertimeFromWorkedDays",
                table: "OvertimeSummaries",
                newName: "HolidayHoursTotalTransferredHistory");

            migrationBuilder.RenameColumn(
                name: "OvertimeFromHolidays",
                table: "OvertimeSummaries",
                newName: "HolidayHoursTotalTransferred");

            // In this table the same two source names map to different targets than in
            // OvertimeSummaries. OvertimeFromWorkedDays becomes WorkedHoursTransferredHistory, and
            // OvertimeFromHolidays becomes WorkedHoursTransferred. A row's old value therefore
            // sits under a worked-hours name here and under a holiday-hours name in the summary
            // table.
            migrationBuilder.RenameColumn(
                name: "OvertimeFromWorkedDays",
                table: "Overtimes",
                newName: "WorkedHoursTransferredHistory");

            migrationBuilder.RenameColumn(
                name: "OvertimeFromHolidays",
                table: "Overtimes",
                newName: "WorkedHoursTransferred");

            // After this rename Overtimes no longer has a HolidayHoursTotal column. The
            // HolidayHoursTotal* columns added further down are new columns that start at 0.0, not
            // copies of this data.
            migrationBuilder.RenameColumn(
                name: "HolidayHoursTotal",
                table: "Overtimes",
                newName: "WorkedHoursToTransfer");

            // Overtimes.DaysToCollect keeps its values under DaysTransferredHistory, unlike the
            // summary table's column dropped above. DaysTransferred, added below, is a separate
            // column whose values start at 0.
            migrationBuilder.RenameColumn(
                name: "DaysToCollect",
                table: "Overtimes",
                newName: "DaysTransferredHistory");

            // Every added column is NOT NULL, so the database needs a default to fill rows that
            // already exist. For example, a summary row present before Up reads Break = 0.0 and
            // both new totals = 0.0 afterwards.
            migrationBuilder.AddColumn<double>(
                name: "Break",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursTotalToPay",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursTotalToTransfer",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: 0.0);

            // Day counts are added as int and hour amounts as double. All four new day columns
            // start at 0 for existing Overtimes rows.
            migrationBuilder.AddColumn<int>(
                name: "DaysPayed",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "DaysToPay",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "DaysToTransfer",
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
                name: "HolidayHoursToPay",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursToTransfer",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursTotalToPay",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursTotalToTransfer",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursTotalTransferred",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursTotalTransferredHistory",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursTransferred",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursTransferredHistory",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);

            // The last two adds give worked hours the same to-pay and paid pair the day and
            // holiday-hour columns have. Together with the three worked-hours columns produced by
            // the renames above, this gives Overtimes five worked-hours columns.
            migrationBuilder.AddColumn<double>(
                name: "WorkedHoursPayed",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "WorkedHoursToPay",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);
        }

        /// <summary>
        /// Runs when rolling this migration back. It drops the added columns first, so only the
        /// renamed columns remain, and only then renames them to their earlier names.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each drop loses whatever was written to that column since Up ran. The drop list
            // covers the same eighteen columns Up added: three here in OvertimeSummaries and
            // fifteen in Overtimes.
            migrationBuilder.DropColumn(
                name: "Break",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "HolidayHoursTotalToPay",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "HolidayHoursTotalToTransfer",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "DaysPayed",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "DaysToPay",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "DaysToTransfer",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "DaysTransferred",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "HolidayHoursPayed",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "HolidayHoursToPay",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "HolidayHoursToTransfer",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "HolidayHoursTotalToPay",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "HolidayHoursTotalToTransfer",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "HolidayHoursTotalTransferred",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "HolidayHoursTotalTransferredHistory",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "HolidayHoursTransferred",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "HolidayHoursTransferredHistory",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "WorkedHoursPayed",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "WorkedHoursToPay",
                table: "Overtimes");

            // Renames are the exact reverse of Up's mapping, so each value returns to the name it
            // had before. Here HolidayHoursTotalTransferredHistory goes back to
            // OvertimeFromWorkedDays.
            migrationBuilder.RenameColumn(
                name: "HolidayHoursTotalTransferredHistory",
                table: "OvertimeSummaries",
                newName: "OvertimeFromWorkedDays");

            migrationBuilder.RenameColumn(
                name: "HolidayHoursTotalTransferred",
                table: "OvertimeSummaries",
                newName: "OvertimeFromHolidays");

            // These two names come from the same source names as the summary renames above, but
            // from the worked-hours targets. Both tables end up with OvertimeFromWorkedDays and
            // OvertimeFromHolidays again.
            migrationBuilder.RenameColumn(
                name: "WorkedHoursTransferredHistory",
                table: "Overtimes",
                newName: "OvertimeFromWorkedDays");

            migrationBuilder.RenameColumn(
                name: "WorkedHoursTransferred",
                table: "Overtimes",
                newName: "OvertimeFromHolidays");

            migrationBuilder.RenameColumn(
                name: "WorkedHoursToTransfer",
                table: "Overtimes",
                newName: "HolidayHoursTotal");

            // Restores Overtimes.DaysToCollect with its data intact, because Up kept that column
            // by renaming it rather than dropping it.
            migrationBuilder.RenameColumn(
                name: "DaysTransferredHistory",
                table: "Overtimes",
                newName: "DaysToCollect");

            // Re-created last, and none of its old data comes back. Every summary row gets
            // DaysToCollect = 0, whatever it held before Up ran.
            migrationBuilder.AddColumn<int>(
                name: "DaysToCollect",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: 0);
        }
    }
}

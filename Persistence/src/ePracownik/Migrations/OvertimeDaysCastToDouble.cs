/*
 * Schema migration for Entity Framework Core that widens the day-count columns of the
 * OvertimeSummaries and Overtimes tables from int to double, so they can hold fractional days. Up
 * alters thirteen columns, seven in OvertimeSummaries and six in Overtimes, and Down alters the
 * same thirteen back to int in the same order. Every call keeps the column non-nullable and passes
 * the previous CLR type, so the change is recorded as going from int to double and back. The
 * DbContext attribute ties the migration to AppDbContext, and the Migration attribute's identifier
 * orders it among the other migrations.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20210315082205_OvertimeDaysCastToDouble")]
    public partial class OvertimeDaysCastToDouble : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Runs first of the seven OvertimeSummaries changes; LastBalanceDays exists only in
            // this table's list, not in the Overtimes list below. Existing whole numbers such as 3
            // remain valid as 3.0 after the widening.
            migrationBuilder.AlterColumn<double>(
                name: "LastBalanceDays",
                table: "OvertimeSummaries",
                nullable: false,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<double>(
                name: "DaysTransferredHistory",
                table: "OvertimeSummaries",
                nullable: false,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<double>(
                name: "DaysTransferred",
                table: "OvertimeSummaries",
                nullable: false,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<double>(
                name: "DaysToTransfer",
                table: "OvertimeSummaries",
                nullable: false,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<double>(
                name: "DaysToPay",
                table: "OvertimeSummaries",
                nullable: false,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<double>(
                name: "DaysPayed",
                table: "OvertimeSummaries",
                nullable: false,
                oldClrType: typeof(int));

            // nullable: false matches the old int column, so the NOT NULL rule on DaysCollected
            // carries over unchanged.
            migrationBuilder.AlterColumn<double>(
                name: "DaysCollected",
                table: "OvertimeSummaries",
                nullable: false,
                oldClrType: typeof(int));

            // The Overtimes calls cover the six shared day columns from DaysTransferredHistory to
            // DaysCollected. If a new day column is added to one table, it must be added to both
            // Up and Down, or the two methods will no longer mirror each other.
            migrationBuilder.AlterColumn<double>(
                name: "DaysTransferredHistory",
                table: "Overtimes",
                nullable: false,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<double>(
                name: "DaysTransferred",
                table: "Overtimes",
                nullable: false,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<double>(
                name: "DaysToTransfer",
                table: "Overtimes",
                nullable: false,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<double>(
                name: "DaysToPay",
                table: "Overtimes",
                nullable: false,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<double>(
                name: "DaysPayed",
                table: "Overtimes",
                nullable: false,
                oldClrType: typeof(int));

            // Last change in Up; after it, all thirteen listed columns are double and not
            // nullable.
            migrationBuilder.AlterColumn<double>(
                name: "DaysCollected",
                table: "Overtimes",
                nullable: false,
                oldClrType: typeof(int));
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down reverses Up column by column, from double back to int. An int column cannot
            // keep fractions, so a value such as 1.5 stored after Up cannot come back unchanged
            // when this runs.
            migrationBuilder.AlterColumn<int>(
                name: "LastBalanceDays",
                table: "OvertimeSummaries",
                nullable: false,
                oldClrType: typeof(double));

            migrationBuilder.AlterColumn<int>(
                name: "DaysTransferredHistory",
                table: "OvertimeSummaries",
                nullable: false,
                oldClrType: typeof(double));

            migrationBuilder.AlterColumn<int>(
                name: "DaysTransferred",
                table: "OvertimeSummaries",
                nullable: false,
                oldClrType: typeof(double));

            migrationBuilder.AlterColumn<int>(
                name: "DaysToTransfer",
                table: "OvertimeSummaries",
                nullable: false,
                oldClrType: typeof(double));

            migrationBuilder.AlterColumn<int>(
                name: "DaysToPay",
                table: "OvertimeSummaries",
                nullable: false,
                oldClrType: typeof(double));

            migrationBuilder.AlterColumn<int>(
                name: "DaysPayed",
                table: "OvertimeSummaries",
                nullable: false,
                oldClrType: typeof(double));

            migrationBuilder.AlterColumn<int>(
                name: "DaysCollected",
                table: "OvertimeSummaries",
                nullable: false,
                oldClrType: typeof(double));

            // Reverts the Overtimes columns in the same order that Up altered them. oldClrType is
            // now double, because Down starts from the schema that Up produced.
            migrationBuilder.AlterColumn<int>(
                name: "DaysTransferredHistory",
                table: "Overtimes",
                nullable: false,
                oldClrType: typeof(double));

            migrationBuilder.AlterColumn<int>(
                name: "DaysTransferred",
                table: "Overtimes",
                nullable: false,
                oldClrType: typeof(double));

            migrationBuilder.AlterColumn<int>(
                name: "DaysToTransfer",
                table: "Overtimes",
                nullable: false,
                oldClrType: typeof(double));

            migrationBuilder.AlterColumn<int>(
                name: "DaysToPay",
                table: "Overtimes",
                nullable: false,
                oldClrType: typeof(double));

            migrationBuilder.AlterColumn<int>(
                name: "DaysPayed",
                table: "Overtimes",
                nullable: false,
                oldClrType: typeof(double));

            // Final revert; afterwards both tables have the int, non-nullable columns they had
            // before Up ran.
            migrationBuilder.AlterColumn<int>(
                name: "DaysCollected",
                table: "Overtimes",
                nullable: false,
                oldClrType: typeof(double));
        }
    }
}

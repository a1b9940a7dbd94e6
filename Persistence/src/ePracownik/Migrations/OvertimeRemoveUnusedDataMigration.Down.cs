/*
 * Rolls the database schema back by putting back what this migration takes out: fourteen columns
 * on OvertimeSummaries, thirteen on Overtimes, eighteen nullable int columns on
 * CompanyOvertimeConfigurations, and the OvertimeSummaryExportHistories table with its foreign key
 * and index. EF Core runs Down when the database is migrated to a target before this migration,
 * and the builder calls only record operations that are turned into SQL in the order written. Only
 * structure comes back: existing rows get the column defaults (0, 0.0 or NULL), so values held
 * before the forward step are not recovered.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    public partial class OvertimeRemoveUnusedDataMigration : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable with a default of 0.0 because SQL Server needs a default
            // to add a NOT NULL column to a table that already has rows. Each existing
            // OvertimeSummaries row gets 0.0, and without the default this step would fail on a
            // non-empty table.
            migrationBuilder.AddColumn<double>(
                name: "DaysPayed",
                table: "OvertimeSummaries",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            // SQL type float is SQL Server's 8-byte floating point, which is the store type the
            // CLR double in the generic argument maps to. Every double column in this method pairs
            // them the same way.
            migrationBuilder.AddColumn<double>(
                name: "DaysToPay",
                table: "OvertimeSummaries",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            // ExportStatus is the only int among the restored OvertimeSummaries columns. Existing
            // rows read back as 0, whatever that value means to the code that reads it.
            migrationBuilder.AddColumn<int>(
                name: "ExportStatus",
                table: "OvertimeSummaries",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Holiday hours come back as a group of three columns (Payed, ToPay, TotalToPay), each
            // zero-filled for existing rows.
            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursPayed",
                table: "OvertimeSummaries",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursToPay",
                table: "OvertimeSummaries",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursTotalToPay",
                table: "OvertimeSummaries",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            // The night columns follow the day ones: NightDaysPayed, then Payed, ToPay and
            // TotalToPay for night holiday hours, then a Payed/ToPay pair for night worked hours.
            // Unlike the day group, no NightDaysToPay is added.
            migrationBuilder.AddColumn<double>(
                name: "NightDaysPayed",
                table: "OvertimeSummaries",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "NightHolidayHoursPayed",
                table: "OvertimeSummaries",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "NightHolidayHoursToPay",
                table: "OvertimeSummaries",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "NightHolidayHoursTotalToPay",
                table: "OvertimeSummaries",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "NightWorkedHoursPayed",
                table: "OvertimeSummaries",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "NightWorkedHoursToPay",
                table: "OvertimeSummaries",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            // WorkedHoursPayed and WorkedHoursToPay close the OvertimeSummaries block. After this
            // step the table again carries fourteen added columns, all NOT NULL.
            migrationBuilder.AddColumn<double>(
                name: "WorkedHoursPayed",
                table: "OvertimeSummaries",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "WorkedHoursToPay",
                table: "OvertimeSummaries",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            // Overtimes gets the same thirteen double columns as OvertimeSummaries, with the same
            // names, float type and 0.0 default, but no ExportStatus.
            migrationBuilder.AddColumn<double>(
                name: "DaysPayed",
                table: "Overtimes",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "DaysToPay",
                table: "Overtimes",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursPayed",
                table: "Overtimes",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursToPay",
                table: "Overtimes",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursTotalToPay",
                table: "Overtimes",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "NightDaysPayed",
                table: "Overtimes",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "NightHolidayHoursPayed",
                table: "Overtimes",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "NightHolidayHoursToPay",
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
                name: "NightWorkedHoursPayed",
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
                name: "WorkedHoursPayed",
                table: "Overtimes",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "WorkedHoursToPay",
                table: "Overtimes",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            // The CompanyOvertimeConfigurations columns come back as nullable int with no default,
            // so every existing row gets NULL. They are added as ElementId/ParentId pairs, nine
            // pairs in all. No foreign key or index is created for any of them here, so the
            // database does not check their values against another table.
            migrationBuilder.AddColumn<int>(
                name: "ClosureElementId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ClosureParentId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "DeadlineElementId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "DeadlineParentId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            // The FirstBillingPeriod pair follows the Closure and Deadline pairs and is shaped the
            // same way.
            migrationBuilder.AddColumn<int>(
                name: "FirstBillingPeriodElementId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "FirstBillingPeriodParentId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            // Three LastBalanceFrom pairs (Days, Holidays, WorkDays) follow, each made of an
            // ElementId and a ParentId column.
            migrationBuilder.AddColumn<int>(
                name: "LastBalanceFromDaysElementId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "LastBalanceFromDaysParentId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "LastBalanceFromHolidaysElementId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "LastBalanceFromHolidaysParentId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "LastBalanceFromWorkDaysElementId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "LastBalanceFromWorkDaysParentId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            // Three ToPay pairs (Day, HolidayHours, WorkHours) finish the
            // CompanyOvertimeConfigurations block.
            migrationBuilder.AddColumn<int>(
                name: "ToPayDayElementId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ToPayDayParentId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ToPayHolidayHoursElementId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ToPayHolidayHoursParentId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ToPayWorkHoursElementId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ToPayWorkHoursParentId",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);

            // The export history table is recreated with an empty set of rows; rows that existed
            // before the forward step do not return. Its only reference is to
            // OvertimeSummaries.Id, which is untouched by the column additions above, so the table
            // must only come before the CreateIndex call below that targets it. Id is a SQL Server
            // identity with seed 1 and step 1, so the database assigns keys starting at 1.
            migrationBuilder.CreateTable(
                name: "OvertimeSummaryExportHistories",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Status = table.Column<int>(type: "int", nullable: false),
                    InsertDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Total = table.Column<int>(type: "int", nullable: false),
                    OvertimeSummaryId = table.Column<int>(type: "int", nullable: false),
                    DaysPayed = table.Column<double>(type: "float", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key is the identity Id column, so each history row is told apart
                    // by a key the database generates.
                    table.PrimaryKey("PK_OvertimeSummaryExportHistories", x => x.Id);
                    // Cascade delete means that removing an OvertimeSummaries row also removes its
                    // export history rows. OvertimeSummaryId is NOT NULL, so every history row
                    // must point at an existing summary, and inserting one with an unknown id
                    // fails.
                    table.ForeignKey(
                        name: "FK_OvertimeSummaryExportHistories_OvertimeSummaries_OvertimeSummaryId",
                        column: x => x.OvertimeSummaryId,
                        principalTable: "OvertimeSummaries",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // SQL Server does not index foreign key columns on its own. This non-unique index on
            // OvertimeSummaryId supports finding a summary's history rows and the cascade deletes
            // above. It comes last because the table must already exist.
            migrationBuilder.CreateIndex(
                name: "IX_OvertimeSummaryExportHistories_OvertimeSummaryId",
                table: "OvertimeSummaryExportHistories",
                column: "OvertimeSummaryId");
        }
    }
}

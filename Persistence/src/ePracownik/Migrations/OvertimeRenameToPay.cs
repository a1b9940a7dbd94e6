/*
 * An EF Core migration that renames three columns in both the OvertimeSummaries and Overtimes
 * tables from the "Payed" names to the "ToPay" names, with Down renaming them back. RenameColumn
 * renames the existing column in place rather than dropping and re-adding it, so the stored values
 * stay in place. The Migration attribute's identifier sets where this step falls in the sequence
 * of migrations.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210208161048_OvertimeRenameToPay")]
    public partial class OvertimeRenameToPay : Migration
    {
        /// <summary>
        /// Both tables get the same three renames, so the model mapping for both entities must use
        /// the new names together.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Summary table first; the order within Up does not matter because no rename depends
            // on another.
            migrationBuilder.RenameColumn(
                name: "WorkedHoursPayed",
                table: "OvertimeSummaries",
                newName: "WorkedHoursToPay");

            migrationBuilder.RenameColumn(
                name: "HolidayHoursPayed",
                table: "OvertimeSummaries",
                newName: "HolidayHoursToPay");

            migrationBuilder.RenameColumn(
                name: "DaysPayed",
                table: "OvertimeSummaries",
                newName: "DaysToPay");

            // The same triple is repeated for Overtimes, matching the summary table.
            migrationBuilder.RenameColumn(
                name: "WorkedHoursPayed",
                table: "Overtimes",
                newName: "WorkedHoursToPay");

            migrationBuilder.RenameColumn(
                name: "HolidayHoursPayed",
                table: "Overtimes",
                newName: "HolidayHoursToPay");

            migrationBuilder.RenameColumn(
                name: "DaysPayed",
                table: "Overtimes",
                newName: "DaysToPay");
        }

        /// <summary>
        /// Down is the exact inverse of Up, pair for pair. Any rename added to Up needs a mirror
        /// here, or a rollback leaves a mix of old and new names.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.RenameColumn(
                name: "WorkedHoursToPay",
                table: "OvertimeSummaries",
                newName: "WorkedHoursPayed");

            migrationBuilder.RenameColumn(
                name: "HolidayHoursToPay",
                table: "OvertimeSummaries",
                newName: "HolidayHoursPayed");

            migrationBuilder.RenameColumn(
                name: "DaysToPay",
                table: "OvertimeSummaries",
                newName: "DaysPayed");

            // The Overtimes columns revert to their old names, matching the summary table above.
            migrationBuilder.RenameColumn(
                name: "WorkedHoursToPay",
                table: "Overtimes",
                newName: "WorkedHoursPayed");

            migrationBuilder.RenameColumn(
                name: "HolidayHoursToPay",
                table: "Overtimes",
                newName: "HolidayHoursPayed");

            migrationBuilder.RenameColumn(
                name: "DaysToPay",
                table: "Overtimes",
                newName: "DaysPayed");
        }
    }
}

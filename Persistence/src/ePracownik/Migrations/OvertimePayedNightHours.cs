/*
 * Adds three non-nullable double columns for paid night figures to both the OvertimeSummaries and
 * Overtimes tables, and drops them again on rollback. Entity Framework Core runs Up or Down for
 * AppDbContext. Down removes exactly the six columns that Up adds, so the two directions stay
 * symmetrical.
 */
namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20210908093039_OvertimePayedNightHours")]
    public partial class OvertimePayedNightHours : Migration
    {
        /// <inheritdoc />

        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A non-nullable column added to a table that already has rows needs a value for those
            // rows. With defaultValue 0d, existing summaries read as zero rather than breaking the
            // NOT NULL rule. The store type float is given explicitly.
            migrationBuilder.AddColumn<double>(
                name: "NightDaysPayed",
                table: "OvertimeSummaries",
                type: "float",
                nullable: false,
                defaultValue: 0d);

            migrationBuilder.AddColumn<double>(
                name: "NightHolidayHoursPayed",
                table: "OvertimeSummaries",
                type: "float",
                nullable: false,
                defaultValue: 0d);

            migrationBuilder.AddColumn<double>(
                name: "NightWorkedHoursPayed",
                table: "OvertimeSummaries",
                type: "float",
                nullable: false,
                defaultValue: 0d);

            // The same three columns are added to Overtimes, so both tables carry matching fields.
            migrationBuilder.AddColumn<double>(
                name: "NightDaysPayed",
                table: "Overtimes",
                type: "float",
                nullable: false,
                defaultValue: 0d);

            migrationBuilder.AddColumn<double>(
                name: "NightHolidayHoursPayed",
                table: "Overtimes",
                type: "float",
                nullable: false,
                defaultValue: 0d);

            migrationBuilder.AddColumn<double>(
                name: "NightWorkedHoursPayed",
                table: "Overtimes",
                type: "float",
                nullable: false,
                defaultValue: 0d);
        }

        /// <inheritdoc />

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any values stored in these columns are lost when the migration is rolled back.
            migrationBuilder.DropColumn(
                name: "NightDaysPayed",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "NightHolidayHoursPayed",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "NightWorkedHoursPayed",
                table: "OvertimeSummaries");

            // The Overtimes columns are dropped last, mirroring the second half of Up.
            migrationBuilder.DropColumn(
                name: "NightDaysPayed",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "NightHolidayHoursPayed",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "NightWorkedHoursPayed",
                table: "Overtimes");
        }
    }
}

/*
 * Entity Framework Core migration that adds a non-nullable boolean ScheduleOnlyWorkTime column to
 * CalendarDays on upgrade and drops it on rollback.
 */
#nullable disable

namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore;
    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20240221090015_ScheduleOnlyWorkTimeCalendarDayMigration")]
    public class ScheduleOnlyWorkTimeCalendarDayMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows receive false from the default value, which lets a non-nullable column
            // be added to a table that already holds data.
            migrationBuilder.AddColumn<bool>(
                name: "ScheduleOnlyWorkTime",
                table: "CalendarDays",
                type: "bit",
                nullable: false,
                defaultValue: false
            );
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Values stored in the column are lost here; running Up again restores only the false
            // default.
            migrationBuilder.DropColumn(
                name: "ScheduleOnlyWorkTime",
                table: "CalendarDays"
            );
        }
    }
}

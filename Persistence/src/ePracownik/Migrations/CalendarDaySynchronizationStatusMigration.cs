/*
 * An Entity Framework Core migration for AppDbContext that adds a nullable integer
 * SynchronizationStatus column to the CalendarDays table in Up and removes it again in Down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250411063114_CalendarDaySynchronizationStatusMigration")]
    public partial class CalendarDaySynchronizationStatusMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
                      
            // Being nullable, the column can be added to a table with existing rows without a
            // default value; those rows hold NULL.
            migrationBuilder.AddColumn<int>(
                name: "SynchronizationStatus",
                table: "CalendarDays",
                type: "int",
                nullable: true);

        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {


            // Reverses Up exactly, so any status values stored in this column are lost on
            // rollback.
            migrationBuilder.DropColumn(
                name: "SynchronizationStatus",
                table: "CalendarDays");

        }
    }
}

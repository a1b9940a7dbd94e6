/*
 * An Entity Framework Core migration that adds a required boolean column, MigrateReports3, to the
 * MigrationHelper table, and drops that column again when the migration is rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20231109094639_WorkTimeAllocationReportMigration")]
    public partial class WorkTimeAllocationReportMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is not nullable, rows that already exist must get a value, so
            // each one is set to true.
            migrationBuilder.AddColumn<bool>(
                name: "MigrateReports3",
                table: "MigrationHelper",
                type: "bit",
                nullable: false,
                defaultValue: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up, so any values stored in the column are lost on rollback.
            migrationBuilder.DropColumn(
                name: "MigrateReports3",
                table: "MigrationHelper");
        }
    }
}

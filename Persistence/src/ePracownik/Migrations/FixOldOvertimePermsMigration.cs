/*
 * EF Core migration that adds a non-nullable bit column to the MigrationHelper table and drops it
 * again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250829102913_FixOldOvertimePermsMigration")]
    public partial class FixOldOvertimePermsMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of true fills every existing row, so the NOT NULL column can be added to
            // a populated table.
            migrationBuilder.AddColumn<bool>(
                name: "MigrateRemoveOldOvertimeExportPermission",
                table: "MigrationHelper",
                type: "bit",
                nullable: false,
                defaultValue: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rollback discards the stored values, and reapplying Up resets them to true.
            migrationBuilder.DropColumn(
                name: "MigrateRemoveOldOvertimeExportPermission",
                table: "MigrationHelper");
        }
    }
}

/*
 * An Entity Framework Core migration that adds a non-nullable boolean flag column to the
 * MigrationHelper table, and removes it again on rollback.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250917125100_CanReportAccessEditBugMigration")]
    public partial class CanReportAccessEditBugMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing rows need a value; the default of true fills
            // them in when the column is created.
            migrationBuilder.AddColumn<bool>(
                name: "MigrateCanReportAccessEditBug",
                table: "MigrationHelper",
                type: "bit",
                nullable: false,
                defaultValue: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back drops the column and loses any values stored in it.
            migrationBuilder.DropColumn(
                name: "MigrateCanReportAccessEditBug",
                table: "MigrationHelper");
        }
    }
}

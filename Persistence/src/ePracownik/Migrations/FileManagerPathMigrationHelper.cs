/*
 * An EF Core migration that adds the non-nullable bit flag MigrateFileManagerPath to the
 * MigrationHelper table on upgrade and drops it on rollback.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20240404122332_FileManagerPathMigrationHelper")]
    public partial class FileManagerPathMigrationHelper : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, existing rows are filled with the default value,
            // true.
            migrationBuilder.AddColumn<bool>(
                name: "MigrateFileManagerPath",
                table: "MigrationHelper",
                type: "bit",
                nullable: false,
                defaultValue: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This discards the stored flags, so reapplying Up resets every row to true.
            migrationBuilder.DropColumn(
                name: "MigrateFileManagerPath",
                table: "MigrationHelper");
        }
    }
}

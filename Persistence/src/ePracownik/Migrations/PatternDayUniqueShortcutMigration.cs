/*
 * Adds an optional UniqueShortcut text column of up to 32 characters to PatternDays and a unique
 * index over it; Down drops the index before the column.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20251020105717_PatternDayUniqueShortcutMigration")]
    public partial class PatternDayUniqueShortcutMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so rows that already exist get null and need no default value.
            migrationBuilder.AddColumn<string>(
                name: "UniqueShortcut",
                table: "PatternDays",
                type: "nvarchar(32)",
                maxLength: 32,
                nullable: true);

            // The filter leaves null values out of the index, so any number of rows can have no
            // shortcut while no two rows share a non-null one.
            migrationBuilder.CreateIndex(
                name: "IX_PatternDays_UniqueShortcut",
                table: "PatternDays",
                column: "UniqueShortcut",
                unique: true,
                filter: "[UniqueShortcut] IS NOT NULL");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The index must go first, since SQL Server refuses to drop a column that an index
            // still uses.
            migrationBuilder.DropIndex(
                name: "IX_PatternDays_UniqueShortcut",
                table: "PatternDays");

            migrationBuilder.DropColumn(
                name: "UniqueShortcut",
                table: "PatternDays");
        }
    }
}

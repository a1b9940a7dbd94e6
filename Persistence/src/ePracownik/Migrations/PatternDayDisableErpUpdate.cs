/*
 * Entity Framework Core migration that adds a DisableErpUpdate flag to the PatternDays table and
 * drops it on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201202174612_PatternDayDisableErpUpdate")]
    public partial class PatternDayDisableErpUpdate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so the false default fills every existing row.
            migrationBuilder.AddColumn<bool>(
                name: "DisableErpUpdate",
                table: "PatternDays",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any stored flag values.
            migrationBuilder.DropColumn(
                name: "DisableErpUpdate",
                table: "PatternDays");
        }
    }
}

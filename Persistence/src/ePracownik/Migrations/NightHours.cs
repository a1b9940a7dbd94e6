/*
 * An EF Core migration that adds two nullable TimeSpan columns, NightHourStart and NightHourEnd,
 * to the Companies table, and whose Down removes them again.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200813143351_NightHours")]
    public partial class NightHours : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so rows that already exist in Companies keep NULL here and no default
            // value is needed.
            migrationBuilder.AddColumn<System.TimeSpan>(
                name: "NightHourEnd",
                table: "Companies",
                nullable: true
            );
            migrationBuilder.AddColumn<System.TimeSpan>(
                name: "NightHourStart",
                table: "Companies",
                nullable: true
            );
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping these columns discards any values stored in them; they are not kept
            // anywhere.
            migrationBuilder.DropColumn(name: "NightHourEnd", table: "Companies");
            migrationBuilder.DropColumn(name: "NightHourStart", table: "Companies");
        }
    }
}

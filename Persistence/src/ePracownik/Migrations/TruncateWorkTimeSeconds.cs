/*
 * Entity Framework Core migration that adds a boolean flag column to the MigrationHelper table,
 * and removes it again when rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20220805073451_TruncateWorkTimeSeconds")]
    public partial class TruncateWorkTimeSeconds : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, the default of true fills every existing row.
            migrationBuilder.AddColumn<bool>(
                name: "TruncateWorkTimeSeconds",
                table: "MigrationHelper",
                type: "bit",
                nullable: false,
                defaultValue: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards the stored flag values.
            migrationBuilder.DropColumn(
                name: "TruncateWorkTimeSeconds",
                table: "MigrationHelper");
        }
    }
}

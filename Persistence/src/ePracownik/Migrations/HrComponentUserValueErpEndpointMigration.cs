/*
 * EF Core migration for AppDbContext that adds a required integer ErpEndpoint column to
 * HrComponentUserValue, and drops it on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250901132713_HrComponentUserValueErpEndpointMigration")]
    public partial class HrComponentUserValueErpEndpointMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, existing rows are filled with 0.
            migrationBuilder.AddColumn<int>(
                name: "ErpEndpoint",
                table: "HrComponentUserValue",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards stored ErpEndpoint values, and reapplying Up restores them
            // only as 0.
            migrationBuilder.DropColumn(
                name: "ErpEndpoint",
                table: "HrComponentUserValue");
        }
    }
}

/*
 * Adds a nullable integer OvertimeTolerance column to CompanyOvertimeConfigurations when applied,
 * and drops it when rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20240726153812_OvertimeToleranceMigration")]
    public partial class OvertimeToleranceMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows get NULL and need no default value.
            migrationBuilder.AddColumn<int>(
                name: "OvertimeTolerance",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any tolerance values already stored.
            migrationBuilder.DropColumn(
                name: "OvertimeTolerance",
                table: "CompanyOvertimeConfigurations");
        }
    }
}

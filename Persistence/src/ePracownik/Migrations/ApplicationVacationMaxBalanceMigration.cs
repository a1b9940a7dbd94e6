/*
 * Entity Framework Core migration that adds two nullable integer columns to the Applications table
 * on upgrade and drops them on rollback, bound to AppDbContext and ordered by its timestamped
 * identifier.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230822093258_ApplicationVacationMaxBalanceMigration")]
    public partial class ApplicationVacationMaxBalanceMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows get NULL and no default value is needed.
            migrationBuilder.AddColumn<int>(
                name: "VacationMaxBalanceId",
                table: "Applications",
                type: "int",
                nullable: true);

            // Only a plain column is added; this migration creates no index or foreign key.
            migrationBuilder.AddColumn<int>(
                name: "VacationMaxBalanceParentId",
                table: "Applications",
                type: "int",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards any values already stored in these columns.
            migrationBuilder.DropColumn(
                name: "VacationMaxBalanceId",
                table: "Applications");

            migrationBuilder.DropColumn(
                name: "VacationMaxBalanceParentId",
                table: "Applications");
        }
    }
}

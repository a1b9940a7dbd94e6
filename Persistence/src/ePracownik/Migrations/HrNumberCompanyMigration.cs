/*
 * Adds two nullable integer columns, HrNumberId and HrNumberParentId, to the Companies table when
 * applied, and drops both again when rolled back.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250128101703_HrNumberCompanyMigration")]
    public partial class HrNumberCompanyMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, existing company rows get NULL and need no default
            // value.
            migrationBuilder.AddColumn<int>(
                name: "HrNumberId",
                table: "Companies",
                type: "int",
                nullable: true);

            // No foreign key or index is created for either column.
            migrationBuilder.AddColumn<int>(
                name: "HrNumberParentId",
                table: "Companies",
                type: "int",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping discards any values stored in these columns, so rolling back loses that
            // data.
            migrationBuilder.DropColumn(
                name: "HrNumberId",
                table: "Companies");

            migrationBuilder.DropColumn(
                name: "HrNumberParentId",
                table: "Companies");
        }
    }
}

/*
 * Adds two columns through Entity Framework Core: a required boolean on MigrationHelper and an
 * optional path string on Companies, and Down drops both again.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20240620123655_ErpApiPathMigration")]
    public partial class ErpApiPathMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing rows need a value; they all receive true.
            migrationBuilder.AddColumn<bool>(
                name: "MigratePathToErpApiFromAppSettings",
                table: "MigrationHelper",
                type: "bit",
                nullable: false,
                defaultValue: true);

            // Nullable, so existing company rows stay valid with no value; SQL Server enforces the
            // 512-character limit.
            migrationBuilder.AddColumn<string>(
                name: "ErpApiPath",
                table: "Companies",
                type: "nvarchar(512)",
                maxLength: 512,
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns discards any values stored in them.
            migrationBuilder.DropColumn("MigratePathToErpApiFromAppSettings", "MigrationHelper");

            migrationBuilder.DropColumn("ErpApiPath", "Companies");
        }
    }
}

/*
 * Adds a required boolean LowerLetter column to the PasswordConfigs table for AppDbContext, and
 * drops it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201030142052_PasswordConfigLowerLetter")]
    public partial class PasswordConfigLowerLetter : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing rows need the default and start as false.
            migrationBuilder.AddColumn<bool>(
                name: "LowerLetter",
                table: "PasswordConfigs",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any values stored in the column are lost; reapplying Up resets every row to false.
            migrationBuilder.DropColumn(
                name: "LowerLetter",
                table: "PasswordConfigs");
        }
    }
}

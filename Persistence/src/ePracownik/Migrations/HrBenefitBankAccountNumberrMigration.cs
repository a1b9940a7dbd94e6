/*
 * Schema migration that adds two nullable int columns, HrBenefitBankAccountNumberId and
 * HrBenefitBankAccountNumberParentId, to the Companies table, and removes them on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250519081005_HrBenefitBankAccountNumberrMigration")]
    public partial class HrBenefitBankAccountNumberrMigration : Migration
    {
        /// <summary>
        /// Both columns are nullable, so existing Companies rows stay valid without any default
        /// value being supplied.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(
                name: "HrBenefitBankAccountNumberId",
                table: "Companies",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "HrBenefitBankAccountNumberParentId",
                table: "Companies",
                type: "int",
                nullable: true);
        }

        /// <summary>
        /// Reverses Up by dropping the same two columns; any values stored in them are lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "HrBenefitBankAccountNumberId",
                table: "Companies");

            migrationBuilder.DropColumn(
                name: "HrBenefitBankAccountNumberParentId",
                table: "Companies");
        }
    }
}

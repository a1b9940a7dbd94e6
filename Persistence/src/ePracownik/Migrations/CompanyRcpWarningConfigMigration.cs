/*
 * Adds a required boolean column to the Companies table when the migration is applied, and drops
 * it when the migration is rolled back, so Up and Down undo each other.
 */
using Microsoft.EntityFrameworkCore.Migrations;


#nullable disable
namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(Persistence.Database.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute("20250514095405_CompanyRcpWarningConfigMigration")]
    public partial class CompanyRcpWarningConfigMigration : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Existing rows need a value because the column is not nullable, so they all start as
            // false.
            migrationBuilder.AddColumn<bool>(
                name: "RcpWarningConfiguration_ConstRestHours",
                table: "Companies",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values, so running Up again resets every
            // company to false.
            migrationBuilder.DropColumn(
                name: "RcpWarningConfiguration_ConstRestHours",
                table: "Companies");
        }
    }
}

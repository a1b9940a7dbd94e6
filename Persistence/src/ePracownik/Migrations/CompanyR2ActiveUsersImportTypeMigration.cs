/*
 * An Entity Framework Core migration that adds a required integer column, R2ActiveUsersImportType,
 * to the Companies table, and removes it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250609131952_CompanyR2ActiveUsersImportTypeMigration")]
    public partial class CompanyR2ActiveUsersImportTypeMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, every existing Companies row gets the value 510
            // when the column is added.
            migrationBuilder.AddColumn<int>(
                name: "R2ActiveUsersImportType",
                table: "Companies",
                type: "int",
                nullable: false,
                defaultValue: 510);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any values stored in it, so reapplying Up resets every
            // row to 510 rather than restoring earlier values.
            migrationBuilder.DropColumn(
                name: "R2ActiveUsersImportType",
                table: "Companies");
        }
    }
}

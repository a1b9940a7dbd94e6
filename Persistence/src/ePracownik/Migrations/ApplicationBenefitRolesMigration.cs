/*
 * Entity Framework Core migration that adds two nullable integer columns to the Applications table
 * in Up and drops the same two columns in Down, so applying and then reverting it leaves the
 * table's schema as it was.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250425114443_ApplicationBenefitRolesMigration")]
    public partial class ApplicationBenefitRolesMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing Applications rows get NULL and no default value
            // is needed when it is added.
            migrationBuilder.AddColumn<int>(
                name: "BenefitRoles_CommitteeRoleId",
                table: "Applications",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "BenefitRoles_DecisionRoleId",
                table: "Applications",
                type: "int",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any values stored in it, and reapplying Up does not
            // bring them back.
            migrationBuilder.DropColumn(
                name: "BenefitRoles_CommitteeRoleId",
                table: "Applications");

            migrationBuilder.DropColumn(
                name: "BenefitRoles_DecisionRoleId",
                table: "Applications");
        }
    }
}

/*
 * Reverts this migration by dropping three tables through the EF Core MigrationBuilder, one
 * DropTable call each, run in the listed order.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1861

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    public partial class ApplicationHrItemDefaultValueRuleMigration : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable("ApplicationHrItemDefaultValueRuleAdditionalParameterValues");

            migrationBuilder.DropTable("ApplicationHrItemDefaultValues");

            // Dropped last; each DropTable also discards all rows that table held.
            migrationBuilder.DropTable("ApplicationHrItemDefaultValueRules");
        }
    }
}

/*
 * Undoes the bonus workflow schema by dropping four workflow tables and then removing two columns
 * from ApplicationBonusConfigurations, deleting any data they hold.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    public partial class BonusWorkflow : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops the history and attachment tables before the lines and data tables; if foreign
            // keys link them, this order matters.
            migrationBuilder.DropTable(
                name: "BonusWorkflowHistories");

            migrationBuilder.DropTable(
                name: "BonusWorkflowLineAttachments");

            migrationBuilder.DropTable(
                name: "BonusWorkflowLines");

            migrationBuilder.DropTable(
                name: "BonusWorkflowData");

            // The configuration table itself stays; only its two bonus acceptance settings are
            // removed.
            migrationBuilder.DropColumn(
                name: "AllowBonusAcceptanceFinalizationByHr",
                table: "ApplicationBonusConfigurations");

            migrationBuilder.DropColumn(
                name: "ExternalUrlForBonusAcceptanceSystem",
                table: "ApplicationBonusConfigurations");
        }
    }
}

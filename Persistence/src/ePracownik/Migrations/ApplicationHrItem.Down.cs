/*
 * Reverses the ApplicationHrItem schema change by dropping the ApplicationHrItemAttributes and
 * ApplicationHrItems tables, then removing one column each from MigrationHelper and Applications.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations {
    public partial class ApplicationHrItem : Migration {
        protected override void Down(MigrationBuilder migrationBuilder) {
            migrationBuilder.DropTable(
                name: "ApplicationHrItemAttributes");
            migrationBuilder.DropTable(
                name: "ApplicationHrItems");
            migrationBuilder.DropColumn(
                name: "MigrateApplicationHrItems",
                table: "MigrationHelper");
            // Dropping this column deletes every stored ApplicationHrItemType value on existing
            // Applications rows.
            migrationBuilder.DropColumn(
                name: "ApplicationHrItemType",
                table: "Applications");
        }
    }
}

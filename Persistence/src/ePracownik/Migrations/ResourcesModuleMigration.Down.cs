/*
 * Rolls back the resources module migration by dropping its six tables, one after another in a
 * fixed order.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    public partial class ResourcesModuleMigration : Migration
    {
	    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // If foreign keys link these tables, each referencing table must be dropped before the
        // table it points to.
        migrationBuilder.DropTable(
            name: "AdditionalResourceFieldValues");

        migrationBuilder.DropTable(
            name: "ResourceLogs");

        migrationBuilder.DropTable(
            name: "UserResources");

        migrationBuilder.DropTable(
            name: "AdditionalResourceFields");

        migrationBuilder.DropTable(
            name: "Resources");

        // ResourceTypes goes last, after every other table here.
        migrationBuilder.DropTable(
            name: "ResourceTypes");
    }


}
}

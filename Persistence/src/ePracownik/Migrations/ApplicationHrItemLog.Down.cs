/*
 * Rolls back the ApplicationHrItemLog migration by dropping the UserApplicationHrValues and
 * UserApplicationHrValuesLog tables.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    public partial class ApplicationHrItemLog : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(name: "UserApplicationHrValues");

            // Dropping the table discards every stored log row, so a rollback cannot restore them.
            migrationBuilder.DropTable(name: "UserApplicationHrValuesLog");
        }
    }
}

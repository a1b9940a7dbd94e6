/*
 * Rolls back the schema change by dropping four columns from WorkTimeImportConfigurations and one
 * from WorkTimeBackground, and any values stored in them are discarded.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    public partial class RestRcpImportPropsMigration : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each drop stands alone and names its own table, so the order of the drops has no
            // effect on the result.
            migrationBuilder.DropColumn(
                name: "Audience",
                table: "WorkTimeImportConfigurations");

            migrationBuilder.DropColumn(
                name: "BaseUrl",
                table: "WorkTimeImportConfigurations");

            migrationBuilder.DropColumn(
                name: "Login",
                table: "WorkTimeImportConfigurations");

            migrationBuilder.DropColumn(
                name: "Password",
                table: "WorkTimeImportConfigurations");

            // AdditionalData belongs to a different table, WorkTimeBackground, unlike the four
            // columns above.
            migrationBuilder.DropColumn(
                name: "AdditionalData",
                table: "WorkTimeBackground");
        }
    }
}

/*
 * An Entity Framework Core migration that adds two required boolean columns to the Applications
 * table, and removes them again when rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20201210150755_ApplicationHrSettings")]
    public partial class ApplicationHrSettings : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so the default of false is what existing rows receive
            // when the column is added.
            migrationBuilder.AddColumn<bool>(
                name: "HrItemDefaultValue",
                table: "Applications",
                nullable: false,
                defaultValue: false);

            // Like the previous column, existing rows get false.
            migrationBuilder.AddColumn<bool>(
                name: "HrItemSettlementModule",
                table: "Applications",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back drops both columns, and any values stored in them are lost.
            migrationBuilder.DropColumn(
                name: "HrItemDefaultValue",
                table: "Applications");

            migrationBuilder.DropColumn(
                name: "HrItemSettlementModule",
                table: "Applications");
        }
    }
}

/*
 * Adds a required boolean column EnablesDependentElements to the ApplicationHrItemSnapshots and
 * ApplicationHrItemAttributes tables through EF Core's migration builder, and Down removes both
 * columns again.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20260331124323_ApplicationHrItemAttributeEnablesDependentElementsMigration")]
    public partial class ApplicationHrItemAttributeEnablesDependentElementsMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of false gives every existing snapshot row a value, so the column can be
            // added as non-nullable even when the table already holds data.
            migrationBuilder.AddColumn<bool>(
                name: "EnablesDependentElements",
                table: "ApplicationHrItemSnapshots",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // The attribute table gets the same column definition as the snapshots table.
            migrationBuilder.AddColumn<bool>(
                name: "EnablesDependentElements",
                table: "ApplicationHrItemAttributes",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards any stored flag values; they are not kept anywhere.
            migrationBuilder.DropColumn(
                name: "EnablesDependentElements",
                table: "ApplicationHrItemSnapshots");

            // This removes the attribute column, which pairs with the second AddColumn in Up.
            migrationBuilder.DropColumn(
                name: "EnablesDependentElements",
                table: "ApplicationHrItemAttributes");
        }
    }
}

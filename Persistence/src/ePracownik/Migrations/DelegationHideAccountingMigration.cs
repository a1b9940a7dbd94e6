/*
 * Adds a non-nullable boolean HideAccounting column to both the Delegations and Applications
 * tables, and removes both columns when the migration is rolled back.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Persistence.Database.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20230310091750_DelegationHideAccountingMigration")]
    public partial class DelegationHideAccountingMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows get false, because a non-nullable column needs a value when it is
            // added; the SQL Server type is bit.
            migrationBuilder.AddColumn<bool>(
                name: "HideAccounting",
                table: "Delegations",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // Same column and default as on Delegations.
            migrationBuilder.AddColumn<bool>(
                name: "HideAccounting",
                table: "Applications",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <summary>
        /// Reverses Up, so any HideAccounting values stored in either table are lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "HideAccounting",
                table: "Delegations");

            migrationBuilder.DropColumn(
                name: "HideAccounting",
                table: "Applications");
        }
    }
}

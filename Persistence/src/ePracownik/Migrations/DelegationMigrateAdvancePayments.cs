/*
 * Adds a required bit flag, MigrateDelegationAdvancePayments, to MigrationHelper on upgrade and
 * drops it on downgrade, so Down must stay the exact inverse of Up.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230130152837_DelegationMigrateAdvancePayments")]
    public partial class DelegationMigrateAdvancePayments : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of true fills every existing row, so the flag starts set, and a non-null
            // column can be added to a table that already has rows.
            migrationBuilder.AddColumn<bool>(
                name: "MigrateDelegationAdvancePayments",
                table: "MigrationHelper",
                type: "bit",
                nullable: false,
                defaultValue: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards the flag values stored in it.
            migrationBuilder.DropColumn(
                name: "MigrateDelegationAdvancePayments",
                table: "MigrationHelper");
        }
    }
}

/*
 * An Entity Framework Core migration that adds a required boolean flag column to the
 * MigrationHelper table when applied, and removes it again when rolled back.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20230223181346_MigrationMigrateDelegationDietCurrencySource")]
    public partial class MigrationMigrateDelegationDietCurrencySource : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing rows need a value; the default of true fills
            // every existing row with that value, stored as SQL Server bit.
            migrationBuilder.AddColumn<bool>(
                name: "MigrateDelegationDietCurrencySource",
                table: "MigrationHelper",
                type: "bit",
                nullable: false,
                defaultValue: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back drops the column together with any values stored in it.
            migrationBuilder.DropColumn(
                name: "MigrateDelegationDietCurrencySource",
                table: "MigrationHelper");
        }
    }
}

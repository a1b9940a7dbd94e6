/*
 * Adds a non-nullable boolean column, MigrateDelegationFormatNumber, to the MigrationHelper table
 * on upgrade and drops it on rollback, keeping Up and Down symmetric.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20240104132803_DelegationMonthHelperMigration")]
    public partial class DelegationMonthHelperMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is NOT NULL, the default of true fills it in for rows that
            // already exist, so those rows start with the flag set.
            migrationBuilder.AddColumn<bool>(
                name: "MigrateDelegationFormatNumber",
                table: "MigrationHelper",
                type: "bit",
                nullable: false,
                defaultValue: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any values stored in it.
            migrationBuilder.DropColumn(
                name: "MigrateDelegationFormatNumber",
                table: "MigrationHelper");
        }
    }
}

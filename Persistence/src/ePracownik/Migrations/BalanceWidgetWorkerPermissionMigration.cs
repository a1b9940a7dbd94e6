/*
 * An Entity Framework Core migration that adds a non-nullable bit flag column to the
 * MigrationHelper table when applied and removes it when rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250204103426_BalanceWidgetWorkerPermissionMigration")]
    public partial class BalanceWidgetWorkerPermissionMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so the default of true is written into every existing
            // MigrationHelper row when the column is added.
            migrationBuilder.AddColumn<bool>(
                name: "MigrateBalanceWidgetWorkerPermission",
                table: "MigrationHelper",
                type: "bit",
                nullable: false,
                defaultValue: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any stored flag values, and applying Up again resets
            // them to true.
            migrationBuilder.DropColumn(
                name: "MigrateBalanceWidgetWorkerPermission",
                table: "MigrationHelper");
        }
    }
}

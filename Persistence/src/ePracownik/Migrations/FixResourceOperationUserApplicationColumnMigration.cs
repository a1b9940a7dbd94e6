/*
 * Adds a non-nullable boolean flag column to the MigrationHelper table on upgrade and drops it on
 * rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250214144951_FixResourceOperationUserApplicationColumnMigration")]
    public partial class FixResourceOperationUserApplicationColumnMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is NOT NULL, so any rows already in MigrationHelper are filled with the
            // default, true, when the column is added.
            migrationBuilder.AddColumn<bool>(
                name: "MigrateFixResourceOperationsUserApplicationColumn",
                table: "MigrationHelper",
                type: "bit",
                nullable: false,
                defaultValue: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up; the flag values stored in this column are lost on rollback.
            migrationBuilder.DropColumn(
                name: "MigrateFixResourceOperationsUserApplicationColumn",
                table: "MigrationHelper");
        }
    }
}

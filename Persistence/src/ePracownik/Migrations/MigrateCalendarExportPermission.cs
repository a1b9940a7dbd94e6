/*
 * An Entity Framework Core migration for AppDbContext that adds a non-nullable boolean flag column
 * to the MigrationHelper table in Up and drops it again in Down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20210401132619_MigrateCalendarExportPermission")]
    public partial class MigrateCalendarExportPermission : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of true fills the new non-nullable column for every row already in the
            // table.
            migrationBuilder.AddColumn<bool>(
                name: "MigrateCalendarExportPermission",
                table: "MigrationHelper",
                nullable: false,
                defaultValue: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any stored flag values, so applying Up again resets
            // every row to true.
            migrationBuilder.DropColumn(
                name: "MigrateCalendarExportPermission",
                table: "MigrationHelper");
        }
    }
}

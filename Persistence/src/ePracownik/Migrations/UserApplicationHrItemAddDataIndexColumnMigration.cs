/*
 * An EF Core schema migration that adds an integer DataIndex column to three tables in Up and
 * drops the same three columns in Down, so rolling back discards any values stored in them.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20230727190938_UserApplicationHrItemAddDataIndexColumnMigration")]
    public partial class UserApplicationHrItemAddDataIndexColumnMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // This column is non-nullable with a default of 0, so rows already in the log table
            // are filled with 0 when the column is added.
            migrationBuilder.AddColumn<int>(
                name: "DataIndex",
                table: "UserApplicationHrValuesLog",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Same shape as the log column, so existing value rows also read 0 after migrating.
            migrationBuilder.AddColumn<int>(
                name: "DataIndex",
                table: "UserApplicationHrValues",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // This column is left nullable without a default, so existing snapshot rows get NULL
            // rather than 0.
            migrationBuilder.AddColumn<int>(
                name: "DataIndex",
                table: "ApplicationHrItemDefaultValueSnapshots",
                type: "int",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "DataIndex",
                table: "UserApplicationHrValuesLog");

            migrationBuilder.DropColumn(
                name: "DataIndex",
                table: "UserApplicationHrValues");

            migrationBuilder.DropColumn(
                name: "DataIndex",
                table: "ApplicationHrItemDefaultValueSnapshots");
        }
    }
}

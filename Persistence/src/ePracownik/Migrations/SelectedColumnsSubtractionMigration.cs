/*
 * Adds two non-nullable integer columns to the CalendarTableConfigurations table when applied and
 * drops them when reverted. The migrations runner for AppDbContext calls Up and Down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20230925142748_SelectedColumnsSubtractionMigration")]
    public partial class SelectedColumnsSubtractionMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, rows already in the table need a value, so each
            // one gets 0.
            migrationBuilder.AddColumn<int>(
                name: "SubtractFromId",
                table: "CalendarTableConfigurations",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "SubtractionId",
                table: "CalendarTableConfigurations",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops both columns that Up added, so any values stored in them are lost on rollback.
            migrationBuilder.DropColumn(
                name: "SubtractFromId",
                table: "CalendarTableConfigurations");

            migrationBuilder.DropColumn(
                name: "SubtractionId",
                table: "CalendarTableConfigurations");
        }
    }
}

/*
 * Entity Framework Core schema migration that adds two non-nullable boolean flag columns, one to
 * MigrationHelper and one to Companies, and drops them again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20240125135310_AutoBusinessEntranceExitOffMigration")]
    public partial class AutoBusinessEntranceExitOffMigration : Migration
    {
        /// <summary>
        /// Both columns are non-nullable bit columns, so rows that already exist are given true
        /// through defaultValue when the columns are added.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<bool>(
                name: "MigrateMailKit",
                table: "MigrationHelper",
                type: "bit",
                nullable: false,
                defaultValue: true);

            migrationBuilder.AddColumn<bool>(
                name: "AutoBusinessEntranceExitOff",
                table: "Companies",
                type: "bit",
                nullable: false,
                defaultValue: true);
        }

        /// <summary>
        /// Reverses Up by dropping both columns, so any values stored in them are lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "MigrateMailKit",
                table: "MigrationHelper");

            migrationBuilder.DropColumn(
                name: "AutoBusinessEntranceExitOff",
                table: "Companies");
        }
    }
}

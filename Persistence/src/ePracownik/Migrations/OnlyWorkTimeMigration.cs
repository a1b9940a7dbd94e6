/*
 * EF Core migration that adds a required boolean OnlyWorkTime column to PatternDayTimeDefinition
 * in Up and drops it again in Down.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20240202183607_OnlyWorkTimeMigration")]
    public partial class OnlyWorkTimeMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, rows that already exist need a value, so they
            // all start as false.
            migrationBuilder.AddColumn<bool>(
                name: "OnlyWorkTime",
                table: "PatternDayTimeDefinition",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards the stored flags, and reapplying Up resets every row to false.
            migrationBuilder.DropColumn(
                name: "OnlyWorkTime",
                table: "PatternDayTimeDefinition");
        }
    }
}

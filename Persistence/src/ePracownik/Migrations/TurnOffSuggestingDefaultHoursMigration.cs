/*
 * Schema migration for AppDbContext: Up drops ForeignId from PatternPeriods and adds a required
 * TurnOffSuggestingDefaultHours flag to Applications, and Down reverses both steps in the opposite
 * order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20240110092048_TurnOffSuggestingDefaultHoursMigration")]
    public partial class TurnOffSuggestingDefaultHoursMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "ForeignId",
                table: "PatternPeriods");

            // The column is non-nullable, so the default of false fills it in for every existing
            // Applications row.
            migrationBuilder.AddColumn<bool>(
                name: "TurnOffSuggestingDefaultHours",
                table: "Applications",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any flag values stored since Up ran are discarded here.
            migrationBuilder.DropColumn(
                name: "TurnOffSuggestingDefaultHours",
                table: "Applications");

            // It is recreated as nullable so existing rows can take null, because the values
            // dropped in Up are not restored.
            migrationBuilder.AddColumn<int>(
                name: "ForeignId",
                table: "PatternPeriods",
                type: "int",
                nullable: true);
        }
    }
}

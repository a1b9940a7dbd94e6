/*
 * Adds two non-nullable boolean flags, HideDatesOnApplication and UseApplicationDates, to both
 * ApplicationHrItemSnapshots and ApplicationHrItems, and Down drops exactly those four columns
 * again. Because the Migration attribute ties it to AppDbContext by id, it runs after all
 * migrations with lower ids.
 */
using Persistence.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230316153202_UseApplicationDatesMigration")]
    public partial class UseApplicationDatesMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A non-nullable column on a table that already has rows needs a default, so every
            // existing snapshot row gets false here.
            migrationBuilder.AddColumn<bool>(
                name: "HideDatesOnApplication",
                table: "ApplicationHrItemSnapshots",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // Existing rows get false, so this flag starts off for all stored data.
            migrationBuilder.AddColumn<bool>(
                name: "UseApplicationDates",
                table: "ApplicationHrItemSnapshots",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // The items table gets the same pair of columns as the snapshot table, keeping both
            // shapes matched.
            migrationBuilder.AddColumn<bool>(
                name: "HideDatesOnApplication",
                table: "ApplicationHrItems",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "UseApplicationDates",
                table: "ApplicationHrItems",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping discards any stored values; running Up again brings the column back only as
            // false.
            migrationBuilder.DropColumn(
                name: "HideDatesOnApplication",
                table: "ApplicationHrItemSnapshots");

            migrationBuilder.DropColumn(
                name: "UseApplicationDates",
                table: "ApplicationHrItemSnapshots");

            // The items table loses the same pair, mirroring Up.
            migrationBuilder.DropColumn(
                name: "HideDatesOnApplication",
                table: "ApplicationHrItems");

            migrationBuilder.DropColumn(
                name: "UseApplicationDates",
                table: "ApplicationHrItems");
        }
    }
}

/*
 * Entity Framework Core migration that adds a required boolean ReturnInNightHours column to
 * DelegationTrips, and drops it on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;
#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20260427083242_ReturnInNightHoursMigration")]
    public partial class ReturnInNightHoursMigration: Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows get false, because a non-nullable column cannot be added to a
            // populated table without a default.
            migrationBuilder.AddColumn<bool>(
                name: "ReturnInNightHours",
                table: "DelegationTrips",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rollback discards the stored values; reapplying Up resets every row to false.
            migrationBuilder.DropColumn(
                name: "ReturnInNightHours",
                table: "DelegationTrips");
        }
    }
}

/*
 * Adds a non-nullable integer Order column to UserApplicationHrValues and its log table, and drops
 * both again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20221118145535_ApplicationHrItemOrder")]
    public partial class ApplicationHrItemOrder : Migration {
        protected override void Up(MigrationBuilder migrationBuilder) {
            // Positional arguments give a non-nullable int in the default schema with default 0,
            // so existing rows get 0.
            migrationBuilder.AddColumn<int>("Order", "UserApplicationHrValuesLog", "int", null, null, false, null, false, 0, null, null, null, null, null, null, null, null);
            migrationBuilder.AddColumn<int>("Order", "UserApplicationHrValues", "int", null, null, false, null, false, 0, null, null, null, null, null, null, null, null);
        }
        protected override void Down(MigrationBuilder migrationBuilder) {
            // Dropping discards stored order values, and a later Up refills them with 0.
            migrationBuilder.DropColumn("Order", "UserApplicationHrValuesLog", null);
            migrationBuilder.DropColumn("Order", "UserApplicationHrValues", null);
        }
    }
}

/*
 * Entity Framework Core migration that adds a required boolean FromEmail column to
 * AcceptanceHistories on Up and removes it on Down, so the two methods must stay mirror images.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250811201202_AddFromEmailToAcceptanceHistory")]
    public partial class AddFromEmailToAcceptanceHistory : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, existing rows need a value; the default of false
            // fills them when the migration is applied.
            migrationBuilder.AddColumn<bool>(
                name: "FromEmail",
                table: "AcceptanceHistories",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards every stored FromEmail value, and reapplying Up resets all
            // rows to false.
            migrationBuilder.DropColumn(
                name: "FromEmail",
                table: "AcceptanceHistories");
        }
    }
}

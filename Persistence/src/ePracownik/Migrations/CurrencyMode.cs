/*
 * Entity Framework Core migration that adds a non-nullable integer CurrencyMode column to the
 * DelegationTripOthers table when applied and removes it when rolled back, so Up and Down undo
 * each other.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20230221125928_CurrencyMode")]
    public partial class CurrencyMode : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is not nullable, the default of 0 gives existing rows a value.
            migrationBuilder.AddColumn<int>(
                name: "CurrencyMode",
                table: "DelegationTripOthers",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values, so re-applying Up afterwards resets
            // every row to 0.
            migrationBuilder.DropColumn(
                name: "CurrencyMode",
                table: "DelegationTripOthers");
        }
    }
}

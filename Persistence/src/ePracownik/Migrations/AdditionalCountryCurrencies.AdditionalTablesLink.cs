/*
 * Adds a link table whose rows each pair an AdditionalCountries row with an AdditionalCurrencies
 * row by their Id values. Up creates the table with one foreign key per column and an index on the
 * currency column, and Down drops the table. Up needs both referenced tables to exist before it
 * runs.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250110155826_AdditionalCountryCurrencies")]
    public partial class AdditionalCountryCurrencies : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both columns are non-nullable, so every link row must name one country and one
            // currency.
            migrationBuilder.CreateTable(
                name: "AdditionalCountryCurrencies",
                columns: table => new
                {
                    AdditionalCountriesId = table.Column<int>(type: "int", nullable: false),
                    AdditionalCurrenciesId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Deleting a country also deletes its link rows, so no row is left pointing at
                    // a missing country.
                    table.ForeignKey(
                        name: "FK_AdditionalCountryCurrencies_AdditionalCountries_AdditionalCountriesId",
                        column: x => x.AdditionalCountriesId,
                        principalTable: "AdditionalCountries",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a currency likewise removes every link row that references it.
                    table.ForeignKey(
                        name: "FK_AdditionalCountryCurrencies_AdditionalCurrencies_AdditionalCurrenciesId",
                        column: x => x.AdditionalCurrenciesId,
                        principalTable: "AdditionalCurrencies",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_AdditionalCountryCurrencies_AdditionalCurrenciesId",
                table: "AdditionalCountryCurrencies",
                column: "AdditionalCurrenciesId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its foreign keys and index, so Down needs no
            // separate drop steps for them.
            migrationBuilder.DropTable(
                name: "AdditionalCountryCurrencies");
        }
    }
}

/*
 * Creates the AdditionalCountryCurrencies link table, which pairs rows of Countries with rows of
 * Currencies in a many-to-many relation. Each row holds two required Guid columns, one pointing at
 * each side.
 */
using System;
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
            migrationBuilder.CreateTable(
                name: "AdditionalCountryCurrencies",
                columns: table => new
                {
                    AdditionalCountryCurrenciesId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    AdditionalCurrenciesId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key over both columns allows each country–currency pair only
                    // once, while a country can still link many currencies and a currency many
                    // countries.
                    table.PrimaryKey("PK_AdditionalCountryCurrencies", x => new { x.AdditionalCountryCurrenciesId, x.AdditionalCurrenciesId });
                    // AdditionalCountryCurrenciesId holds a Countries.Id; deleting that country
                    // also deletes its link rows.
                    table.ForeignKey(
                        name: "FK_AdditionalCountryCurrencies_Countries_AdditionalCountryCurrenciesId",
                        column: x => x.AdditionalCountryCurrenciesId,
                        principalTable: "Countries",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a currency likewise cascades to every link row that references it,
                    // so no pair is left pointing at a missing row.
                    table.ForeignKey(
                        name: "FK_AdditionalCountryCurrencies_Currencies_AdditionalCurrenciesId",
                        column: x => x.AdditionalCurrenciesId,
                        principalTable: "Currencies",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}

/*
 * Adds audit columns, an optional day and an optional currency-rate reference to
 * DelegationTripOthers, and removes them again on rollback. Up adds six columns, then indexes
 * CurrencyRateId and ties it by foreign key to CurrencyRates.Id. Down reverses this in the
 * opposite order, so nothing still depends on a column when it is dropped.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20230131171347_DelegationOtherCosts")]
    public partial class DelegationOtherCosts : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Created is the only non-nullable new column, so existing rows must get a value; they
            // receive DateTime's minimum (year 1), which datetime2 can hold.
            migrationBuilder.AddColumn<DateTime>(
                name: "Created",
                table: "DelegationTripOthers",
                type: "datetime2",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            migrationBuilder.AddColumn<string>(
                name: "CreatedBy",
                table: "DelegationTripOthers",
                type: "nvarchar(max)",
                nullable: true);

            // Nullable, so rows that existed before this migration have no currency rate and still
            // satisfy the foreign key added below.
            migrationBuilder.AddColumn<int>(
                name: "CurrencyRateId",
                table: "DelegationTripOthers",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "Day",
                table: "DelegationTripOthers",
                type: "datetime2",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "LastModified",
                table: "DelegationTripOthers",
                type: "datetime2",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "LastModifiedBy",
                table: "DelegationTripOthers",
                type: "nvarchar(max)",
                nullable: true);

            // The index lets lookups and joins from a trip cost to its currency rate avoid
            // scanning the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_DelegationTripOthers_CurrencyRateId",
                table: "DelegationTripOthers",
                column: "CurrencyRateId");

            migrationBuilder.AddForeignKey(
                name: "FK_DelegationTripOthers_CurrencyRates_CurrencyRateId",
                table: "DelegationTripOthers",
                column: "CurrencyRateId",
                principalTable: "CurrencyRates",
                principalColumn: "Id");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The constraint and index are removed first because SQL Server refuses to drop
            // CurrencyRateId while either still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_DelegationTripOthers_CurrencyRates_CurrencyRateId",
                table: "DelegationTripOthers");

            migrationBuilder.DropIndex(
                name: "IX_DelegationTripOthers_CurrencyRateId",
                table: "DelegationTripOthers");

            // Dropping these columns discards their data; running Up again refills Created with
            // the year-1 default.
            migrationBuilder.DropColumn(
                name: "Created",
                table: "DelegationTripOthers");

            migrationBuilder.DropColumn(
                name: "CreatedBy",
                table: "DelegationTripOthers");

            migrationBuilder.DropColumn(
                name: "CurrencyRateId",
                table: "DelegationTripOthers");

            migrationBuilder.DropColumn(
                name: "Day",
                table: "DelegationTripOthers");

            migrationBuilder.DropColumn(
                name: "LastModified",
                table: "DelegationTripOthers");

            migrationBuilder.DropColumn(
                name: "LastModifiedBy",
                table: "DelegationTripOthers");
        }
    }
}

/*
 * An Entity Framework Core migration that adds a required boolean AddAcceptanceInfo column to both
 * the ApplicationPrintsTerms and ApplicationPrints tables, and drops both columns again on
 * rollback.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20250101164355_ApplicationPrintAddAcceptanceInfo")]
public partial class ApplicationPrintAddAcceptanceInfo : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Rows already in the table need a value for the new non-null column, so each of them gets
        // false.
        migrationBuilder.AddColumn<bool>(
            name: "AddAcceptanceInfo",
            table: "ApplicationPrintsTerms",
            type: "bit",
            nullable: false,
            defaultValue: false);

        migrationBuilder.AddColumn<bool>(
            name: "AddAcceptanceInfo",
            table: "ApplicationPrints",
            type: "bit",
            nullable: false,
            defaultValue: false);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Rolling back deletes any values stored in these columns.
        migrationBuilder.DropColumn(
            name: "AddAcceptanceInfo",
            table: "ApplicationPrintsTerms");
        migrationBuilder.DropColumn(
            name: "AddAcceptanceInfo",
            table: "ApplicationPrints");
    }
}

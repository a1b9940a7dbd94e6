/*
 * Adds the same ten nullable columns to the Resources and ResourceLogs tables when applied, and
 * drops them again when rolled back. Entity Framework Core ties it to AppDbContext through the
 * DbContext attribute and orders it among other migrations by the id in the Migration attribute.
 * Up adds the Resources columns first and then the ResourceLogs columns, and Down removes them in
 * that same order. Each column is nullable with no default, so rows that already exist get NULL in
 * every new column.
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
    [Migration("20241104141347_ResourceStaticFieldsMigration")]
    public partial class ResourceStaticFieldsMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Plain int column; since it allows NULL and sets no default, it can be added to a
            // table that already has rows.
            migrationBuilder.AddColumn<int>(
                name: "AmortizationMethod",
                table: "Resources",
                type: "int",
                nullable: true);

            // decimal(8,5) keeps five digits after the point and leaves three before it, so the
            // largest value it can hold is 999.99999; a rate of 12.5 is stored as 12.50000, and
            // 1000 does not fit.
            migrationBuilder.AddColumn<decimal>(
                name: "AnnualAmortizationRate",
                table: "Resources",
                type: "decimal(8,5)",
                precision: 8,
                scale: 5,
                nullable: true);

            // datetime2 is given without a precision, so SQL Server uses its default of seven
            // fractional-second digits.
            migrationBuilder.AddColumn<DateTime>(
                name: "EstimatedEndOfUse",
                table: "Resources",
                type: "datetime2",
                nullable: true);

            // decimal(18,2) leaves sixteen digits before the point and two after it, which gives
            // whole-cent amounts up to 9999999999999999.99.
            migrationBuilder.AddColumn<decimal>(
                name: "InitialValue",
                table: "Resources",
                type: "decimal(18,2)",
                precision: 18,
                scale: 2,
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "NetBookValue",
                table: "Resources",
                type: "decimal(18,2)",
                precision: 18,
                scale: 2,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "PurchaseDate",
                table: "Resources",
                type: "datetime2",
                nullable: true);

            // On Resources this column is capped at 1024 characters, and SQL Server rejects longer
            // values on write.
            migrationBuilder.AddColumn<string>(
                name: "PurchaseDocumentNumber",
                table: "Resources",
                type: "nvarchar(1024)",
                maxLength: 1024,
                nullable: true);

            // Supplier is capped at 512 characters on Resources, half the limit of the document
            // number column above.
            migrationBuilder.AddColumn<string>(
                name: "Supplier",
                table: "Resources",
                type: "nvarchar(512)",
                maxLength: 512,
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "TechnicalCondition",
                table: "Resources",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "WithdrawalReason",
                table: "Resources",
                type: "int",
                nullable: true);

            // ResourceLogs gets columns with the same names, so a log row can carry the same set
            // of values as a Resources row. The numeric and date columns also have the same types
            // in both tables.
            migrationBuilder.AddColumn<int>(
                name: "AmortizationMethod",
                table: "ResourceLogs",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "AnnualAmortizationRate",
                table: "ResourceLogs",
                type: "decimal(8,5)",
                precision: 8,
                scale: 5,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "EstimatedEndOfUse",
                table: "ResourceLogs",
                type: "datetime2",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "InitialValue",
                table: "ResourceLogs",
                type: "decimal(18,2)",
                precision: 18,
                scale: 2,
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "NetBookValue",
                table: "ResourceLogs",
                type: "decimal(18,2)",
                precision: 18,
                scale: 2,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "PurchaseDate",
                table: "ResourceLogs",
                type: "datetime2",
                nullable: true);

            // Unlike Resources, the log table uses nvarchar(max) here. Any value that fits the
            // 1024-character Resources column therefore also fits the log column.
            migrationBuilder.AddColumn<string>(
                name: "PurchaseDocumentNumber",
                table: "ResourceLogs",
                type: "nvarchar(max)",
                nullable: true);

            // Also nvarchar(max) instead of the 512-character limit on Resources, so Supplier
            // values copied into the log are never too long.
            migrationBuilder.AddColumn<string>(
                name: "Supplier",
                table: "ResourceLogs",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "TechnicalCondition",
                table: "ResourceLogs",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "WithdrawalReason",
                table: "ResourceLogs",
                type: "int",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down removes exactly the columns Up added, with the same names and tables. Dropping
            // a column deletes any data stored in it, so rolling back loses these values for good.
            migrationBuilder.DropColumn(
                name: "AmortizationMethod",
                table: "Resources");

            migrationBuilder.DropColumn(
                name: "AnnualAmortizationRate",
                table: "Resources");

            migrationBuilder.DropColumn(
                name: "EstimatedEndOfUse",
                table: "Resources");

            migrationBuilder.DropColumn(
                name: "InitialValue",
                table: "Resources");

            migrationBuilder.DropColumn(
                name: "NetBookValue",
                table: "Resources");

            migrationBuilder.DropColumn(
                name: "PurchaseDate",
                table: "Resources");

            migrationBuilder.DropColumn(
                name: "PurchaseDocumentNumber",
                table: "Resources");

            migrationBuilder.DropColumn(
                name: "Supplier",
                table: "Resources");

            migrationBuilder.DropColumn(
                name: "TechnicalCondition",
                table: "Resources");

            migrationBuilder.DropColumn(
                name: "WithdrawalReason",
                table: "Resources");

            // The ResourceLogs columns are dropped after the Resources ones, mirroring the order
            // in Up. None of these columns depends on another, so the order has no effect on
            // whether the drops succeed.
            migrationBuilder.DropColumn(
                name: "AmortizationMethod",
                table: "ResourceLogs");

            migrationBuilder.DropColumn(
                name: "AnnualAmortizationRate",
                table: "ResourceLogs");

            migrationBuilder.DropColumn(
                name: "EstimatedEndOfUse",
                table: "ResourceLogs");

            migrationBuilder.DropColumn(
                name: "InitialValue",
                table: "ResourceLogs");

            migrationBuilder.DropColumn(
                name: "NetBookValue",
                table: "ResourceLogs");

            migrationBuilder.DropColumn(
                name: "PurchaseDate",
                table: "ResourceLogs");

            migrationBuilder.DropColumn(
                name: "PurchaseDocumentNumber",
                table: "ResourceLogs");

            migrationBuilder.DropColumn(
                name: "Supplier",
                table: "ResourceLogs");

            migrationBuilder.DropColumn(
                name: "TechnicalCondition",
                table: "ResourceLogs");

            // After this last drop, both tables have the column sets they had before Up ran.
            migrationBuilder.DropColumn(
                name: "WithdrawalReason",
                table: "ResourceLogs");
        }
    }
}

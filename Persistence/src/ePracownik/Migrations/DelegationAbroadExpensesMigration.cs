/*
 * Extends the DelegationTrips table with five non-nullable expense and day-count columns: three
 * int and two decimal, each defaulting to zero. Down removes exactly those five. The attributes
 * bind the migration to AppDbContext and give the identifier EF Core records in its migration
 * history.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20230316095250_DelegationAbroadExpensesMigration")]
public partial class DelegationAbroadExpensesMigration : Migration
{
    /// <summary>
    /// Applies the change. Because every column is non-nullable, the zero default fills rows that
    /// already exist.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.AddColumn<int>(
            name: "AccommodationDaysAbroad",
            table: "DelegationTrips",
            type: "int",
            nullable: false,
            defaultValue: 0);

        // decimal(18,2) keeps two fractional digits and up to sixteen integer digits, so an amount
        // such as 1250.75 fits exactly.
        migrationBuilder.AddColumn<decimal>(
            name: "AccommodationExpensesAbroad",
            table: "DelegationTrips",
            type: "decimal(18,2)",
            nullable: false,
            defaultValue: 0m);

        migrationBuilder.AddColumn<int>(
            name: "HospitalStay",
            table: "DelegationTrips",
            type: "int",
            nullable: false,
            defaultValue: 0);

        migrationBuilder.AddColumn<decimal>(
            name: "LocalTransportExpensesAbroad",
            table: "DelegationTrips",
            type: "decimal(18,2)",
            nullable: false,
            defaultValue: 0m);

        migrationBuilder.AddColumn<int>(
            name: "LocalTransportLumpSumDaysAbroad",
            table: "DelegationTrips",
            type: "int",
            nullable: false,
            defaultValue: 0);
    }

    /// <summary>
    /// Reverses Up by dropping the same five columns, which discards any values stored in them.
    /// </summary>
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropColumn(
            name: "AccommodationDaysAbroad",
            table: "DelegationTrips");

        migrationBuilder.DropColumn(
            name: "AccommodationExpensesAbroad",
            table: "DelegationTrips");

        migrationBuilder.DropColumn(
            name: "HospitalStay",
            table: "DelegationTrips");

        migrationBuilder.DropColumn(
            name: "LocalTransportExpensesAbroad",
            table: "DelegationTrips");

        migrationBuilder.DropColumn(
            name: "LocalTransportLumpSumDaysAbroad",
            table: "DelegationTrips");
    }
}

/*
 * Adds four non-nullable columns to the DelegationTrips table: a bit flag and a decimal(18,2)
 * amount for each of two expense kinds. Up creates the columns and Down removes them again on
 * rollback. The attributes bind the migration to AppDbContext and place it in the migration order
 * by its timestamped identifier.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230913081227_DelegationAbroadAdditionalFieldsMigration")]
    public partial class DelegationAbroadAdditionalFieldsMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows receive false here, because a non-nullable column added to a populated
            // table needs a default value.
            migrationBuilder.AddColumn<bool>(
                name: "AbroadAccommodationExpensesCardPay",
                table: "DelegationTrips",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // decimal(18,2) allows sixteen integer digits and two fractional digits, and existing
            // rows start at 0.
            migrationBuilder.AddColumn<decimal>(
                name: "AbroadAccommodationExpensesCardPayValue",
                table: "DelegationTrips",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0.0m);

            migrationBuilder.AddColumn<bool>(
                name: "AbroadLocalTransportExpensesCardPay",
                table: "DelegationTrips",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<decimal>(
                name: "AbroadLocalTransportExpensesCardPayValue",
                table: "DelegationTrips",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0.0m);
        }

        /// <summary>
        /// Dropping the columns discards any values stored in them, and running Up again restores
        /// only the defaults.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "AbroadAccommodationExpensesCardPay",
                table: "DelegationTrips");

            migrationBuilder.DropColumn(
                name: "AbroadAccommodationExpensesCardPayValue",
                table: "DelegationTrips");

            migrationBuilder.DropColumn(
                name: "AbroadLocalTransportExpensesCardPay",
                table: "DelegationTrips");

            migrationBuilder.DropColumn(
                name: "AbroadLocalTransportExpensesCardPayValue",
                table: "DelegationTrips");
        }
    }
}

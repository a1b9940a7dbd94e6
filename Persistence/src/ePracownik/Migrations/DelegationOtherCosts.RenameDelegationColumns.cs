/*
 * Reshapes the Delegations table, with Up run when the migration is applied and Down when it is
 * reverted. Up first renames three existing columns, which keeps their data, then adds three
 * decimal(18,2) columns. Down drops those three added columns and then renames the other three
 * back to their earlier names.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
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
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // RenameColumn keeps the stored values, so existing rows keep their cost, price and
            // distance data under the new names.
            migrationBuilder.RenameColumn(
                name: "OtherCost",
                table: "Delegations",
                newName: "OtherCosts");

            migrationBuilder.RenameColumn(
                name: "GrossTicketCost",
                table: "Delegations",
                newName: "MonthlyNetticketPrice");

            migrationBuilder.RenameColumn(
                name: "Distance",
                table: "Delegations",
                newName: "PrivateCarDistance");

            // This column is nullable, so rows that already exist get NULL here rather than a
            // value.
            migrationBuilder.AddColumn<decimal>(
                name: "MonthlyNetTicketPrice",
                table: "Delegations",
                type: "decimal(18,2)",
                nullable: true);

            // This column is non-nullable, so existing rows need a value; each is filled with the
            // 0m default when the column is added.
            migrationBuilder.AddColumn<decimal>(
                name: "OtherCostsNetPrice",
                table: "Delegations",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "PublicTransportNetPrice",
                table: "Delegations",
                type: "decimal(18,2)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the added columns loses whatever values they held, so reverting does not
            // keep that data.
            migrationBuilder.DropColumn(
                name: "MonthlyNetTicketPrice",
                table: "Delegations");

            migrationBuilder.DropColumn(
                name: "OtherCostsNetPrice",
                table: "Delegations");

            migrationBuilder.DropColumn(
                name: "PublicTransportNetPrice",
                table: "Delegations");

            // These renames reverse the three renames in Up, which returns the columns and their
            // data to the earlier names.
            migrationBuilder.RenameColumn(
                name: "PrivateCarDistance",
                table: "Delegations",
                newName: "Distance");

            migrationBuilder.RenameColumn(
                name: "OtherCosts",
                table: "Delegations",
                newName: "OtherCost");

            migrationBuilder.RenameColumn(
                name: "MonthlyNetticketPrice",
                table: "Delegations",
                newName: "GrossTicketCost");
        }
    }
}

/*
 * Entity Framework Core migration that reshapes the Applications and Delegations tables. Up drops
 * two columns, renames an Applications column and adds three nullable int columns to Applications.
 * Down undoes those steps in reverse order, so running Up and then Down gives back the earlier
 * column layout.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210402083810_ApplicationBankAccount")]
    public partial class ApplicationBankAccount : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "ErpElementId",
                table: "Delegations");

            migrationBuilder.DropColumn(
                name: "CantCreateForMySelf",
                table: "Applications");

            // A rename keeps the stored values, so existing rows carry their former
            // DelegationElementId values under BankNameParentId.
            migrationBuilder.RenameColumn(
                name: "DelegationElementId",
                table: "Applications",
                newName: "BankNameParentId");

            // Each new column is nullable, so existing rows get null instead of needing a default.
            migrationBuilder.AddColumn<int>(
                name: "BankAccountElementId",
                table: "Applications",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "BankAccountParentId",
                table: "Applications",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "BankNameElementId",
                table: "Applications",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops the added columns before renaming, mirroring Up in reverse.
            migrationBuilder.DropColumn(
                name: "BankAccountElementId",
                table: "Applications");

            migrationBuilder.DropColumn(
                name: "BankAccountParentId",
                table: "Applications");

            migrationBuilder.DropColumn(
                name: "BankNameElementId",
                table: "Applications");

            migrationBuilder.RenameColumn(
                name: "BankNameParentId",
                table: "Applications",
                newName: "DelegationElementId");

            // Re-added columns do not get their dropped data back; ErpElementId is null in every
            // row.
            migrationBuilder.AddColumn<int>(
                name: "ErpElementId",
                table: "Delegations",
                nullable: true);

            // A non-nullable column needs a default for existing rows, so each row gets false.
            migrationBuilder.AddColumn<bool>(
                name: "CantCreateForMySelf",
                table: "Applications",
                nullable: false,
                defaultValue: false);
        }
    }
}

/*
 * Entity Framework Core migration that adds an optional BankAccount text column of up to 255
 * characters to the Delegations table, and removes it when rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations;

/// <inheritdoc />
[DbContext(typeof(AppDbContext))]
[Migration("20210407065627_DelegationBankAccount")]
public partial class DelegationBankAccount : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Being nullable lets existing Delegations rows stay valid without a default value.
        migrationBuilder.AddColumn<string>(
            name: "BankAccount",
            table: "Delegations",
            maxLength: 255,
            nullable: true);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Reverses Up; any bank account values stored in this column are lost.
        migrationBuilder.DropColumn(
            name: "BankAccount",
            table: "Delegations");
    }
}

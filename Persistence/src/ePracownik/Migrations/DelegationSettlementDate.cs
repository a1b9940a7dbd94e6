/*
 * Entity Framework Core migration that renames the SettlementDay column of the Delegations table
 * to DelegationSettlementDate, and reverses the rename on rollback.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;


using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230131185813_DelegationSettlementDate")]
    public partial class DelegationSettlementDate : Migration
	{
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			// A rename keeps the column's existing values, which dropping and re-adding the column
			// would lose.
			migrationBuilder.RenameColumn(
				name: "SettlementDay",
				table: "Delegations",
				newName: "DelegationSettlementDate");
		}

		protected override void Down(MigrationBuilder migrationBuilder)
		{
			// Swaps Up's names exactly, so a rollback restores the original column name.
			migrationBuilder.RenameColumn(
				name: "DelegationSettlementDate",
				table: "Delegations",
				newName: "SettlementDay");
		}
	}
}

/*
 * Rolls back this migration's schema changes by removing two advance-payment tables and replacing
 * the composite StartDate/CountryId unique indexes with unique indexes on StartDate alone.
 */
namespace ePracownik.Migrations;

public partial class FixCountyDelegationOptionIndex : Microsoft.EntityFrameworkCore.Migrations.Migration
{
	protected override void Down(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
	{
		migrationBuilder.DropTable(
			name: "UserApplicationDelegationAdvancePaymentChangelogs");

		migrationBuilder.DropTable(
			name: "UserApplicationDelegationAdvancePayments");

		migrationBuilder.DropIndex(
			name: "IX_CountryDelegationOptions_StartDate_CountryId",
			table: "CountryDelegationOptions");

		migrationBuilder.DropIndex(
			name: "IX_CountryCurrencyOptions_StartDate_CountryId",
			table: "CountryCurrencyOptions");

		// With StartDate alone unique, creating this index or the next one fails if existing rows
		// in that table share a StartDate across different countries.
		migrationBuilder.CreateIndex(
			name: "IX_CountryDelegationOptions_StartDate",
			table: "CountryDelegationOptions",
			column: "StartDate",
			unique: true);

		migrationBuilder.CreateIndex(
			name: "IX_CountryCurrencyOptions_StartDate",
			table: "CountryCurrencyOptions",
			column: "StartDate",
			unique: true);
	}
}

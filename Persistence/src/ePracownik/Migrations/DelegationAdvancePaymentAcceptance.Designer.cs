using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230214091623_DelegationAdvancePaymentAcceptance")]
    public partial class DelegationAdvancePaymentAcceptance : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(
                name: "AcceptanceUserApplicationId",
                table: "UserApplicationDelegationAdvancePayments",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "CurrencyRateExchangeOffice",
                table: "UserApplicationDelegationAdvancePayments",
                type: "decimal(12,4)",
                precision: 12,
                scale: 4,
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "CurrencyRateExchangeOffice",
                table: "UserApplicationDelegationAdvancePaymentChangelogs",
                type: "decimal(12,4)",
                precision: 12,
                scale: 4,
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "DelegationAdvancePaymentAcceptanceApplicationId",
                table: "Applications",
                type: "int",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_UserApplicationDelegationAdvancePayments_AcceptanceUserApplicationId",
                table: "UserApplicationDelegationAdvancePayments",
                column: "AcceptanceUserApplicationId");

            migrationBuilder.CreateIndex(
                name: "IX_Applications_DelegationAdvancePaymentAcceptanceApplicationId",
                table: "Applications",
                column: "DelegationAdvancePaymentAcceptanceApplicationId");

            migrationBuilder.AddForeignKey(
                name: "FK_Applications_Applications_DelegationAdvancePaymentAcceptanceApplicationId",
                table: "Applications",
                column: "DelegationAdvancePaymentAcceptanceApplicationId",
                principalTable: "Applications",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_UserApplicationDelegationAdvancePayments_UserApplications_AcceptanceUserApplicationId",
                table: "UserApplicationDelegationAdvancePayments",
                column: "AcceptanceUserApplicationId",
                principalTable: "UserApplications",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_Applications_Applications_DelegationAdvancePaymentAcceptanceApplicationId",
                table: "Applications");

            migrationBuilder.DropForeignKey(
                name: "FK_UserApplicationDelegationAdvancePayments_UserApplications_AcceptanceUserApplicationId",
                table: "UserApplicationDelegationAdvancePayments");

            migrationBuilder.DropIndex(
                name: "IX_UserApplicationDelegationAdvancePayments_AcceptanceUserApplicationId",
                table: "UserApplicationDelegationAdvancePayments");

            migrationBuilder.DropIndex(
                name: "IX_Applications_DelegationAdvancePaymentAcceptanceApplicationId",
                table: "Applications");

            migrationBuilder.DropColumn(
                name: "AcceptanceUserApplicationId",
                table: "UserApplicationDelegationAdvancePayments");

            migrationBuilder.DropColumn(
                name: "CurrencyRateExchangeOffice",
                table: "UserApplicationDelegationAdvancePayments");

            migrationBuilder.DropColumn(
                name: "CurrencyRateExchangeOffice",
                table: "UserApplicationDelegationAdvancePaymentChangelogs");

            migrationBuilder.DropColumn(
                name: "DelegationAdvancePaymentAcceptanceApplicationId",
                table: "Applications");
        }
    }
}

/*
 * Undoes the Delegation migration: it drops the delegation tables, then the
 * UserApplications.DelegationId link and its index, and finally the Applications.UseDelegations
 * flag.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    public partial class Delegation : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key goes first, because Delegations cannot be dropped while
            // UserApplications still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_UserApplications_Delegations_DelegationId",
                table: "UserApplications");

            migrationBuilder.DropTable(
                name: "DelegationTripOthers");

            migrationBuilder.DropTable(
                name: "DelegationTrips");

            migrationBuilder.DropTable(
                name: "Delegations");

            // The index is built on DelegationId, so it is removed before the column itself.
            migrationBuilder.DropIndex(
                name: "IX_UserApplications_DelegationId",
                table: "UserApplications");

            migrationBuilder.DropColumn(
                name: "DelegationId",
                table: "UserApplications");

            migrationBuilder.DropColumn(
                name: "UseDelegations",
                table: "Applications");
        }
    }
}

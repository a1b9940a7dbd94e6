/*
 * Reverses the broker-client migration by removing the AspNetUsers foreign key, the three tables
 * it created, and the index and column it added to AspNetUsers.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    public partial class BrokerClientMigration : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This runs first so that BrokerClients is no longer referenced by AspNetUsers when
            // its table is dropped.
            migrationBuilder.DropForeignKey(
                name: "FK_AspNetUsers_BrokerClients_BrokerClientClientId",
                table: "AspNetUsers");

            migrationBuilder.DropTable(
                name: "AdditionalBrokerEmailRecipients");

            migrationBuilder.DropTable(
                name: "NodeMessages");

            migrationBuilder.DropTable(
                name: "BrokerClients");

            // The index on BrokerClientClientId is removed before the column it covers.
            migrationBuilder.DropIndex(
                name: "IX_AspNetUsers_BrokerClientClientId",
                table: "AspNetUsers");

            migrationBuilder.DropColumn(
                name: "BrokerClientClientId",
                table: "AspNetUsers");
        }
    }
}

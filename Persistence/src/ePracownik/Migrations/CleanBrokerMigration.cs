/*
 * Removes the broker-client schema: the link from AspNetUsers to BrokerClients, three tables, and
 * the AspNetUsers column and index that held that link.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250923200738_CleanBrokerMigration")]
    public partial class CleanBrokerMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The foreign key is dropped first so BrokerClients can be dropped below, since the
            // database rejects removing a table that a constraint still references.
            migrationBuilder.DropForeignKey(
                name: "FK_AspNetUsers_BrokerClients_BrokerClientClientId",
                table: "AspNetUsers");

            migrationBuilder.DropTable(
                name: "AdditionalBrokerEmailRecipients");

            migrationBuilder.DropTable(
                name: "NodeMessages");

            migrationBuilder.DropTable(
                name: "BrokerClients");

            // The index covers the column dropped next, so it must go first.
            migrationBuilder.DropIndex(
                name: "IX_AspNetUsers_BrokerClientClientId",
                table: "AspNetUsers");

            migrationBuilder.DropColumn(
                name: "BrokerClientClientId",
                table: "AspNetUsers");
        }
    }
}

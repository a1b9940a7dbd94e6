/*
 * Undoes this migration when Entity Framework Core rolls it back, by dropping six tables one after
 * another in the order listed, so all rows stored in them are deleted; the other half of this
 * partial class is not part of this file.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    public partial class BrokerNewsMessagesMigration : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each DropTable call removes the whole table, including its contents, not just the
            // schema.
            migrationBuilder.DropTable(
                name: "AdditionalBrokerEmailRecipients");

            migrationBuilder.DropTable(
                name: "BrokerUserInbox");

            migrationBuilder.DropTable(
                name: "BrokerUserRecipients");

            migrationBuilder.DropTable(
                name: "NodeMessages");

            migrationBuilder.DropTable(
                name: "BrokerClients");

            migrationBuilder.DropTable(
                name: "BrokerNews");
        }
    }
}

/*
 * Reverses the ApplicationNotifications migration: drops the three notification tables, removes
 * the added audit columns from Delegations, and renames its Created column back to CreatedDate.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    public partial class ApplicationNotifications : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "ApplicationNotifications");

            migrationBuilder.DropTable(
                name: "Notifications");

            migrationBuilder.DropTable(
                name: "NotificationContents");

            // Dropping these columns discards whatever audit values they held, so rolling back and
            // reapplying leaves them empty.
            migrationBuilder.DropColumn(
                name: "CreatedBy",
                table: "Delegations");

            migrationBuilder.DropColumn(
                name: "LastModified",
                table: "Delegations");

            migrationBuilder.DropColumn(
                name: "LastModifiedBy",
                table: "Delegations");

            // A rename rather than a drop keeps each delegation's existing creation timestamps.
            migrationBuilder.RenameColumn(
                name: "Created",
                table: "Delegations",
                newName: "CreatedDate");
        }
    }
}

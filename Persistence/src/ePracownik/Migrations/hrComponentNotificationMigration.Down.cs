/*
 * Reverts this migration's schema change by dropping its four HR component notification tables, so
 * rolling back deletes their data as well.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    public partial class hrComponentNotificationMigration : Migration
    {
        /// <summary>
        /// EF Core runs this when the database is rolled back past this migration.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "HrComponentNotificationExcludedUsers");

            migrationBuilder.DropTable(
                name: "HrComponentNotificationRoles");

            migrationBuilder.DropTable(
                name: "HrComponentNotifications");

            migrationBuilder.DropTable(
                name: "HrComponentNotificationDaysToSends");
        }
    }
}

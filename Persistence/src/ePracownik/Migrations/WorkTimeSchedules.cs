/*
 * Rolls back the work-time schedule migration by dropping four tables in a fixed order, which
 * leaves the configuration and schedule tables for last.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    public partial class WorkTimeSchedules : Migration
    {
        /// <summary>
        /// EF Core runs Down when this migration is reverted.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Tables that may reference others are dropped before the tables they could point to.
            migrationBuilder.DropTable(
                name: "WorkTimeScheduleConfigurationElements"
            );

            migrationBuilder.DropTable(
                name: "WorkTimeScheduleValues"
            );

            migrationBuilder.DropTable(
                name: "WorkTimeScheduleConfigurations"
            );

            migrationBuilder.DropTable(
                name: "WorkTimeSchedules"
            );
        }
    }
}

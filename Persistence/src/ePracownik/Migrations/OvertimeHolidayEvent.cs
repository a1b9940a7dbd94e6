/*
 * Schema migration for AppDbContext that adds holiday-hour tracking: a collected-hours counter on
 * overtime rows and their summaries, and an optional link from a company's overtime configuration
 * to an Applications row. Up applies these changes, and Down removes them in reverse dependency
 * order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210114164004_OvertimeHolidayEvent")]
    public partial class OvertimeHolidayEvent : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows get 0.0 because the column is non-nullable, and a non-nullable column
            // can only be added to a populated table if it has a default.
            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursCollected",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HolidayHoursCollected",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);

            // Nullable, so existing configurations need no matching application, and null means no
            // link.
            migrationBuilder.AddColumn<int>(
                name: "HolidayHourCollectApplicationId",
                table: "CompanyOvertimeConfigurations",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_CompanyOvertimeConfigurations_HolidayHourCollectApplicationId",
                table: "CompanyOvertimeConfigurations",
                column: "HolidayHourCollectApplicationId");

            // Restrict makes deleting an Applications row that is still referenced here fail,
            // rather than cascading the delete or clearing the reference.
            migrationBuilder.AddForeignKey(
                name: "FK_CompanyOvertimeConfigurations_Applications_HolidayHourCollectApplicationId",
                table: "CompanyOvertimeConfigurations",
                column: "HolidayHourCollectApplicationId",
                principalTable: "Applications",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key is dropped first and the index next, since both depend on the column
            // that is removed last.
            migrationBuilder.DropForeignKey(
                name: "FK_CompanyOvertimeConfigurations_Applications_HolidayHourCollectApplicationId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropIndex(
                name: "IX_CompanyOvertimeConfigurations_HolidayHourCollectApplicationId",
                table: "CompanyOvertimeConfigurations");

            // Dropping these columns discards any collected holiday hours stored in them.
            migrationBuilder.DropColumn(
                name: "HolidayHoursCollected",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "HolidayHoursCollected",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "HolidayHourCollectApplicationId",
                table: "CompanyOvertimeConfigurations");
        }
    }
}

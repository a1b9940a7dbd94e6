/*
 * Adds a required TimeValidate flag to WorkTimeScheduleConfigurationElements, and Down drops it
 * again together with its values.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210521153814_WorkTimeScheduleTimeValidate")]
    public partial class WorkTimeScheduleTimeValidate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // bit is SQL Server's boolean type, and every existing element starts as false.
            migrationBuilder.AddColumn<bool>(
                name: "TimeValidate",
                table: "WorkTimeScheduleConfigurationElements",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <summary>
        /// Dropping the column discards every stored flag, so applying Up again resets all elements
        /// to false.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "TimeValidate",
                table: "WorkTimeScheduleConfigurationElements");
        }
    }
}

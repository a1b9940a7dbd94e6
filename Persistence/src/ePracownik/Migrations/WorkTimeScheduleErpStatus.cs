/*
 * An EF Core migration adds a required integer ErpStatus column to WorkTimeSchedules and removes
 * it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210607162534_WorkTimeScheduleErpStatus")]
    public partial class WorkTimeScheduleErpStatus : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so the default of 0 gives rows already in the table a
            // value when the column is added.
            migrationBuilder.AddColumn<int>(
                name: "ErpStatus",
                table: "WorkTimeSchedules",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back drops the column along with every stored ErpStatus value.
            migrationBuilder.DropColumn(
                name: "ErpStatus",
                table: "WorkTimeSchedules");
        }
    }
}

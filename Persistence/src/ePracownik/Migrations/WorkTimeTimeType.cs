/*
 * Replaces the string Type column on WorkTimes with a required integer TimeType, then sets
 * TimeType from the existing BusinessExit and Origin columns; Down restores the column layout but
 * not the data.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200904173652_WorkTimeTimeType")]
    public partial class WorkTimeTimeType : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The old Type values are discarded here, so TimeType is derived only from other
            // columns.
            migrationBuilder.DropColumn(
                name: "Type",
                table: "WorkTimes");

            // Rows that match none of the updates below keep 0.
            migrationBuilder.AddColumn<int>(
                name: "TimeType",
                table: "WorkTimes",
                nullable: false,
                defaultValue: 0);

            //Ustalenie TimeType na bazie dotychczasowych encji WorkTime
            migrationBuilder.Sql("\nupdate WorkTimes \nset TimeType = 2\nwhere BusinessExit = 1\n");            // Wyjście służbowe
            // These updates run in order, so a row with BusinessExit = 1 and Origin = 1 ends with
            // 4, not 2.
            migrationBuilder.Sql("\nupdate WorkTimes \nset TimeType = 4\nwhere Origin = 1\n");
            migrationBuilder.Sql("\nupdate WorkTimes \nset TimeType = 5\nwhere Origin = 2\n");

        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "TimeType",
                table: "WorkTimes");

            // Restored rows all get an empty Type, since the dropped values cannot be recovered.
            migrationBuilder.AddColumn<string>(
                name: "Type",
                table: "WorkTimes",
                maxLength: 255,
                nullable: false,
                defaultValue: "");
        }
    }
}

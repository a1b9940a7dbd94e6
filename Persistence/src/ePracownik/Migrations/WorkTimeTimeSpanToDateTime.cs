/*
 * Adds six datetime columns to WorkTimes and fills four of them with SQL, joining each row's Date
 * to its Entrance/Exit and EntranceOriginal/ExitOriginal values so a shift becomes full start and
 * end timestamps. The new columns must exist before the updates run, so the AddColumn calls come
 * first. Down drops only the added columns; the source columns are left untouched by Up.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200828105416_WorkTimeTimeSpanToDateTime")]
    public partial class WorkTimeTimeSpanToDateTime : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // CreatedDate and Day are non-nullable, so existing rows first get 0001-01-01. Day is
            // overwritten below, but no statement here fills CreatedDate.
            migrationBuilder.AddColumn<System.DateTime>(
                name: "CreatedDate",
                table: "WorkTimes",
                nullable: false,
                defaultValue: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified));

            migrationBuilder.AddColumn<System.DateTime>(
                name: "Day",
                table: "WorkTimes",
                nullable: false,
                defaultValue: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified));

            migrationBuilder.AddColumn<System.DateTime>(
                name: "StartDate",
                table: "WorkTimes",
                nullable: true);

            migrationBuilder.AddColumn<System.DateTime>(
                name: "StartDateOriginal",
                table: "WorkTimes",
                nullable: true);

            migrationBuilder.AddColumn<System.DateTime>(
                name: "EndDate",
                table: "WorkTimes",
                nullable: true);

            migrationBuilder.AddColumn<System.DateTime>(
                name: "EndDateOriginal",
                table: "WorkTimes",
                nullable: true);

            // Casting to date and back to datetime drops any time part, so Day holds midnight of
            // the row's Date.
            migrationBuilder.Sql(@"
update WorkTimes 
set Day = (
select CAST(CAST(wt.Date AS date) AS datetime) from 
WorkTimes wt
where wt.Id = WorkTimes.Id)
");

            // Adding two datetimes adds their offsets from 1900-01-01. A time cast to datetime is
            // that offset, so Date 2020-08-27 plus Entrance 08:00 gives 2020-08-27 08:00.
            migrationBuilder.Sql(@"
update WorkTimes 
set StartDate = (
select CAST(CAST(wt.Date AS date) AS datetime) + CAST(wt.Entrance AS datetime)
from WorkTimes wt
where wt.Id = WorkTimes.Id
)
where [Entrance] is not null
");

            // Only when Entrance precedes Exit does the end stay on the same day. A null Entrance
            // makes the comparison unknown, so EndDate stays null.
            migrationBuilder.Sql(@"
update WorkTimes 
set EndDate = (
select CAST(CAST(wt.Date AS date) AS datetime) + CAST(wt.[Exit] AS datetime)
from WorkTimes wt
where wt.Id = WorkTimes.Id
)
where [Exit] is not null AND [Entrance] < [Exit]
");

            // Entrance 22:00 with Exit 06:00 is taken as crossing midnight, giving an EndDate of
            // the next day at 06:00.
            migrationBuilder.Sql(@"
update WorkTimes 
set EndDate = (
select DATEADD(DAY, 1, CAST(CAST(wt.Date AS date) AS datetime) + CAST(wt.[Exit] AS datetime))
from WorkTimes wt
where wt.Id = WorkTimes.Id
)
where [Exit] is not null AND [Entrance] >= [Exit]
");

            // The same-day or next-day choice for the original exit compares ExitOriginal with
            // Entrance.
            migrationBuilder.Sql(@"
update WorkTimes 
set EndDateOriginal = (
select DATEADD(DAY, 1, CAST(CAST(wt.Date AS date) AS datetime) + CAST(wt.ExitOriginal AS datetime))
from WorkTimes wt
where wt.Id = WorkTimes.Id
)
where ExitOriginal is not null AND [Entrance] >= ExitOriginal
");

            migrationBuilder.Sql(@"
update WorkTimes 
set EndDateOriginal = (
select CAST(CAST(wt.Date AS date) AS datetime) + CAST(wt.ExitOriginal AS datetime)
from WorkTimes wt
where wt.Id = WorkTimes.Id
)
where [Exit] is not null AND ExitOriginal is not null AND [Entrance] < ExitOriginal
");

            // StartDateOriginal stays null unless both Entrance and EntranceOriginal are set.
            migrationBuilder.Sql(@"
update WorkTimes 
set StartDateOriginal = (
select CAST(CAST(wt.Date AS date) AS datetime) + CAST(wt.EntranceOriginal AS datetime)
from WorkTimes wt
where wt.Id = WorkTimes.Id
)
where [Entrance] is not null and EntranceOriginal is not null
");
        }

        /// <summary>
        /// Drops the added columns, which also discards all the values computed in Up.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "CreatedDate",
                table: "WorkTimes");

            migrationBuilder.DropColumn(
                name: "Day",
                table: "WorkTimes");

            migrationBuilder.DropColumn(
                name: "EndDate",
                table: "WorkTimes");

            migrationBuilder.DropColumn(
                name: "EndDateOriginal",
                table: "WorkTimes");

            migrationBuilder.DropColumn(
                name: "StartDate",
                table: "WorkTimes");

            migrationBuilder.DropColumn(
                name: "StartDateOriginal",
                table: "WorkTimes");
        }
    }
}

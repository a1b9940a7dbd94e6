/*
 * Entity Framework Core migration that adds four nullable double columns for start and end
 * latitude and longitude to the WorkTimes table, and drops them again on rollback. The DbContext
 * and Migration attributes bind it to AppDbContext and give it the identifier EF Core uses to
 * order and record applied migrations.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200902100052_WorkTimeLocation")]
    public partial class WorkTimeLocation : Migration 
    {
        override protected void Up(MigrationBuilder migrationBuilder)
        {
            // The columns are nullable, so existing rows stay valid with no value and no default
            // is needed.
            migrationBuilder.AddColumn<double>(
                name: "EndLatitude",
                table: "WorkTimes",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "EndLongitude",
                table: "WorkTimes",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "StartLatitude",
                table: "WorkTimes",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "StartLongitude",
                table: "WorkTimes",
                nullable: true);
        }

        override protected void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops the same four columns Up adds, so any coordinates stored in them are lost
            // on rollback.
            migrationBuilder.DropColumn(
                name: "EndLatitude",
                table: "WorkTimes");

            migrationBuilder.DropColumn(
                name: "EndLongitude",
                table: "WorkTimes");

            migrationBuilder.DropColumn(
                name: "StartLatitude",
                table: "WorkTimes");

            migrationBuilder.DropColumn(
                name: "StartLongitude",
                table: "WorkTimes");
        }
    }
}

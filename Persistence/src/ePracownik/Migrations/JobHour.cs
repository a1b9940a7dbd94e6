/*
 * Adds two required integer columns, Hour and Minute, to the Jobs table, and removes them again on
 * rollback; Entity Framework Core runs Up to apply the change and Down to revert it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201130111521_JobHour")]
    public partial class JobHour : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of 0 fills rows already in Jobs, since the column allows no nulls.
            migrationBuilder.AddColumn<int>(
                name: "Hour",
                table: "Jobs",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Minute",
                table: "Jobs",
                nullable: false,
                defaultValue: 0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping discards stored values, so running Up again brings the columns back holding
            // 0.
            migrationBuilder.DropColumn(
                name: "Hour",
                table: "Jobs");

            migrationBuilder.DropColumn(
                name: "Minute",
                table: "Jobs");
        }
    }
}

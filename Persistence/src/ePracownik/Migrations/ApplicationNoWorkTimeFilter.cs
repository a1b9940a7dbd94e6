/*
 * EF Core migration that adds two non-nullable boolean columns to the Applications table in Up and
 * removes them in Down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

#pragma warning disable CS8981
namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210118172636_ApplicationNoWorkTimeFilter")]
    public partial class ApplicationNoWorkTimeFilter : Migration
    {
        /// <summary>
        /// Existing rows get false in both columns, because a non-nullable column added to a
        /// populated table needs a default.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<bool>(
                name: "FilterNoWorkTimeEvent",
                table: "Applications",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "HideCountOfDaysWidget",
                table: "Applications",
                nullable: false,
                defaultValue: false);
        }

        /// <summary>
        /// Rolling back drops both columns, so any values stored in them are lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "FilterNoWorkTimeEvent",
                table: "Applications");

            migrationBuilder.DropColumn(
                name: "HideCountOfDaysWidget",
                table: "Applications");
        }
    }
}

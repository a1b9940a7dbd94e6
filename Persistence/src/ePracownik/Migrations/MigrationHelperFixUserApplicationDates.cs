/*
 * EF Core migration that adds a non-nullable boolean FixUserApplicationDates column to the
 * MigrationHelper table in Up and drops it again in Down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201215220015_MigrationHelperFixUserApplicationDates")]
    public partial class MigrationHelperFixUserApplicationDates : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rows already in the table get true, because a non-nullable column added to existing
            // rows needs a default value.
            migrationBuilder.AddColumn<bool>(
                name: @"FixUserApplicationDates",
                table: "MigrationHelper",
                nullable: false,
                defaultValue: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards the values rows held, so running Up again sets every
            // row back to true.
            migrationBuilder.DropColumn(
                name: @"FixUserApplicationDates",
                table: "MigrationHelper");
        }
    }
}

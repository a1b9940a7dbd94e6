/*
 * Adds three columns to existing tables for AppDbContext when applied and drops the same three
 * when rolled back, so the two methods must stay in step.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20260521140406_RestrictDeputyToSingleGroupMigration")]
    public partial class RestrictDeputyToSingleGroupMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both int columns are nullable, so existing rows get NULL, and no foreign key or
            // index is created for them.
            migrationBuilder.AddColumn<int>(
                name: "DeputyGroupId",
                table: "UserApplications",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "GroupId",
                table: "ApplicationUserDeputy",
                type: "int",
                nullable: true);

            // The default of false fills every existing row, which a non-nullable bit column needs
            // in order to be added.
            migrationBuilder.AddColumn<bool>(
                name: "RestrictDeputyToSingleGroup",
                table: "Applications",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping discards any values stored in these columns since Up ran.
            migrationBuilder.DropColumn(
                name: "DeputyGroupId",
                table: "UserApplications");

            migrationBuilder.DropColumn(
                name: "GroupId",
                table: "ApplicationUserDeputy");

            migrationBuilder.DropColumn(
                name: "RestrictDeputyToSingleGroup",
                table: "Applications");
        }
    }
}

/*
 * Merges the two value columns of UserApplicationHrItems into one: Up drops the numeric column and
 * renames the text column to Value, and Down undoes the rename and re-adds the numeric column.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201210223950_UserApplicationHrItemValue")]
    public partial class UserApplicationHrItemValue : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Any numbers stored in NumberValue are lost here; only TextValue's data survives,
            // under the new name.
            migrationBuilder.DropColumn(
                name: "NumberValue",
                table: "UserApplicationHrItems");

            migrationBuilder.RenameColumn(
                name: "TextValue",
                table: "UserApplicationHrItems",
                newName: "Value");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.RenameColumn(
                name: "Value",
                table: "UserApplicationHrItems",
                newName: "TextValue");

            // Re-added as a nullable double with no data restored, so existing rows hold null
            // after rollback.
            migrationBuilder.AddColumn<double>(
                name: "NumberValue",
                table: "UserApplicationHrItems",
                nullable: true);
        }
    }
}

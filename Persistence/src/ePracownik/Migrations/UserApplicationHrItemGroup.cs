/*
 * Adds an optional GroupId column to UserApplicationHrItems, indexes it and links it to Groups.Id
 * by a foreign key. Down reverses these steps in the opposite order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201221170429_UserApplicationHrItemGroup")]
    public partial class UserApplicationHrItemGroup : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so rows that already exist stay valid with no group set.
            migrationBuilder.AddColumn<int>(
                name: "GroupId",
                table: "UserApplicationHrItems",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_UserApplicationHrItems_GroupId",
                table: "UserApplicationHrItems",
                column: "GroupId");

            // Restrict blocks deleting a Groups row while any item still refers to it.
            migrationBuilder.AddForeignKey(
                name: "FK_UserApplicationHrItems_Groups_GroupId",
                table: "UserApplicationHrItems",
                column: "GroupId",
                principalTable: "Groups",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Runs in the reverse order of Up, so the key is removed before the index and column
            // it uses.
            migrationBuilder.DropForeignKey(
                name: "FK_UserApplicationHrItems_Groups_GroupId",
                table: "UserApplicationHrItems");

            migrationBuilder.DropIndex(
                name: "IX_UserApplicationHrItems_GroupId",
                table: "UserApplicationHrItems");

            migrationBuilder.DropColumn(
                name: "GroupId",
                table: "UserApplicationHrItems");
        }
    }
}

/*
 * Schema migration that links each change-history row's UserId to a user in AspNetUsers: Up lifts
 * the 4000-character limit on the column, indexes it and adds a foreign key, and Down undoes these
 * steps in reverse order.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20201211102357_UserApplicationHrItemUserRef")]
public partial class UserApplicationHrItemUserRef : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Leaving out maxLength makes the column unbounded, while nullable false keeps every row
        // required to name a user.
        migrationBuilder.AlterColumn<string>(
            name: "UserId",
            table: "UserApplicationHrItemChangeHistories",
            nullable: false,
            oldClrType: typeof(string),
            oldMaxLength: 4000);

        migrationBuilder.CreateIndex(
            name: "IX_UserApplicationHrItemChangeHistories_UserId",
            table: "UserApplicationHrItemChangeHistories",
            column: "UserId");

        // Any existing UserId value with no matching AspNetUsers.Id makes this step fail, and
        // Restrict blocks deleting a user who still has history rows.
        migrationBuilder.AddForeignKey(
            name: "FK_UserApplicationHrItemChangeHistories_AspNetUsers_UserId",
            table: "UserApplicationHrItemChangeHistories",
            column: "UserId",
            principalTable: "AspNetUsers",
            principalColumn: "Id",
            onDelete: ReferentialAction.Restrict);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // The key is dropped first, reversing Up so later steps change no column it references.
        migrationBuilder.DropForeignKey(
            name: "FK_UserApplicationHrItemChangeHistories_AspNetUsers_UserId",
            table: "UserApplicationHrItemChangeHistories");

        migrationBuilder.DropIndex(
            name: "IX_UserApplicationHrItemChangeHistories_UserId",
            table: "UserApplicationHrItemChangeHistories");

        // Restores the 4000-character limit that Up removed.
        migrationBuilder.AlterColumn<string>(
            name: "UserId",
            table: "UserApplicationHrItemChangeHistories",
            maxLength: 4000,
            nullable: false,
            oldClrType: typeof(string));
    }
}

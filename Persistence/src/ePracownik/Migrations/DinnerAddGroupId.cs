/*
 * An Entity Framework Core migration that links dinners to groups: Up adds a nullable GroupId
 * column to Dinners, indexes it, and makes it a foreign key to Groups.Id. Down undoes these steps
 * in reverse order.
 */
namespace ePracownik.Migrations;

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

[DbContext(typeof(AppDbContext))]
[Migration("20210817160906_DinnerAddGroupId")]
public partial class DinnerAddGroupId : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Because the column is nullable, existing dinner rows get null and need no default group.
        migrationBuilder.AddColumn<int>(
            name: "GroupId",
            table: "Dinners",
            type: "int",
            nullable: true);

        migrationBuilder.CreateIndex(
            name: "IX_Dinners_GroupId",
            table: "Dinners",
            column: "GroupId");

        // With Restrict, deleting a group that any dinner still references is refused rather than
        // cascading.
        migrationBuilder.AddForeignKey(
            name: "FK_Dinners_Groups_GroupId",
            table: "Dinners",
            column: "GroupId",
            principalTable: "Groups",
            principalColumn: "Id",
            onDelete: ReferentialAction.Restrict);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // The foreign key is dropped first, because it depends on the index and column that are
        // removed after it.
        migrationBuilder.DropForeignKey(
            name: "FK_Dinners_Groups_GroupId",
            table: "Dinners");

        migrationBuilder.DropIndex(
            name: "IX_Dinners_GroupId",
            table: "Dinners");

        migrationBuilder.DropColumn(
            name: "GroupId",
            table: "Dinners");
    }
}

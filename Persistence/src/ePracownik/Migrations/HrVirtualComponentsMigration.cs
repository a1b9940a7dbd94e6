/*
 * Lets a row in HrComponents point at another row of the same table through a new nullable BaseId,
 * and adds a required ComponentSpecificationType text column. Down removes the same objects in the
 * reverse of the order Up creates them.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20250520130534_HrVirtualComponentsMigration")]
    public partial class HrVirtualComponentsMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable so that existing rows, and rows with no base component, keep a null
            // reference.
            migrationBuilder.AddColumn<int>(
                name: "BaseId",
                table: "HrComponents",
                type: "int",
                nullable: true);

            // Because the column is not nullable, every existing row is filled with the default
            // "base" when it is added.
            migrationBuilder.AddColumn<string>(
                name: "ComponentSpecificationType",
                table: "HrComponents",
                type: "nvarchar(8)",
                maxLength: 8,
                nullable: false,
                defaultValue: "base");

            migrationBuilder.CreateIndex(
                name: "IX_HrComponents_BaseId",
                table: "HrComponents",
                column: "BaseId");

            // NoAction means the database rejects deleting a component while other rows still
            // reference it through BaseId.
            migrationBuilder.AddForeignKey(
                name: "FK_HrComponents_HrComponents_BaseId",
                table: "HrComponents",
                column: "BaseId",
                principalTable: "HrComponents",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key depends on BaseId, so it must be dropped before the index and the
            // column.
            migrationBuilder.DropForeignKey(
                name: "FK_HrComponents_HrComponents_BaseId",
                table: "HrComponents");

            migrationBuilder.DropIndex(
                name: "IX_HrComponents_BaseId",
                table: "HrComponents");

            migrationBuilder.DropColumn(
                name: "BaseId",
                table: "HrComponents");

            migrationBuilder.DropColumn(
                name: "ComponentSpecificationType",
                table: "HrComponents");
        }
    }
}

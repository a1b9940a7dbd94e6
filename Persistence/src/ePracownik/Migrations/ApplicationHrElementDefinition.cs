/*
 * EF Core schema migration: Up adds ERP status and error columns to UserApplicationHrItems and an
 * optional link from Applications to HrEventDefinitions, and Down removes the same objects,
 * dropping the constraint and index before the columns.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201231132252_ApplicationHrElementDefinition")]
    public partial class ApplicationHrElementDefinition : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "EventErpError",
                table: "UserApplicationHrItems",
                nullable: true);

            // This column is non-nullable, so existing rows are filled with the default 0 when it
            // is added.
            migrationBuilder.AddColumn<int>(
                name: "EventErpStatus",
                table: "UserApplicationHrItems",
                nullable: false,
                defaultValue: 0);

            // This column is nullable, so existing Applications rows get null and need no matching
            // HrEventDefinitions row.
            migrationBuilder.AddColumn<int>(
                name: "HrElementDefinitionId",
                table: "Applications",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_Applications_HrElementDefinitionId",
                table: "Applications",
                column: "HrElementDefinitionId");

            // With Restrict, deleting an HrEventDefinitions row fails while any Application still
            // references it.
            migrationBuilder.AddForeignKey(
                name: "FK_Applications_HrEventDefinitions_HrElementDefinitionId",
                table: "Applications",
                column: "HrElementDefinitionId",
                principalTable: "HrEventDefinitions",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key and index depend on HrElementDefinitionId, so they are dropped
            // before that column.
            migrationBuilder.DropForeignKey(
                name: "FK_Applications_HrEventDefinitions_HrElementDefinitionId",
                table: "Applications");

            migrationBuilder.DropIndex(
                name: "IX_Applications_HrElementDefinitionId",
                table: "Applications");

            migrationBuilder.DropColumn(
                name: "EventErpError",
                table: "UserApplicationHrItems");

            migrationBuilder.DropColumn(
                name: "EventErpStatus",
                table: "UserApplicationHrItems");

            migrationBuilder.DropColumn(
                name: "HrElementDefinitionId",
                table: "Applications");
        }
    }
}

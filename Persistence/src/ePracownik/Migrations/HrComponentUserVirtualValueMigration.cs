/*
 * Adds an optional self-reference and a required specification-type column to the
 * HrComponentUserValue table, and Down undoes it. Up adds both columns, then indexes the link
 * column and ties it to the same table's Id. Down removes these in the reverse order.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250527204725_HrComponentUserVirtualValueMigration")]
    public partial class HrComponentUserVirtualValueMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows need no value; a row may point to another row of the same
            // table.
            migrationBuilder.AddColumn<int>(
                name: "BaseValueId",
                table: "HrComponentUserValue",
                type: "int",
                nullable: true);

            // Required, so existing rows are filled with "base"; values are limited to 8
            // characters.
            migrationBuilder.AddColumn<string>(
                name: "UserValueSpecificationType",
                table: "HrComponentUserValue",
                type: "nvarchar(8)",
                maxLength: 8,
                nullable: false,
                defaultValue: "base");

            migrationBuilder.CreateIndex(
                name: "IX_HrComponentUserValue_BaseValueId",
                table: "HrComponentUserValue",
                column: "BaseValueId");

            // BaseValueId must be null or match an existing Id in the same table.
            migrationBuilder.AddForeignKey(
                name: "FK_HrComponentUserValue_HrComponentUserValue_BaseValueId",
                table: "HrComponentUserValue",
                column: "BaseValueId",
                principalTable: "HrComponentUserValue",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The constraint goes first, since the column it depends on cannot be dropped while it
            // exists.
            migrationBuilder.DropForeignKey(
                name: "FK_HrComponentUserValue_HrComponentUserValue_BaseValueId",
                table: "HrComponentUserValue");

            migrationBuilder.DropIndex(
                name: "IX_HrComponentUserValue_BaseValueId",
                table: "HrComponentUserValue");

            // Dropping this column loses every stored link between rows.
            migrationBuilder.DropColumn(
                name: "BaseValueId",
                table: "HrComponentUserValue");

            migrationBuilder.DropColumn(
                name: "UserValueSpecificationType",
                table: "HrComponentUserValue");
        }
    }
}

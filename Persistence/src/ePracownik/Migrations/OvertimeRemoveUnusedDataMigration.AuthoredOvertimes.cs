/*
 * Entity Framework Core schema migration that removes the AuthoredOvertimeConfirmations table and
 * the CreatedByUserId and RejectedByUserId columns from AuthoredOvertimes. Down rebuilds the same
 * schema in reverse order, but none of the dropped data.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

/// <inheritdoc />
[DbContext(typeof(AppDbContext))]
[Migration("20240319131310_OvertimeRemoveUnusedDataMigration")]
public partial class OvertimeRemoveUnusedDataMigration : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The foreign key has to go first, because the index and column below cannot be dropped
        // while a constraint still uses them.
        migrationBuilder.DropForeignKey(
            name: "FK_AuthoredOvertimes_Employees_CreatedByUserId",
            table: "AuthoredOvertimes");

        // All confirmation links are deleted with the table. Down recreates it empty.
        migrationBuilder.DropTable(
            name: "AuthoredOvertimeConfirmations");

        // The index is removed before its column for the same reason as the foreign key.
        migrationBuilder.DropIndex(
            name: "IX_AuthoredOvertimes_CreatedByUserId",
            table: "AuthoredOvertimes");

        migrationBuilder.DropColumn(
            name: "CreatedByUserId",
            table: "AuthoredOvertimes");

        // RejectedByUserId has no index or foreign key here, so only the column is dropped.
        migrationBuilder.DropColumn(
            name: "RejectedByUserId",
            table: "AuthoredOvertimes");
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // The columns come back as nullable, so existing rows get null instead of their earlier
        // user ids.
        migrationBuilder.AddColumn<int>(
            name: "CreatedByUserId",
            table: "AuthoredOvertimes",
            type: "int",
            nullable: true);

        migrationBuilder.AddColumn<int>(
            name: "RejectedByUserId",
            table: "AuthoredOvertimes",
            type: "int",
            nullable: true);

        migrationBuilder.CreateTable(
            name: "AuthoredOvertimeConfirmations",
            columns: table => new
            {
                AuthoredOvertimeId = table.Column<int>(type: "int", nullable: false),
                ConfirmationId = table.Column<int>(type: "int", nullable: false)
            },
            constraints: table =>
            {
                // The composite key allows each overtime and confirmation pair only once.
                table.PrimaryKey("PK_AuthoredOvertimeConfirmations", x => new { x.AuthoredOvertimeId, x.ConfirmationId });
                // Only AuthoredOvertimeId gets a foreign key, with cascade delete. ConfirmationId
                // is left unconstrained.
                table.ForeignKey(
                    name: "FK_AuthoredOvertimeConfirmations_AuthoredOvertimes_AuthoredOvertimeId",
                    column: x => x.AuthoredOvertimeId,
                    principalTable: "AuthoredOvertimes",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        migrationBuilder.CreateIndex(
            name: "IX_AuthoredOvertimes_CreatedByUserId",
            table: "AuthoredOvertimes",
            column: "CreatedByUserId");

        // The foreign key is added last, after the column and index it depends on exist again.
        migrationBuilder.AddForeignKey(
            name: "FK_AuthoredOvertimes_Employees_CreatedByUserId",
            table: "AuthoredOvertimes",
            column: "CreatedByUserId",
            principalTable: "Employees",
            principalColumn: "Id");
    }
}

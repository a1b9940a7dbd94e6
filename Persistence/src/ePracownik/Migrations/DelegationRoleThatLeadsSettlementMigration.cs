/*
 * Entity Framework Core migration that adds two delegation settings to the Applications table: a
 * required bit flag and an optional int reference to ApplicationRoles, backed by an index and a
 * foreign key. Down undoes these steps in reverse order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20241120090244_DelegationRoleThatLeadsSettlementMigration")]
    public partial class DelegationRoleThatLeadsSettlementMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so every existing row is filled with false when it is
            // added.
            migrationBuilder.AddColumn<bool>(
                name: "DelegationAllowAddingOnlyWorkTime",
                table: "Applications",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // Nullable, so existing applications start with no role and the foreign key puts no
            // demand on them.
            migrationBuilder.AddColumn<int>(
                name: "DelegationRoleThatLeadsSettlementId",
                table: "Applications",
                type: "int",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_Applications_DelegationRoleThatLeadsSettlementId",
                table: "Applications",
                column: "DelegationRoleThatLeadsSettlementId");

            // Each non-null value must match an Id in ApplicationRoles.
            migrationBuilder.AddForeignKey(
                name: "FK_Applications_ApplicationRoles_DelegationRoleThatLeadsSettlementId",
                table: "Applications",
                column: "DelegationRoleThatLeadsSettlementId",
                principalTable: "ApplicationRoles",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key is dropped first, because the column it depends on cannot be removed
            // while the constraint exists.
            migrationBuilder.DropForeignKey(
                name: "FK_Applications_ApplicationRoles_DelegationRoleThatLeadsSettlementId",
                table: "Applications");

            // The index is dropped before its column.
            migrationBuilder.DropIndex(
                name: "IX_Applications_DelegationRoleThatLeadsSettlementId",
                table: "Applications");

            migrationBuilder.DropColumn(
                name: "DelegationAllowAddingOnlyWorkTime",
                table: "Applications");

            // Dropping this column discards every stored role link.
            migrationBuilder.DropColumn(
                name: "DelegationRoleThatLeadsSettlementId",
                table: "Applications");
        }
    }
}

/*
 * Adds two columns to the AdditionalResourceFields table: a nullable PermittedRoleId, indexed and
 * linked by foreign key to ApplicationRoles.Id, and a non-null ShowToOwner bit. Down undoes these
 * steps in reverse order, so the constraint and index go before the column they depend on.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20241122102536_ResourceAdditionalFieldRestrictionsMigration")]
    public partial class ResourceAdditionalFieldRestrictionsMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows get null and need no matching role.
            migrationBuilder.AddColumn<int>(
                name: "PermittedRoleId",
                table: "AdditionalResourceFields",
                type: "int",
                nullable: true);

            // The column is NOT NULL, so the default of false is what fills every existing row.
            migrationBuilder.AddColumn<bool>(
                name: "ShowToOwner",
                table: "AdditionalResourceFields",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.CreateIndex(
                name: "IX_AdditionalResourceFields_PermittedRoleId",
                table: "AdditionalResourceFields",
                column: "PermittedRoleId");

            // Each non-null PermittedRoleId must match an existing ApplicationRoles row; null
            // values are not checked.
            migrationBuilder.AddForeignKey(
                name: "FK_AdditionalResourceFields_ApplicationRoles_PermittedRoleId",
                table: "AdditionalResourceFields",
                column: "PermittedRoleId",
                principalTable: "ApplicationRoles",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key is dropped first, because the column cannot be removed while the
            // constraint refers to it.
            migrationBuilder.DropForeignKey(
                name: "FK_AdditionalResourceFields_ApplicationRoles_PermittedRoleId",
                table: "AdditionalResourceFields");

            migrationBuilder.DropIndex(
                name: "IX_AdditionalResourceFields_PermittedRoleId",
                table: "AdditionalResourceFields");

            migrationBuilder.DropColumn(
                name: "PermittedRoleId",
                table: "AdditionalResourceFields");

            // Dropping this column discards its stored values.
            migrationBuilder.DropColumn(
                name: "ShowToOwner",
                table: "AdditionalResourceFields");
        }
    }
}

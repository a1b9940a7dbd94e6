/*
 * EF Core migration that links WorkTimeConfigurations to Applications through two optional
 * references, each paired with a boolean switch, using SQL Server column types. Up adds the
 * columns first, then indexes them, then adds the foreign keys. Down undoes this in reverse, so no
 * column is dropped while an index or constraint still depends on it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20241108100827_RemoteWorkTimeAfterAcceptedUserApplicationMigration")]
    public partial class RemoteWorkTimeAfterAcceptedUserApplicationMigration : Migration
    {
        /// <summary>
        /// Applies the schema change, leaving existing WorkTimeConfigurations rows valid by giving
        /// every new column either NULL or a default.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so rows that already exist get NULL here and satisfy the foreign key added
            // below without pointing at any application.
            migrationBuilder.AddColumn<int>(
                name: "WorkTimeRemoteAcceptanceApplicationId",
                table: "WorkTimeConfigurations",
                type: "int",
                nullable: true);

            // A non-nullable bit column needs a value for existing rows, so defaultValue false
            // fills them in; the occasional-variant switch below follows the same rule.
            migrationBuilder.AddColumn<bool>(
                name: "WorkTimeRemoteAcceptanceApplicationSwitch",
                table: "WorkTimeConfigurations",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<int>(
                name: "WorkTimeRemoteOccasionalAcceptanceApplicationId",
                table: "WorkTimeConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "WorkTimeRemoteOccasionalAcceptanceApplicationSwitch",
                table: "WorkTimeConfigurations",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // One index per reference column speeds up lookups and joins on these ids; each index
            // is created before its foreign key.
            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeConfigurations_WorkTimeRemoteAcceptanceApplicationId",
                table: "WorkTimeConfigurations",
                column: "WorkTimeRemoteAcceptanceApplicationId");

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeConfigurations_WorkTimeRemoteOccasionalAcceptanceApplicationId",
                table: "WorkTimeConfigurations",
                column: "WorkTimeRemoteOccasionalAcceptanceApplicationId");

            // No onDelete is given, so the default NoAction applies: deleting an Applications row
            // that is still referenced here is rejected by the database rather than cascaded or
            // nulled.
            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeConfigurations_Applications_WorkTimeRemoteAcceptanceApplicationId",
                table: "WorkTimeConfigurations",
                column: "WorkTimeRemoteAcceptanceApplicationId",
                principalTable: "Applications",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeConfigurations_Applications_WorkTimeRemoteOccasionalAcceptanceApplicationId",
                table: "WorkTimeConfigurations",
                column: "WorkTimeRemoteOccasionalAcceptanceApplicationId",
                principalTable: "Applications",
                principalColumn: "Id");
        }

        /// <summary>
        /// Reverts Up by dropping the foreign keys, then the indexes, then the columns.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeConfigurations_Applications_WorkTimeRemoteAcceptanceApplicationId",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeConfigurations_Applications_WorkTimeRemoteOccasionalAcceptanceApplicationId",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropIndex(
                name: "IX_WorkTimeConfigurations_WorkTimeRemoteAcceptanceApplicationId",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropIndex(
                name: "IX_WorkTimeConfigurations_WorkTimeRemoteOccasionalAcceptanceApplicationId",
                table: "WorkTimeConfigurations");

            // Dropping these columns discards any stored references and switch values, so running
            // Down loses that data.
            migrationBuilder.DropColumn(
                name: "WorkTimeRemoteAcceptanceApplicationId",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropColumn(
                name: "WorkTimeRemoteAcceptanceApplicationSwitch",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropColumn(
                name: "WorkTimeRemoteOccasionalAcceptanceApplicationId",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropColumn(
                name: "WorkTimeRemoteOccasionalAcceptanceApplicationSwitch",
                table: "WorkTimeConfigurations");
        }
    }
}

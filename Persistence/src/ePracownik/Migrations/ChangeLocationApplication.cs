/*
 * Entity Framework Core migration that moves a per-company setting onto WorkTimeConfigurations as
 * a nullable link to Applications, backed by an index and a restrict foreign key. It also drops
 * one rounding flag, renames the other to a switch, and adds ShowMap to Applications. Down undoes
 * the steps in reverse order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201020200342_ChangeLocationApplication")]
    public partial class ChangeLocationApplication : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping discards stored values, and Down re-adds this column with false for every
            // row.
            migrationBuilder.DropColumn("RoundingBackward", "WorkTimeConfigurations");

            // Any company values are lost here; Down brings the column back empty (nullable, no
            // default).
            migrationBuilder.DropColumn("ChangeLocationApplication", "Companies");

            // A rename keeps each row's existing RoundingForward value, which then reads as the
            // switch.
            migrationBuilder.RenameColumn(
                "RoundingForward",
                "WorkTimeConfigurations",
                "ChangeLocationApplicationSwitch");

            // Nullable, so existing rows get null without needing a default or a matching
            // Application.
            migrationBuilder.AddColumn<int>(
                "ChangeLocationApplicationId",
                "WorkTimeConfigurations",
                nullable: true);

            // Non-nullable, so existing Application rows need the false default to be filled.
            migrationBuilder.AddColumn<bool>(
                "ShowMap",
                "Applications",
                nullable: false,
                defaultValue: false);

            migrationBuilder.CreateIndex(
                "IX_WorkTimeConfigurations_ChangeLocationApplicationId",
                "WorkTimeConfigurations",
                "ChangeLocationApplicationId");

            // Restrict makes deleting an Application that a configuration still references fail.
            migrationBuilder.AddForeignKey(
                    "FK_WorkTimeConfigurations_Applications_ChangeLocationApplicationId",
                    "WorkTimeConfigurations",
                    "ChangeLocationApplicationId",
                    "Applications",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Restrict);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key must go before its column can be dropped.
            migrationBuilder.DropForeignKey(
                "FK_WorkTimeConfigurations_Applications_ChangeLocationApplicationId",
                "WorkTimeConfigurations");

            migrationBuilder.DropIndex(
                "IX_WorkTimeConfigurations_ChangeLocationApplicationId",
                "WorkTimeConfigurations");

            migrationBuilder.DropColumn(
                "ChangeLocationApplicationId", "WorkTimeConfigurations");

            migrationBuilder.DropColumn(
                "ShowMap", "Applications");

            migrationBuilder.RenameColumn(
                "ChangeLocationApplicationSwitch",
                "WorkTimeConfigurations",
                "RoundingForward");

            migrationBuilder.AddColumn<bool>(
                "RoundingBackward",
                "WorkTimeConfigurations",
                nullable: false,
                defaultValue: false
                );

            migrationBuilder.AddColumn<int>(
                "ChangeLocationApplication",
                "Companies",
                nullable: true
                );
        }
    }
}

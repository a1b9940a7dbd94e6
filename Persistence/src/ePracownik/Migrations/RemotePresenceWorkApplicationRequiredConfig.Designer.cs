using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250120150104_RemotePresenceWorkApplicationRequiredConfig")]
    public partial class RemotePresenceWorkApplicationRequiredConfig : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(
                name: "WorkTimeRemotePresenceAcceptanceApplicationId",
                table: "WorkTimeConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "WorkTimeRemotePresenceAcceptanceApplicationSwitch",
                table: "WorkTimeConfigurations",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<int>(
                name: "WorkTimeRemotePresenceOccasionalAcceptanceApplicationId",
                table: "WorkTimeConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "WorkTimeRemotePresenceOccasionalAcceptanceApplicationSwitch",
                table: "WorkTimeConfigurations",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeConfigurations_WorkTimeRemotePresenceAcceptanceApplicationId",
                table: "WorkTimeConfigurations",
                column: "WorkTimeRemotePresenceAcceptanceApplicationId");

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeConfigurations_WorkTimeRemotePresenceOccasionalAcceptanceApplicationId",
                table: "WorkTimeConfigurations",
                column: "WorkTimeRemotePresenceOccasionalAcceptanceApplicationId");

            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeConfigurations_Applications_WorkTimeRemotePresenceAcceptanceApplicationId",
                table: "WorkTimeConfigurations",
                column: "WorkTimeRemotePresenceAcceptanceApplicationId",
                principalTable: "Applications",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction,
                onUpdate: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeConfigurations_Applications_WorkTimeRemotePresenceOccasionalAcceptanceApplicationId",
                table: "WorkTimeConfigurations",
                column: "WorkTimeRemotePresenceOccasionalAcceptanceApplicationId",
                principalTable: "Applications",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction,
                onUpdate: ReferentialAction.NoAction);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeConfigurations_Applications_WorkTimeRemotePresenceAcceptanceApplicationId",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeConfigurations_Applications_WorkTimeRemotePresenceOccasionalAcceptanceApplicationId",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropIndex(
                name: "IX_WorkTimeConfigurations_WorkTimeRemotePresenceAcceptanceApplicationId",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropIndex(
                name: "IX_WorkTimeConfigurations_WorkTimeRemotePresenceOccasionalAcceptanceApplicationId",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropColumn(
                name: "WorkTimeRemotePresenceAcceptanceApplicationId",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropColumn(
                name: "WorkTimeRemotePresenceAcceptanceApplicationSwitch",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropColumn(
                name: "WorkTimeRemotePresenceOccasionalAcceptanceApplicationId",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropColumn(
                name: "WorkTimeRemotePresenceOccasionalAcceptanceApplicationSwitch",
                table: "WorkTimeConfigurations");
        }
    }
}

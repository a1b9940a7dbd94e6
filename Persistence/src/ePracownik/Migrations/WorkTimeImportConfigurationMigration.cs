using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230913152927_WorkTimeImportConfigurationMigration")]
    public partial class WorkTimeImportConfigurationMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<bool>(
                name: "AllowEmptyEntrance",
                table: "WorkTimeImportConfigurations",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "Description",
                table: "WorkTimeImportConfigurations",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "DisableMultipleWorkTimes",
                table: "WorkTimeImportConfigurations",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "DisableRounds",
                table: "WorkTimeImportConfigurations",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "EnableTicketLogs",
                table: "WorkTimeImportConfigurations",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<int>(
                name: "ImportStartEventId",
                table: "WorkTimeImportConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ReaderIds",
                table: "WorkTimeImportConfigurations",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ImportConfigurationId",
                table: "WorkTimeBackground",
                type: "int",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeBackground_ImportConfigurationId",
                table: "WorkTimeBackground",
                column: "ImportConfigurationId");

            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeBackground_WorkTimeImportConfigurations_ImportConfigurationId",
                table: "WorkTimeBackground",
                column: "ImportConfigurationId",
                principalTable: "WorkTimeImportConfigurations",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeBackground_WorkTimeImportConfigurations_ImportConfigurationId",
                table: "WorkTimeBackground");

            migrationBuilder.DropIndex(
                name: "IX_WorkTimeBackground_ImportConfigurationId",
                table: "WorkTimeBackground");

            migrationBuilder.DropColumn(
                name: "AllowEmptyEntrance",
                table: "WorkTimeImportConfigurations");

            migrationBuilder.DropColumn(
                name: "Description",
                table: "WorkTimeImportConfigurations");

            migrationBuilder.DropColumn(
                name: "DisableMultipleWorkTimes",
                table: "WorkTimeImportConfigurations");

            migrationBuilder.DropColumn(
                name: "DisableRounds",
                table: "WorkTimeImportConfigurations");

            migrationBuilder.DropColumn(
                name: "EnableTicketLogs",
                table: "WorkTimeImportConfigurations");

            migrationBuilder.DropColumn(
                name: "ImportStartEventId",
                table: "WorkTimeImportConfigurations");

            migrationBuilder.DropColumn(
                name: "ReaderIds",
                table: "WorkTimeImportConfigurations");

            migrationBuilder.DropColumn(
                name: "ImportConfigurationId",
                table: "WorkTimeBackground");
        }
    }
}

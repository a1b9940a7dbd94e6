using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20220901141934_WorkTimeImportConfiguration")]
    public partial class WorkTimeImportConfiguration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(
                name: "ConfigurationId",
                table: "WorkTimeBackground",
                type: "int",
                nullable: true);

            migrationBuilder.CreateTable(
                name: "WorkTimeImportConfigurations",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    OwnerId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    StartingBreak = table.Column<int>(type: "int", nullable: false),
                    StartingBreakTime = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    EndingBreak = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    EndingBreakTime = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MinimalWorkingTime = table.Column<int>(type: "int", nullable: true),
                    WorkTime = table.Column<int>(type: "int", nullable: true),
                    InsertDate = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_WorkTimeImportConfigurations", x => x.Id);
                });

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeBackground_ConfigurationId",
                table: "WorkTimeBackground",
                column: "ConfigurationId");

            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeBackground_WorkTimeImportConfigurations_ConfigurationId",
                table: "WorkTimeBackground",
                column: "ConfigurationId",
                principalTable: "WorkTimeImportConfigurations",
                principalColumn: "Id");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeBackground_WorkTimeImportConfigurations_ConfigurationId",
                table: "WorkTimeBackground");

            migrationBuilder.DropTable(
                name: "WorkTimeImportConfigurations");

            migrationBuilder.DropIndex(
                name: "IX_WorkTimeBackground_ConfigurationId",
                table: "WorkTimeBackground");

            migrationBuilder.DropColumn(
                name: "ConfigurationId",
                table: "WorkTimeBackground");
        }
    }
}

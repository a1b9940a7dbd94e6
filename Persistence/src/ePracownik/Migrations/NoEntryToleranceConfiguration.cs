/*
 * EF Core migration that adds a no-entry tolerance setting to work time configurations and creates
 * a table linking roles to configurations. Up applies both changes and Down undoes them in reverse
 * order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20211126115735_NoEntryToleranceConfiguration")]
    public partial class NoEntryToleranceConfiguration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so rows already in WorkTimeConfigurations are given 0.
            migrationBuilder.AddColumn<int>(
                name: "NoEntryToleranceTime",
                table: "WorkTimeConfigurations",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Each row pairs a RoleId with a WorkTimeConfigurationId and is keyed by its own Id
            // column.
            migrationBuilder.CreateTable(
                name: "WorkTimeConfigurationNoEntryRole",
                columns: table => new
                {
                    RoleId = table.Column<int>(type: "int", nullable: false),
                    WorkTimeConfigurationId = table.Column<int>(type: "int", nullable: false),
                    Id = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_WorkTimeConfigurationNoEntryRole", x => x.Id);
                });

            // Index on RoleId supports queries that filter this table by role.
            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeConfigurationNoEntryRole_RoleId",
                table: "WorkTimeConfigurationNoEntryRole",
                column: "RoleId");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up, dropping the table first and the column last.
            migrationBuilder.DropTable(
                name: "WorkTimeConfigurationNoEntryRole");

            migrationBuilder.DropColumn(
                name: "NoEntryToleranceTime",
                table: "WorkTimeConfigurations");
        }
    }
}

/*
 * EF Core migration adding a non-nullable boolean FixUserApplicationGroups column to the
 * MigrationHelper table, removed again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201201210741_FixUserApplicationGroups")]
    public partial class FixUserApplicationGroups : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rows already in the table get true, since a non-nullable column needs a value for
            // them.
            migrationBuilder.AddColumn<bool>(
                name: "FixUserApplicationGroups",
                table: "MigrationHelper",
                nullable: false,
                defaultValue: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Stored values are lost; reapplying Up sets every row back to true.
            migrationBuilder.DropColumn(
                name: "FixUserApplicationGroups",
                table: "MigrationHelper");
        }
    }
}

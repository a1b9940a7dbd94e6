/*
 * Entity Framework Core migration for AppDbContext that adds the nullable int column
 * DictionaryElementParentId to ApplicationHrItemDefaultValueRuleAdditionalParameterValues in Up
 * and removes it in Down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230414093324_ApplicationHrItemDefaultValueRuleDictionaryElementParentIdMigration")]
    public partial class ApplicationHrItemDefaultValueRuleDictionaryElementParentIdMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, existing rows receive NULL and need no default
            // value.
            migrationBuilder.AddColumn<int>(
                name: "DictionaryElementParentId",
                table: "ApplicationHrItemDefaultValueRuleAdditionalParameterValues",
                type: "int",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Undoes Up, and any values stored in the column are lost.
            migrationBuilder.DropColumn(
                name: "DictionaryElementParentId",
                table: "ApplicationHrItemDefaultValueRuleAdditionalParameterValues");
        }
    }
}

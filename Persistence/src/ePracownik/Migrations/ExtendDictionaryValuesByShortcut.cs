/*
 * An Entity Framework Core schema migration adds a nullable text column, ElementShortcut, to the
 * HrComponentDictionaryValue table when applied and drops it when reverted, so Down undoes Up.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20220119114530_ExtendDictionaryValuesByShortcut")]
    public partial class ExtendDictionaryValuesByShortcut : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows need no default value.
            migrationBuilder.AddColumn<string>(
                name: "ElementShortcut",
                table: "HrComponentDictionaryValue",
                type: "nvarchar(max)",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any shortcut values stored after Up are lost.
            migrationBuilder.DropColumn(
                name: "ElementShortcut",
                table: "HrComponentDictionaryValue");
        }
    }
}

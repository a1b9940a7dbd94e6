/*
 * Adds a non-nullable boolean NewLine column to the ApplicationHrItemAttributes table, and Down
 * removes it again so that a rollback restores the earlier schema.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System.ComponentModel.Design;
using System.Runtime.Versioning;

namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;


    [DbContext(typeof(AppDbContext))]
    [Migration("20230209114841_ApplicationHrItemNewLine")]
    public partial class ApplicationHrItemNewLine : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column cannot hold null, so the default of false is what gives every existing
            // row a value when the column is added.
            migrationBuilder.AddColumn<bool>(
                name: "NewLine",
                table: "ApplicationHrItemAttributes",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column also discards any NewLine values stored since Up ran.
            migrationBuilder.DropColumn(
                name: "NewLine",
                table: "ApplicationHrItemAttributes");
        }
    }

}

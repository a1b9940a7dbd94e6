/*
 * Schema migration that adds an AcceptedFileFormats text column to WorkTimeImportConfigurations on
 * Up and removes it on Down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230929115126_WorkTimeImportAllowedFormatsMigration")]
    public partial class WorkTimeImportAllowedFormatsMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable with no default, so existing rows simply hold NULL after the upgrade.
            migrationBuilder.AddColumn<string>(
                name: "AcceptedFileFormats",
                table: "WorkTimeImportConfigurations",
                type: "nvarchar(max)",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any stored formats, so a rollback loses that data.
            migrationBuilder.DropColumn(
                name: "AcceptedFileFormats",
                table: "WorkTimeImportConfigurations");
        }
    }
}

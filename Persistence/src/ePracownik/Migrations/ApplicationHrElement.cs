/*
 * EF Core migration that adds two nullable integer columns, HrElementId and HrElementParentId, to
 * the Applications table, and drops them again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;


namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201207091539_ApplicationHrElement")]
    public partial class ApplicationHrElement : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing Applications rows need no default value when the column is
            // added.
            migrationBuilder.AddColumn<int>(
                name: "HrElementId",
                table: "Applications",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "HrElementParentId",
                table: "Applications",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Undoes Up by dropping both columns, which discards any values stored in them.
            migrationBuilder.DropColumn(
                name: "HrElementId",
                table: "Applications");

            migrationBuilder.DropColumn(
                name: "HrElementParentId",
                table: "Applications");
        }
    }
}

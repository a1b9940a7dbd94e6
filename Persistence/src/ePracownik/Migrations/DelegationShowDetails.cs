/*
 * EF Core migration for AppDbContext that adds a non-null boolean DelegationShowDetails column to
 * the Applications table and drops it on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20211202111147_DelegationShowDetails")]
    public partial class DelegationShowDetails : Migration
    {
        protected override void Up(
            MigrationBuilder migrationBuilder)
        {
            // The false default fills existing rows, so a non-null bit column can be added to a
            // populated table.
            migrationBuilder.AddColumn<bool>(
                "DelegationShowDetails",
                "Applications",
                "bit",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(
            MigrationBuilder migrationBuilder)
        {
            // Rollback discards stored values; reapplying Up resets every row to false.
            migrationBuilder.DropColumn(
                "DelegationShowDetails",
                "Applications");
        }
    }
}

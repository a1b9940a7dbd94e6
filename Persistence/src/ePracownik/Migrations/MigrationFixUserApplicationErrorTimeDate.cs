/*
 * Entity Framework Core migration for AppDbContext that adds a non-nullable boolean flag column to
 * the MigrationHelper table and drops it on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210706194834_MigrationFixUserApplicationErrorTimeDate")]
    public partial class MigrationFixUserApplicationErrorTimeDate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of true fills every row already in the table, since a non-nullable
            // column needs a value for each one.
            migrationBuilder.AddColumn<bool>(
                name: "FixUserApplicationErrorTimeDate",
                table: "MigrationHelper",
                type: "bit",
                nullable: false,
                defaultValue: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rollback discards the stored flag values; running Up again resets every row to true.
            migrationBuilder.DropColumn(
                name: "FixUserApplicationErrorTimeDate",
                table: "MigrationHelper");
        }
    }
}

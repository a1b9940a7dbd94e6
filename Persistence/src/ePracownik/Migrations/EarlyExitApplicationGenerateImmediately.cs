/*
 * Entity Framework Core migration that adds a non-nullable boolean column to
 * WorkTimeConfigurations and removes it on rollback.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200814072104_EarlyExitApplicationGenerateImmediately")]
    public partial class EarlyExitApplicationGenerateImmediately : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows are filled with false, which a non-nullable column needs when the
            // table already holds data.
            migrationBuilder.AddColumn<bool>(
                name: "EarlyExitApplicationGenerateImmediatelySwitch",
                table: "WorkTimeConfigurations",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values, so a rollback and reapply resets
            // every row to false.
            migrationBuilder.DropColumn(
                name: "EarlyExitApplicationGenerateImmediatelySwitch",
                table: "WorkTimeConfigurations");
        }
    }
}

/*
 * Adds a required integer column OvertimeApplicationTolerance to WorkTimeConfigurations in Up and
 * removes it in Down, as an Entity Framework Core migration for AppDbContext.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20231114141510_OvertimeApplicationToleranceMigration")]
    /// <inheritdoc />
    public partial class OvertimeApplicationToleranceMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rows already in the table get 30, because a non-nullable column needs a value for
            // them.
            migrationBuilder.AddColumn<int>(
                name: "OvertimeApplicationTolerance",
                table: "WorkTimeConfigurations",
                type: "int",
                nullable: false,
                defaultValue: 30);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every stored tolerance, so running Up again resets all
            // rows to 30.
            migrationBuilder.DropColumn(
                name: "OvertimeApplicationTolerance",
                table: "WorkTimeConfigurations");
        }
    }
}

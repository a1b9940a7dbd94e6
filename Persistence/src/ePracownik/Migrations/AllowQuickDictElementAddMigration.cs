/*
 * EF Core migration for AppDbContext that adds a required boolean AllowQuickDictElementAdd column
 * to HrComponents, and removes it on rollback.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20240806111438_AllowQuickDictElementAddMigration")]
    public partial class AllowQuickDictElementAddMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The false default fills existing rows, which a non-nullable column needs to be added
            // to a populated table.
            migrationBuilder.AddColumn<bool>(
                name: "AllowQuickDictElementAdd",
                table: "HrComponents",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rollback discards stored values; reapplying Up resets every row to false.
            migrationBuilder.DropColumn(
                name: "AllowQuickDictElementAdd",
                table: "HrComponents");
        }
    }
}

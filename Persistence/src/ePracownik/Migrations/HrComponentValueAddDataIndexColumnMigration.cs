/*
 * Entity Framework Core migration that adds a required integer DataIndex column to the
 * HrComponentUserValue table and drops it when rolled back. Its Migration attribute ID sets its
 * order among the AppDbContext migrations.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20230727182340_HrComponentValueAddDataIndexColumnMigration")]
    public partial class HrComponentValueAddDataIndexColumnMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is not nullable, so existing rows need a value and are filled with 0.
            migrationBuilder.AddColumn<int>(
                name: "DataIndex",
                table: "HrComponentUserValue",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values, so re-applying Up resets every row
            // to 0.
            migrationBuilder.DropColumn(
                name: "DataIndex",
                table: "HrComponentUserValue");
        }
    }
}

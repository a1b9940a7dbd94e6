/*
 * Adds a non-nullable boolean Hidden column to the ApplicationHrItems table when applied, and
 * removes it when rolled back.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Persistence.Database.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20230707073237_hiddenProp_hrData")]
    public partial class hiddenProp_hrData : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows get false, since a non-nullable column added to a populated table
            // needs a value for each row.
            migrationBuilder.AddColumn<bool>(
                name: "Hidden",
                table: "ApplicationHrItems",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every Hidden value stored since Up ran.
            migrationBuilder.DropColumn(
                name: "Hidden",
                table: "ApplicationHrItems");
        }
    }
}

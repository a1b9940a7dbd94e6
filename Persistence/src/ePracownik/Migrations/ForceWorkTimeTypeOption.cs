/*
 * Adds a required boolean flag column, ForceDefaultWorkTimeType, to the Companies table when this
 * migration is applied, and removes it again when it is rolled back.
 */
#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Persistence.Database.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20230207152803_ForceWorkTimeTypeOption")]
    public partial class ForceWorkTimeTypeOption : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, the false default is what fills rows that
            // already exist, so every existing company starts with the flag off.
            migrationBuilder.AddColumn<bool>(
                name: "ForceDefaultWorkTimeType",
                table: "Companies",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any stored flag values, so reapplying Up resets every
            // company to false.
            migrationBuilder.DropColumn(
                name: "ForceDefaultWorkTimeType",
                table: "Companies");
        }
    }
}

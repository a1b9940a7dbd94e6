/*
 * Adds a nullable nvarchar(max) "Value" column to the MedicalExamRow table when applied, and
 * removes it again when the migration is rolled back.
 */
namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Persistence.Database.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20251105083208_MedicalExamRowValuePropMigration")]
    public partial class MedicalExamRowValuePropMigration : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable with a null default, existing rows get null and need
            // no backfill.
            migrationBuilder.AddColumn<string>(
                name: "Value",
                table: "MedicalExamRow",
                type: "nvarchar(max)",
                nullable: true,
                defaultValue: null);
        }

        /// <inheritdoc />
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Rolling back drops the column together with any values stored in it.
            migrationBuilder.DropColumn(
                name: "Value",
                table: "MedicalExamRow");
        }
    }
}

/*
 * Entity Framework Core migration that adds a nullable ErpErrorMessage column of up to 1024
 * characters to HrComponentUserValue, and drops it on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <summary>
    /// Binds the migration to AppDbContext; the migration identifier sets its order among
    /// migrations.
    /// </summary>
    [DbContext(typeof(AppDbContext))]
    [Migration("20250327135148_ErpErrorMessageHrComponentUserValue")]
    public class ErpErrorMessageHrComponentUserValue : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows need no default value.
            migrationBuilder.AddColumn<string>(
                name: "ErpErrorMessage",
                table: "HrComponentUserValue",
                type: "nvarchar(1024)",
                maxLength: 1024,
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rollback discards any stored messages.
            migrationBuilder.DropColumn(
                name: "ErpErrorMessage",
                table: "HrComponentUserValue");
        }
    }
}

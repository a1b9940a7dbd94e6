/*
 * Replaces the boolean ServiceEnableSsl flag on Companies with an integer
 * ServiceSocketSecureOption and a ServiceCheckCertificateRevocation flag, copying existing
 * settings across; Down reverses this, and each direction copies values before it drops a column.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20240723110500_ServiceSecureSocketOptionsMigration")]
    public partial class ServiceSecureSocketOptionsMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Default 1 lets the non-null column fill existing rows; the UPDATE below then
            // overwrites it.
            migrationBuilder.AddColumn<int>(
                name: "ServiceSocketSecureOption",
                table: "Companies",
                type: "int",
                nullable: false,
                defaultValue: 1);

            migrationBuilder.AddColumn<bool>(
                name: "ServiceCheckCertificateRevocation",
                table: "Companies",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // For example, a row with ServiceEnableSsl = 1 gets 2, and a row with 0 gets 1.
            migrationBuilder.Sql(@"
                UPDATE Companies
                SET ServiceSocketSecureOption = IIF(ServiceEnableSsl = 1, 2, 1)
            ");

            // Must follow the UPDATE, which still reads this column.
            migrationBuilder.DropColumn(
                name: "ServiceEnableSsl",
                table: "Companies");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<bool>(
                name: "ServiceEnableSsl",
                table: "Companies",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // Only option 2 maps back to 1; any other option value becomes 0.
            migrationBuilder.Sql(@"
                UPDATE Companies
                SET ServiceEnableSsl = IIF(ServiceSocketSecureOption = 2, 1, 0)
            ");

            migrationBuilder.DropColumn(
                name: "ServiceSocketSecureOption",
                table: "Companies");

            // The revocation setting has no counterpart in the old schema, so its value is
            // discarded.
            migrationBuilder.DropColumn(
                name: "ServiceCheckCertificateRevocation",
                table: "Companies");
        }
    }
}

/*
 * Entity Framework Core migration for AppDbContext that adds a required boolean column,
 * AcceptEveryoneInvitations, to the CompanyInvitationConfig table.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20240621071212_SystemInvitationConfigMigration")]
    public partial class SystemInvitationConfigMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, the default of false fills every existing row,
            // so these rows start with the setting off; "bit" is the SQL Server column type.
            migrationBuilder.AddColumn<bool>(
                name: "AcceptEveryoneInvitations",
                table: "CompanyInvitationConfig",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }
    }
}

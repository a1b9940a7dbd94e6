/*
 * Entity Framework Core migration for AppDbContext that removes the UserId column from the
 * AcceptationPathSteps table when applied and adds it back when rolled back.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250930115152_ApplicationRolePathFinalAcceptationQueueSkipMigration")]
    public partial class ApplicationRolePathFinalAcceptationQueueSkipMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every value stored in it, so rolling back with Down
            // cannot restore them.
            migrationBuilder.DropColumn(
                name: "UserId",
                table: "AcceptationPathSteps");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The restored column is non-nullable, so each row present at rollback gets the fixed
            // default Guid, not its earlier user value.
            migrationBuilder.AddColumn<Guid>(
                name: "UserId",
                table: "AcceptationPathSteps",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));
        }
    }
}

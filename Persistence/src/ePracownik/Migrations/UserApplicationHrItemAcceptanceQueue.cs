/*
 * Entity Framework Core migration that adds a SQL Server table for queue entries tied to HR items
 * of user applications. Up creates the table, then indexes its HrItemId column. Down drops the
 * table again.
 */
namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20201211111345_UserApplicationHrItemAcceptanceQueue")]
    public partial class UserApplicationHrItemAcceptanceQueue : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Id is an identity column filled by the database. Success, FailuresCount and
            // LastProcessingStatus are all non-nullable, and the status is stored as a 16-bit
            // integer.
            migrationBuilder.CreateTable(
                name: "UserApplicationHrItemAcceptanceQueues",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn),
                    HrItemId = table.Column<int>(nullable: false),
                    Success = table.Column<bool>(nullable: false),
                    FailuresCount = table.Column<int>(nullable: false),
                    LastProcessingStatus = table.Column<short>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserApplicationHrItemAcceptanceQueues", x => x.Id);
                    // With cascade delete, removing a row from UserApplicationHrItems also removes
                    // every queue row whose HrItemId points to it.
                    table.ForeignKey(
                        name: "FK_UserApplicationHrItemAcceptanceQueues_UserApplicationHrItems_HrItemId",
                        column: x => x.HrItemId,
                        principalTable: "UserApplicationHrItems",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The index is not unique, so several queue rows may reference the same HR item.
            migrationBuilder.CreateIndex(
                name: "IX_UserApplicationHrItemAcceptanceQueues_HrItemId",
                table: "UserApplicationHrItemAcceptanceQueues",
                column: "HrItemId");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its foreign key and index, along with any queued
            // rows.
            migrationBuilder.DropTable(
                name: "UserApplicationHrItemAcceptanceQueues");
        }
    }
}

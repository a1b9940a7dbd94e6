/*
 * An EF Core migration that adds export tracking to overtime summaries. Up gives OvertimeSummaries
 * an integer ExportStatus column and creates an OvertimeSummaryExportHistories table, in which
 * each row ties one export to one summary and one user. It also indexes both foreign keys. Down
 * undoes these steps in reverse order.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210326092321_OvertimeSummaryExport")]
    public partial class OvertimeSummaryExport : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of 0 lets SQL Server add a non-null column to a table that already has
            // rows, and it gives every existing summary status 0.
            migrationBuilder.AddColumn<int>(
                name: "ExportStatus",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.CreateTable(
                name: "OvertimeSummaryExportHistories",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn),
                    ExportNumber = table.Column<string>(nullable: false),
                    OvertimeSummaryId = table.Column<int>(nullable: false),
                    ExportDate = table.Column<DateTime>(nullable: false),
                    UserId = table.Column<int>(nullable: false),
                    LogYears = table.Column<double>(nullable: false),
                    LogMonth = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_OvertimeSummaryExportHistories", x => x.Id);
                    // Deleting an overtime summary also deletes its export history rows.
                    table.ForeignKey(
                        name: "FK_OvertimeSummaryExportHistories_OvertimeSummaries_OvertimeSummaryId",
                        column: x => x.OvertimeSummaryId,
                        principalTable: "OvertimeSummaries",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a user also deletes the history rows that user recorded.
                    table.ForeignKey(
                        name: "FK_OvertimeSummaryExportHistories_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Lookups of export history by summary or by user can use these indexes instead of
            // scanning the table.
            migrationBuilder.CreateIndex(
                name: "IX_OvertimeSummaryExportHistories_OvertimeSummaryId",
                table: "OvertimeSummaryExportHistories",
                column: "OvertimeSummaryId");

            migrationBuilder.CreateIndex(
                name: "IX_OvertimeSummaryExportHistories_UserId",
                table: "OvertimeSummaryExportHistories",
                column: "UserId");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards all export history rows and every stored ExportStatus value.
            migrationBuilder.DropTable(
                name: "OvertimeSummaryExportHistories");

            migrationBuilder.DropColumn(
                name: "ExportStatus",
                table: "OvertimeSummaries");
        }
    }
}

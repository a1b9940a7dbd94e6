using Persistence.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210125184737_OvertimeCollectModel")]
    public partial class OvertimeCollectModel : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "OvertimeCollect",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn),
                    SourceId = table.Column<int>(type: "int", nullable: false),
                    DestinationId = table.Column<int>(type: "int", nullable: false),
                    UserApplicationId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_OvertimeCollect", x => x.Id);
                    table.ForeignKey(
                        name: "FK_OvertimeCollect_Overtimes_DestinationId",
                        column: x => x.DestinationId,
                        principalTable: "Overtimes",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_OvertimeCollect_Overtimes_SourceId",
                        column: x => x.SourceId,
                        principalTable: "Overtimes",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_OvertimeCollect_UserApplications_UserApplicationId",
                        column: x => x.UserApplicationId,
                        principalTable: "UserApplications",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateIndex(
                name: "IX_OvertimeCollect_DestinationId",
                table: "OvertimeCollect",
                column: "DestinationId");

            migrationBuilder.CreateIndex(
                name: "IX_OvertimeCollect_SourceId",
                table: "OvertimeCollect",
                column: "SourceId");

            migrationBuilder.CreateIndex(
                name: "IX_OvertimeCollect_UserApplicationId",
                table: "OvertimeCollect",
                column: "UserApplicationId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "OvertimeCollect");
        }
    }
}

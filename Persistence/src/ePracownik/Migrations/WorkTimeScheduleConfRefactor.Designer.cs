using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    public partial class WorkTimeScheduleConfRefactor : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "WorkTimeScheduleConfigurationElementRestrictionAttributes");

            migrationBuilder.DropTable(
                name: "WorkTimeScheduleConfigurationElementRestrictionWorkTypes");

            migrationBuilder.DropTable(
                name: "WorkTimeScheduleConfigurationElementRestrictionProjects");

            migrationBuilder.DropColumn(
                name: "FindKeys",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns");

            migrationBuilder.AlterColumn<string>(
                name: "Name",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AddColumn<int>(
                name: "DestinationModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "MemberModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                type: "int",
                nullable: true);

            migrationBuilder.CreateTable(
                name: "WorkTimeScheduleConfigurationElementRestrictionPatternDestinations",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    DictionaryValueId = table.Column<int>(type: "int", nullable: true),
                    PatternId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_WorkTimeScheduleConfigurationElementRestrictionPatternDestinations", x => x.Id);
                    table.ForeignKey(
                        name: "FK_WorkTimeScheduleConfigurationElementRestrictionPatternDestinations_HrComponentDictionaryValue_DictionaryValueId",
                        column: x => x.DictionaryValueId,
                        principalTable: "HrComponentDictionaryValue",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_WorkTimeScheduleConfigurationElementRestrictionPatternDestinations_WorkTimeScheduleConfigurationElementRestrictionPatterns_P~",
                        column: x => x.PatternId,
                        principalTable: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "WorkTimeScheduleConfigurationElementRestrictionPatternMembers",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    DictionaryValueId = table.Column<int>(type: "int", nullable: true),
                    PatternId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_WorkTimeScheduleConfigurationElementRestrictionPatternMembers", x => x.Id);
                    table.ForeignKey(
                        name: "FK_WorkTimeScheduleConfigurationElementRestrictionPatternMembers_HrComponentDictionaryValue_DictionaryValueId",
                        column: x => x.DictionaryValueId,
                        principalTable: "HrComponentDictionaryValue",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_WorkTimeScheduleConfigurationElementRestrictionPatternMembers_WorkTimeScheduleConfigurationElementRestrictionPatterns_Patter~",
                        column: x => x.PatternId,
                        principalTable: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionPatterns_DestinationModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                column: "DestinationModelId");

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionPatterns_MemberModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                column: "MemberModelId");

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionPatternDestinations_DictionaryValueId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatternDestinations",
                column: "DictionaryValueId");

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionPatternDestinations_PatternId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatternDestinations",
                column: "PatternId");

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionPatternMembers_DictionaryValueId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatternMembers",
                column: "DictionaryValueId");

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionPatternMembers_PatternId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatternMembers",
                column: "PatternId");

            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeScheduleConfigurationElementRestrictionPatterns_HrComponents_DestinationModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                column: "DestinationModelId",
                principalTable: "HrComponents",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeScheduleConfigurationElementRestrictionPatterns_HrComponents_MemberModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                column: "MemberModelId",
                principalTable: "HrComponents",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }
    }
}

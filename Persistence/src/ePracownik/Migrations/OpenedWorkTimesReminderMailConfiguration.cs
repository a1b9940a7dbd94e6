/*
 * An EF Core migration that, going up, removes the HTML template table and the nullable link from
 * WorkTimeConfigurations to it, then adds a join table pairing each work-time configuration with
 * role ids for opened-work-time reminder mails. Down undoes the steps in reverse order, but
 * recreates HtmlTemplates empty, so template rows removed by Up are not brought back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20220512120137_OpenedWorkTimesReminderMailConfiguration")]
    public partial class OpenedWorkTimesReminderMailConfiguration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The foreign key goes first because the database will not drop HtmlTemplates while
            // WorkTimeConfigurations still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeConfigurations_HtmlTemplates_OpenedWorkTimesMailReminderHtmlId",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropTable(
                name: "HtmlTemplates");

            // The index is removed before its column, since SQL Server will not drop a column that
            // an index still covers.
            migrationBuilder.DropIndex(
                name: "IX_WorkTimeConfigurations_OpenedWorkTimesMailReminderHtmlId",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropColumn(
                name: "OpenedWorkTimesMailReminderHtmlId",
                table: "WorkTimeConfigurations");

            // UsersToNotifyId is a required int here, but it is neither part of the key nor
            // covered by a foreign key.
            migrationBuilder.CreateTable(
                name: "WorkTimeConfigurationOpenedWorkTimesMailReminderRole",
                columns: table => new
                {
                    RoleId = table.Column<int>(type: "int", nullable: false),
                    UsersToNotifyId = table.Column<int>(type: "int", nullable: false),
                    WorkTimeConfigurationId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets a role appear at most once per configuration, so
                    // inserting the same pair twice fails.
                    table.PrimaryKey("PK_WorkTimeConfigurationOpenedWorkTimesMailReminderRole", x => new { x.WorkTimeConfigurationId, x.RoleId });
                    // Only the configuration side is constrained, and deleting a configuration
                    // cascades to its role rows; RoleId gets no foreign key here.
                    table.ForeignKey(
                        name: "FK_WorkTimeConfigurationOpenedWorkTimesMailReminderRole_WorkTimeConfigurations_WorkTimeConfigurationId",
                        column: x => x.WorkTimeConfigurationId,
                        principalTable: "WorkTimeConfigurations",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // RoleId is indexed separately because the key's leading column is
            // WorkTimeConfigurationId and cannot serve lookups by role.
            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeConfigurationOpenedWorkTimesMailReminderRole_RoleId",
                table: "WorkTimeConfigurationOpenedWorkTimesMailReminderRole",
                column: "RoleId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "WorkTimeConfigurationOpenedWorkTimesMailReminderRole");

            // The column comes back nullable, so existing configuration rows stay valid with null.
            migrationBuilder.AddColumn<int>(
                name: "OpenedWorkTimesMailReminderHtmlId",
                table: "WorkTimeConfigurations",
                type: "int",
                nullable: true);

            // The identity seed and increment of 1 mean the first inserted template gets Id 1.
            migrationBuilder.CreateTable(
                name: "HtmlTemplates",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Content = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_HtmlTemplates", x => x.Id);
                });

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeConfigurations_OpenedWorkTimesMailReminderHtmlId",
                table: "WorkTimeConfigurations",
                column: "OpenedWorkTimesMailReminderHtmlId");

            // The foreign key comes last because it needs both the restored column and the
            // recreated principal table; no delete action is given.
            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeConfigurations_HtmlTemplates_OpenedWorkTimesMailReminderHtmlId",
                table: "WorkTimeConfigurations",
                column: "OpenedWorkTimesMailReminderHtmlId",
                principalTable: "HtmlTemplates",
                principalColumn: "Id");
        }
    }
}

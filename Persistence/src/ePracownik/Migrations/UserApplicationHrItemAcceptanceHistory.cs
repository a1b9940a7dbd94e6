/*
 * Schema migration for the SQL Server database behind AppDbContext. It gives each HR item of a
 * user request acceptance fields and a required company, and adds a table that logs each
 * acceptance action on an item. Up adds the columns, fills the company of existing rows with raw
 * SQL, creates the history table, then adds indexes and finally the foreign keys on the item
 * table, so the company key is checked only after the backfill. Down undoes these steps in reverse
 * dependency order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201214151400_UserApplicationHrItemAcceptanceHistory")]
    public partial class UserApplicationHrItemAcceptanceHistory : Migration
    {
        /// <summary>
        /// Entity Framework Core runs this when the database is updated past this migration. The
        /// steps run in the order written, and that order matters.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing items need no value. Together with AcceptanceUserId and
            // AcceptanceStep it holds the current acceptance state of an item, and each of the
            // three starts as null.
            migrationBuilder.AddColumn<int>(
                name: "AcceptanceRoleId",
                table: "UserApplicationHrItems",
                nullable: true);

            // No maximum length is given here, unlike Step in the history table, which is capped
            // at 255 characters.
            migrationBuilder.AddColumn<string>(
                name: "AcceptanceStep",
                table: "UserApplicationHrItems",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "AcceptanceUserId",
                table: "UserApplicationHrItems",
                nullable: true);

            // Non-nullable, so existing rows get the default value. The foreign key added at the
            // end is checked against those rows, so each existing item then takes the company of
            // its request, or of the request's type where the request names none.
            migrationBuilder.AddColumn<System.Guid>(
                name: "CompanyId",
                table: "UserApplicationHrItems",
                nullable: false,
                defaultValue: new System.Guid("00000000-0000-0000-0000-000000000000"));

            // This must run after CompanyId exists and before its foreign key is added. Because
            // the joins are inner joins, only items whose request, that request's application and
            // the application's category all exist are updated; other rows keep the column
            // default. Example: if a request has a null CompanyId and its application's category
            // names a company, the item takes the category's company.
            migrationBuilder.Sql("UPDATE i SET i.[CompanyId] = COALESCE(a.[CompanyId], c.[CompanyId]) FROM [UserApplicationHrItems] i INNER JOIN [UserApplications] a ON a.[Id] = i.[UserApplicationId] INNER JOIN [Applications] d ON d.[Id] = a.[ApplicationId] INNER JOIN [ApplicationCategories] c ON c.[Id] = d.[CategoryId]");

            // Each row logs one acceptance action: when it happened, which user acted, in which
            // role, and for which HR item, with an optional status and step.
            migrationBuilder.CreateTable(
                name: "UserApplicationHrItemAcceptanceHistories",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn),
                    Date = table.Column<System.DateTime>(nullable: false),
                    UserId = table.Column<string>(nullable: false),
                    Status = table.Column<int>(nullable: true),
                    Step = table.Column<string>(maxLength: 255, nullable: true),
                    HrItemId = table.Column<int>(nullable: false),
                    RoleId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserApplicationHrItemAcceptanceHistories", x => x.Id);
                    // Cascade: deleting an HR item deletes its history rows with it.
                    table.ForeignKey(
                        name: "FK_UserApplicationHrItemAcceptanceHistories_UserApplicationHrItems_HrItemId",
                        column: x => x.HrItemId,
                        principalTable: "UserApplicationHrItems",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Restrict: a role still referenced by history rows cannot be deleted.
                    table.ForeignKey(
                        name: "FK_UserApplicationHrItemAcceptanceHistories_ApplicationRoles_RoleId",
                        column: x => x.RoleId,
                        principalTable: "ApplicationRoles",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Restrict applies to users too. UserId is required, so every history row
                    // names an existing user.
                    table.ForeignKey(
                        name: "FK_UserApplicationHrItemAcceptanceHistories_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Each foreign key column gets one index, and all of them are created before the keys
            // on the item table are added.
            migrationBuilder.CreateIndex(
                name: "IX_UserApplicationHrItems_AcceptanceRoleId",
                table: "UserApplicationHrItems",
                column: "AcceptanceRoleId");

            migrationBuilder.CreateIndex(
                name: "IX_UserApplicationHrItems_AcceptanceUserId",
                table: "UserApplicationHrItems",
                column: "AcceptanceUserId");

            migrationBuilder.CreateIndex(
                name: "IX_UserApplicationHrItems_CompanyId",
                table: "UserApplicationHrItems",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_UserApplicationHrItemAcceptanceHistories_HrItemId",
                table: "UserApplicationHrItemAcceptanceHistories",
                column: "HrItemId");

            migrationBuilder.CreateIndex(
                name: "IX_UserApplicationHrItemAcceptanceHistories_RoleId",
                table: "UserApplicationHrItemAcceptanceHistories",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_UserApplicationHrItemAcceptanceHistories_UserId",
                table: "UserApplicationHrItemAcceptanceHistories",
                column: "UserId");

            // The column is nullable, so items with no role pass this check; any value that is set
            // must name an existing role.
            migrationBuilder.AddForeignKey(
                name: "FK_UserApplicationHrItems_ApplicationRoles_AcceptanceRoleId",
                table: "UserApplicationHrItems",
                column: "AcceptanceRoleId",
                principalTable: "ApplicationRoles",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_UserApplicationHrItems_AspNetUsers_AcceptanceUserId",
                table: "UserApplicationHrItems",
                column: "AcceptanceUserId",
                principalTable: "AspNetUsers",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            // Added last, so the check runs against the backfilled company values. Restrict keeps
            // a company from being deleted while items still point to it.
            migrationBuilder.AddForeignKey(
                name: "FK_UserApplicationHrItems_Companies_CompanyId",
                table: "UserApplicationHrItems",
                column: "CompanyId",
                principalTable: "Companies",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        /// <summary>
        /// Reverts Up. Dropping the history table discards every logged acceptance, and the four
        /// dropped columns lose their data.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Foreign keys are dropped first, because SQL Server refuses to drop a column that a
            // constraint still uses.
            migrationBuilder.DropForeignKey(
                name: "FK_UserApplicationHrItems_ApplicationRoles_AcceptanceRoleId",
                table: "UserApplicationHrItems");

            migrationBuilder.DropForeignKey(
                name: "FK_UserApplicationHrItems_AspNetUsers_AcceptanceUserId",
                table: "UserApplicationHrItems");

            migrationBuilder.DropForeignKey(
                name: "FK_UserApplicationHrItems_Companies_CompanyId",
                table: "UserApplicationHrItems");

            migrationBuilder.DropTable(
                name: "UserApplicationHrItemAcceptanceHistories");

            // Indexes are removed before their columns, which SQL Server will not drop while they
            // are indexed.
            migrationBuilder.DropIndex(
                name: "IX_UserApplicationHrItems_AcceptanceRoleId",
                table: "UserApplicationHrItems");

            migrationBuilder.DropIndex(
                name: "IX_UserApplicationHrItems_AcceptanceUserId",
                table: "UserApplicationHrItems");

            migrationBuilder.DropIndex(
                name: "IX_UserApplicationHrItems_CompanyId",
                table: "UserApplicationHrItems");

            migrationBuilder.DropColumn(
                name: "AcceptanceRoleId",
                table: "UserApplicationHrItems");

            migrationBuilder.DropColumn(
                name: "AcceptanceStep",
                table: "UserApplicationHrItems");

            migrationBuilder.DropColumn(
                name: "AcceptanceUserId",
                table: "UserApplicationHrItems");

            migrationBuilder.DropColumn(
                name: "CompanyId",
                table: "UserApplicationHrItems");
        }
    }
}

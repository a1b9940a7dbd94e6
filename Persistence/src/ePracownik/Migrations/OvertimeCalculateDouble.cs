/*
 * Renames the OvertimeCollect table to OvertimeCollects and widens its two collected-hours columns
 * from int to double, so that fractional hours can be stored; it also makes Overtimes.SummaryId
 * required. Up and Down run as mirror images: each drops the table's keys, renames the table and
 * its indexes, alters columns, then rebuilds the keys under names that match the new table name.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
	[DbContext(typeof(AppDbContext))]
	[Migration("20210126154658_OvertimeCalculateDouble")]
	public partial class OvertimeCalculateDouble : Migration
	{
		/// <summary>
		/// Constraints whose names embed the old table name are removed first and recreated at the
		/// end, so every key name matches the table it belongs to.
		/// </summary>
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.DropForeignKey(
				name: "FK_OvertimeCollect_Overtimes_DestinationId",
				table: "OvertimeCollect");

			migrationBuilder.DropForeignKey(
				name: "FK_OvertimeCollect_Overtimes_SourceId",
				table: "OvertimeCollect");

			migrationBuilder.DropForeignKey(
				name: "FK_OvertimeCollect_UserApplications_UserApplicationId",
				table: "OvertimeCollect"
			);

			// The primary key is dropped and re-added rather than renamed, which frees the name
			// PK_OvertimeCollects to be created cleanly after the table is renamed.
			migrationBuilder.DropPrimaryKey(
				name: "PK_OvertimeCollect",
				table: "OvertimeCollect"
			);

			migrationBuilder.RenameTable(
				name: "OvertimeCollect",
				newName: "OvertimeCollects");

			// Indexes survive the table rename but keep their old names, so each is renamed
			// separately against the already renamed table.
			migrationBuilder.RenameIndex(
				name: "IX_OvertimeCollect_UserApplicationId",
				table: "OvertimeCollects",
				newName: "IX_OvertimeCollects_UserApplicationId");

			migrationBuilder.RenameIndex(
				name: "IX_OvertimeCollect_SourceId",
				table: "OvertimeCollects",
				newName: "IX_OvertimeCollects_SourceId");

			migrationBuilder.RenameIndex(
				name: "IX_OvertimeCollect_DestinationId",
				table: "OvertimeCollects",
				newName: "IX_OvertimeCollects_DestinationId");

			// Turning SummaryId non-nullable makes the database reject the change if any Overtimes
			// row still holds a null there.
			migrationBuilder.AlterColumn<int>(
				name: "SummaryId",
				table: "Overtimes",
				nullable: false,
				oldClrType: typeof(int),
				oldNullable: true);

			// Moving from int to double lets a value such as 1.5 collected hours be stored, where
			// an int column could only hold whole hours.
			migrationBuilder.AlterColumn<double>(
				name: "WorkHoursCollected",
				table: "OvertimeCollects",
				nullable: false,
				oldClrType: typeof(int));

			migrationBuilder.AlterColumn<double>(
				name: "HolidayHoursCollected",
				table: "OvertimeCollects",
				nullable: false,
				oldClrType: typeof(int));

			migrationBuilder.AddPrimaryKey(
				name: "PK_OvertimeCollects",
				table: "OvertimeCollects",
				column: "Id"
			);

			// Restrict refuses deletion of an Overtimes row while any collect row names it as
			// destination, whereas Cascade on SourceId removes collect rows along with their
			// source Overtimes row.
			migrationBuilder.AddForeignKey(
				name: "FK_OvertimeCollects_Overtimes_DestinationId",
				table: "OvertimeCollects",
				column: "DestinationId",
				principalTable: "Overtimes",
				principalColumn: "Id",
				onDelete: ReferentialAction.Restrict);

			migrationBuilder.AddForeignKey(
				name: "FK_OvertimeCollects_Overtimes_SourceId",
				table: "OvertimeCollects",
				column: "SourceId",
				principalTable: "Overtimes",
				principalColumn: "Id",
				onDelete: ReferentialAction.Cascade);

			migrationBuilder.AddForeignKey(
				name: "FK_OvertimeCollects_UserApplications_UserApplicationId",
				table: "OvertimeCollects",
				column: "UserApplicationId",
				principalTable: "UserApplications",
				principalColumn: "Id",
				onDelete: ReferentialAction.Restrict);
		}

		/// <summary>
		/// Reverses Up in the same order: drop keys, rename back, alter columns, then rebuild keys
		/// under the singular table name.
		/// </summary>
		protected override void Down(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.DropForeignKey(
				name: "FK_OvertimeCollects_Overtimes_DestinationId",
				table: "OvertimeCollects");

			migrationBuilder.DropForeignKey(
				name: "FK_OvertimeCollects_Overtimes_SourceId",
				table: "OvertimeCollects");

			migrationBuilder.DropForeignKey(
				name: "FK_OvertimeCollects_UserApplications_UserApplicationId",
				table: "OvertimeCollects");

			migrationBuilder.DropPrimaryKey(
				name: "PK_OvertimeCollects",
				table: "OvertimeCollects");

			// From here on, every step targets OvertimeCollect, because the table already carries
			// its old name.
			migrationBuilder.RenameTable(
				name: "OvertimeCollects",
				newName: "OvertimeCollect");

			migrationBuilder.RenameIndex(
				name: "IX_OvertimeCollects_UserApplicationId",
				table: "OvertimeCollect",
				newName: "IX_OvertimeCollect_UserApplicationId");

			migrationBuilder.RenameIndex(
				name: "IX_OvertimeCollects_SourceId",
				table: "OvertimeCollect",
				newName: "IX_OvertimeCollect_SourceId");

			migrationBuilder.RenameIndex(
				name: "IX_OvertimeCollects_DestinationId",
				table: "OvertimeCollect",
				newName: "IX_OvertimeCollect_DestinationId");

			// SummaryId becomes optional again; rows keep their current values.
			migrationBuilder.AlterColumn<int>(
				name: "SummaryId",
				table: "Overtimes",
				nullable: true,
				oldClrType: typeof(int));

			// Going back to int cannot keep fractional values, so hours such as 1.5 lose their
			// fraction on the way down.
			migrationBuilder.AlterColumn<int>(
				name: "WorkHoursCollected",
				table: "OvertimeCollect",
				nullable: false,
				oldClrType: typeof(double));

			migrationBuilder.AlterColumn<int>(
				name: "HolidayHoursCollected",
				table: "OvertimeCollect",
				nullable: false,
				oldClrType: typeof(double));

			// Keys are rebuilt only after the column types are restored, so they attach to the
			// final shape of the table.
			migrationBuilder.AddPrimaryKey(
				name: "PK_OvertimeCollect",
				table: "OvertimeCollect",
				column: "Id"
			);

			migrationBuilder.AddForeignKey(
				name: "FK_OvertimeCollect_Overtimes_DestinationId",
				table: "OvertimeCollect",
				column: "DestinationId",
				principalTable: "Overtimes",
				principalColumn: "Id",
				onDelete: ReferentialAction.Restrict);

			migrationBuilder.AddForeignKey(
				name: "FK_OvertimeCollect_Overtimes_SourceId",
				table: "OvertimeCollect",
				column: "SourceId",
				principalTable: "Overtimes",
				principalColumn: "Id",
				onDelete: ReferentialAction.Cascade);

			migrationBuilder.AddForeignKey(
				name: "FK_OvertimeCollect_UserApplications_UserApplicationId",
				table: "OvertimeCollect",
				column: "UserApplicationId",
				principalTable: "UserApplications",
				principalColumn: "Id",
				onDelete: ReferentialAction.Cascade);
		}
	}
}

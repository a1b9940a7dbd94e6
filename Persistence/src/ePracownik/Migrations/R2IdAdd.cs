/*
 * Entity Framework Core migration on HrComponentUserValue that renames ForeignId to
 * R2MedicalExamId and adds a nullable int R2Id column, with Down reversing both steps in opposite
 * order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
	/// <inheritdoc />
	[DbContext(typeof(AppDbContext))]
	[Migration("20260120090119_R2IdAdd")]
	public partial class R2IdAdd : Migration
	{
		/// <inheritdoc />
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			// A rename keeps the existing values instead of dropping and recreating the column.
			migrationBuilder.RenameColumn(
				name: "ForeignId",
				table: "HrComponentUserValue",
				newName: "R2MedicalExamId");

			// Nullable, so existing rows receive NULL and need no default value.
			migrationBuilder.AddColumn<int>(
				name: "R2Id",
				table: "HrComponentUserValue",
				type: "int",
				nullable: true);
		}

		/// <inheritdoc />
		protected override void Down(MigrationBuilder migrationBuilder)
		{
			// Down undoes Up in reverse order.
			migrationBuilder.DropColumn(
				name: "R2Id",
				table: "HrComponentUserValue");

			migrationBuilder.RenameColumn(
				name: "R2MedicalExamId",
				table: "HrComponentUserValue",
				newName: "ForeignId");
		}
	}
}

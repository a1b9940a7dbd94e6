using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
	[DbContext(typeof(AppDbContext))]
	[Migration("20230131121807_DelegationAbroadData")]
	public partial class DelegationAbroadData : Migration
	{
		/// <inheritdoc />
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.AddColumn<int>(
				name: "AbroadBreakfastCount",
				table: "DelegationTrips",
				type: "int",
				nullable: false,
				defaultValue: 0);

			migrationBuilder.AddColumn<DateTime>(
				name: "AbroadDateEnd",
				table: "DelegationTrips",
				type: "datetime2",
				nullable: true);

			migrationBuilder.AddColumn<DateTime>(
				name: "AbroadDateStart",
				table: "DelegationTrips",
				type: "datetime2",
				nullable: true);

			migrationBuilder.AddColumn<int>(
				name: "AbroadDinnerCount",
				table: "DelegationTrips",
				type: "int",
				nullable: false,
				defaultValue: 0);

			migrationBuilder.AddColumn<int>(
				name: "AbroadSupperCount",
				table: "DelegationTrips",
				type: "int",
				nullable: false,
				defaultValue: 0);

			migrationBuilder.AddColumn<TimeSpan>(
				name: "AbroadTimeEnd",
				table: "DelegationTrips",
				type: "time(0)",
				nullable: true);

			migrationBuilder.AddColumn<TimeSpan>(
				name: "AbroadTimeStart",
				table: "DelegationTrips",
				type: "time(0)",
				nullable: true);

			migrationBuilder.AddColumn<int>(
				name: "AbroadTravelTimeMode",
				table: "DelegationTrips",
				type: "int",
				nullable: false,
				defaultValue: 0);

			migrationBuilder.AddColumn<int>(
				name: "CountryId",
				table: "DelegationTrips",
				type: "int",
				nullable: true);

			migrationBuilder.AddColumn<int>(
				name: "CountryId",
				table: "DelegationTripOthers",
				type: "int",
				nullable: true);

			migrationBuilder.AddColumn<DateTime>(
				name: "SettlementDay",
				table: "Delegations",
				type: "datetime2",
				nullable: true);

			migrationBuilder.CreateIndex(
				name: "IX_DelegationTrips_CountryId",
				table: "DelegationTrips",
				column: "CountryId");

			migrationBuilder.CreateIndex(
				name: "IX_DelegationTripOthers_CountryId",
				table: "DelegationTripOthers",
				column: "CountryId");

			migrationBuilder.AddForeignKey(
				name: "FK_DelegationTripOthers_Countries_CountryId",
				table: "DelegationTripOthers",
				column: "CountryId",
				principalTable: "Countries",
				principalColumn: "Id");

			migrationBuilder.AddForeignKey(
				name: "FK_DelegationTrips_Countries_CountryId",
				table: "DelegationTrips",
				column: "CountryId",
				principalTable: "Countries",
				principalColumn: "Id");
		}

		/// <inheritdoc />
		protected override void Down(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.DropForeignKey(
				name: "FK_DelegationTripOthers_Countries_CountryId",
				table: "DelegationTripOthers");

			migrationBuilder.DropForeignKey(
				name: "FK_DelegationTrips_Countries_CountryId",
				table: "DelegationTrips");

			migrationBuilder.DropIndex(
				name: "IX_DelegationTrips_CountryId",
				table: "DelegationTrips");

			migrationBuilder.DropIndex(
				name: "IX_DelegationTripOthers_CountryId",
				table: "DelegationTripOthers");

			migrationBuilder.DropColumn(
				name: "AbroadBreakfastCount",
				table: "DelegationTrips");

			migrationBuilder.DropColumn(
				name: "AbroadDateEnd",
				table: "DelegationTrips");

			migrationBuilder.DropColumn(
				name: "AbroadDateStart",
				table: "DelegationTrips");

			migrationBuilder.DropColumn(
				name: "AbroadDinnerCount",
				table: "DelegationTrips");

			migrationBuilder.DropColumn(
				name: "AbroadSupperCount",
				table: "DelegationTrips");

			migrationBuilder.DropColumn(
				name: "AbroadTimeEnd",
				table: "DelegationTrips");

			migrationBuilder.DropColumn(
				name: "AbroadTimeStart",
				table: "DelegationTrips");

			migrationBuilder.DropColumn(
				name: "AbroadTravelTimeMode",
				table: "DelegationTrips");

			migrationBuilder.DropColumn(
				name: "CountryId",
				table: "DelegationTrips");

			migrationBuilder.DropColumn(
				name: "CountryId",
				table: "DelegationTripOthers");

			migrationBuilder.DropColumn(
				name: "SettlementDay",
				table: "Delegations");
		}
	}
}

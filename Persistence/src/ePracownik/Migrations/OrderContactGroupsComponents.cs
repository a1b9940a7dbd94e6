namespace ePracownik.Migrations
{
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using Microsoft.EntityFrameworkCore.Migrations;
	using Persistence.Database;

	[DbContext(typeof(AppDbContext))]
	[Migration("20211007100113_OrderContactGroupsComponents")]
	public partial class OrderContactGroupsComponents : Migration
	{
	}
}

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
	[DbContext(typeof(AppDbContext))]
	[Migration("20240704110103_DelegationWorkTimeTurnOfDaysMigration")]
	public partial class DelegationWorkTimeTurnOfDaysMigration : Migration
	{
	}
}

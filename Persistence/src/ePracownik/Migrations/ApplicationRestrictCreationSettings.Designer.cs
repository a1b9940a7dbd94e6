using Persistence.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations {
	#pragma warning disable IDE0022, CA1861, MA0074
	[DbContext (typeof (AppDbContext))]
	[Migration ("20220504075223_ApplicationRestrictCreationSettings")]
	public partial class ApplicationRestrictCreationSettings : Migration {
	}
	#pragma warning restore IDE0022, CA1861, MA0074
}

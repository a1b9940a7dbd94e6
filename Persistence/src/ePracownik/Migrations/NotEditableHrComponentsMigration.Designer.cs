using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
	[DbContext(typeof(AppDbContext))]
	[Migration( "20241128143725_NotEditableHrComponentsMigration" )]
	public partial class NotEditableHrComponentsMigration : Microsoft.EntityFrameworkCore.Migrations.Migration
	{
	}
}

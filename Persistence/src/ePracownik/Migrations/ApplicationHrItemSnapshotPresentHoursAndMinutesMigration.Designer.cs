#pragma warning disable IDE0300 // Simplify collection initialization
#pragma warning disable format
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

namespace ePracownik.Migrations
{
	[DbContext(typeof(AppDbContext))]
	[Migration("20240715075724_ApplicationHrItemSnapshotPresentHoursAndMinutesMigration")]
    public partial class ApplicationHrItemSnapshotPresentHoursAndMinutesMigration : Migration
    {
        public ApplicationHrItemSnapshotPresentHoursAndMinutesMigration()
        {
        }
    }
}
#pragma warning restore format
#pragma warning restore IDE0300 // Simplify collection initialization

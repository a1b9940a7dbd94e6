#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20240130111910_PresentHoursAndMinutesMigration")]
    public partial class PresentHoursAndMinutesMigration : Migration
    {
        /// <summary>
        /// EF Core creates migrations by reflection, so this public parameterless constructor must
        /// remain.
        /// </summary>
        public PresentHoursAndMinutesMigration()
        {
        }
    }
}

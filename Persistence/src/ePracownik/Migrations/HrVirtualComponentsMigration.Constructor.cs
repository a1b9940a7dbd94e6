/*
 * Attributes bind this migration to AppDbContext and give it the identifier EF Core uses to order
 * and record applied migrations.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250520130534_HrVirtualComponentsMigration")]
    public partial class HrVirtualComponentsMigration
        : Migration
    {
        /// <summary>
        /// EF Core creates migrations by reflection through a public parameterless constructor;
        /// this one does no setup.
        /// </summary>
        public HrVirtualComponentsMigration()
        {
        }
    }
}

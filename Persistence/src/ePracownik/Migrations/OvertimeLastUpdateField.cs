/*
 * Declares an Entity Framework Core migration for AppDbContext; EF Core orders migrations by the
 * identifier in the Migration attribute.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
#pragma warning disable
    [DbContext(typeof(AppDbContext))]
    [Migration("20210128182726_OvertimeLastUpdateField")]
    public partial class OvertimeLastUpdateField : Migration
    {
        /// <summary>
        /// Empty public parameterless constructor; EF Core creates migration instances through it.
        /// </summary>
        public OvertimeLastUpdateField()
        {
        }
    }
#pragma warning restore
}

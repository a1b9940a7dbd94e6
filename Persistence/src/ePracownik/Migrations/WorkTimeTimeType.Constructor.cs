/*
 * Attributes tie the WorkTimeTimeType migration to AppDbContext, so EF Core can find it and apply
 * it in order by its id.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200904173652_WorkTimeTimeType")]
    public partial class WorkTimeTimeType : Migration
    {
        /// <summary>
        /// EF Core creates migrations through reflection, so this public parameterless constructor
        /// must stay.
        /// </summary>
        public WorkTimeTimeType()
        {
        }
    }
}

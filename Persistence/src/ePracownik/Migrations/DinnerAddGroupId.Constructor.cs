/*
 * Gives the migration registered for AppDbContext by its attributes an empty public parameterless
 * constructor.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210817160906_DinnerAddGroupId")]
    public partial class DinnerAddGroupId : Migration
    {
        /// <summary>
        /// EF Core creates migration instances through a parameterless constructor, so this one
        /// must stay public.
        /// </summary>
        public DinnerAddGroupId()
        {
        }
    }
}

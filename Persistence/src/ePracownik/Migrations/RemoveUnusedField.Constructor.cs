/*
 * Declares the migration that EF Core tooling links to AppDbContext by its timestamped identifier,
 * adding only an empty constructor to the partial class.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20210720150607_RemoveUnusedField")]
    public partial class RemoveUnusedField : Migration
    {

        #region Fields
        #endregion


        #region Builders
        /// <summary>
        /// Public and parameterless, so EF Core can create the migration by reflection.
        /// </summary>
        public RemoveUnusedField()
        { }
        #endregion
    }
}

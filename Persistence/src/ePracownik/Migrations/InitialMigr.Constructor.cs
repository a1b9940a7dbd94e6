/*
 * Gives this Entity Framework Core migration class an explicit public parameterless constructor.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    public partial class InitialMigr : Migration
    {
        /// <summary>
        /// The empty body adds no setup beyond the implicit Migration base constructor.
        /// </summary>
        public InitialMigr() 
        { }
    }
}

/*
 * Supplies the partial WorkTimeToleranceConfiguration migration with an explicit, empty public
 * constructor.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    public partial class WorkTimeToleranceConfiguration
        : Migration
    {
        /// <summary>
        /// EF Core instantiates migrations through a public parameterless constructor, so keep it
        /// argument-free.
        /// </summary>
        public WorkTimeToleranceConfiguration()
        {

        }
    }
}

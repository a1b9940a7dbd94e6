/*
 * Gives the EF Core migration for AppDbContext, identified by the Migration attribute, an explicit
 * empty constructor.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20221024164357_ApplicationHrItem")]
    public partial class ApplicationHrItem : Migration
    {
        /// <summary>
        /// Adds no work beyond the base Migration constructor; EF Core tooling creates migrations
        /// through a public parameterless constructor.
        /// </summary>
        public ApplicationHrItem()
        {
        }
    }
}

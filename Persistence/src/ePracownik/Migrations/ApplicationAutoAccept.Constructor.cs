/*
 * Tags this migration with AppDbContext and its migration identifier so EF Core can find and apply
 * it.
 */
using Persistence.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201102121309_ApplicationAutoAccept")]
    public partial class ApplicationAutoAccept : Migration
    {
        /// <summary>
        /// EF Core creates migrations through a public parameterless constructor.
        /// </summary>
        public ApplicationAutoAccept()
        {
        }
    }
}

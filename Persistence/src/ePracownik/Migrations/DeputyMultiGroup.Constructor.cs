/*
 * Declares DeputyMultiGroup as an Entity Framework Core migration for AppDbContext, identified by
 * the id in its Migration attribute.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20260613102829_DeputyMultiGroup")]
    public partial class DeputyMultiGroup : Migration
    {
        /// <summary>
        /// The body is empty, so creating the migration sets no state of its own.
        /// </summary>
        public DeputyMultiGroup()
        {
        }
    }
}

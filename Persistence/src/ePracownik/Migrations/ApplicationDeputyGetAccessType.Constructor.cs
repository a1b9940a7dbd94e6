/*
 * Gives the Entity Framework Core migration class ApplicationDeputyGetAccessType an explicit,
 * empty public parameterless constructor.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    public partial class ApplicationDeputyGetAccessType : Migration
    {
        /// <summary>
        /// The empty body adds no setup beyond the implicit base Migration constructor call.
        /// </summary>
        public ApplicationDeputyGetAccessType()
        {
        }
    }
}

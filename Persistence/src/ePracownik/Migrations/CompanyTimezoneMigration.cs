    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;

    #nullable disable

    namespace ePracownik.Migrations
    {
        /// <inheritdoc />
        [DbContext(typeof(AppDbContext))]
        [Migration("20240327092642_CompanyTimezoneMigration")]
        public partial class CompanyTimezoneMigration : Migration
        {
        }
    }

/*
 * Declares an empty public parameterless constructor for the partial Migration subclass.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    public partial class MigrationHelper : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        public MigrationHelper()
        {
        }
    }
}

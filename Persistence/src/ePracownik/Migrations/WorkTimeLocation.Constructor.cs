/*
 * Gives the partial WorkTimeLocation migration an explicit empty public parameterless constructor.
 */
namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;

    public partial class WorkTimeLocation : Migration {
        public WorkTimeLocation() {}
    }
}

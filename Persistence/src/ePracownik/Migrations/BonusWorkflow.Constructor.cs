/*
 * Gives the BonusWorkflow Entity Framework Core migration an empty public parameterless
 * constructor.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    public partial class BonusWorkflow : Migration
    {
        public BonusWorkflow()
        {
        }
    }
}

using Persistence.Database;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20220308124927_DeputyIgnoreAbsenceValidation")]
    public partial class DeputyIgnoreAbsenceValidation : Migration
    {
    }
}

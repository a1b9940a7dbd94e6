using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Nullable = System.Nullable;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20230830105305_DelegationCommutingExpensesMigration")]
    public partial class DelegationCommutingExpensesMigration : Migration
    {
    }
}

#pragma warning disable 1591

namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;

    public partial class AdditionalCurrencySelectDelegationTrip : Migration
    {
    }
}

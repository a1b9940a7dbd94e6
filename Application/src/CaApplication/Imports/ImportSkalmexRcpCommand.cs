/*
 * Defines the Skalmex import request and the row type its records are read into. The request
 * carries a connection string and the last synchronization. It is answered with work-time rows and
 * the key for the next run. SkalmexRcpRow keeps its property names exactly as they stand, so code
 * that fills rows by column name depends on them.
 */
using Application.Core.BackgroundTasks;
using Application.Core.Repositories.Calendar;
using Dapper;
using Domain.WorkTimes;
using MediatR;
using Microsoft.Data.SqlClient;

namespace Application.CaApplication.Imports;

public class ImportSkalmexRcpCommand : IRequest<(ICollection<IBackgroundWorkTimeModel>, string)>
{
    public ImportSkalmexRcpCommand(string connectionString, WorkTimeImport lastSynchronization)
    {
        ConnectionString = connectionString;
        LastSynchronization = lastSynchronization;
    }

    public string ConnectionString { get; set; }
    
    public WorkTimeImport LastSynchronization { get; set; }
}

public class SkalmexRcpRow
{
    public int zd_Id { get; set; }

    public Guid zd_Karta { get; set; }

    public DateTime zd_Czas { get; set; }

    public int zd_IdPracownik { get; set; }

    public int zd_IdTyp { get; set; }

    public int zd_IdCzytnik { get; set; }

    public int zd_Dodano { get; set; }

    public int zd_Przekaznik { get; set; }

    public string cz_NumerSeryjny { get; set; }
}

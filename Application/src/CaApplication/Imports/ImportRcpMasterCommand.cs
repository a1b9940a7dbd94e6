/*
 * Defines the RCP Master import request and the row shape its data is read into. The request
 * carries an optional connection string and the last synchronization. It is answered with
 * work-time rows and the key to keep for the next run.
 */
using System.Collections.Generic;
using Application.Core.Repositories.Calendar;
using Domain.WorkTimes;
using MediatR;

namespace Application.CaApplication.Imports
{
    public class ImportRcpMasterCommand : IRequest<(ICollection<IBackgroundWorkTimeModel>, string)>
    {
        public ImportRcpMasterCommand(string connectionString, WorkTimeImport lastSynchronization)
        {
            ConnectionString = connectionString;
            LastSynchronization = lastSynchronization;
        }

        public string ConnectionString { get; set; }

        public WorkTimeImport LastSynchronization { get; set; }
    }

    public class RcpMasterRow
    {
        public int Id { get; set; }

        public int EmployeeId { get; set; }

        public string CardNumber { get; set; }

        public DateTime LoggedOn { get; set; }

        public int Code { get; set; }

        public int TerminalId { get; set; }

        public bool Deleted { get; set; }
    }
}

/*
 * Dinner import payload: a month and year plus spreadsheet rows, each with a name, card value,
 * supplement and subsidy as decimals.
 */
using System;
using System.Collections.Generic;

namespace Application.Controllers.Resources
{
    public class DinnerExcelImportResource
    {
        public string Name { get; set; }

        public string RcpCard { get; set; }

        public decimal Supplement { get; set; }

        public decimal Subsidy { get; set; }
    }
    public class DinnerImportResource
    {
        public int Month { get; set; }
        public int Year { get; set; }
        public IList<DinnerExcelImportResource> Data { get; set; }

        /// <summary>
        /// Month + 1 treats Month as zero-based. Month 0 gives the first of January of Year and
        /// Month 11 the first of December; Month 12 or more makes DateTime throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public DateTime GetStartDate()
        {
            return new DateTime(Year, Month + 1, 1);
        }

        public DinnerImportResource()
        {
            Data = new List<DinnerExcelImportResource>();
        }
    }
}

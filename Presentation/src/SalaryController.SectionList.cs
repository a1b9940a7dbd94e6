/*
 * Lists one company's salary configuration sections of a given type. It also defines the order
 * choices that PayslipFilter.Order takes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Application.Core.Services;
using Domain.SalaryConfigurations;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;

namespace Presentation.Controllers
{
    public partial class SalaryController : CoreController
    {
        public enum PayslipOrder
        {
            /// <summary>
            /// The explicit values fix the number behind each order choice, so reordering the
            /// members would not change them.
            /// </summary>
            Base = 0,
            Tax = 1,
            Zus = 2
        }
        
        [HttpGet("configuration/list/{type}")]
        public async Task<IActionResult> List(SalaryConfigurationType type)
        {
            // The filters and the projection run in the database, returning only Id, Title and
            // SubTitle. A type with no sections gives an empty list, not a 404.
            var result = await _context.SalaryConfigurationSections
                .Where(c => c.Type == type)
                .Where(c => c.CompanyId == GuidCompanyId)
                .Select(c => new { c.Id, c.Title, c.SubTitle })
                .ToListAsync();
            return Ok(result);
        }
    }
}

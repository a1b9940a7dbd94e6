/*
 * Loads the layout of one salary configuration section as columns holding rows holding elements,
 * with each level sorted by its Order value, and returns it as JSON. Access requires the CanSalary
 * policy, and the data comes from the shared _context database context.
 */
using Application.Core.Authorization;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Security.Claims;
using Microsoft.EntityFrameworkCore;
using Domain.SalaryConfigurations;
using Domain.Enums;
using Domain;

namespace Presentation.Controllers
{
    [Authorize(Policy = AuthRoles.CanSalary)]
    public partial class SalaryController : CoreController
    {
        /// <summary>
        /// The sectionId is bound from the request; a section with no columns yields an empty list
        /// with status 200, not a not-found result.
        /// </summary>
        [HttpGet("GetConfigGrid")]
        public async Task<IActionResult> GetConfigGrid(int sectionId)
        {
            // The whole tree is projected in one query. A null Flex becomes 0, and Name is filled
            // only when the element links to an HR component, otherwise null.
            var columns = await _context.SalaryConfigurationColumns
                .Where(c => c.SalaryConfigurationSectionId == sectionId)
                .Select(c => new
                {
                    c.Id,
                    c.Order,
                    Flex = c.Flex ?? 0,
                    Rows = c.Rows
                        .Select(row => new
                        {
                            row.Id,
                            row.Title,
                            row.Discriminator,
                            row.Order,
                            Elements = row.Elements
                                .Select(el => new
                                {
                                    el.Id,
                                    el.Order,
                                    el.Type,
                                    Flex = el.Flex ?? 0,
                                    el.HideZeroValues,
                                    el.HrComponentId,
                                    el.ParentId,
                                    el.CalculateType,
                                    Name = el.HrComponentId != null
                                        ? el.HrComponent.Name
                                        : null
                                })
                                .OrderBy(o => o.Order)
                                .ToList()
                        })
                        .OrderBy(o => o.Order)
                        .ToList()
                })
                .OrderBy(o => o.Order)
                .ToListAsync();

            // The anonymous property names form the JSON contract, so renaming them changes what
            // clients receive.
            return Ok(columns);
        }
    }
}

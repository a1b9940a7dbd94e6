/*
 * Covers three admin endpoints (reordering row elements, renaming a section, deleting a section)
 * and the request and response models used across the controller. Each endpoint looks up its
 * target only within the caller's company, so an id from another company acts like a missing one:
 * the reorder skips it and the update or delete returns NotFound. The models carry validation
 * attributes, which the endpoints check through ModelState before writing.
 */
using Application.Abstractions;
using Application.Core.Authorization;
using Application.Core.Helpers;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.Hr;
using Domain.SalaryConfigurations;
using DevExtreme.AspNet.Data.ResponseModel;
using Hangfire;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;

namespace Presentation.Controllers
{
    public partial class SalaryController : CoreController
    {
        /// <summary>
        /// Only elements reachable from the caller's company sections are loaded, so foreign ids in
        /// the list never reach OrderList. An empty list loads nothing, and the save then has
        /// nothing to write.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpPut("configuration/element/order")]
        public async Task<IActionResult> UpdateElementOrder([FromBody] List<int> ids)
        {
            (await CompanyElements().Where(c => ids.Contains(c.Id)).ToListAsync()).OrderList(ids);

            await _context.SaveChangesAsync();

            return Ok();
        }


        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpPut("configuration/section")]
        public async Task<IActionResult> UpdateSection([FromBody] PutSectionModel model)
        {
            // ModelState carries the [StringValidator] results for Title and Subtitle, and any
            // failure is returned as one message.
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState.GetMessage());
            }
            // Matching on CompanyId as well as Id makes another company's section look missing, so
            // the request returns 404 rather than 403.
            var section = await _context.SalaryConfigurationSections.FirstOrDefaultAsync(section =>
                                                                               section.Id == model.Id && section.CompanyId == GuidCompanyId);

            if (section is null)
            {
                return NotFound();
            }

            // Only the title and subtitle change. The Type inherited from PostSectionModel is
            // ignored here, so a section cannot move to another configuration type.
            section.Title = model.Title;
            section.SubTitle = model.Subtitle;

            await _context.SaveChangesAsync();

            return Ok();
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpDelete("configuration/section/{id}")]
        public async Task<IActionResult> DeleteSection(int id)
        {
            // The delete uses the same company-scoped lookup as the update, so a foreign id gives
            // NotFound and nothing is removed.
            var section = await _context.SalaryConfigurationSections.FirstOrDefaultAsync(c => c.Id == id && c.CompanyId == GuidCompanyId);

            if (section is null)
            {
                return NotFound();
            }

            _context.Remove(section);

            await _context.SaveChangesAsync();

            return Ok();
        }

        /// <summary>
        /// Result of MapPayroll for one element. Value holds either the aggregated payroll number
        /// or the HR element's own value.
        /// </summary>
        public class UserHrElementValue
        {
            public int? ElementId { get; set; }
            public int? ParentId { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// Grid row for one element over a year: one string per month plus a numeric Total.
        /// </summary>
        public class UserHrElementValueDataSource
        {
            public ComponentValueType ValueType { get; set; }
            public string DecimalPipe { get; set; }
            public bool HideZeroValues { get; set; }
            public bool Procent { get; set; }
            public bool Currency { get; set; }
            public Guid Id { get; set; }
            public int RowId { get; set; }
            public string Name { get; set; }
            public string January { get; set; }
            public string February { get; set; }
            public string March { get; set; }
            public string April { get; set; }
            public string May { get; set; }
            public string June { get; set; }
            public string July { get; set; }
            public string August { get; set; }
            public string September { get; set; }
            public string October { get; set; }
            public string November { get; set; }
            public string December { get; set; }
            public double? Total { get; set; }
        }

        /// <summary>
        /// Shared by GetPayslipList, which reads UserId, Type, Date and Order, and by GetPeriods,
        /// which reads CompanyStructureId and ElementId.
        /// </summary>
        public class PayslipFilter
        {
            public string UserId { get; set; }
            public SalaryConfigurationType Type { get; set; }
            public UnixTimestamp Date { get; set; }
            public PayslipOrder Order { get; set; }
            public List<string> Periods { get; set; }
            public int? CompanyStructureId { get; set; }
            public int ElementId { get; set; }

            /// <summary>
            /// Periods starts as an empty list, so a filter built through this constructor never
            /// has a null Periods.
            /// </summary>
            public PayslipFilter()
            {
                Periods = new List<string>();
            }
        }

        /// <summary>
        /// Item returned by GetPayslipList. Id joins the payroll id and the period date, e.g.
        /// "7;20240301"; Month is that period's month.
        /// </summary>
        public class OrderedPeriod
        {
            public string Id { get; set; }
            public string Value { get; set; }
            public int Month { get; set; }
        }

        public class PostColumnModel
        {
            public int SectionId { get; set; }
        }

        /// <summary>
        /// A Flex of 0 is stored as null by ChangeColumnFlex and ChangeElementFlex.
        /// </summary>
        public class ChangeFlexModel
        {
            public int Id { get; set; }
            public short Flex { get; set; }
        }

        /// <summary>
        /// Discriminator is stored as sent. A row of "YearTable" makes GetPayslipList load every
        /// period of the chosen year.
        /// </summary>
        public class PostRowModel
        {
            public int ColumnId { get; set; }
            public string Discriminator { get; set; }

            [StringValidator]
            public string Title { get; set; }
        }
        public class PostSectionModel
        {
            [StringValidator]
            public string Title { get; set; }
            [StringValidator]
            public string Subtitle { get; set; }
            public SalaryConfigurationType Type { get; set; }
        }
        public class PutSectionModel : PostSectionModel
        {
            public int Id { get; set; }
        }
        /// <summary>
        /// ElementId is stored as the element's HrComponentId. CalculateType selects the
        /// aggregation that MapPayroll applies to cached payroll values.
        /// </summary>
        public class PostElementModel
        {
            public int RowId { get; set; }
            public int? ElementId { get; set; }
            public int? ParentId { get; set; }
            public bool HideZeroValues { get; set; }
            public SalaryConfigurationRowElementType Type { get; set; }
            public CalculateType CalculateType { get; set; }
        }
        /// <summary>
        /// ToggleElementVisibility reads only Id from this model; UpdateElement applies every field
        /// except RowId.
        /// </summary>
        public class UpdateElementModel : PostElementModel
        {
            public int Id { get; set; }
        }
        /// <summary>
        /// Carries a new title for the row with RowId, used by UpdateTitle.
        /// </summary>
        public class UpdateRow
        {
            public int RowId { get; set; }
            [StringValidator]
            public string Title { get; set; }
        }
    }
}

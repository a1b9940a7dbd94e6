// Left out of the build: members of the first commit's WizardManager.cs written against a model this program
// doesn't have (types, sets and services no file declares); the built pieces implement what they did
// with the present model. See the README's list of files left out.
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.CoreExtensions;
using Application.Core;
using Application.Core.Builders.PayrollModel;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Models;
using Application.Core.IErpTestService;
using Application.Core.Repositories.File;
using Application.Core.Repositories.Job;
using Application.Core.Solid.WizardEntities;
using Application.DomainExtensions;
using AutoMapper;
using Azure;
using Domain;
using Domain.Abstractions;
using Domain.Application;
using Domain.ApplicationModel;
using Domain.Company;
using Domain.Enums;
using Infrastructure.Repositories.Payroll;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using System.Threading.Tasks;
using User = Domain.ApplicationUser;
using UpdateEventTypeValueHelper = Infrastructure.Managers.UpdateEventTypeValueHelper;
using ModelElement = Domain.Model;
using Application.ExcelExport;
using Infrastructure.Repositories.Payroll.Abstractions;
using Microsoft.AspNetCore.Mvc;
using Domain.PayrollModel;
using Application.Core.Providers;

namespace Infrastructure.Managers
{
public partial class WizardManager
{

        /// <summary>
        /// Model has to be balanced! Else error will occure.
        /// </summary>
        private List<GroupedTemplateDto> ConvertTemplatesToGroupDtoList(List<HrTemplate>? templates, Wizard wizard)
        {
            // A null template list yields an empty list, which is also where the recursion over
            // Components stops.
            if (templates == null)
                return new();
            
            // Each template becomes a DTO with its fields carried over, and its Components are
            // turned into DTOs by this same method, so nesting is kept level by level.
            List<GroupedTemplateDto> result = templates.Select(item => new GroupedTemplateDto
            {
                Templates = ConvertTemplatesToGroupDtoList(item.Components, wizard) ?? new(),
                ErpId = item.ErpId,
                GroupName = item.GroupName,
                ValueType = item.ValueType,
                ContractName = item.ContractName,
                Currency = item.Currency,
                DecimalPipe = item.DecimalPipe,
                DocumentName = item.DocumentName,
                JobName = item.JobName,
                Private = item.Private,
                Required = item.Required,
                Roles = item.Roles,
                Tag = item.Tag,
                Unique = item.Unique,
                Visible = item.Visible,
                AvailableValues = item.AvailableValues,
                VisibleInContactList = item.VisibleInContactList,
                VisibleInUserDetails = item.VisibleInUserDetails,
                IsExpanded = item.IsExpanded,
                DictionaryType = item.DictionaryType,
                IsLockedController = item.IsLockedController
            }).ToList();

            // These are the ERP ids of the company's HR component models; each of them marks one
            // DTO of this level as existing.
            List<int> hrModelComponentsErpIds = appDbContext.HrComponentModels
                .Where(c => c.CompanyId == wizard.CompanyId)
                .Select(c => c.Erp_Id)
                .ToList();

            // Only event definitions that are not disabled and are marked visible in the wizard
            // count here.
            List<int> hrEventComponentsErpIds = appDbContext.HrEventDefinitions
                .Where(c => !c.Disabled && (bool)c.WizardVisible! && c.CompanyId == wizard.CompanyId)
                .Select(c => c.ErpId)
                .ToList();

            foreach (var item in hrModelComponentsErpIds)
            {
                // Single throws unless exactly one DTO at this level has the id. For example, ids
                // [5, 7] need DTOs with ErpId 5 and 7, each listed once.
                result.Single(x => x.ErpId == item).Exists = true;
            }

            foreach (var item in hrEventComponentsErpIds)
            {
                // The same exactly-once rule holds for event definition ids. An id found in both
                // sets marks the same DTO twice, which changes nothing.
                result.Single(x => x.ErpId == item).Exists = true;
            }

            return result;
        }


        private async Task<Domain.HrComponentModel?> CreateHrModelByElement(Guid companyId, int? elementId)
        {
            // Without an element id nothing is looked up or stored.
            if (!elementId.HasValue) 
                return null;

            // An event definition with this ERP id is looked up first and turned into a component
            // model for the company.
            Domain.HrComponentModel? definition = (await appDbContext.HrEventDefinitions.FirstOrDefaultAsync(d => d.ErpId == elementId))?.CreateHrComponentModel(companyId);
            // A model element with the same ERP id is queried too, even when a definition was
            // already found.
            Domain.HrComponentModel? element = (await appDbContext.ModelElements.FirstOrDefaultAsync(d => d.Erp_Id == elementId))?.CreateHrComponentModel(companyId);

            // The definition wins over the model element. When neither exists,
            // ElementNotFoundException carries the id.
            Domain.HrComponentModel model = definition ?? element ?? throw new ElementNotFoundException(elementId.Value);
            
            // The new component is handed to cmpRep before it is returned, so callers get the
            // instance that was added.
            await cmpRep.AddAsync(model);
            return model;
        }

}
}

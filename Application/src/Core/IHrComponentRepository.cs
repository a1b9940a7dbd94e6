/*
 * Repository contract for HR component models and their virtual children, attributes and grouped
 * elements. It also covers contact module groups and component inclusion, posting to the ERP,
 * value lookup for a user on a date, default employee roles, and notification element briefs with
 * coloring.
 */
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core.Exceptions;
using Application.Core.Models;
using Application.Core.Repositories.Hr;
using Domain;
using Domain.ApplicationModel;
using Domain.ToRemove;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace Application.Core
{
    public interface IHrComponentRepository
    {
        /// <summary>
        /// Returns the parent component and reports an index through the out parameter; parentId is
        /// nullable.
        /// </summary>
        HrComponentModel GetHrComponentParent(HrComponentModel child, int? parentId, out int parentIndex);
        Task<HrComponentModel> GetHrComponentFromDb(int? id);
        Task<(DateTime?, DateTime?)> GetGroupedElementDates(int parentId, string userId);
        Task<List<int>> GetAttributeIds(int groupedElementId);
        /// <summary>
        /// Synchronous access check over the requesting and owning user ids, element id, optional
        /// parent id and company.
        /// </summary>
        bool HasAccessToElementValues(string requestedUserId, string elementUserId, int elementId, int? parentId, Guid companyId);
        Task<int> GetGroupIdByNameCreateIfNotExists(Guid companyId, string name);
        Task<bool> IsElementAddedToContactModule(int id);
        Task<List<HrShortElementModel>> GetAttributes(int parentId);
        Task<List<HrShortElementModel>> GetGroupedElements(Guid companyId);
        Task<ICollection<HrComponentModelResource>> GetAllComponents(Guid companyId, bool includeAttributes);
        Task<HrComponentModelResource> GetComponentById(int id);
        Task<HrComponentModel> FindById(int id, bool includeUsers = false);
        Task<bool> Update(UpdateHrComponentViewModel source, HrComponentModel target);
        Task<HrComponentModel> Create(CreateHrComponentViewModel model, string companyId);
        /// <summary>
        /// Creates a virtual component bound to hrComponentModelId, with an optional attribute
        /// parent id.
        /// </summary>
        Task<HrComponentVirtualModel> CreateVirtual(CreateHrComponentViewModel model, int hrComponentModelId,
            string companyId, int? attributeParentId);
        void Remove(HrComponentModel component);
        Task<ICollection<HrComponentGroupDto>> GetHrGroups(Guid companyId);
        Task<HrComponentContactGroup> FindHrGroupById(int id);
        void RemoveHrGroup(HrComponentContactGroup group);
        Task<HrComponentContactGroup> CreateHrGroup(string name, Guid companyId);
        Task<HrComponentContact> IncludeHrComponent(HrComponentModel hrComponent, int groupId);
        Task ExcludeHrComponent(HrComponentModel hrComponent);
        /// <summary>
        /// The only option, withSaveChangesAsyncAndUsersCacheUpdate, defaults to false, so callers
        /// must opt in.
        /// </summary>
        Task PostToErp(Company company, bool withSaveChangesAsyncAndUsersCacheUpdate = false);
        /// <summary>
        /// Identifies a value by user, company, grouped element id and attribute element id as of
        /// dateToCheck, and returns it as a string.
        /// </summary>
        Task<string> GetHrComponentValue(string userId, Guid companyId, int hrGrouppedElementId, int hrAttributeElementId, DateTime dateToCheck);
        Task AddDefaultEmployeeRole(HrComponentModel component, ApplicationRoleHrComponentModelSource source);
        /// <summary>
        /// Its items are of the same ElementDateBrief type that ColorSpecifiedProp takes.
        /// </summary>
        List<Application.CaApplication.HrComponent.Dto.ElementDateBrief> GetElementString(string userId, HrComponentNotification notification);
        /// <summary>
        /// Takes groupedData by ref, so the caller's variable itself can be reassigned, not only
        /// its contents.
        /// </summary>
        void ColorSpecifiedProp(ref GroupedData groupedData, Application.CaApplication.HrComponent.Dto.ElementDateBrief elementBrief, string color);
    }
}

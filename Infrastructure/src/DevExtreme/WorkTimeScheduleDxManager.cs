/*
 * Builds DevExtreme column definitions for work-time schedules from the schedule configuration
 * sent through MediatR. It also turns stored schedule rows into dynamic objects. Both sides name
 * fields "property" plus the element id, which is how a row's values line up with their columns.
 * Columns can be disabled by the roles a user holds in the company and prefilled with another
 * user's default values. Schedule rows are first projected in the database query and then mapped
 * in memory.
 */
using Application.CaApplication.WorkTimeScheduleConfigurations.Queries.GetWorkTimeScheduleConfiguration;
using Application.Core.Container;
using Application.Core.Solid.DynamicColumns;
using Application.Core.Solid.WorkTimeSchedule;
using Domain.WorkTimes;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Application.DomainExtensions;
using Application.Abstractions;

namespace Infrastructure.DevExtreme;

internal sealed class WorkTimeScheduleDxManager : IWorkTimeScheduleDxManager
{
    private IMyDynamicObjectService _dynamicObjectService;
    private ICache _cache;
    private ISender _mediator;
    private IAppDbContext _context;
    /// <summary>
    /// Prefix for every field name. Rows and columns both use it, so changing it affects both.
    /// </summary>
    private readonly string _propName;
    /// <summary>
    /// Key of the row id in each dynamic object. It cannot clash with element fields, because those
    /// always begin with the prefix.
    /// </summary>
    private readonly string _idPropName;

    public WorkTimeScheduleDxManager(IMyDynamicObjectService dynamicObjectService, ICache cache,
        ISender mediator,
        IAppDbContext context)
    {
        _dynamicObjectService = dynamicObjectService;
        _cache = cache;
        _mediator = mediator;
        _context = context;
        _propName = "property";
        _idPropName = "id";
    }

    public async Task<List<DynamicDxColumn>> GetDxColumns(Guid companyId, string? userIdToCheckRoles = null, string? userIdToGetDefaultValues = null)
    {
        var configuration = await _mediator.Send(new GetWorkTimeScheduleConfigurationQuery());
        // With no configuration or no elements, no columns are built and no user lookups happen.
        if (configuration == null || configuration.Elements.Count == 0)
        {
            return new List<DynamicDxColumn>();
        }

        var userRoleIds = new List<int>();
        // Roles are collected only when a user is given for role checks. Otherwise userRoleIds
        // stays empty and no column is disabled.
        if (userIdToCheckRoles != null)
        {
            var user = _cache.Find(userIdToCheckRoles);

            userRoleIds.AddRange(user.GetUserRoles(companyId).Select(c => c.Id).ToList());
        }

        var defaultValuesUser = userIdToGetDefaultValues != null ? _cache.Find(userIdToGetDefaultValues) : null;

        var results = new List<DynamicDxColumn>(configuration.Elements.Count);
        foreach (var element in configuration.Elements)
        {
            int? dictionaryValueKey = null;
            // The default is read for today's date. When the element resolves to a dictionary
            // entry, dictionaryValueKey is set through the out parameter.
            string? defaultValue = defaultValuesUser?.GetElementValue(companyId, DateTime.Today, element.DefaultValueElementId, element.DefaultValueParentId, out dictionaryValueKey);

            var column = new DynamicDxColumn()
            {
                Disabled = userIdToCheckRoles != null && !element.Roles.Any(r => userRoleIds.Contains(r.Id) && r.Source == Domain.ApplicationModel.ApplicationRoleHrComponentModelSource.SchedulerAccessRole),
                Caption = element.ElementName,
                TimeValidate = element.TimeValidate,
                FieldName = GetFieldName(element.ElementId.GetValueOrDefault()),
                HrComponentId = element.ElementId,
                ValueType = element.ValueType,
                Optional = element.Optional,
                AllowQuickDictElementAdd = element.AllowQuickDictElementAdd,
                DefaultValue = dictionaryValueKey.HasValue ? dictionaryValueKey.Value : defaultValue,
                DictionaryValues = element.DictionaryValues.Where(d => !d.Hide).Select(d => new CustomKeyValuePair()
                {
                    Key = d.Id,
                    Value = d.Value,
                    Shortcut = d.ElementShortcut,
                    ErpId = d.ErpId,
                    Description = d.Description,
                }).ToList()
            };

            // The key from GetElementValue is compared with ErpId, not with Id. Example: a key of
            // 15 that matches a visible entry with ErpId 15 and Id 3 makes the default 3. With no
            // match, the default stays 15.
            if (dictionaryValueKey != null)
            {
                var item = column.DictionaryValues.FirstOrDefault(val => val.ErpId != null && val.ErpId == dictionaryValueKey.Value);
                if (item != null)
                {
                    column.DefaultValue = item.Key;
                }
            }

            results.Add(column);
        }

        return results;
    }

    public async Task<int?> GetTimeValidatingComponentId(Guid companyId)
    {
        var configuration = await _mediator.Send(new GetWorkTimeScheduleConfigurationQuery());

        // Returns the element id of the first element that validates time. It returns null when
        // there is no configuration or no such element.
        return configuration?.Elements.FirstOrDefault(x => x.TimeValidate)?.ElementId;
    }

    public async Task<ICollection<object>> MapToDxModel(int workTimeId)
    {
        // The projection runs in the query, so only the id and the value fields are loaded.
        // DictionaryValue is read through the navigation inside the same query.
        var schedulesQueryable = _context.WorkTimeSchedules
            .Where(x => x.WorkTimeId == workTimeId)
            .Select(x => new WorkTimeScheduleDxManagerViewModel()
            {
                Id = x.Id,
                Values = x.Values.Select(v => new WorkTimeScheduleDxManagerSubValueViewModel()
                {
                    Value = v.Value,
                    DictionaryId = v.HrComponentDictionaryValueId,
                    ElementId = v.HrComponentModelId,
                    DictionaryValue = v.HrComponentDictionaryValue.Value
                }).ToList()
            });

        var viewModels = await schedulesQueryable.ToListAsync();

        // Mapping to dynamic objects happens only after the rows are in memory.
        return viewModels.Select(MapWorkTimeScheduleToDynamicObject).ToList();
    }

    private object MapWorkTimeScheduleToDynamicObject(WorkTimeScheduleDxManagerViewModel workTimeSchedule)
    {
        var values = new Dictionary<string, object>()
        {
            { _idPropName, workTimeSchedule.Id }
        };

        foreach (var sub in workTimeSchedule.Values)
        {
            // A value without an element id falls back to element 0 and becomes "property0".
            string fieldName = GetFieldName(sub.ElementId.GetValueOrDefault());

            // A value that references a dictionary entry stores the entry id instead of its raw
            // text, which matches the Key the columns use for dictionary values.
            if (sub.DictionaryId.HasValue)
            {
                values.Add(fieldName, sub.DictionaryId.Value);
                continue;
            }

            // Add throws if two values of one schedule map to the same field name.
            values.Add(fieldName, sub.Value!);
        }

        var dynamicObj = _dynamicObjectService.GetDynamicObject(values);
        return dynamicObj.ToObject();
    }

    private string GetFieldName(int elementId)
    {
        return _propName + elementId;
    }
}

/*
 * Adds the child components named by wizard template resources to contact groups named after those
 * resources, within the wizard's company. It collects the requested element ids and expands them
 * with template children. It creates or fetches the groups, then loads existing contacts,
 * components and roles. Each child component and its template children are updated through
 * UpdateComponent, and a new contact is queued with the next free order in its group. All queued
 * contacts are saved in one batch, and the structure and contact cache is reloaded only when
 * something was added.
 */
using Application.Controllers.Resources;
using Application.Core.Solid.WizardEntities;
using AutoMapper;
using Domain;
using Microsoft.EntityFrameworkCore;
using Persistence;
using static Application.Core.Solid.WizardEntities.IWizardManager;

namespace Infrastructure.Managers;

internal sealed partial class WizardManager : IWizardManager
{
	public async Task CreateComponentForWizard(int wizardId, List<TemplateResource> templateResources)
	{
		var wizard = await _contextRead.Wizards.FindAsync(wizardId);
		
		// Everything below reads wizard.CompanyId, so a null wizard has to stop here.
		ThrowIfWizardIsNull(wizard);

		var elementIds = new List<int>();
		// Each resource contributes its own id and all of its ChildrenIds. Duplicates are kept at
		// this step.
		templateResources.ForEach(c => { elementIds.Add(c.Id); elementIds.AddRange(c.ChildrenIds); });

		// Templates are looked up by the requested ids and their listed children ids, then their
		// children's element ids are appended so the component query also loads every child.
		var templates = HrTemplateData.GetHrTemplates(elementIds);
		foreach (var template in templates)
		{
			foreach (var child in template.Children)
			{
				if (!elementIds.Contains(child.ElementId))
				{
					elementIds.Add(child.ElementId);
				}
			}
		}

		// Only resources with at least one child give a group name, and repeated names collapse
		// into one.
		var lstGroups = templateResources.Where(c => c.ChildrenIds.Count > 0).Select(c => c.Name).Distinct().ToList();
		var groups = await CreateGroups(lstGroups, wizard.CompanyId);

		var contacts = await _contextRead.HrComponentContact
			.Where(c => c.HrComponentModel.CompanyId == wizard.CompanyId)
			.Select(c => new { c.HrComponentContactGroupId, c.Order, c.HrComponentModelId }).ToListAsync();

		var componentsFromDb = await _contextRead.HrComponents
			.Include(c => c.Roles)
			.Include(c => c.Attributes).ThenInclude(c => c.Attribute).ThenInclude(c => c.Roles)
			.Where(c => c.CompanyId == wizard.CompanyId && c.ElementId != null && elementIds.Contains(c.ElementId.Value)).ToListAsync();

		var roles = await GetRoles(wizard.CompanyId);

		var lstContactInsert = new List<HrComponentContact>();
		foreach (var template in templateResources)
		{
			var groupFromDb = groups.FirstOrDefault(c => c.Name == template.Name);
			// Resources that have no group of their name, such as childless ones, add no contacts.
			if (groupFromDb is null)
			{
				continue;
			}

			foreach (var elementId in template.ChildrenIds)
			{
				// First throws if no loaded template has this element id.
				var hrTemplate = templates.First(c => c.ElementId == elementId);
				var component = componentsFromDb.FirstOrDefault(c => c.ElementId == elementId);

				// A child is skipped when its component is missing in the company, or when it
				// already has a contact in this group.
				if (component is null || contacts.Any(h => h.HrComponentModelId == component.Id && h.HrComponentContactGroupId == groupFromDb.Id))
				{
					continue;
				}

				UpdateComponent(roles, component, hrTemplate, 0);

				foreach (var child in hrTemplate.Children)
				{
					var componentFromDb = componentsFromDb
						.FirstOrDefault(c => c.ElementId == child.ElementId);
					if (componentFromDb is not null)
					{
						// Template children get component.Id as the parent argument only when the
						// template sets RoleParent. Otherwise they get 0, like the top-level
						// component.
						UpdateComponent(roles, componentFromDb, child, hrTemplate.RoleParent ? component.Id : 0);
					}
				}

				// Worked example: if group 5 already holds orders 0 to 3, the order becomes 4.
				// With two contacts for group 5 already queued, it becomes 6. With no existing
				// contacts, -1 plus one gives 0. A group whose Id is not positive starts at 0 plus
				// the queued count.
				short order = 0;
				if (groupFromDb.Id > 0)
				{
					// The order is read from the contacts loaded before the loop; contacts already
					// queued for this group in this call are counted below.
					order = contacts.Where(c => c.HrComponentContactGroupId == groupFromDb.Id).Select(c => c.Order)
						.DefaultIfEmpty((short)-1).Max();
					order++;
				}
				// Queued contacts are matched to the group by object reference, not by Id.
				order += (short)lstContactInsert.Count(c => c.HrComponentContactGroup == groupFromDb);

				var newContact = new HrComponentContact()
				{
					HrComponentContactGroup = groupFromDb,
					HrComponentModelId = component.Id,
					Order = order,
				};
				lstContactInsert.Add(newContact);
			}
		}

		// When nothing was queued, nothing is saved and the cache is left as it is.
		if (lstContactInsert.Count > 0)
		{
			await _contextRead.HrComponentContact.AddRangeAsync(lstContactInsert);
			await _contextRead.SaveChangesAsync();

			await _cacheInvalidator.ReloadStructureAndContactModuleCache(wizard.CompanyId.ToString());
		}
	}
}

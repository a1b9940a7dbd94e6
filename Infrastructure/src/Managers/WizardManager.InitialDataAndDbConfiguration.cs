/*
 * Runs the setup wizard for a new company: it creates a wizard together with its company, reads
 * and updates the initial data, security and database settings, lists all wizards and removes
 * unfinished ones. Each update loads the wizard with its company through cre, stops with
 * ThrowIfWizardIsNull when the id is unknown, copies DTO values onto the tracked company, records
 * the step with Updated and persists everything in one SaveChangesAsync call. Create and
 * UpdateInitialData check that the company name is unique before saving, so a clash throws before
 * the save is reached.
 */
using Application;
using Application.Abstractions;
using Application.Core.Helpers;
using Application.Core.Helpers.Exceptions;
using Application.Core.Solid.WizardEntities;
using Application.DomainExtensions;
using Application.Mapping.New;
using AutoMapper;
using Domain;
using Domain.Helpers;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Infrastructure.Managers
{
    internal sealed partial class WizardManager : Application.Core.Solid.WizardEntities.IWizardManager
    {
        public async Task UpdateSecurityData(int id, WizardSecurityDto dto)
        {
            Wizard wizard = await cre.Wizards
                .Include(c => c.Company)
                .FirstOrDefaultAsync(c => c.Id == id);

            ThrowIfWizardIsNull(wizard);

            crf.Map(dto, wizard.Company);
            wizard.Updated(Domain.Enums.WizardStep.Step4Security);

            // The password settings are looked up by the wizard's company id, apart from the
            // wizard query, and the DTO's nested config is mapped onto them in place.
            PasswordConfig passwordConfig = await crh.GetPasswordConfigAsync(wizard.CompanyId);
            crf.Map(dto.PasswordConfig, passwordConfig);

            await cre.SaveChangesAsync();
        }

        public async Task<WizardDbConfigurationDto> GetDbConfiguration(int id)
        {
            Wizard wizard = await cre.Wizards
                .Include(c => c.Company)
                .FirstOrDefaultAsync(c => c.Id == id);

            ThrowIfWizardIsNull(wizard);

            return WizardDbConfigurationMapper.MapFromDomain(wizard.Company);
        }

        public async Task UpdateDbConfiguration(int id, WizardDbConfigurationDto dto)
        {
            Wizard wizard = await cre.Wizards
                .Include(c => c.Company)
                .FirstOrDefaultAsync(c => c.Id == id);

            ThrowIfWizardIsNull(wizard);

            WizardDbConfigurationMapper.ApplyUpdate(wizard.Company, dto);
            wizard.Updated(Domain.Enums.WizardStep.Step5DbConfiguration);

            // A blank or whitespace password field leaves the stored password as it is, so the
            // form can send these fields empty without clearing them.
            if (!string.IsNullOrWhiteSpace(dto.Password))
                wizard.Company.SetMsSqlPassword(dto.Password);

            if (!string.IsNullOrWhiteSpace(dto.PasswordErp))
                wizard.Company.SetErpPassword(dto.PasswordErp);

            var r2ActiveUsersImportTypeSet = dto.R2ActiveUsersAgreementTypes;
            // When R2ActiveUsersWww is set, the Wizard import type is added to the chosen
            // agreement types. ConvertToInt then packs all the selected types into the single
            // integer stored on the company.
            if (dto.R2ActiveUsersWww)
            {
                r2ActiveUsersImportTypeSet.Add(Domain.Enums.R2ActiveUsersImportType.Wizard);
            }

            wizard.Company.R2ActiveUsersImportType = R2ActiveUsersImportHelper.ConvertToInt(r2ActiveUsersImportTypeSet);

            await cre.SaveChangesAsync();
        }

        /// <summary>
        /// Lists every wizard with its company name and step. Both dates are converted to Unix
        /// timestamps and the company id is returned as a string.
        /// </summary>
        public async Task<List<WizardDto>> GetAll() => await cre.Wizards
            .Select(c => new WizardDto
            {
                Id = c.Id,
                Name = c.Company.Name,
                Step = c.Step,
                CreatedDate = c.CreatedDate.ToUnixTimestamp(),
                LastUpdateDate = c.LastUpdateDate.ToUnixTimestamp(),
                CompanyId = c.CompanyId.ToString()
            })
            .ToListAsync();

        public async Task<WizardInitialDataDto> GetInitialData(int id)
        {
            // Projects only the company's name and address fields, so no full entity is loaded. An
            // unknown id gives null, which is turned into WizardNotFoundException.
            WizardInitialDataDto? wizard = await
                cre.Wizards
                .Where(c => c.Id == id)
                .Select(w => new WizardInitialDataDto
                {
                    City = w.Company.City,
                    Name = w.Company.Name,
                    Nip = w.Company.Nip,
                    Shortcut = w.Company.Shortcut,
                    Street = w.Company.Street,
                    ApartmentNumber = w.Company.ApartmentNumber,
                    PostalCode = w.Company.PostalCode,
                    HouseNumber = w.Company.HouseNumber,
                }).FirstOrDefaultAsync();

            return wizard ?? throw new WizardNotFoundException();
        }

        public async Task Remove(int id)
        {
            Wizard wizard = await cre.Wizards.FindAsync(id);

            ThrowIfWizardIsNull(wizard);

            // A completed wizard cannot be removed, and a plain Exception is thrown.
            if (wizard.Step == Domain.Enums.WizardStep.Completed)
                throw new Exception("Can't remove completed wizard");

            // FirstAsync throws if the company row is missing. The company's licenses are loaded
            // into the context together with the company that is being deleted.
            var company = await cre.Companies.Include(c => c.Licenses).FirstAsync(c => c.Id == wizard.CompanyId);

            cre.Wizards.Remove(wizard);
            cre.Companies.Remove(company);

            await cre.SaveChangesAsync();
        }

        public async Task<int> Create(WizardInitialDataDto dto)
        {
            var company = new Company() { UseErp = true };
            var wizard = new Wizard { Company = company };

            crf.Map(dto, company);
            wizard.Updated(Domain.Enums.WizardStep.General);

            await cre.Companies.AddAsync(company);
            await cre.Wizards.AddAsync(wizard);

            // The check queries the database, so the company added just above is not counted. If
            // it throws, SaveChangesAsync is never reached.
            await ThrowIfCompanyNameExists(dto);

            await cre.SaveChangesAsync();
            // Permissions are seeded only after the save, once the company and wizard rows exist.
            // After that save, wizard.Id holds the stored key.
            await IdentitySeed.SeedOrderedPermissions(crm, cre, company, _erpSystemSettings);

            return wizard.Id;
        }

        public async Task UpdateInitialData(int id, WizardInitialDataDto dto)
        {
            Wizard wizard = await cre.Wizards
                .Include(c => c.Company)
                .FirstOrDefaultAsync(c => c.Id == id);

            ThrowIfWizardIsNull(wizard);

            crf.Map(dto, wizard.Company);
            wizard.Updated(Domain.Enums.WizardStep.General);

            // Passing the wizard's own company id leaves that company out of the check, so saving
            // again with an unchanged name is allowed.
            await ThrowIfCompanyNameExists(dto, wizard.CompanyId);
            await cre.SaveChangesAsync();
        }

        /// <summary>
        /// When companyId is null, the Id condition holds for every row, so any company with the
        /// same name counts as a clash.
        /// </summary>
        private async Task ThrowIfCompanyNameExists(WizardInitialDataDto dto, Guid? companyId = null)
        {
            var exists = await cre.Companies
                .AnyAsync(c => c.Name == dto.Name && c.Id != companyId);

            if (exists)
                throw new CompanyNameAlreadyExistsException(dto.Name);
        }
    }
}

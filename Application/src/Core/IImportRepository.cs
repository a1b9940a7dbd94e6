/*
 * Contract for importing HR values and running a full synchronization for a company id string,
 * plus reading the last successful synchronization date, which can be null.
 */
using Application.CaApplication.Imports.Dto;
using Application.Core.Repositories;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Application.Core
{
    public interface IImportRepository
    {
        Task<bool> ImportHrValues(string companyId, string userIdFromToken, ReloadType reloadType, bool notifyListeners = false, List<string> userIds = null, bool showLog = false);
        /// <summary>
        /// By default this runs over every region with source language "pl".
        /// </summary>
        Task<bool> FullSynchronization(string companyId, string currentUserId, SynchronizationRegion region = SynchronizationRegion.All, string sourceLanguage = "pl");
        DateTime? GetLastSuccessfulSynchronizationDate(Guid companyId);
    }
}

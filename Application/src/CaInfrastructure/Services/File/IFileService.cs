/*
 * Contract for storing, reading, deleting and inspecting files by folder or relative path, taking
 * either raw bytes or an uploaded IFormFile.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace Application.CaInfrastructure.Services.File
{
    public interface IFileService
    {
        Task<string> SaveAsync(string folder, string fileName, byte[] content);
        Task<string> SaveAsync(string folder, IFormFile file, string fileName = null);
        /// <summary>
        /// Returns the content bytes and a local file string together as one tuple.
        /// </summary>
        Task<(byte[] Content, string LocalFile)> LoadAsync(string relativePath, CancellationToken cancellationToken = default);
        bool Delete(string relativePath, bool deleteAll = true);
        (DateTime lastModified, string extension) CheckDateAndExt(string relativePath);
    }
}

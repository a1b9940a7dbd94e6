/*
 * Imports uploaded payroll and declaration files into per-user folder trees for a company, removes
 * entries from those trees, and seeds a company's default directory configuration.
 * ImportDeclarations first runs ParseFiles, which picks a parser by DeclarationType to pull a
 * person's display name out of each file name, records a failure response and a Log for each
 * rejected or repeated name, and returns a map from parsed key to uploaded file. The import then
 * matches each key against the company's cached short users, builds or reuses folders along the
 * directory path, and stores file content once per hash. New file rows are saved as soon as they
 * are added; new entries and logs are saved at the end. RemoveFiles subtracts removed entries'
 * sizes and badges from their ancestor folders before deleting them, then deletes stored files
 * that no entry refers to.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core.Container;
using Application.Core.Models.Dto;
using Application.Core.Repositories;
using Application.Core.Repositories.File;
using Domain;
using Microsoft.EntityFrameworkCore;
using System.Data;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace Infrastructure.Repositories;

internal sealed class CloudRepository : ICloudRepository
{
    private IAppDbContext _context;
    private ICache _userCache;
    private ISepLogger _sepLogger;

    /// <summary>
    /// Splits the directory argument of ImportDeclarations into folder names: the last segment is
    /// the folder that receives the files, and the earlier ones are its ancestors, outermost first.
    /// </summary>
    private const char Separator = '/';
    public CloudRepository(IAppDbContext context, ICache userCache, ISepLogger sepLogger)
    {
        _context = context;
        _userCache = userCache;
        _sepLogger = sepLogger;
    }

    /// <summary>
    /// Seeds the directory configuration once per company. If any configuration row exists for
    /// companyId, nothing is added, so a repeated call changes nothing. Otherwise three root
    /// entries and one child under the third are added and saved together.
    /// </summary>
    public async Task CreateDefaultCategories(Guid companyId)
    {
        var exists = await _context.FileManagerDirectoryConfigurations.Where(c => c.CompanyId == companyId).AnyAsync();
        if (exists)
            return;

        var rootDirectories = new List<FileManagerDirectoryConfiguration>()
        {
            new ("Deklaracje", companyId),
            new ("RMUA", companyId),
            new ("Wynagrodzenia", companyId)
            {
                Children = new List<FileManagerDirectoryConfiguration>()
                {
                    new ("Paski", companyId)
                }
            },
        };

        await _context.FileManagerDirectoryConfigurations.AddRangeAsync(rootDirectories);
        await _context.SaveChangesAsync();
    }

    /// <summary>
    /// Projects only the company's root configurations (ParentId null). Each child is reduced to
    /// its Id, so a child's name and its own children need a separate lookup such as
    /// LoadDirectoryChild.
    /// </summary>
    private async Task<List<FileManagerDirectoryConfigurationResourceGetModel>> LoadDirectories(Guid companyId)
    {
        return await _context.FileManagerDirectoryConfigurations
            .Where(c => c.CompanyId == companyId)
            .Where(c => c.ParentId == null)
            .Select(c => new FileManagerDirectoryConfigurationResourceGetModel
            {
                Id = c.Id,
                Name = c.Name,
                Children = c.Children.Select(child => new FileManagerDirectoryConfigurationResourceChildGetModel
                {
                    Id = child.Id
                }).ToList()
            })
            .ToListAsync();
    }


    /// <summary>
    /// Uses the same projection shape as LoadDirectories for a single row. It returns null when no
    /// row has that Id.
    /// </summary>
    private async Task<FileManagerDirectoryConfigurationResourceGetModel?> LoadDirectoryChild(int id) =>
        await _context.FileManagerDirectoryConfigurations
            .Select(c => new FileManagerDirectoryConfigurationResourceGetModel
            {
                Id = c.Id,
                Name = c.Name,
                Children = c.Children.Select(child => new FileManagerDirectoryConfigurationResourceChildGetModel
                {
                    Id = child.Id
                }).ToList()
            })
            .FirstOrDefaultAsync(c => c.Id == id);

    /// <summary>
    /// Builds an import Log. The defaults give the error status and the generic file-name message
    /// used by every parser rejection. Duplicates and user-matching failures pass their own message
    /// and status. The message is stored in StackTrace, which ParseFiles copies into the response
    /// Message.
    /// </summary>
    private Log CreateLog(string fileName, string fileType, Guid companyId, string createdByUserId, string stackTrace = "Nieprawidłowa nazwa pliku", LogStatus status = LogStatus.Error)
    {
        return new Log()
        {
            CompanyId = companyId,
            Status = status,
            Source = "Import PIT",
            AdditionalInformation = $"{fileName}({fileType})",
            ApplicationUserId = createdByUserId,
            StackTrace = stackTrace,
            OperationType = OperationType.Import
        };
    }

    /// <summary>
    /// Fallback pay-slip parser. It skips the first 26 characters and keeps the text up to the next
    /// dot. Example: 26 prefix characters followed by "Name Surname.pdf" give "name surname". A
    /// name with only whitespace before that dot is rejected with a log.
    /// </summary>
    private FileUserResource? ParsePaski(CreateFileResource file, Guid companyId, string createdBy, out Log? log)
    {
        log = null;
        // A name of exactly 26 characters passes this check. Substring(26) then gives an empty
        // string, IndexOf returns -1, and the dot check below rejects it.
        if (file.FileName.Length < 26)
        {
            log = CreateLog(file.FileName, file.Type, companyId, createdBy);
            return null;
        }
        var name = file.FileName.Substring(26);
        var index = name.IndexOf(".", StringComparison.Ordinal);
        if (index < 0)
        {
            log = CreateLog(file.FileName, file.Type, companyId, createdBy);
            return null;
        }
        name = name.Substring(0, index);

        if (string.IsNullOrWhiteSpace(name))
        {
            log = CreateLog(file.FileName, file.Type, companyId, createdBy);
            return null;
        }

        return new FileUserResource()
        {
            DisplayName = name.Trim().ToLower(),
            FileName = file.FileName
        };
    }

    /// <summary>
    /// Primary pay-slip parser. It removes every occurrence of "Paski" and takes the first run of
    /// non-digit characters as the name. Example: "Paski Name Surname 12.pdf" becomes "Name Surname
    /// 12.pdf", the first match is "Name Surname ", and the display name is "name surname". A name
    /// containing "Pasek płacowy za" is rejected here, which sends ParseFiles to ParsePaski.
    /// </summary>
    private FileUserResource? ParsePaski_2(CreateFileResource file, Guid companyId, string createdBy, out Log? log)
    {
        log = null;
        var regex = new Regex(@"([^0-9]+)");
        if (file.FileName.Contains("Pasek płacowy za"))
        {
            log = CreateLog(file.FileName, file.Type, companyId, createdBy);
            return null;
        }

        var trimmedName = file.FileName.Replace("Paski", "").Trim();
        var matches = regex.Matches(trimmedName);
        if (matches.Count == 0)
        {
            log = CreateLog(file.FileName, file.Type, companyId, createdBy);

            return null;
        }

        var displayName = matches[0].Value.Trim();
        // A match can be whitespace only. For example, "12 34" yields the single space between the
        // digits, which is rejected here.
        if ( string.IsNullOrWhiteSpace(displayName) )
        {
            log = CreateLog(file.FileName, file.Type, companyId, createdBy);
            return null;
        }

        return new FileUserResource()
        {
            DisplayName = displayName.Trim().ToLower(),
            FileName = file.FileName
        };
    }

    /// <summary>
    /// Tries two RegexParserHelper format checks in order. A result from the first check is used
    /// exactly as returned. Only the second check's result is trimmed and lowercased. Empty results
    /// from both checks produce a log.
    /// </summary>
    private FileUserResource? ParsePIT11(CreateFileResource file, Guid companyId, string createdBy, out Log? log)
    {
        log = null;
        var fileName = file.FileName;
        var name = RegexParserHelper.CheckOptionalPIT11Format(fileName);
        if (!string.IsNullOrEmpty(name))
        {
            return new FileUserResource
            {
                DisplayName = name,
                FileName = file.FileName
            };
        }

        name = RegexParserHelper.CheckLorvomexPIT11Format(fileName);
        if (string.IsNullOrEmpty(name))
        {
            log = CreateLog(file.FileName, file.Type, companyId, createdBy);
            return null;
        }

        return new FileUserResource()
        {
            DisplayName = name.Trim().ToLower(),
            FileName = file.FileName
        };
    }

    /// <summary>
    /// Requires "RMUA" in the name, compared case-sensitively.
    /// </summary>
    private FileUserResource? ParseRMUA(CreateFileResource file, Guid companyId, string craetedBy, out Log? log)
    {
        log = null;
        var name = file.FileName;
        if (!name.Contains("RMUA"))
        {
            log = CreateLog(file.FileName, file.Type, companyId, craetedBy);
            return null;
        }

        // En dashes become hyphens, and the text before the first " - " is taken as the person.
        // Example: "Name Surname – RMUA 01.pdf" gives "name surname".
        var nameTable = name.Replace("–", "-").Split(" - ");

        if (nameTable.Length == 0)
        {
            log = CreateLog(file.FileName, file.Type, companyId, craetedBy);
            return null;
        }

        return new FileUserResource()
        {
            DisplayName = nameTable.First().Trim().ToLower(),
            FileName = file.FileName
        };
    }

    /// <summary>
    /// Turns the upload into a map from FileUserResource to its source file, and fills the response
    /// list and logs as each file is handled. FileName is rewritten in place, so every later step
    /// sees the normalised name. A file can end in a failure entry, in one success entry, or, for
    /// AnyFile, in one success entry per chosen user.
    /// </summary>
    private Dictionary<FileUserResource, CreateFileResource> ParseFiles(ICollection<CreateFileResource> files, Guid companyId, string createdBy, ICollection<string> userIds, out List<Log> logs, out List<CloudImportResponseModel> response)
    {
        var fileResult = new Dictionary<FileUserResource, CreateFileResource>();
        logs = new List<Log>();
        response = new List<CloudImportResponseModel>();

        foreach (var file in files)
        {
            FileUserResource? fileUserResource = null;
            Log? log = null;

            // Non-breaking spaces become plain spaces before any check. The change is written back
            // into the CreateFileResource, and ImportDeclarations relies on it when hashing and
            // looking files up by name.
            file.FileName = file.FileName.Replace("\u00A0", " ");
            if (string.IsNullOrWhiteSpace(file.FileName))
            {
                log = CreateLog(file.FileName, file.Type, companyId, createdBy);
                response.Add(new()
                {
                    Message = log.StackTrace!,
                    FileName = file.FileName,
                    Successfully = false,
                });
                logs.Add(log);
                continue;
            }

            // Types other than the three cases leave both fileUserResource and log null. AnyFile
            // then takes the per-user branch below.
            switch (file.DeclarationType)
            {
                case DeclarationType.pit11:
                    {
                        fileUserResource = ParsePIT11(file, companyId, createdBy, out log);
                        break;
                    }
                case DeclarationType.RMUA:
                    {
                        fileUserResource = ParseRMUA(file, companyId, createdBy, out log);
                        break;
                    }
                case DeclarationType.Pasek:
                    {
                        // ParsePaski_2 is tried first. If it fails, ParsePaski's out value
                        // replaces its log, so only the fallback's outcome decides whether the
                        // file fails.
                        fileUserResource = ParsePaski_2(file, companyId, createdBy, out log);
                        if (fileUserResource == null)
                        {
                            fileUserResource = ParsePaski(file, companyId, createdBy, out log);
                            if(fileUserResource != null)
                            {
                                log = null;
                            }
                        }

                        break;
                    }
            }

            // Any parser log ends processing of this file with a failure entry whose message is
            // the log's StackTrace text.
            if (log != null)
            {
                response.Add(new()
                {
                    Message = log.StackTrace!,
                    FileName = file.FileName,
                    Successfully = false,
                });
                logs.Add(log);
                continue;
            }

            // Repeats are detected by normalised FileName against keys already collected, AnyFile
            // keys included. A second upload of the same name is logged as a warning, and only the
            // first copy is imported.
            if (fileResult.Any(c => c.Key.FileName == file.FileName))
            {
                response.Add(new()
                {
                    Message = "Zduplikowane pliki",
                    FileName = file.FileName,
                    Successfully = false,
                });

                logs.Add(CreateLog(file.FileName, file.Type, companyId, createdBy, "Zduplikowane pliki", LogStatus.Warning));
                continue;
            }

            // For DeclarationType.AnyFile the file is assigned to every chosen user instead of being
            // matched by name; one key is added per user, each carrying that user's Id.
            if (file.DeclarationType == DeclarationType.AnyFile)
            {
                // Each id is looked up in the user cache. The cached user's DisplayName and Id
                // fill that user's key, so the later matching step finds the user by Id.
                foreach (var id in userIds)
                {
                    var user = _userCache.Find(id);
                    response.Add(new()
                    {
                        Message = $"Wgrano pomyślnie - {user.DisplayName}",
                        FileName = file.FileName,
                        Successfully = true,
                    });
                    fileResult.Add(new()
                    {
                        DisplayName = user.DisplayName,
                        FileName = file.FileName,
                        UserId = user.Id,
                    }, file);

                }
            }

            // For AnyFile this value is still null, so only the per-user entries above are added.
            if (fileUserResource != null)
            {
                response.Add(new()
                {
                    Message = $"Wgrano pomyślnie",
                    FileName = file.FileName,
                    Successfully = true,
                });
                fileResult.Add(fileUserResource, file);
            }
        }

        return fileResult;
    }

    /// <summary>
    /// Loads every FileManager of the company into memory so the local functions can walk parent
    /// chains without further queries. Ids outside the company are ignored. Example: removing
    /// folder F (size 10) together with a file inside it (size 4) subtracts 10 from F's ancestors,
    /// not 14.
    /// </summary>
    public async Task RemoveFiles(List<int> fileIds, Guid companyId)
    {
        var allFiles = await _context.FileManagers.Where(c => c.CompanyId == companyId).ToListAsync();
        var parents = allFiles.Where(c => fileIds.Contains(c.Id)).ToList();
        
        // Walks from parentId up to the root and subtracts the same removed entry's Badge and Size
        // at each level. First throws if a parent Id is not among the company's loaded entries.
        void UpdateParents(FileManager file, int? parentId = null)
        {
            if (parentId == null)
                return;

            var parent = allFiles.First(c => c.Id == parentId!.Value);
            parent.Badge -= file.Badge;
            parent.Size -= file.Size;
            parent.LastUpdated = DateTime.Now;
            UpdateParents(file, parent.ParentId);
        }

        // Climbs one ParentId at a time until a null root. It returns true as soon as a folder on
        // the chain is in the removal set.
        bool HasRemovedAncestor(int? parentId) =>
            parentId != null && (parents.Any(c => c.Id == parentId.Value)
                || HasRemovedAncestor(allFiles.First(c => c.Id == parentId.Value).ParentId));

        foreach (var fileManager in parents)
        {
            // A selected entry without a parent throws here, before anything is saved.
            if (fileManager.ParentId == null)
                throw new NoNullAllowedException();

            // An entry inside a folder that is removed too is already counted in that folder's totals.
            if (HasRemovedAncestor(fileManager.ParentId))
                continue;

            UpdateParents(fileManager, fileManager.ParentId.Value);
        }

        // The deletions and the ancestor updates made in memory above are saved by the same call.
        _context.RemoveRange(parents);
        await _context.SaveChangesAsync();
        
        // Runs after the save so that the entries just removed no longer count as references to
        // their stored files.
        await RemoveUnusedFiles();
    }

    private async Task RemoveUnusedFiles()
    {
        // Only the Id of each unreferenced File is projected, so the bytes are not loaded.
        // RemoveRange attaches these stub entities as deleted by key.
        var notUsedFiles = await _context.Files.Include(x => x.FileManagers).Where(x => x.FileManagers.Count == 0).Select(x => new Domain.File{ Id = x.Id}).ToListAsync();

        _context.Files.RemoveRange(notUsedFiles);
        await _context.SaveChangesAsync();
    }

    /// <summary>
    /// A blank directory throws before any parsing. The returned list is the one built by
    /// ParseFiles. Its entries are rewritten to failures when a name already exists among the
    /// matched users' entries, or when a key matches no user or several users.
    /// </summary>
    public async Task<List<CloudImportResponseModel>> ImportDeclarations(Guid companyId, string createdByUserId, string directory, ICollection<CreateFileResource> files, ICollection<string> userIdsFromBody)
    {
        // One SHA256 instance serves every file's hash and is disposed when the method returns.
        using var hashFunction = SHA256.Create();

        if (string.IsNullOrWhiteSpace(directory))
        {
            throw new NoNullAllowedException("Directory is null");
        }

        var fileResult = ParseFiles(files, companyId, createdByUserId, userIdsFromBody, out var logs, out var response);

        // Hashes are computed after parsing has changed FileName, so the later lookup by FileName
        // finds files whose names contained non-breaking spaces.
        var shortcutFiles = CreateFileResource.CreateFileHashShortcuts(files.ToList(), hashFunction);

        var displayNames = fileResult.Keys.Select(c => c.DisplayName.ToLower().Trim()).ToList();
        var ids = fileResult.Keys.Select(c => c.UserId.ToLower()).ToList();
        // Display names with at least two spaces may end in a numeric ErpId. Example: "name
        // surname 1234" has two spaces, so the text after the last space parses to 1234, which is
        // then matched against users' ErpId. "name surname" has one space and is skipped.
        var erpIds = displayNames.Where(x => x.Count(c => c == ' ') > 1).Select(x =>
        {
            var span = x.AsSpan();
            var lastSpaceIndex = span.LastIndexOf(' ');
            if (int.TryParse(span.Slice(lastSpaceIndex + 1), out var erpId))
            {
                return (int?)erpId;
            }

            return null;
        }).Where(x => x.HasValue).ToList();

        // A user with a display name is selected if its Id, its normalised display name or its
        // ErpId came from the upload. This keeps the FileManager query below limited to those
        // users.
        var users = _userCache.GetShortUsers(companyId).Where(c => c.DisplayName != null)
                .Where(c => ids.Contains(c.Id) || displayNames.Contains(c.DisplayName!.ToLower().Trim()) || erpIds.Contains(c.ErpId))
                .Select(c => new
                {
                    c.Id,
                    c.DisplayName,
                    c.ErpId
                })
                .ToList();
        var userIds = users.Select(c => c.Id);

        // All existing entries of the selected users are loaded once. New folders are appended to
        // this list so later files in the same run find them.
        var allFiles = await _context.FileManagers.Where(c => c.CompanyId == companyId && userIds.Contains(c.UserId)).ToListAsync();

        var createdFiles = new List<FileManager>();
        var filesCreated = new List<Domain.File>();
        var hashFiles = new List<HashFileResource>();
        var createdFolders = new List<(FileManager Folder, FileManager? Parent)>();
        // Pairs each parsed key with the hash of its source file, looked up by normalised file
        // name. Several AnyFile keys made from one upload share that file's hash.
        foreach (var fileResource in fileResult)
        {
            var shortcutModel = shortcutFiles.Find(x => x.Key == fileResource.Value.FileName);
            var hash = shortcutModel.Value;
            hashFiles.Add(new HashFileResource
            {
                Hash = hash,
                FileResource = fileResource
            });
        }

        foreach (var resource in hashFiles)
        {
            // The name is compared case-insensitively against every loaded entry of the selected
            // users, folders included.
            if (allFiles.Any(c => c.Name.Equals(resource.FileResource.Value.FileName, StringComparison.InvariantCultureIgnoreCase)))
            {
                // Every successful response entry matched by file name takes the message, so for
                // All imports each user's entry with that name is updated.
                foreach (var res in response.Where(c => c.FileName == resource.FileResource.Value.FileName && c.Successfully))
                {
                    res.Message = "Plik już istnieje";
                    res.Successfully = false;
                }
                logs.Add(CreateLog(resource.FileResource.Value.FileName, resource.FileResource.Value.Type, companyId, createdByUserId, "Plik już istnieje", LogStatus.Error));
                continue;

            }

            // A key matches a user by Id, by display name, or by display name followed by a space
            // and the ErpId. Example: the key "name surname 1234" matches a user "Name Surname"
            // whose ErpId is 1234. Exactly one matching user is required.
            var fileUser = users.Where(c => c.Id == resource.FileResource.Key.UserId
                    || c.DisplayName.ToLower() == resource.FileResource.Key.DisplayName.ToLower()
                    || (c.DisplayName.ToLower() + " " + c.ErpId) == resource.FileResource.Key.DisplayName.ToLower()
            ).ToList();
            if (fileUser.Count == 0)
            {
                // Only the first response entry with this file name is rewritten.
                var res = response.FirstOrDefault(c => c.FileName == resource.FileResource.Value.FileName);
                if (res != null)
                {
                    res.Message = "Nie udało się powiązać użytkownika o takich danych osobowych";
                    res.Successfully = false;
                }
                logs.Add(CreateLog(resource.FileResource.Value.FileName, resource.FileResource.Value.Type, companyId, createdByUserId, "Nie udało się powiązać użytkownika o takich danych osobowych", LogStatus.Error));
                continue;
            }

            if (fileUser.Count > 1)
            {
                var res = response.FirstOrDefault(c => c.FileName == resource.FileResource.Value.FileName);
                if (res != null)
                {
                    res.Message = "Znaleziono więcej niż jedną osobę o tych samych danych osobowych";
                    res.Successfully = false;
                }
                logs.Add(CreateLog(resource.FileResource.Value.FileName, resource.FileResource.Value.Type, companyId, createdByUserId, "Znaleziono więcej niż jedną osobę o tych samych danych osobowych", LogStatus.Error));
                continue;
            }

            // Example: the directory "a/b/c" gives subFolders a and b and the target folder c, so
            // the file goes into c, inside b, inside a. Without a separator, the whole directory
            // is the single target folder.
            var rootFolderName = directory;
            var subFolders = new List<string>();
            if (directory.Contains(Separator))
            {
                var parts = directory.Split(Separator);
                rootFolderName = parts.Last();
                subFolders = parts.Take(parts.Length - 1).ToList();
            }

            var user = fileUser.First();
            // The matched user's Id is recorded on the first response entry with this file name.
            var userResponse = response.FirstOrDefault(c => c.FileName == resource.FileResource.Value.FileName);
            if (userResponse != null)
            {
                userResponse.UserId = user.Id;
            }

            FileManager? parentFolder = null;
            if (subFolders.Count > 0)
            {
                // Each path segment becomes the parent of the next. Every reused folder gets the
                // file's size and one more badge. A new folder is created with the file's size and
                // the value 1 passed to FileManager.Create.
                foreach (var name in subFolders)
                {
                    // Subfolders are looked up by user and name only, not by parent, so the first
                    // folder with that name is reused wherever it sits. Under a parent created in
                    // this run (Id still 0) only folders created under that same parent are reused,
                    // since no saved folder can already sit under it.
                    var folder = parentFolder?.Id == 0
                        ? createdFolders.FirstOrDefault(c => ReferenceEquals(c.Parent, parentFolder) && c.Folder.Name == name).Folder
                        : allFiles.FirstOrDefault(c => c.UserId == user.Id
                            && c.Name == name && c.FileId == null);


                    if (folder == null)
                    {
                        folder = FileManager.Create(companyId, name, user.Id, parentFolder, null,
                            resource.FileResource.Value.Size, 1);
                        // Adding the folder to both lists lets later segments and later files
                        // reuse it before it is saved.
                        allFiles.Add(folder);
                        createdFolders.Add((folder, parentFolder));
                    }
                    else
                    {
                        folder.Size += resource.FileResource.Value.Size;
                        folder.LastUpdated = DateTime.Now;
                        folder.Badge++;
                    }

                    parentFolder = folder;
                }
            }

            // A target folder created in this run has no ParentId yet, so it is found through the
            // parent it was created under.
            var currentDirectory = createdFolders.FirstOrDefault(c => c.Folder.UserId == user.Id
                    && ReferenceEquals(c.Parent, parentFolder) && c.Folder.Name.Trim() == rootFolderName.Trim()).Folder
                ?? allFiles.FirstOrDefault(c => c.UserId == user.Id
                    && c.Name.Trim() == rootFolderName.Trim()
                    && c.ParentId == parentFolder?.Id
                    && c.FileId == null);

            // The target folder is created with zero size and badge and then incremented below
            // like an existing one. Intermediate folders, by contrast, are created with the file
            // already counted.
            if (currentDirectory == null)
            {
                currentDirectory = FileManager.Create(companyId, rootFolderName, user.Id, parentFolder, null, 0, 0);
                allFiles.Add(currentDirectory);
                createdFolders.Add((currentDirectory, parentFolder));
            }
            currentDirectory.Size += resource.FileResource.Value.Size;
            currentDirectory.LastUpdated = DateTime.Now;
            currentDirectory.Badge++;

            var resourceFile = resource.FileResource.Value;
            var hashString = resource.Hash;
            // File content is stored once per hash. It is looked up first among files handled in
            // this run, then in the database. A new row is saved immediately and read back by hash
            // before any entry refers to it.
            var file = filesCreated.FirstOrDefault(c => c.Hash == hashString);
            if (file == null)
            {
                file = await _context.Files.Where(x => x.Hash == hashString).FirstOrDefaultAsync();
                if(file == null)
                {
                    _context.Files.Add(new Domain.File
                    {
                        Bytes = resourceFile.Bytes!,
                        Hash = hashString,
                        Type = resourceFile.Type,
                        CreatedByUserId = createdByUserId
                    });
                    await _context.SaveChangesAsync();
                    file = await _context.Files.Where(x => x.Hash == hashString).FirstOrDefaultAsync();
                }

                filesCreated.Add(file);
            }

            // SetFullPath receives every folder known so far, including unsaved ones created in
            // this run.
            var paths = allFiles.Where(x => x.FileId == null).ToList();
            var resultFile = FileManager.Create(companyId, resourceFile.FileName, user.Id, currentDirectory, file,
                resourceFile.Size, 1);
            resultFile.SetFullPath(paths);
            createdFiles.Add(resultFile);
        }

        // New file entries and logs are only queued here. The single SaveChangesAsync below writes
        // them.
        if (createdFiles.Count > 0)
            await _context.FileManagers.AddRangeAsync(createdFiles);

        if (logs.Count > 0)
            await _context.Logs.AddRangeAsync(logs);

        await _context.SaveChangesAsync();

        // Logs reach ISepLogger only after the database save has returned.
        if (logs.Count > 0)
            _sepLogger.AddLogsRange(logs);

        return response;
    }
}

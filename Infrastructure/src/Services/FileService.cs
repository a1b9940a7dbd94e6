/*
 * Stores byte content as AES-GCM encrypted files under a "data" folder beside the application, and
 * reads, dates and deletes them by a relative path. Saving cleans the folder and file name, adds
 * ".dat" after the full file name, and returns the relative path without that suffix. Later
 * lookups take the base name from that path, search for "<base>.<ext>.dat" and pick the match
 * written most recently. Each stored file holds a random 12-byte nonce, then the ciphertext, then
 * a 16-byte tag, so Encrypt and Decrypt must keep that layout and use the same key.
 */
using Application.CaInfrastructure.Services.File;

using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace Infrastructure.Services;

internal sealed class FileService : IFileService
{
    /// <summary>
    /// Encrypt and Decrypt share this one key, so a file written under one key fails tag
    /// authentication when decrypted with any other.
    /// </summary>
    private static readonly byte[] Key = Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA=");
    /// <summary>
    /// The 12-byte nonce and 16-byte tag fix the layout on disk, so every stored file is 28 bytes
    /// longer than its plain content.
    /// </summary>
    private const int NonceSize = 12;
    private const int TagSizeInBytes = 16;

    private readonly string _rootData;
    private readonly ILogger<FileService> _logger;

    public FileService(ILogger<FileService> logger)
    {
        _logger = logger;
        // This is the root for all stored paths, and the constructor creates it so it exists
        // before any save.
        _rootData = Path.Combine(AppContext.BaseDirectory, "data");
        Directory.CreateDirectory(_rootData);
    }

    /// <summary>
    /// Returns folder and file name joined without ".dat", which is the form that LoadAsync, Delete
    /// and CheckDateAndExt expect. A file with the same stored name is overwritten.
    /// </summary>
    public async Task<string> SaveAsync(string folder, string fileName, byte[] content)
    {
        folder = SanitizeAndCombineFolders(folder);
        fileName = Sanitize(fileName);

        var extension = Path.GetExtension(fileName);
        // The extension is required because lookups search for "<base>.*.dat", so a file saved as
        // "x.dat" could never be found again.
        if (string.IsNullOrEmpty(extension))
            throw new ArgumentException("File extension is required.");

        var safeFolder = Path.Combine(_rootData, folder);
        Directory.CreateDirectory(safeFolder);

        // For example, "report.pdf" is stored as "report.pdf.dat", and ExtractFileExtension can
        // later recover "pdf" from it.
        var encryptedFileName = Path.GetFileNameWithoutExtension(fileName) + extension + ".dat";
        var encryptedFullPath = Path.Combine(safeFolder, encryptedFileName);

        byte[] encryptedContent = Encrypt(content);
        await File.WriteAllBytesAsync(encryptedFullPath, encryptedContent);

        return Path.Combine(folder, fileName);
    }

    /// <summary>
    /// Buffers the whole upload in memory, then passes it to the byte-array overload. When fileName
    /// is given, the upload's extension is appended to it, so "invoice" with an upload named
    /// "scan.PNG" becomes "invoice.PNG". Otherwise the upload's own name is used.
    /// </summary>
    public async Task<string> SaveAsync(string folder, IFormFile file, string fileName = null)
    {
        MemoryStream ms = new();

        try
        {
            // Copy file stream to memory stream
            await file.CopyToAsync(ms);

            if (fileName != null && !string.IsNullOrEmpty(fileName))
            {
                var ext = Path.GetExtension(file.FileName);

                if (string.IsNullOrEmpty(ext))
                    throw new ArgumentException("File extension is required.");

                fileName += ext;
            }

            fileName ??= file.FileName;

            // Save file using existing SaveAsync(string, string, byte[])
            return await SaveAsync(folder, fileName, ms.ToArray());
        }
        finally
        {
            if (ms is not null)
                await ms.DisposeAsync();
        }
    }

    /// <summary>
    /// Resolves the newest stored match and decrypts it whole. It returns the plain bytes and the
    /// extension without its dot. A missing folder or file throws from GetFileInfo, and a changed
    /// file or a different key makes Decrypt throw.
    /// </summary>
    public async Task<(byte[], string)> LoadAsync(string relativePath, CancellationToken cancellationToken = default)
    {
        var fileInfo = GetFileInfo(relativePath);

        byte[] encryptedContent = await File.ReadAllBytesAsync(fileInfo.FullName, cancellationToken);

        byte[] decryted = Decrypt(encryptedContent);

        var extension = ExtractFileExtension(fileInfo);

        return (decryted, extension);
    }

    /// <summary>
    /// Uses the same lookup as GetFileInfo but returns false when the folder or the files are
    /// missing. With deleteAll false, only the newest match is removed. Files that fail with IO or
    /// access errors are logged and skipped, so true means at least one file was removed.
    /// </summary>
    public bool Delete(string relativePath, bool deleteAll = true)
    {
        if (string.IsNullOrWhiteSpace(relativePath))
            throw new ArgumentException("relativePath is required.", nameof(relativePath));

        string sanitized = SanitizeAndCombineFolders(relativePath);
        var folder = Path.GetDirectoryName(sanitized) ?? string.Empty;

        // Only the base name is kept, so "a/report.pdf" targets every stored extension of
        // "report", such as "report.pdf.dat" and "report.png.dat".
        string fileBaseName = Path.GetFileNameWithoutExtension(sanitized);

        var safeFolder = Path.Combine(_rootData, folder);
        if (!Directory.Exists(safeFolder))
            return false;

        // The wildcard also matches names that have extra dots. The filter strips ".dat" and the
        // stored extension, then compares what is left to the base name ignoring case, so
        // "report.v2.pdf.dat" is dropped for the base "report".
        List<FileInfo> files = Directory
            .EnumerateFiles(safeFolder, $"{fileBaseName}.*.dat", SearchOption.TopDirectoryOnly)
            .Where(p => string.Equals(Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(p)), fileBaseName, StringComparison.OrdinalIgnoreCase))
            .Select(p => new FileInfo(p))
            .OrderByDescending(f => f.LastWriteTimeUtc)
            .ToList();

        if (files.Count == 0)
            return false;

        IEnumerable<FileInfo> toDelete = deleteAll ? files : files.Take(1);

        bool deletedAny = false;

        foreach (var f in toDelete)
        {
            try
            {
                File.Delete(f.FullName);

                deletedAny = true;
            }
            catch (IOException ex)
            {
                _logger.LogError(ex, "IO exception while deleting file.");
                continue;
            }
            catch (UnauthorizedAccessException ex)
            {
                _logger.LogError(ex, "Unauthorized exception while deleting file.");
                continue;
            }
        }

        // The folder is removed only if this call deleted something and left it empty. Parent
        // folders stay in place.
        if (deletedAny && Directory.Exists(safeFolder) && !Directory.EnumerateFileSystemEntries(safeFolder).Any())
        {
            Directory.Delete(safeFolder);
        }

        return deletedAny;
    }

    /// <summary>
    /// Returns the newest match's local last-write time and its stored extension without reading or
    /// decrypting the file.
    /// </summary>
    public (DateTime, string) CheckDateAndExt(string relativePath)
    {
        FileInfo fileInfo = GetFileInfo(relativePath);

        var extension = ExtractFileExtension(fileInfo);

        return (fileInfo.LastWriteTime, extension);
    }

    /// <summary>
    /// Splits on both kinds of slash and drops empty segments. It strips ".." from each segment and
    /// replaces invalid file-name characters with '_', then joins the segments with the platform
    /// separator, so "a/../b" becomes a and b joined.
    /// </summary>
    private string SanitizeAndCombineFolders(string folder)
    {
        var segments = folder
            .Split(['/', '\\'], StringSplitOptions.RemoveEmptyEntries)
            .Select(part =>
            {
                part = part.Replace("..", "");
                foreach (var invalidChar in Path.GetInvalidFileNameChars())
                    part = part.Replace(invalidChar, '_');
                return part;
            })
            .ToArray();

        return Path.Combine(segments);
    }

    /// <summary>
    /// Applies the same cleaning to a single name. A '/' is an invalid file-name character and
    /// becomes '_', so the name cannot add folders.
    /// </summary>
    private string Sanitize(string path)
    {
        path = path.Replace("..", "");
        foreach (var c in Path.GetInvalidFileNameChars())
            path = path.Replace(c, '_');
        return path;
    }

    private byte[] Encrypt(byte[] plain)
    {
        // The layout is nonce, then ciphertext, then tag. GCM ciphertext is as long as the plain
        // input, so a 100-byte input gives a 128-byte buffer.
        byte[] buffer = new byte[NonceSize + plain.Length + TagSizeInBytes];

        Span<byte> span = buffer.AsSpan();
        Span<byte> nonce = span[..NonceSize];
        Span<byte> cipher = span.Slice(NonceSize, plain.Length);
        Span<byte> tag = span.Slice(NonceSize + plain.Length, TagSizeInBytes);

        // Each save gets a fresh random nonce. Decrypt reads it back from the first 12 bytes.
        RandomNumberGenerator.Fill(nonce);

        using var aesGcm = new AesGcm(Key, TagSizeInBytes);
        aesGcm.Encrypt(nonce, plain, cipher, tag);

        return buffer;
    }

    /// <summary>
    /// Splits the buffer with the same layout. Input shorter than 28 bytes fails on the range
    /// slicing, and a tag mismatch makes AesGcm.Decrypt throw instead of returning data.
    /// </summary>
    private byte[] Decrypt(byte[] encrypted)
    {
        Span<byte> span = encrypted.AsSpan();
        Span<byte> nonce = span[..NonceSize];
        Span<byte> cipher = span[NonceSize..(encrypted.Length - TagSizeInBytes)];
        Span<byte> tag = span[(encrypted.Length - TagSizeInBytes)..];

        byte[] plain = new byte[cipher.Length];
        Span<byte> plainSpan = plain.AsSpan();

        using var aesGcm = new AesGcm(Key, TagSizeInBytes);
        aesGcm.Decrypt(nonce, cipher, tag, plainSpan);

        return plain;
    }

    /// <summary>
    /// Throws DirectoryNotFoundException or FileNotFoundException when nothing matches. When
    /// several extensions exist for one base name, the file written most recently wins.
    /// </summary>
    private FileInfo GetFileInfo(string relativePath)
    {
        if (string.IsNullOrWhiteSpace(relativePath))
            throw new ArgumentException("relativePath is required.", nameof(relativePath));

        string sanitized = SanitizeAndCombineFolders(relativePath);
        var folder = Path.GetDirectoryName(sanitized) ?? string.Empty;

        string fileBaseName = Path.GetFileNameWithoutExtension(sanitized);

        var safeFolder = Path.Combine(_rootData, folder);
        if (!Directory.Exists(safeFolder))
            throw new DirectoryNotFoundException($"Directory not found: {safeFolder}");

        List<FileInfo> files = Directory
            .EnumerateFiles(safeFolder, $"{fileBaseName}.*.dat", SearchOption.TopDirectoryOnly)
            .Where(p => string.Equals(Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(p)), fileBaseName, StringComparison.OrdinalIgnoreCase))
            .Select(p => new FileInfo(p))
            .OrderByDescending(f => f.LastWriteTimeUtc)
            .ToList();

        if (files.Count == 0)
            throw new FileNotFoundException($"No encrypted files found for base name '{fileBaseName}' in '{safeFolder}'.");

        return files[0];
    }

    private static string ExtractFileExtension(FileInfo chosen)
    {
        // Removes ".dat", then takes the remaining extension without its dot, so "report.pdf.dat"
        // gives "pdf".
        return Path.GetExtension(Path.GetFileNameWithoutExtension(chosen.Name)).TrimStart('.');
    }
}

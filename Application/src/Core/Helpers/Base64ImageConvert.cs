namespace Application.Core.Helpers;

/// <summary>
/// Images sent and returned as base64 text, and the image type read from the bytes.
/// </summary>
public static class Base64ImageConvert
{
    /// <summary>
    /// A data URL ("data:image/png;base64,...") of the image.
    /// </summary>
    public static string ConvertToBase64String(byte[] bytes)
    {
        return $"data:image/{DetectImageFormat(bytes)};base64,{Convert.ToBase64String(bytes)}";
    }

    /// <summary>
    /// The image subtype from the file signature: png, jpeg, gif, bmp or webp; jpeg when none
    /// matches.
    /// </summary>
    public static string DetectImageFormat(byte[] bytes)
    {
        if (bytes is { Length: >= 8 } && bytes[0] == 0x89 && bytes[1] == 0x50 && bytes[2] == 0x4E && bytes[3] == 0x47)
            return "png";
        if (bytes is { Length: >= 6 } && bytes[0] == 0x47 && bytes[1] == 0x49 && bytes[2] == 0x46)
            return "gif";
        if (bytes is { Length: >= 2 } && bytes[0] == 0x42 && bytes[1] == 0x4D)
            return "bmp";
        if (bytes is { Length: >= 12 } && bytes[0] == 0x52 && bytes[1] == 0x49 && bytes[2] == 0x46 && bytes[3] == 0x46
            && bytes[8] == 0x57 && bytes[9] == 0x45 && bytes[10] == 0x42 && bytes[11] == 0x50)
            return "webp";
        return "jpeg";
    }

    /// <summary>
    /// Reads a data URL or bare base64 text; the content type is the one the data URL names, or
    /// the one read from the bytes.
    /// </summary>
    public static (byte[] bytes, string contentType) ParseBase64Image(string base64)
    {
        string? contentType = null;
        var data = base64;
        if (base64.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
        {
            var comma = base64.IndexOf(',');
            var header = base64.Substring(5, comma - 5);
            contentType = header.Split(';')[0];
            data = base64.Substring(comma + 1);
        }

        var bytes = Convert.FromBase64String(data);
        return (bytes, contentType ?? "image/" + DetectImageFormat(bytes));
    }
}

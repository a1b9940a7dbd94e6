/*
 * Stores one file attached to a news post as raw bytes, with size and type taken from the caller
 * rather than from the bytes; the private constructor leaves Create as the only way to build one
 * outside the class.
 */
using Domain.Abstractions;

namespace Domain;

public class NewsAttachment : BaseEntity
{
    private NewsAttachment() { }

    public byte[] File { get; private set; }
    public long Size { get; private set; }
    public string Type { get; private set; }
    public int NewsId { get; private set; }
    public News News { get; private set; }

    public static NewsAttachment Create(int newsId, byte[] file, long size, string type)
    {
        return new NewsAttachment
        {
            NewsId = newsId,
            File = file,
            Size = size,
            Type = type
        };
    }
}

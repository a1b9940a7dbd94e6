/*
 * Carries a user id, display name and optional photo bytes, all set once at creation.
 */
namespace Application.Core.Services
{
    public sealed class UserPhotoAndDisplayNameResponse
    {
        public string UserId { get; init; } = default!;
        public string DisplayName { get; init; } = default!;

        // zdjęcie jako byte[] (null = brak)
        public byte[]? PhotoBytes { get; init; }

        /// <summary>
        /// An empty array counts as no photo, just like null.
        /// </summary>
        public bool HasPhoto => PhotoBytes != null && PhotoBytes.Length > 0;
    }
}

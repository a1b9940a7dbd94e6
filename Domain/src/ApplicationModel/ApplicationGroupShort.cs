/*
 * Carries only a group's integer Id and its Shortcut text.
 */
using Microsoft.AspNetCore.Identity;

namespace Domain.ApplicationModel
{
    public class ApplicationGroupShort
    {
        public int Id { get; set; }
        public string Shortcut { get; set; }
    }
}

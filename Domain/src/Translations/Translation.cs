/*
 * Stores one translation entry per company: a text key with its normalized form, optional texts in
 * five languages, a dictionary type, and the owning company.
 */
using Domain.Translations;
using System;
using System.ComponentModel.DataAnnotations;

namespace Domain.Translations
{
    public class Translation
    {
        public int Id { get; set; }
        [Required]
        public string Key { get; set; }
        /// <summary>
        /// NormalizedKey is required like Key, and nothing here derives it from Key, so callers
        /// must set both.
        /// </summary>
        [Required]
        public string NormalizedKey { get; set; }
        public string? English { get; set; }
        public string? Polish { get; set; }
        public string? Russian { get; set; }
        public string? Ukrainian { get; set; }
        public string? Deutsch { get; set; }
        public EDictionaryType Type { get; set; }
        public Guid CompanyId { get; set; }
        public Company Company { get; set; }

    }
}

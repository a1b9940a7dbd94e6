/*
 * Holds one switch per language for whether company text may be translated into it.
 */
namespace Application.Controllers.Resources
{
    public class CompanyCardGoogleTranslate
    {
        public bool CanTranslateRu { get; set; }

        public bool CanTranslatePl { get; set; }

        public bool CanTranslateDe { get; set; }

        public bool CanTranslateUa { get; set; }

        public bool CanTranslateEn { get; set; }
    }
}

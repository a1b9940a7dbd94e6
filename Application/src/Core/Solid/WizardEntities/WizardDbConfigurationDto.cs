/*
 * Reuses every member of CompanyCardServer unchanged, under another type name.
 */
using Application.Controllers.Resources;

namespace Application.Core.Solid.WizardEntities;

public class WizardDbConfigurationDto : CompanyCardServer;

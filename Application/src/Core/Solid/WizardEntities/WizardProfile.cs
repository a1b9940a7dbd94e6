/*
 * AutoMapper profile for the setup wizard. It copies the wizard's initial data, SMTP settings and
 * security settings onto one Company, turns an ApplicationTemplate into a Domain.Application, and
 * fills a WizardInitialDataDto from a GusContractor. The last map produces a WizardInitialDataDto,
 * so its result can then go through the first map into Company. The explicit ForMember lines
 * handle renamed, nested or skipped members. AutoMapper fills any other destination member from a
 * source member with the same name.
 */
using Application.Controllers.Resources;
using Application.Core.Helpers;
using AutoMapper;
using Domain;

namespace Application.Core.Solid.WizardEntities;

public class WizardProfile : Profile
{
    public WizardProfile()
    {
        // BeforeMap calls TrimAllValues on the source instance before any member is copied, so
        // Company receives the changed values. Those changes also stay on the caller's DTO.
        CreateMap<WizardInitialDataDto, Company>()
            .BeforeMap((src, dest) => src.TrimAllValues());

        // Password is ignored, so mapping onto an existing Company keeps its stored password. Any
        // password has to be written separately. The other SMTP fields go to Service- or
        // Email-prefixed members; for example, Port 587 becomes ServicePort 587.
        CreateMap<WizardSmtpData, Company>()
            .ForMember(dest => dest.Password, opt => opt.Ignore())
            .ForMember(dest => dest.ServiceUserName, opt => opt.MapFrom(src => src.UserName))
            .ForMember(dest => dest.ServiceEmail, opt => opt.MapFrom(src => src.Email))
            .ForMember(dest => dest.ServiceHost, opt => opt.MapFrom(src => src.Host))
            .ForMember(dest => dest.ServicePort, opt => opt.MapFrom(src => src.Port))
            .ForMember(dest => dest.ServiceDisplayName, opt => opt.MapFrom(src => src.DisplayName))
            .ForMember(dest => dest.ServiceSocketSecureOption, opt => opt.MapFrom(src => src.SocketSecureOption))
            .ForMember(dest => dest.ServiceCheckCertificateRevocation, opt => opt.MapFrom(src => src.CheckCertificateRevocation))
            .ForMember(dest => dest.ServiceOldMailVariant, opt => opt.MapFrom(src => src.OldMailVariant))
            .ForMember(dest => dest.EmailAuthMethod, opt => opt.MapFrom(src => src.AuthMethod))
            .ForMember(dest => dest.EmailOAuthAddress, opt => opt.MapFrom(src => src.OAuthAddress))
            .ForMember(dest => dest.EmailOAuthScope, opt => opt.MapFrom(src => src.OAuthScope))
            .ForMember(dest => dest.EmailOAuthClientId, opt => opt.MapFrom(src => src.OAuthClientId))
            .ForMember(dest => dest.ServiceUseDefaultCredentials,
                opt => opt.MapFrom(src => src.UseDefaultCredentials));

        // Flattens the nested security groups into flat Company members, and the Application group
        // is not read. The WizardSecurityDto constructor creates every group, so each path has a
        // source object unless a caller sets it to null.
        CreateMap<WizardSecurityDto, Company>()
            .ForMember(dest => dest.PasswordGenerationType, opt => opt.MapFrom(src => src.PasswordConfig.PasswordGenerationType))
            .ForMember(dest => dest.LoginDomainAlignRight, opt => opt.MapFrom(src => src.UserAccount.LoginDomainAlignRight))
            .ForMember(dest => dest.LoginSufix, opt => opt.MapFrom(src => src.UserAccount.LoginSufix))
            .ForMember(dest => dest.LoginPrefix, opt => opt.MapFrom(src => src.UserAccount.LoginPrefix))
            .ForMember(dest => dest.LoginConfig, opt => opt.MapFrom(src => src.UserAccount.LoginConfig))
            .ForMember(dest => dest.LoginDomain, opt => opt.MapFrom(src => src.UserAccount.LoginDomain))
            .ForMember(dest => dest.LoginAdConfig, opt => opt.MapFrom(src => src.UserAccount.LoginAdConfig))
            .ForMember(dest => dest.LoginForbidDetails, opt => opt.MapFrom(src => src.Authentication.LoginForbidDetails))
            .ForMember(dest => dest.TwoFactorAuthentication, opt => opt.MapFrom(src => src.Authentication.TwoFactorAuthentication))
            .ForMember(dest => dest.TwoFactorAuthenticationType, opt => opt.MapFrom(src => src.Authentication.TwoFactorAuthenticationType))
            .ForMember(dest => dest.GuardType, opt => opt.MapFrom(src => src.Authentication.GuardType))
            .ForMember(dest => dest.GuardForCloudModuleEnabled, opt => opt.MapFrom(src => src.Authentication.GuardForCloudModuleEnabled))
            .ForMember(dest => dest.GuardForPayrollModuleEnabled, opt => opt.MapFrom(src => src.Authentication.GuardForPayrollModuleEnabled));

        // The four ignored members keep whatever the destination already holds, which is their
        // defaults on a new object. Any values they need must be set after mapping.
        CreateMap<ApplicationTemplate, Domain.Application>()
            .ForMember(dest => dest.Category, opt => opt.Ignore())
            .ForMember(dest => dest.AcceptanceQueue, opt => opt.Ignore())
            .ForMember(dest => dest.VacationBalanceId, opt => opt.Ignore())
            .ForMember(dest => dest.VacationBalanceParentId, opt => opt.Ignore());

        // Name and Shortcut both take dane.Nazwa, so the shortcut starts out as the full name. Nip
        // is ignored and stays unset on the produced DTO.
        CreateMap<GusContractor, WizardInitialDataDto>()
            .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.dane.Nazwa))
            .ForMember(dest => dest.City, opt => opt.MapFrom(src => src.dane.Miejscowosc))
            .ForMember(dest => dest.Shortcut, opt => opt.MapFrom(src => src.dane.Nazwa))
            .ForMember(dest => dest.Street, opt => opt.MapFrom(src => src.dane.Ulica))
            .ForMember(dest => dest.ApartmentNumber, opt => opt.MapFrom(src => src.dane.NumerLokaluPraw))
            .ForMember(dest => dest.HouseNumber, opt => opt.MapFrom(src => src.dane.NumerNieruchomosciPraw))
            .ForMember(dest => dest.PostalCode, opt => opt.MapFrom(src => src.dane.KodPocztowy))
            .ForMember(dest => dest.Nip, opt => opt.Ignore());
    }
}

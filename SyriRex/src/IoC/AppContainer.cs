/*
 * Builds one Autofac container at startup and hands out objects from it through static Resolve
 * methods. RegisterDependencies must run before any Resolve call, because both Resolve methods
 * read _container and it is null until then. Most types get Autofac's default lifetime, so each
 * resolve creates a new instance. Localization, popup navigation and RequestInfo instead return
 * objects that already exist. The backend address is worked out again on each resolve.
 */
using Autofac;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Services;
using System.Collections.Generic;
using System.Globalization;
using SyriRex.Comparers;
using SyriRex.Converters;
using SyriRex.Enums;
using SyriRex.Interfaces;
using SyriRex.Models;
using SyriRex.Models.Hcv;
using SyriRex.Models.Htn;
using SyriRex.Resources;
using SyriRex.Services;
using SyriRex.Shared.Request;
using SyriRex.ViewModels;
using Xamarin.Forms;

namespace SyriRex.IoC
{
  class AppContainer
  {
    /// <summary>
    /// Assigned only by RegisterDependencies. A second call replaces it, and objects already
    /// resolved from the earlier container stay as they are.
    /// </summary>
    static IContainer _container;

    /// <summary>
    /// Environment variable holding a backend base address, ending with a slash.
    /// </summary>
    public const string BackendUriSetting = "SYRIREX_BACKEND_URI";

    /// <summary>
    /// environment picks the backend address when no override is set. appId and appVersion end up
    /// in the shared RequestInfo.
    /// </summary>
    public static void RegisterDependencies(AppEnvironment environment, string appId, string appVersion)
    {
      // register dependencies
      var builder = new ContainerBuilder();

      // Register View Models
      builder.RegisterType<MainViewModel>();
      // Registered by concrete type, so callers resolve the view model class itself, and each
      // resolve builds a new one.
      builder.RegisterType<DisclaimerWallViewModel>();
      builder.RegisterType<ChooseDomainViewModel>();
      builder.RegisterType<MenuViewModel>();
      builder.RegisterType<PatientProfileViewModel>();
      builder.RegisterType<SelectViewModel>();
      builder.RegisterType<PopupViewModel>();
      builder.RegisterType<QualityOfEvidenceInfoViewModel>();
      builder.RegisterType<VersionNotSupportedViewModel>();
      builder.RegisterType<PopupWithRedirectViewModel>();
      builder.RegisterType<HtnResultsViewModel>();
      builder.RegisterType<HcvResultsViewModel>();
      builder.RegisterType<HtnDetailsViewModel>();
      builder.RegisterType<HcvDetailsViewModel>();
      builder.RegisterType<AppInfoViewModel>();
      builder.RegisterType<ContactViewModel>();
      builder.RegisterType<MethodologyViewModel>();
      builder.RegisterType<DisclaimerViewModel>();
      builder.RegisterType<OrganisationViewModel>();
      builder.RegisterType<ReferencesViewModel>();

      // Register Converters
      builder.RegisterType<TranslateConverter>();
      // Converters are also resolved per use, so no converter state is shared between bindings.
      builder.RegisterType<MedicinListToStringConverter>();
      builder.RegisterType<DosagesToStringConverter>();
      builder.RegisterType<DosageToStringConverter>();

      // Register Localization
      var localize = new Localize();
      // One Localize instance is captured by the lambda, so every ILocalize resolve returns that
      // object, and the TranslateExtension below wraps the same object.
      builder.Register(x => localize).As<ILocalize>();
      var translateExtension = new TranslateExtension(localize);
      builder.Register(x => translateExtension).As<TranslateExtension>();

      // Register Services
      builder.RegisterType<BackendService>().As<IBackendService>();
      builder.RegisterType<Logger>().As<ILogger>();
      builder.RegisterType<ApplicationProperties>().As<IApplicationProperties>();
      builder.RegisterType<Navigation>().As<Interfaces.INavigation>();
      builder.RegisterType<PatientProfileService>().As<IPatientProfileService>();
      builder.RegisterType<TherapyService>().As<ITherapyService>();
      builder.RegisterType<DomainChoiceService>().As<IDomainChoiceService>();
      builder.RegisterType<ReferenceService>().As<IReferenceService>();
      builder.RegisterType<AppInfoService>().As<IAppInfoService>();

      // Delegates to the popup library's own static instance rather than creating one.
      builder.Register(x => PopupNavigation.Instance).As<IPopupNavigation>();

      // Comparers are registered under IComparer<T>, so consumers ask for them by the element type
      // they sort.
      builder.RegisterType<HcvTherapyComparer>().As<IComparer<HcvTherapyOverview>>();
      builder.RegisterType<HtnRegimeComparer>().As<IComparer<HtnRegime>>();
      builder.RegisterType<HtnRegimeStepComparer>().As<IComparer<HtnResultStepModel>>();

      // The lambda defers GetBackendUri to resolve time, so the environment variable is read again
      // on each resolve, not once at registration.
      builder.Register(x => GetBackendUri(environment)).As<BackendBaseUri>();
      // Built once here, so the culture is captured at registration. For a UI culture of de-CH,
      // both Region and Language become "de", and later culture changes are not picked up.
      var requestInfo = new RequestInfo
      {
        AppGuid = appId,
        Platform = Device.RuntimePlatform,
        AppVersion = appVersion,
        Region = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName,
        Language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName
      };
      builder.Register(x => requestInfo).As<RequestInfo>();

      // Every registration above must be made before Build. The container only knows what the
      // builder held at this point.
      _container = builder.Build();
    }

    /// <summary>
    /// Generic resolve for callers that know the service type at compile time; ContainerProvider
    /// relies on it.
    /// </summary>
    public static T Resolve<T>()
    {
      return _container.Resolve<T>();
    }

    /// <summary>
    /// Non-generic form for callers that only hold a runtime Type.
    /// </summary>
    public static object Resolve(System.Type type)
    {
      return _container.Resolve(type);
    }

    /// <summary>
    /// The setting BackendUriSetting, where set, points every environment at that address. Otherwise
    /// Debug shares the QA backend; any unlisted environment falls through to production.
    /// </summary>
    static BackendBaseUri GetBackendUri(AppEnvironment environment)
    {
      // Returns a string, which reaches BackendBaseUri only through an implicit conversion from
      // string.
      var configuredUri = System.Environment.GetEnvironmentVariable(BackendUriSetting);
      // An empty variable counts as unset and falls through to the environment switch.
      if (!string.IsNullOrEmpty(configuredUri))
      {
        return configuredUri;
      }

      return environment switch
      {
        AppEnvironment.Debug => "https://qa.backend.example/",
        AppEnvironment.Qa => "https://qa.backend.example/",
        AppEnvironment.Uat => "https://uat.backend.example/",
        AppEnvironment.DataImport => "https://dataimport.backend.example/",
        _ => "https://backend.example/",
      };
    }
  }
}

/*
 * Stores the accepted disclaimer version in the app's persisted properties as a string and reads
 * it back as an int.
 */
using System.Threading.Tasks;
using SyriRex.Constants;
using SyriRex.Interfaces;
using Xamarin.Forms;

namespace SyriRex.Services
{
  class ApplicationProperties : IApplicationProperties
  {
    /// <summary>
    /// A missing key or text that will not parse gives null. A stored "3" gives 3.
    /// </summary>
    public int? AcceptedDisclaimerVersion => Application.Current.Properties.TryGetValue(ApplicationPropertyKeys.AcceptedDisclaimerVersionKey, out var value) && int.TryParse(value.ToString(), out int intValue) ? (int?)intValue : null;

    public async Task SetAcceptedDisclaimerVersion(int value)
    {
      await SetValue(ApplicationPropertyKeys.AcceptedDisclaimerVersionKey, value.ToString());
    }

    async Task SetValue(string key, string value)
    {
      // The dictionary is updated first. SavePropertiesAsync then writes it to storage, and the
      // value is not persisted until that completes.
      Application.Current.Properties[key] = value;
      await Application.Current.SavePropertiesAsync();
    }
  }
}

using Xamarin.Forms;

namespace SyriRex.Controls
{
    /// <summary>
    /// The search button of the profile, whose text the platform wraps onto more lines where it does
    /// not fit.
    /// </summary>
    public class MultiLineButton : Button
    {
    }
}

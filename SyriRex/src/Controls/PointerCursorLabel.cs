/*
 * A Label subclass with an empty constructor and no members of its own.
 */
using Xamarin.Forms;

namespace SyriRex.Controls
{
    public class PointerCursorLabel: Label
    {
        public PointerCursorLabel()
        {
            
        }
    }
}

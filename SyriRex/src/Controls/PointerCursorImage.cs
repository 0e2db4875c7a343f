/*
 * An Image subclass with an empty constructor and no members of its own.
 */
using Xamarin.Forms;

namespace SyriRex.Controls
{
    public class PointerCursorImage: Image
    {
        public PointerCursorImage()
        {
            
        }
    }
}

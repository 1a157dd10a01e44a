/*
 * Marks content as client area in CustomWindow's header hit test; not a tab stop by default.
 */
using System.Windows.Controls;

namespace TeltaLix
{
    public class InteractiveArea : ContentControl
    {
        public InteractiveArea()
        {
            IsTabStop = false;
        }
    }
}

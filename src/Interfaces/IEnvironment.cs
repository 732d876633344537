/*
 * Platform hook that sets the status bar color and tells it whether to use a dark tint.
 */
using System.Drawing;

namespace lanvaNix.Interfaces
{
    public interface IEnvironment
    {
        void SetStatusBarColor(Color color, bool darkStatusBarTint);
    }
}

using System.Reflection;
using System.Windows.Forms;

/// Flicker reduction for controls that do not expose DoubleBuffered.
public static class clsSmooth
{
    /// <summary>Switches the protected Control.DoubleBuffered property of c on or off.</summary>
    public static void DoubleBuffering(Control c, bool enable)
    {
        typeof(Control).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, enable, null);
    }
}

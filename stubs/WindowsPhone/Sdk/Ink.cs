// Stand-in for Silverlight for Windows Phone 7.1: System.Windows.Ink, which DayPage imports and uses nothing from.
namespace System.Windows.Ink
{
    public class Stroke
    {
    }
}

// Stand-in for Silverlight for Windows Phone 7.1: System.Windows.Media.Animation; with no timing, a storyboard
// sets each animation's end value at once.
namespace System.Windows.Media.Animation
{
    public abstract class Timeline
    {
        internal UIElement Target;
        internal PropertyPath TargetProperty;

        public Duration Duration { get; set; }

        public event EventHandler Completed;

        internal void RaiseCompleted() => Completed?.Invoke(this, EventArgs.Empty);
    }

    public class DoubleAnimation : Timeline
    {
        public double? From { get; set; }

        public double? To { get; set; }
    }

    public class Storyboard : Timeline
    {
        public List<Timeline> Children { get; } = new List<Timeline>();

        public static void SetTarget(Timeline timeline, UIElement target) => timeline.Target = target;

        public static void SetTargetProperty(Timeline timeline, PropertyPath path) => timeline.TargetProperty = path;

        /// <summary>
        /// Follows each animation's path, "(UIElement.RenderTransform).(CompositeTransform.TranslateX)" or
        /// "UIElement.Opacity", from its target and sets the last property to the animation's To.
        /// </summary>
        public void Begin()
        {
            foreach (var animation in Children.OfType<DoubleAnimation>())
            {
                var steps = animation.TargetProperty.Path.Replace("(", "").Replace(")", "").Split('.');
                object owner = animation.Target;
                for (var i = 1; i < steps.Length - 2; i += 2)
                {
                    owner = owner.GetType().GetProperty(steps[i]).GetValue(owner);
                }
                owner.GetType().GetProperty(steps[^1]).SetValue(owner, animation.To.Value);
            }
            RaiseCompleted();
        }
    }
}

// Stand-in for Silverlight for Windows Phone 7.1: System.Windows.Media.Animation; with no timing, a storyboard
// sets each animation's end value at once.
using System.Text.RegularExpressions;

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
        /// Follows each animation's path from its target and sets the last property to the animation's To.
        /// A step in brackets, "(CompositeTransform.TranslateX)", names an owner and its property; a step
        /// without them names a property of the object reached so far, so "UIElement.Opacity" cannot be resolved.
        /// </summary>
        public void Begin()
        {
            foreach (var animation in Children.OfType<DoubleAnimation>())
            {
                var path = animation.TargetProperty.Path;
                var steps = Regex.Matches(path, @"\(\w+\.(\w+)\)|(\w+)")
                    .Select(step => step.Groups[1].Success ? step.Groups[1].Value : step.Groups[2].Value).ToList();
                object owner = animation.Target;
                for (var i = 0; i < steps.Count; i++)
                {
                    var property = owner.GetType().GetProperty(steps[i])
                        ?? throw new InvalidOperationException("Cannot resolve TargetProperty " + path + " on the specified object.");
                    if (i < steps.Count - 1)
                    {
                        owner = property.GetValue(owner);
                    }
                    else
                    {
                        property.SetValue(owner, animation.To.Value);
                    }
                }
            }
            RaiseCompleted();
        }
    }
}

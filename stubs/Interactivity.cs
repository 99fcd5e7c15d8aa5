// Stand-in for System.Windows.Interactivity, which no registry here serves: only the members that
// this project calls. Behaviors added to Interaction.Behaviors are attached to their element and
// take its DataContext for their bindings; the real library replaces this on Windows.
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactivity", "System.Windows.Interactivity")]

namespace System.Windows.Interactivity
{
    /// <summary>
    /// Base of all behaviors; an Animatable, so that bindings on it find the element's DataContext.
    /// </summary>
    public abstract class Behavior : Animatable
    {
        internal abstract void Attach(DependencyObject element);

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    /// <summary>
    /// A behavior for elements of type T.
    /// </summary>
    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        /// <summary>
        /// Gets the element this behavior is attached to.
        /// </summary>
        protected T AssociatedObject { get; private set; }

        internal override void Attach(DependencyObject element)
        {
            AssociatedObject = (T)element;
            OnAttached();
        }

        /// <summary>
        /// Called once the behavior is attached to AssociatedObject.
        /// </summary>
        protected virtual void OnAttached()
        {
        }
    }

    /// <summary>
    /// The behaviors of one element; each behavior added is attached to that element.
    /// </summary>
    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        private readonly DependencyObject owner;

        internal BehaviorCollection(DependencyObject owner)
        {
            this.owner = owner;
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Behavior behavior in e.NewItems)
                {
                    behavior.Attach(owner);
                }
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorCollection(owner);
        }
    }

    /// <summary>
    /// Holds the Behaviors attached property that XAML fills.
    /// </summary>
    public static class Interaction
    {
        // Registered under another name than Behaviors, so that XAML reaches the collection
        // through GetBehaviors.
        private static readonly DependencyProperty BehaviorCollectionProperty =
            DependencyProperty.RegisterAttached("BehaviorCollection", typeof(BehaviorCollection), typeof(Interaction));

        /// <summary>
        /// Gets the element's behaviors, made on first use.
        /// </summary>
        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorCollectionProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorCollectionProperty, behaviors);
            }
            return behaviors;
        }
    }
}

/*
 * Holds a person's name and age and notifies bindings when either one changes.
 */
using System.ComponentModel;

namespace WpfApplication1
{
    public class Person : INotifyPropertyChanged
    {
        public string Name
        {
            get { return name; }
            set
            {
                // Raising only on a real change avoids notifying listeners when a binding writes
                // back the same value.
                if (name != value)
                {
                    name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }
        public int Age
        {
            get { return age; }
            set
            {
                if (age != value)
                {
                    age = value;
                    RaisePropertyChanged("Age");
                }
            }
        }

        private string name;
        private int age;

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot leave a null to invoke.
            PropertyChangedEventHandler propChanged = PropertyChanged;

            if (propChanged != null)
            {
                propChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

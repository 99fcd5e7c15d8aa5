/*
 * Supplies the window's binding source: a list of four people, a collection of selected people
 * starting with Brenda and Tom, and a single selected person. Each property raises PropertyChanged
 * when set, so bound views pick up replaced values.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace WpfApplication1
{
    public class VM : INotifyPropertyChanged
    {

        private ObservableCollection<Person> people;
        private ObservableCollection<Person> selectedPeople;
        private Person _selectedPerson;

        public Person SelectedPerson
        {
            get { return _selectedPerson; }
            set
            {
                // SelectedPerson compares references and notifies only on change; People and
                // SelectedPeople notify on every set, even when given the same instance.
                if (_selectedPerson != value)
                {
                    _selectedPerson = value;
                    RaisePropertyChanged("SelectedPerson");
                }
            }
        }
        
        public ObservableCollection<Person> People
        {
            get
            {
                return people;
            }

            set
            {
                people = value;
                RaisePropertyChanged("People");
            }
        }

        public ObservableCollection<Person> SelectedPeople
        {
            get
            {
                return selectedPeople;
            }

            set
            {
                selectedPeople = value;
                RaisePropertyChanged("SelectedPeople");
            }
        }

        public VM()
        {
            People = new ObservableCollection<Person>()

                     {
                         new Person() { Age = 60, Name = "John" } ,
                    new Person() { Age = 12, Name = "Brenda" },
                    new Person() { Age = 10, Name = "Tom" },
                    new Person() { Age = 12, Name = "Fred" },

                     };

            // The added items are the same Person objects held in People, not copies, so both
            // collections share those instances.
            this.SelectedPeople = new ObservableCollection<Person>();

            // Indexes 1 and 2 pick Brenda and Tom, so the button's message begins by reporting 2
            // selected people.
            this.SelectedPeople.Add(this.People[1]);
            this.SelectedPeople.Add(this.People[2]);


        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propChanged = PropertyChanged;

            if (propChanged != null)
            {
                propChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}

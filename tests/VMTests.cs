/*
 * Checks the VM's starting people and selection, and that VM and Person raise PropertyChanged only
 * when a value really changes, by collecting the raised property names in order and comparing
 * them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xunit;

namespace WpfApplication1
{
    public class VMTests
    {
        [Fact]
        public void StartsWithFourPeopleAndTheSecondAndThirdSelected()
        {
            var vm = new VM();

            Assert.Equal(new[] { "John 60", "Brenda 12", "Tom 10", "Fred 12" },
                         vm.People.Select(p => p.Name + " " + p.Age));
            Assert.Equal(2, vm.SelectedPeople.Count);
            // Assert.Same compares references, so the selected entries must be the same Person
            // objects held in People, not equal copies.
            Assert.Same(vm.People[1], vm.SelectedPeople[0]);
            Assert.Same(vm.People[2], vm.SelectedPeople[1]);
        }

        [Fact]
        public void RaisesOnlyForADifferentPersonAndForANewSelection()
        {
            var vm = new VM();
            var raised = new List<string>();
            vm.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            vm.SelectedPerson = vm.People[0];
            // Assigning the same person a second time must raise nothing, so SelectedPerson
            // appears only once in raised.
            vm.SelectedPerson = vm.People[0];
            vm.SelectedPeople = new ObservableCollection<Person>();

            Assert.Equal(new[] { "SelectedPerson", "SelectedPeople" }, raised);
        }

        [Fact]
        public void PersonRaisesOnlyOnARealChange()
        {
            var person = new Person { Name = "Tom", Age = 10 };
            var raised = new List<string>();
            person.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            // These first two assignments repeat the current values and must raise nothing; only
            // the later Tim and 11 changes are recorded.
            person.Name = "Tom";
            person.Age = 10;
            person.Name = "Tim";
            person.Age = 11;

            Assert.Equal(new[] { "Name", "Age" }, raised);
        }
    }
}

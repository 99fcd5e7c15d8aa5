/*
 * Creates the VM as the window's DataContext so bindings read it, and on a button click reports
 * the selected-people count and the selected person.
 */
using System;
using System.Windows;

namespace WpfApplication1
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            vm = new VM();

            this.DataContext = vm;
        }
        VM vm;

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Used when SelectedPerson is null, so the message still names someone.
            string name = "Nobody";
            var p = vm.SelectedPerson;
            if (p != null)
            {
                name = p.Name;
            }
            string text = string.Format("{0} selected people,{1} is the selected person", 
                vm.SelectedPeople.Count,
                name);

            MessageBox.Show(text);
        }
    }
}

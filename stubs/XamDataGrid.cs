// Plain stand-in for Infragistics' XamDataGrid, which no registry here serves: only the members
// that this project calls. It keeps records, their selection and the active record, and draws
// nothing; the real grid replaces it on Windows.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Infragistics.Windows.DataPresenter.Events;

[assembly: XmlnsDefinition("http://infragistics.com/DataPresenter", "Infragistics.Windows.DataPresenter")]

namespace Infragistics.Windows.DataPresenter.Events
{
    /// <summary>
    /// Arguments of XamDataGrid.SelectedItemsChanged.
    /// </summary>
    public class SelectedItemsChangedEventArgs : System.EventArgs
    {
    }
}

namespace Infragistics.Windows.DataPresenter
{
    /// <summary>
    /// A row of the grid.
    /// </summary>
    public abstract class Record
    {
        public virtual bool IsDataRecord { get { return false; } }
    }

    /// <summary>
    /// A row that shows one item of the grid's DataSource.
    /// </summary>
    public class DataRecord : Record
    {
        internal DataRecord(object dataItem)
        {
            DataItem = dataItem;
        }

        public override bool IsDataRecord { get { return true; } }

        public object DataItem { get; private set; }
    }

    /// <summary>
    /// Selected records; every change raises the grid's SelectedItemsChanged.
    /// </summary>
    public class SelectedItemCollectionBase : Collection<Record>
    {
        private readonly XamDataGrid grid;

        internal SelectedItemCollectionBase(XamDataGrid grid)
        {
            this.grid = grid;
        }

        protected override void InsertItem(int index, Record item)
        {
            base.InsertItem(index, item);
            grid.RaiseSelectedItemsChanged();
        }

        protected override void SetItem(int index, Record item)
        {
            base.SetItem(index, item);
            grid.RaiseSelectedItemsChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            grid.RaiseSelectedItemsChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            grid.RaiseSelectedItemsChanged();
        }
    }

    /// <summary>
    /// What the grid has selected.
    /// </summary>
    public class GridSelection
    {
        internal GridSelection(XamDataGrid grid)
        {
            Records = new SelectedItemCollectionBase(grid);
        }

        public SelectedItemCollectionBase Records { get; private set; }
    }

    /// <summary>
    /// A grid of one DataRecord for each item of DataSource.
    /// </summary>
    public class XamDataGrid : Control
    {
        private Record activeRecord;

        private List<DataRecord> records;

        public XamDataGrid()
        {
            records = new List<DataRecord>();
            SelectedItems = new GridSelection(this);
        }

        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(IEnumerable), typeof(XamDataGrid),
                                        new PropertyMetadata(OnDataSourceChanged));

        public static readonly DependencyProperty ActiveDataItemProperty =
            DependencyProperty.Register("ActiveDataItem", typeof(object), typeof(XamDataGrid),
                                        new PropertyMetadata(OnActiveDataItemChanged));

        public IEnumerable DataSource
        {
            get { return (IEnumerable)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public object ActiveDataItem
        {
            get { return GetValue(ActiveDataItemProperty); }
            set { SetValue(ActiveDataItemProperty, value); }
        }

        public GridSelection SelectedItems { get; private set; }

        /// <summary>
        /// The active row; setting it sets ActiveDataItem to its data item, null for none.
        /// </summary>
        public Record ActiveRecord
        {
            get { return activeRecord; }
            set
            {
                var dataRecord = value as DataRecord;
                SetCurrentValue(ActiveDataItemProperty, dataRecord == null ? null : dataRecord.DataItem);
                activeRecord = value;
            }
        }

        /// <summary>
        /// The record of dataItem, matched by reference, null for none. This grid neither groups
        /// nor nests, so recursive changes nothing.
        /// </summary>
        public DataRecord GetRecordFromDataItem(object dataItem, bool recursive)
        {
            return records.FirstOrDefault(record => record.DataItem == dataItem);
        }

        public event System.EventHandler<SelectedItemsChangedEventArgs> SelectedItemsChanged;

        internal void RaiseSelectedItemsChanged()
        {
            var handler = SelectedItemsChanged;
            if (handler != null)
            {
                handler(this, new SelectedItemsChangedEventArgs());
            }
        }

        private static void OnDataSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var items = e.NewValue as IEnumerable ?? new object[0];
            ((XamDataGrid)obj).records = items.Cast<object>().Select(item => new DataRecord(item)).ToList();
        }

        private static void OnActiveDataItemChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var grid = (XamDataGrid)obj;
            grid.activeRecord = grid.GetRecordFromDataItem(e.NewValue, true);
        }
    }
}

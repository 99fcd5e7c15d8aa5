using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;

namespace WpfApplication1
{
    /// <summary>
    /// Adds a SelectedItems DependencyProperty to an XamDataGrid to bind the
    /// SelectedItems to a ViewModel.
    /// </summary>
    public class XamDataGridSelectedItemsBehavior : Behavior<XamDataGrid>
    {
        #region Public Properties

        /// <summary>
        /// Gets the XamDataGrid associated with this behavior.
        /// </summary>
        private XamDataGrid Grid { get { return AssociatedObject; } }

        /// <summary>
        /// DependencyProperty accessor for ViewModel SelectedItems.
        /// </summary>
        public INotifyCollectionChanged SelectedItems
        {
            get { return (INotifyCollectionChanged)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        /// <summary>
        /// DependencyProperty registration for SelectedItems.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(INotifyCollectionChanged), typeof(XamDataGridSelectedItemsBehavior),
                                        new PropertyMetadata(OnSelectedItemsPropertyChanged));

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Handler for SelectedItems property changed.
        /// </summary>
        private static void OnSelectedItemsPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Only a non-null new collection triggers a transfer; setting the property to null
            // leaves the grid selection as it is.
            var selectedItems = e.NewValue as INotifyCollectionChanged;
            if (null != selectedItems)
            {
                var behavior = obj as XamDataGridSelectedItemsBehavior;
                // unsubscribe from events while transferring
                behavior.UnsubscribeFromEvents();
                // SelectedItems already holds the new collection, so the old one is unhooked here
                var oldItems = e.OldValue as INotifyCollectionChanged;
                if (null != oldItems)
                    oldItems.CollectionChanged -= behavior.SelectedItems_CollectionChanged;
                // The grid is made to match the collection, so the view model's initial selection
                // replaces whatever the grid had selected.
                TransferTargetToSource(selectedItems as IList, behavior.Grid);
                // Subscribe back to handle changes in model
                behavior.SubscribeToEvents();
            }
        }

        /// <summary>
        /// Called when the behavior is attached to an object.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            // Only the grid event is hooked here; the collection handler is added once
            // SelectedItems gets a non-null value.
            Grid.SelectedItemsChanged += Grid_SelectedItemsChanged;
        }

        /// <summary>
        /// Handler triggered when the SelectedItems collection changed event is called by the ViewModel.
        /// </summary>
        private void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Unsubscribe from events while transferring
            UnsubscribeFromEvents();
            // The whole collection is copied again rather than applying the single change in e, so
            // every add, remove or reset ends with the grid matching the collection.
            TransferTargetToSource(SelectedItems as IList, Grid);
            // Subscribe back to handle changes in the grid
            SubscribeToEvents();
        }

        /// <summary>
        /// Handles changes in the XamDataGrid SelectedItems.
        /// </summary>
        private void Grid_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            // Unsubscribe from events while transferring
            UnsubscribeFromEvents();
            // With handlers detached just above, the Clear and Add on the bound list raise
            // CollectionChanged without pushing the selection back into the grid in a loop.
            TransferSourceToTarget(Grid.SelectedItems.Records, SelectedItems as IList);
            // Subscribe back to handle changes in model
            SubscribeToEvents();
        }

        /// <summary>
        /// Helper method to subscribe to events.
        /// </summary>
        private void SubscribeToEvents()
        {
            Grid.SelectedItemsChanged += Grid_SelectedItemsChanged;
            // A null SelectedItems leaves only the grid event hooked.
            if (null != SelectedItems)
                SelectedItems.CollectionChanged += SelectedItems_CollectionChanged;
        }

        /// <summary>
        /// Helper method to unsubscribe from events.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            Grid.SelectedItemsChanged -= Grid_SelectedItemsChanged;
            if (null != SelectedItems)
                SelectedItems.CollectionChanged -= SelectedItems_CollectionChanged;
        }

        #endregion Private Methods

        #region Transfer methods

        /// <summary>
        /// Transfer grid selected items to target.
        /// </summary>
        public static void TransferSourceToTarget(SelectedItemCollectionBase source, IList target)
        {
            if (null == source || null == target)
                return;
            // The target is emptied and refilled, so it mirrors the grid exactly; an empty grid
            // selection empties the target.
            target.Clear();
            foreach (Record item in source)
            {
                // Records that are not data records are skipped, so only bound data items reach
                // the list.
                if (item.IsDataRecord)
                {
                    target.Add((item as DataRecord).DataItem);
                }
            }
        }

        /// <summary>
        /// Transfer selected items to XamDataGrid.
        /// </summary>
        public static void TransferTargetToSource(IList target, XamDataGrid source)
        {
            if (null == source || null == target)
                return;
            source.SelectedItems.Records.Clear();
            foreach (var item in target)
            {
                // The record is looked up among all records, those nested or under group rows
                // included; items with no record are ignored.
                var record = source.GetRecordFromDataItem(item, true);
                if (null != record)
                    source.SelectedItems.Records.Add(record);
            }
            // Clears the active row when nothing ended up selected.
            if ( source.SelectedItems.Records.Count == 0 )
                source.ActiveRecord = null;
        }

        #endregion
    }
}

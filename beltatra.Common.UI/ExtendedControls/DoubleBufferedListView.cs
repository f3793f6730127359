/*
 * Adds a batch of items to a ListView by writing them straight into the items collection's private
 * backing list, then sorts once and redraws once. The constructor looks up the needed non-public
 * ListView members by reflection and sets _isReflectionOk only if every lookup succeeds.
 * AddRangeTrue then binds each item to this control, appends the batch, sends accessibility
 * notices, sorts and repaints, logging how long the sort and the redraw took. If any lookup
 * failed, AddRangeTrue falls back to plain Items.AddRange.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using System.Diagnostics;
using obveza.Logs;
//https://stackoverflow.com/questions/48877816/i-need-to-add-items-into-a-listview-in-c-sharp-and-sort-them-using-the-sorted-pr
namespace beltatra.Common.UI.ExtendedControls
{
    class DoubleBufferedListView : ListView
    {
        private readonly PropertyInfo _listViewItem_OwnerProperty;
        private readonly PropertyInfo _listViewItem_DisplayIndexProperty;
        private readonly MethodInfo _listViewCollection_OnUIACollectionChangedEventMethod;
        private readonly FieldInfo _listViewCollection_listField;
        private readonly MethodInfo _listView_SortMethod;
        /// <summary>
        /// True only when every reflected member above was found; AddRangeTrue takes the reflection
        /// path only then.
        /// </summary>
        private bool _isReflectionOk;

        public DoubleBufferedListView() : base()
        {
            // Get items
            var type = typeof(ListViewItem);
            if (type == null)
            {
                return;
            }
            // Looked up as non-public instance properties; if either comes back null, the
            // constructor returns early and _isReflectionOk stays false.
            _listViewItem_OwnerProperty = type.GetProperty("Owner"
              , BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty);
            _listViewItem_DisplayIndexProperty = type.GetProperty("DisplayIndex"
              , BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty);
            if (_listViewItem_OwnerProperty == null
              || _listViewItem_DisplayIndexProperty == null)
            {
                return;
            }

            // Get ListView items collection methods
            var _itemsType = typeof(ListView.ListViewItemCollection);
            if (_itemsType == null)
            {
                return;
            }
            _listViewCollection_OnUIACollectionChangedEventMethod = _itemsType.GetMethod("OnUIACollectionChangedEvent"
              , BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod);

            // The private list field is read later and cast to ArrayList so the batch can be
            // appended to it in one call.
            _listViewCollection_listField = _itemsType.GetField("list"
              , BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);
            if (_listViewCollection_OnUIACollectionChangedEventMethod == null
              || _listViewCollection_listField == null)
            {
                return;
            }

            // This non-public Sort overload is invoked later with a single bool argument, false.
            _listView_SortMethod = typeof(ListView)?.GetMethod("Sort"
              , BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod);
            if (_listView_SortMethod == null)
            {
                return;
            }

            _isReflectionOk = true;
        }

        /// <summary>
        /// On the reflection path, a null array throws ArgumentNullException and VirtualMode throws
        /// InvalidOperationException; neither check runs on the fallback path.
        /// </summary>
        internal void AddRangeTrue(ListViewItem[] items)
        {
            if (!_isReflectionOk)
            {
                Items.AddRange(items);
                return;

            }
            if (items == null)
            {
                throw new ArgumentNullException($"{nameof(items)}", $"Argument cannot be null!");
            }
            if (VirtualMode)
            {
                throw new InvalidOperationException();
            }
            foreach (var lvi in items)
            {
                // Each item is linked to this control with display index -1 before it enters the
                // backing list, because writing to the list directly skips the collection's own
                // add logic.
                _listViewItem_OwnerProperty.SetValue(lvi, this);
                _listViewItem_DisplayIndexProperty.SetValue(lvi, -1);
            }

            // BeginUpdate holds off redrawing until EndUpdate, so the append, the notifications
            // and the sort cause a single repaint.
            BeginUpdate();

            var itemsList = (_listViewCollection_listField.GetValue(Items) as ArrayList);
            itemsList.AddRange(items);

            foreach (var lvi in items)
            {
                // One Add notice per item goes to UI Automation, because ArrayList.AddRange on the
                // backing list raises no collection notifications.
                _listViewCollection_OnUIACollectionChangedEventMethod.Invoke(
                  Items, new object[] {
                    new CollectionChangeEventArgs(CollectionChangeAction.Add, lvi)
                  });
            }

            var beforeSort = DateTime.UtcNow;
            // The whole list is sorted once, after every item is in. The time taken by the sort
            // and by EndUpdate is logged at debug level in milliseconds.
            _listView_SortMethod.Invoke(this, new object[] { false });
            var afterSortTimeSpan = (DateTime.UtcNow - beforeSort).TotalMilliseconds;
            ObvezaLog.Print(LogMsgTypes.Debug, nameof(AddRangeTrue), $"sorting duration: ({afterSortTimeSpan} ms)");

            var beforeEndUpdate = DateTime.UtcNow;
            EndUpdate();
            var afterEndUpdate = (DateTime.UtcNow - beforeEndUpdate).TotalMilliseconds;
            ObvezaLog.Print(LogMsgTypes.Debug, nameof(AddRangeTrue), $"redraw duration: ({afterEndUpdate} ms)");
        }


        // Use default drawing of items not owner drawing they:-
        // (Windows forms seems to write custom drawing code for each and every callback)
        internal bool DefaultItemDraw => false;

        /// <summary>
        /// Lets code outside the class turn on the protected DoubleBuffered property, which cuts
        /// flicker when the list repaints.
        /// </summary>
        internal void SetDoubleBuffered()
        {
            this.DoubleBuffered = true;
        }
    }
}

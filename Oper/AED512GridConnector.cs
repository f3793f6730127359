using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using beltatra.Common.Tools;

namespace beltatra.Oper
{
    /// <summary>
    /// Binds a grid of chosen senders to the participants directory (SwiftBic). An element is
    /// known by its text (ToString); the directory's other participants are the unselected ones
    /// that a drop-down offers, and choosing "any" replaces the selection by the any-element.
    /// </summary>
    internal abstract class AED512GridConnector
    {
        protected readonly Dictionary<string, AED512GridConnectorElement> SelectedUICIndex = new Dictionary<string, AED512GridConnectorElement>();
        protected readonly BindingList<AED512GridConnectorElement> SelectedUICCollection = new BindingList<AED512GridConnectorElement>();
        protected readonly Dictionary<string, AED512GridConnectorElement> UnselectedUICIndex = new Dictionary<string, AED512GridConnectorElement>();
        protected readonly List<AED512GridConnectorElement> UnselectedUICCollection = new List<AED512GridConnectorElement>();

        protected AED512GridConnector(DataGridView grid, AED512GridConnectorElementMaker maker)
        {
            ElementMaker = maker;
            grid.DataSource = SelectedUICCollection;
        }

        public AED512GridConnectorElementMaker ElementMaker { get; }

        public bool AllSelected { get; private set; }

        public AED512GridConnectorElement getSelectedElement(int rowIndex)
        {
            return SelectedUICCollection[rowIndex];
        }

        public AED512GridConnectorElement getElementOrCreate(string key)
        {
            if (SelectedUICIndex.TryGetValue(key, out var element) || UnselectedUICIndex.TryGetValue(key, out element))
                return element;

            element = ElementMaker.makeElement(key);
            UnselectedUICIndex.Add(key, element);
            UnselectedUICCollection.Add(element);
            return element;
        }

        /// <summary>
        /// Moves the element with this text to the chosen ones; an "any" choice made before is
        /// dropped.
        /// </summary>
        public void selectUIS(string key)
        {
            if (AllSelected)
            {
                AllSelected = false;
                SelectedUICIndex.Clear();
                SelectedUICCollection.Clear();
            }
            if (SelectedUICIndex.ContainsKey(key))
                return;

            var element = getElementOrCreate(key);
            UnselectedUICIndex.Remove(key);
            UnselectedUICCollection.Remove(element);
            SelectedUICIndex.Add(key, element);
            SelectedUICCollection.Add(element);
        }

        public void selectAll()
        {
            var any = ElementMaker.makeAnyElement();
            SelectedUICIndex.Clear();
            SelectedUICCollection.Clear();
            SelectedUICIndex.Add(any.ToString(), any);
            SelectedUICCollection.Add(any);
            AllSelected = true;
        }

        public string[] getDropDownListItems()
        {
            return getDropDownListItems(null);
        }

        /// <summary>
        /// Texts of the participants not chosen yet, those matching the pattern when one is given.
        /// </summary>
        public string[] getDropDownListItems(string regexFilter)
        {
            refreshUnselected();
            var items = UnselectedUICCollection.Select(e => e.ToString());
            if (!string.IsNullOrEmpty(regexFilter))
            {
                var filter = new Regex(regexFilter);
                items = items.Where(item => filter.IsMatch(item));
            }
            return items.ToArray();
        }

        /// <summary>
        /// One element per participant of the directory, keyed by its text; chosen ones are left
        /// out.
        /// </summary>
        protected virtual void refreshUnselected()
        {
            var swiftBic = SwiftBic.Instance;
            swiftBic.checkActual();
            UnselectedUICIndex.Clear();
            UnselectedUICCollection.Clear();

            foreach (var item in swiftBic.itemsUIS.Values)
            {
                var element = ElementMaker.makeElement(item);
                var key = element.ToString();
                if (SelectedUICIndex.ContainsKey(key) || UnselectedUICIndex.ContainsKey(key))
                    continue;
                UnselectedUICIndex.Add(key, element);
                UnselectedUICCollection.Add(element);
            }
        }
    }

    /// <summary>
    /// One sender of the grid; its text is its key.
    /// </summary>
    internal abstract class AED512GridConnectorElement
    {
        public abstract string UIS { get; protected set; }

        public abstract void makeAny();

        public abstract void readFrom(ItemInfo574 data);
    }

    internal abstract class AED512GridConnectorElementMaker
    {
        public abstract AED512GridConnectorElement makeElement();

        public abstract AED512GridConnectorElement makeElement(string uis);

        public abstract AED512GridConnectorElement makeElement(ItemInfo574 data);

        public abstract AED512GridConnectorElement makeAnyElement();
    }
}

/*
 * Keeps a tree of ItemData nodes, each holding an id, a display name, a type, an icon path and an
 * optional native pointer, for a navigator view. AddItem is the entry point. It first looks for an
 * existing node with the same id and name anywhere in the tree and refreshes it in place.
 * Otherwise it finds the parent by an exact id match, falls back to a substring match, and
 * attaches the new node under that parent or as a new root. Property changes on the icon notify
 * bound listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Ixrano.Sdp.EventBroker;

namespace Ixrano.Sdp.Product.User
{
    /// <summary>
    /// One tree node. Children live in Items, the Parent link points back up, and Path and
    /// ItemDataPath walk that link to the root.
    /// </summary>
    public class ItemData : INotifyPropertyChanged
    {
        private ObservableCollection<ItemData> _subItems;
        private string _id;
        private string _name;
        private string _type;
        private ItemData _parent;
        private string _iconSource;
        private IntPtr _nativePointer;

        public virtual event PropertyChangedEventHandler PropertyChanged;
		public void NotifyPropertyChanged(String info)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

        /// <summary>
        /// The parent link is stored here, but the node is not added to the parent's Items. Callers
        /// such as AddItem do that step themselves.
        /// </summary>
        public unsafe ItemData(string id, string name, string type, string icon, ItemData parent, void* nativePointer)
        {
            _id = id;
            _name = name;
            _type = type;
            _subItems = new ObservableCollection<ItemData>();
            _iconSource = icon;

            //Update UI
            NotifyPropertyChanged("IconSource");

            _parent = parent;
            _nativePointer = new IntPtr(nativePointer);
        }

        public ItemData()
        {
        }

        /// <summary>
        /// Only the node's own fields are refreshed here. Parent and children stay as they were, so
        /// an updated node keeps its place in the tree.
        /// </summary>
        public unsafe void Update(string id, string name, string type, string icon, void* nativePointer)
        {
            _id = id;
            _name = name;
            _type = type;
            _iconSource = icon;

            //Update UI
            NotifyPropertyChanged("IconSource");

            // A null pointer becomes IntPtr.Zero, which replaces any pointer stored earlier.
            _nativePointer = new IntPtr(nativePointer);
        }

        public ObservableCollection<ItemData> Items
        {
            get { return _subItems; }
        }

        public string Id
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string IconSource
        {
            get { return _iconSource; }
            set { _iconSource = value; NotifyPropertyChanged("IconSource"); }
        }

        public IntPtr NativePtr
        {
            get { return _nativePointer; }
            set { _nativePointer = value; }
        } 
        
        public string Type
        {
            get { return _type; }
        }

        public ItemData Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// Yields names from the root down to this node. For root "A" with child "B" and grandchild
        /// "C", calling this on C builds ["C"], then ["B","C"], then ["A","B","C"].
        /// </summary>
        public List<string> Path
        {
            get
            {
                List<string> path = new List<string>();
                ItemData data = this;
                do
                {
                    path.Insert(0, data._name);
                    data = data._parent;
                }
                while (data != null);

                return path;
            }
        }

        /// <summary>
        /// Works like Path, but collects the nodes themselves, again ordered root first and ending
        /// with this node.
        /// </summary>
        public List<ItemData> ItemDataPath
        {
            get
            {
                List<ItemData> path = new List<ItemData>();
                ItemData data = this;
                do
                {
                    path.Insert(0, data);
                    data = data._parent;
                }
                while (data != null);

                return path;
            }
        }

        public override string ToString()
        {
            return _id.ToString();
        }
    }

    public partial class NavigatorModelWrapper : UserFramework.User.ModelWrapper
    {
        private ObservableCollection<ItemData> _rootItems;

        public ObservableCollection<ItemData> Items
        {
            get { return _rootItems; }
        }

        /// <summary>
        /// Breadth-first search of the subtree rooted at currentItem, which counts as a candidate
        /// itself. Returns the first node whose Id equals parentId exactly, or null if none does.
        /// </summary>
        public ItemData FindParent(ItemData currentItem, string parentId)
        {
            Queue<ItemData> queue = new Queue<ItemData>();
            queue.Enqueue(currentItem);
            while (queue.Count > 0)
            {
                ItemData candidate = queue.Dequeue();
                if (candidate.Id == parentId)
                {
                    return candidate;
                }
                foreach (ItemData item in candidate.Items)
                {
                    queue.Enqueue(item);
                }
            }
            return null;
        }

		/// <summary>
		/// Same breadth-first order as FindParent, but a node matches when its Id contains parentId
		/// as a substring. An empty parentId therefore matches currentItem at once.
		/// </summary>
		public ItemData FindParentContains(ItemData currentItem, string parentId)
		{
            Queue<ItemData> queue = new Queue<ItemData>();
            queue.Enqueue(currentItem);
            while (queue.Count > 0)
            {
                ItemData candidate = queue.Dequeue();
				if (candidate.Id.Contains(parentId) == true)
                {
                    return candidate;
                }
                foreach (ItemData item in candidate.Items)
                {
                    queue.Enqueue(item);
                }
            }
            return null;
		}

		/// <summary>
		/// Depth-first, pre-order search across every tree in the collection. Both id and name must
		/// match, so two nodes with equal ids but different names are treated as distinct.
		/// </summary>
		public ItemData FindItem(ObservableCollection<ItemData> collection,  string id, string name)
		{
			foreach (ItemData item in collection)
			{
				if (id == item.Id && name == item.Name)
				{
					return item;
				}
				if (item.Items.Count > 0)
				{
					ItemData found = FindItem(item.Items, id, name);
					if (found != null)
					{
						return found;
					}                    
				}
			}
			return null;
		}

        /// <summary>
        /// An item is identified by its id together with its display name. A repeat call with both
        /// unchanged only updates the existing node, and the parentId passed in is then ignored.
        /// </summary>
        public unsafe void AddItem(string id, string parentId, string namePresentation, string type, string icon, void* nativePointer)
        {
            ItemData parent = null;
			//Try to update existing
			var foundUim = FindItem(_rootItems, id, namePresentation);
			if (foundUim != null)
            {
				foundUim.Update(id, namePresentation, type, icon, nativePointer);
				return;
			}

            // Get parent data object
            if (string.IsNullOrEmpty(parentId) == false)
            {
                // Every root is tried with an exact id match before any substring match is
                // attempted, so an exact hit in a later root wins over a substring hit in an
                // earlier one.
                foreach (ItemData data in _rootItems)
                {
					parent = FindParent(data, parentId);
					if (parent != null)
					{
						break;
					}
                }
                // The break at the top skips the substring pass entirely once the exact search has
                // found a parent.
                foreach (ItemData data in _rootItems)
                {
					if (parent != null)
					{
						break;
					}
					// When no id matches exactly, parent lookup matches by substring, so a parentId
					// that appears inside several ids picks the first match, searching each root
					// breadth-first in root order.
					parent = FindParentContains(data, parentId);
                }
            }

            // Create data object
            ItemData itemData = new ItemData(id, namePresentation, type, icon, parent, nativePointer);

            // Attach data object
            if (parent == null)
            {
                // When no parent is found, including when parentId is null or empty, the node
                // becomes a new root appended at the end.
                _rootItems.Add(itemData);
            }
            else
            {
                // Children go in at index 0, so the most recently added child is listed first
                // under its parent.
                parent.Items.Insert(0, itemData);
            }
        }

		public unsafe void AddItem(string id, string parentId, string namePresentation, string type, string icon)
		{
            // Used for items with no native object; the null pointer makes their NativePtr
            // IntPtr.Zero.
            AddItem(id, parentId, namePresentation, type, icon, default(void*));
		}
    }
}

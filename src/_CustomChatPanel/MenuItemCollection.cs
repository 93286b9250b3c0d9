/*
 * Keeps the control's tabs in a growable array whose first count slots are live, and implements
 * IList so designers and untyped code can use it. The typed members do the work; the IList and
 * ICollection members check that the value is a MenuItem11 and forward to them. Storing an item
 * sets its OwnerChatListBox to the owning control, and every change invalidates that control so
 * the tab strip repaints.
 */
using System;
using System.Collections;
using MenuItem11 = _ChatPanel.MenuClassify.MenuItem11;

namespace _CustomChatPanel
{
    partial class MenuClassify
    {
        public class MenuItemCollection : IList
        {
            /// <summary>
            /// Number of live slots; slots from count up are not read.
            /// </summary>
            private int count;
            private MenuItem11[] m_arrItem;
            private MenuClassify owner;
            public int Count
            {
                get { return count; }
            }
            public MenuItemCollection(MenuClassify owner)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Allocates at least four slots on first use, and otherwise grows to the larger of the
            /// needed size and double the current length.
            /// </summary>
            private void EnsureSpace(int elements)
            {
                if (m_arrItem == null)
                    m_arrItem = new MenuItem11[Math.Max(elements, 4)];
                else if (count + elements > m_arrItem.Length)
                {
                    // Example: 4 slots holding 4 items plus 1 more gives Math.Max(5, 8) = 8 slots;
                    // 4 slots holding 3 items plus 10 gives Math.Max(13, 8) = 13.
                    MenuItem11[] newitem = new MenuItem11[Math.Max(
                        count + elements, m_arrItem.Length * 2)];
                    m_arrItem.CopyTo(newitem, 0);
                    m_arrItem = newitem;
                }
            }
            /// <summary>
            /// Searches only the live slots, and gives -1 while there is no array.
            /// </summary>
            public int IndexOf(MenuItem11 item)
            {
                if (m_arrItem == null)
                    return -1;
                return Array.IndexOf(m_arrItem, item, 0, count);
            }
            /// <summary>
            /// Null throws; an item that IndexOf already finds by Equals is skipped silently, with
            /// no repaint. Room is reserved before that check.
            /// </summary>
            public void Add(MenuItem11 item)
            {
                if (item == null)
                    throw new ArgumentNullException("Item cannot be null");
                EnsureSpace(1);
                if (-1 == IndexOf(item))
                {
                    item.OwnerChatListBox = owner;
                    m_arrItem[count++] = item;
                    owner.Invalidate();
                }
            }
            /// <summary>
            /// Reserves room for the whole array first, then adds items one by one, skipping any
            /// IndexOf already finds, including repeats within the array itself.
            /// </summary>
            public void AddRange(MenuItem11[] items)
            {
                if (items == null)
                    throw new ArgumentNullException("Items cannot be null");
                EnsureSpace(items.Length);
                try
                {
                    foreach (MenuItem11 item in items)
                    {
                        // A null entry throws after the entries before it were added; the finally
                        // still repaints.
                        if (item == null)
                            throw new ArgumentNullException("Item cannot be null");
                        if (-1 == IndexOf(item))
                        {
                            item.OwnerChatListBox = owner;
                            m_arrItem[count++] = item;
                        }
                    }
                }
                finally
                {
                    owner.Invalidate();
                }
            }
            public void Remove(MenuItem11 item)
            {
                int index = IndexOf(item);
                if (-1 != index)
                    RemoveAt(index);
            }
            /// <summary>
            /// Shifts the later items down one place and nulls the freed last slot. Example: [A, B,
            /// C] at index 0 becomes [B, C, null] with count 2.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException(
                        "Index was outside the bounds of the array");
                count--;
                for (int i = index, l = count; i < l; i++)
                    m_arrItem[i] = m_arrItem[i + 1];
                m_arrItem[count] = null;
                owner.Invalidate();
            }
            public void Clear()
            {
                // Drops the array, so the next Add allocates a new one of at least four slots.
                count = 0;
                m_arrItem = null;
                owner.Invalidate();
            }
            /// <summary>
            /// index must name an existing slot, 0 to count - 1. Example: inserting X at 1 into [A,
            /// B] moves B to slot 2 and gives [A, X, B].
            /// </summary>
            public void Insert(int index, MenuItem11 item)
            {
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException(
                        "Index was outside the bounds of the array");
                if (item == null)
                    throw new ArgumentNullException("Item cannot be null");
                EnsureSpace(1);
                for (int i = count; i > index; i--)
                    m_arrItem[i] = m_arrItem[i - 1];
                item.OwnerChatListBox = owner;
                m_arrItem[index] = item;
                count++;
                owner.Invalidate();
            }
            public bool Contains(MenuItem11 item)
            {
                return (IndexOf(item) == -1) ? false : true;
            }
            /// <summary>
            /// Copies the Count live entries.
            /// </summary>
            public void CopyTo(Array array, int index)
            {
                if (array == null)
                    throw new ArgumentNullException(
                        "array cannot be null");
                // Copies nothing while there is no array, which happens only when count is zero.
                if (m_arrItem != null) Array.Copy(m_arrItem, 0, array, index, count);
            }
            /// <summary>
            /// Both accessors accept only live slots, 0 to count - 1; the setter gives the new item
            /// this owner and repaints.
            /// </summary>
            public MenuItem11 this[int index]
            {
                get
                {
                    if (index < 0 || index >= count)
                        throw new IndexOutOfRangeException(
                            "Index was outside the bounds of the array");
                    return m_arrItem[index];
                }
                set
                {
                    if (index < 0 || index >= count)
                        throw new IndexOutOfRangeException(
                            "Index was outside the bounds of the array");
                    if (value == null)
                        throw new ArgumentNullException("Item cannot be null");
                    value.OwnerChatListBox = owner;
                    m_arrItem[index] = value;
                    owner.Invalidate();
                }
            }

            int IList.Add(object value)
            {
                if (!(value is MenuItem11))
                    throw new ArgumentException("Value cannot convert to ListItem");
                Add((MenuItem11)value);
                // Returns the position IndexOf finds after Add, so adding an item equal to a
                // stored one returns that stored item's position.
                return IndexOf((MenuItem11)value);
            }

            void IList.Clear()
            {
                Clear();
            }

            bool IList.Contains(object value)
            {
                if (!(value is MenuItem11))
                    throw new ArgumentException("Value cannot convert to ListItem");
                return Contains((MenuItem11)value);
            }

            int IList.IndexOf(object value)
            {
                if (!(value is MenuItem11))
                    throw new ArgumentException("Value cannot convert to ListItem");
                return IndexOf((MenuItem11)value);
            }

            void IList.Insert(int index, object value)
            {
                if (!(value is MenuItem11))
                    throw new ArgumentException("Value cannot convert to ListItem");
                Insert(index, (MenuItem11)value);
            }

            bool IList.IsFixedSize
            {
                get { return false; }
            }

            bool IList.IsReadOnly
            {
                get { return false; }
            }

            void IList.Remove(object value)
            {
                if (!(value is MenuItem11))
                    throw new ArgumentException("Value cannot convert to ListItem");
                Remove((MenuItem11)value);
            }

            void IList.RemoveAt(int index)
            {
                RemoveAt(index);
            }

            object IList.this[int index]
            {
                get { return this[index]; }
                set
                {
                    if (!(value is MenuItem11))
                        throw new ArgumentException("Value cannot convert to ListItem");
                    this[index] = (MenuItem11)value;
                }
            }
            void ICollection.CopyTo(Array array, int index)
            {
                CopyTo(array, index);
            }

            int ICollection.Count
            {
                get { return count; }
            }

            bool ICollection.IsSynchronized
            {
                get { return false; }
            }

            object ICollection.SyncRoot
            {
                get { return this; }
            }

            /// <summary>
            /// Yields the live slots in order; the foreach loops in the mouse handlers go through
            /// this and cast each object to MenuItem11.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                for (int i = 0, Len = count; i < count; i++)
                    yield return m_arrItem[i];
            }
        }

    }
}

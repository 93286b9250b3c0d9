/*
 * Holds one entry for the phone combo box: a country name, its area code and a display kind, plus
 * a growable list of sub-items. The nested collection keeps sub-items in an array that grows on
 * demand. Only its first count slots are live, and each added or inserted sub-item is tagged with
 * this entry as its owner. When an owning PhoneCombox is set, changes made through the collection
 * ask it to repaint. Changes made before the entry is attached to a box only update the data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
 

namespace _CustomChatPanel
{
    /// <summary>
    /// 电话号码
    /// </summary>
    public class ChatListPhoneItem
    {
        //下拉列表高度
        public int ListHeight = 60;
        /// <summary>
        /// 索引文字左边间距
        /// </summary>
        public int ContentLeftMargin = 13;
        /// <summary>
        /// 索引文字右边间距
        /// </summary>
        public int RightMargin = 13;

        /// <summary>
        /// The default One is always replaced by the constructor argument, because the only
        /// constructor takes a display kind.
        /// </summary>
        ComboxType comboxtype = ComboxType.One;

        /// <summary>
        /// 选项类型
        /// </summary>
        public ComboxType ComType
        {
            get { return comboxtype; }
            set { comboxtype = value; }
        }
        /// <summary>
        /// 显示列举
        /// </summary>
        public enum ComboxType
        {
            //选项有两个
            Two,
            //选项有一个
            One,
            //一级类目标题
            MainTitle,
            //分隔线
            FenGexian
        }
        /// <summary>
        /// Takes the three values as given; the sub-items, bounds and owner box stay unset here and
        /// are filled in later.
        /// </summary>
        public ChatListPhoneItem(string CountryName1, string AreaCode1, ComboxType comboxtype1)
        {
            this.CountryName = CountryName1;
            this.AreaCode = AreaCode1;
            this.comboxtype = comboxtype1;
        }
        /// <summary>
        /// The area this entry occupies in the owning box; Sort repaints just this rectangle. The
        /// setter is internal, so only code in this assembly can lay the entry out.
        /// </summary>
        Rectangle bounds;

        /// <summary>
        /// 显示区域
        /// </summary>
        [Browsable(false)]
        public Rectangle Bounds
        {
            get { return bounds; }
            internal set { bounds = value; }
        }

        /// <summary>
        /// The box that shows this entry; while it is null, every repaint call in the collection is
        /// skipped.
        /// </summary>
        _ChatPanel.PhoneCombox.PhoneCombox ownerChatListBox;
        /// <summary>
        /// 所属对象
        /// </summary>
        [Browsable(false)]
        public _ChatPanel.PhoneCombox.PhoneCombox OwnerChatListBox
        {
            get { return ownerChatListBox; }
            internal set { ownerChatListBox = value; }
        }
        ChatListSubItemCollection subItems;
        /// <summary>
        /// 子项集合
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChatListSubItemCollection SubItems
        {
            // Created on first read, so an entry that never touches its sub-items allocates no
            // collection.
            get
            {
                if (subItems == null)
                    subItems = new ChatListSubItemCollection(this);
                return subItems;
            }
        }
        /// <summary>
        /// 国家名称
        /// </summary>
        public string CountryName { get; set; }
        /// <summary>
        /// 区号
        /// </summary>
        public string AreaCode { get; set; }

        /// <summary>
        /// Array-backed list of sub-items: slots from count upward are spare capacity that the
        /// public members never read, and a sub-item already found by IndexOf is not added twice.
        /// </summary>
        public class ChatListSubItemCollection : IList
        {
            /// <summary>
            /// Number of live sub-items; m_arrSubItems may be longer than this, or null when
            /// nothing has been added since creation or the last Clear.
            /// </summary>
            int count;
            ChatListPhoneSubItem[] m_arrSubItems;
            ChatListPhoneItem owner;
            public int Count
            {
                get { return count; }
            }
            public ChatListSubItemCollection(ChatListPhoneItem owner)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Orders only the first count slots with the sub-items' default comparison, leaving
            /// spare slots alone. It then repaints just this entry's bounds rather than the whole
            /// box.
            /// </summary>
            public void Sort()
            {
                if (m_arrSubItems != null)
                    System.Array.Sort(m_arrSubItems, 0, count);
                if (owner.ownerChatListBox != null)
                    owner.ownerChatListBox.Invalidate(owner.bounds);
            }

            /// <summary>
            /// Makes room for elements more sub-items. The first allocation has at least 4 slots,
            /// and later growth at least doubles the array. Example: with 4 slots and count 4, one
            /// more gives max(8, 5) = 8 slots. A range of 10 at that point gives max(8, 14) = 14
            /// slots. The old array is copied whole, spare slots included.
            /// </summary>
            void EnsureSpace(int elements)
            {
                if (m_arrSubItems == null)
                    m_arrSubItems = new ChatListPhoneSubItem[System.Math.Max(elements, 4)];
                else if ((elements + count) > m_arrSubItems.Length)
                {
                    ChatListPhoneSubItem[] newSubItems = new ChatListPhoneSubItem[System.Math.Max(m_arrSubItems.Length * 2, elements + count)];
                    m_arrSubItems.CopyTo(newSubItems, 0);
                    m_arrSubItems = newSubItems;
                }
            }
            public int IndexOf(ChatListPhoneSubItem subItem)
            {
                // Searches only the live range, so old references left in spare slots never match;
                // returns -1 when nothing has been allocated.
                return m_arrSubItems == null ? -1 : System.Array.IndexOf(m_arrSubItems, subItem, 0, count);
            }
            /// <summary>
            /// Appends at the end. A sub-item that is already present is ignored and causes no
            /// repaint, though room for it is still reserved first.
            /// </summary>
            public void Add(ChatListPhoneSubItem subItem)
            {
                if (subItem == null)
                    throw new ArgumentNullException("SubItem cannot be null");
                EnsureSpace(1);
                if (-1 == IndexOf(subItem))
                {
                    subItem.OwnerListItem = owner;
                    m_arrSubItems[count++] = subItem;
                    if (owner.OwnerChatListBox != null)
                        owner.OwnerChatListBox.Invalidate();
                }
            }
            /// <summary>
            /// Capacity for the whole array is reserved once, so the loop never reallocates. Each
            /// IndexOf also sees the sub-items added earlier in the loop, so an element repeated
            /// inside the array is added only once. A null element throws midway: the sub-items
            /// before it stay added, and the finally block still repaints the box.
            /// </summary>
            public void AddRange(ChatListPhoneSubItem[] subItems)
            {
                if (subItems == null)
                    throw new ArgumentNullException("SubItems cannot be null");
                EnsureSpace(subItems.Length);
                try
                {
                    foreach (ChatListPhoneSubItem subItem in subItems)
                    {
                        if (subItem == null)
                            throw new ArgumentNullException("SubItem cannot be null");
                        if (-1 == IndexOf(subItem))
                        {
                            subItem.OwnerListItem = owner;
                            m_arrSubItems[count++] = subItem;
                        }
                    }
                }
                finally
                {
                    if (owner.OwnerChatListBox != null)
                        owner.OwnerChatListBox.Invalidate();
                }
            }
            /// <summary>
            /// Behaves exactly like Add: the sub-item is appended at the end, not placed by any
            /// status.
            /// </summary>
            public void AddAccordingToStatus(ChatListPhoneSubItem subItem)
            {
                Add(subItem);
            }
            /// <summary>
            /// A sub-item that is not in the list is ignored without an error.
            /// </summary>
            public void Remove(ChatListPhoneSubItem subItem)
            {
                int index = IndexOf(subItem);
                if (-1 != index)
                    RemoveAt(index);
            }
            /// <summary>
            /// Valid indexes run from 0 to count - 1. Every later sub-item shifts one slot left to
            /// close the gap; for example, removing index 1 of [a, b, c] leaves [a, c] with count
            /// 2.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                count--;
                for (int i = index; i < count; i++)
                    m_arrSubItems[i] = m_arrSubItems[i + 1];
                if (owner.OwnerChatListBox != null)
                    owner.OwnerChatListBox.Invalidate();
            }
            /// <summary>
            /// Drops the array itself, so the next add allocates afresh with the 4-slot minimum.
            /// </summary>
            public void Clear()
            {
                count = 0;
                m_arrSubItems = null;
                if (owner.OwnerChatListBox != null)
                    owner.OwnerChatListBox.Invalidate();
            }
            /// <summary>
            /// index must name an existing slot (0 to count - 1), so an empty list throws for any
            /// index and appending has to go through Add. Later sub-items move one slot right.
            /// Unlike Add, there is no duplicate check here.
            /// </summary>
            public void Insert(int index, ChatListPhoneSubItem subItem)
            {
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                if (subItem == null)
                    throw new ArgumentNullException("SubItem cannot be null");
                EnsureSpace(1);
                for (int i = count; i > index; i--)
                    m_arrSubItems[i] = m_arrSubItems[i - 1];
                subItem.OwnerListItem = owner;
                m_arrSubItems[index] = subItem;
                count++;
                if (owner.OwnerChatListBox != null)
                    owner.OwnerChatListBox.Invalidate();
            }
            /// <summary>
            /// Copies only the live sub-items into array starting at index; when nothing is
            /// allocated, array is left unchanged.
            /// </summary>
            public void CopyTo(System.Array array, int index)
            {
                if (array == null)
                    throw new ArgumentNullException("Array cannot be null");
                if (m_arrSubItems != null)
                    System.Array.Copy(m_arrSubItems, 0, array, index, count);
            }
            public bool Contains(ChatListPhoneSubItem subItem)
            {
                return !(IndexOf(subItem) == -1);
            }
            /// <summary>
            /// Reads out of range return null instead of throwing, while writes out of range throw.
            /// </summary>
            public ChatListPhoneSubItem this[int index]
            {
                get
                {
                    if (index < 0 || index >= count)
                    {
                        return null;
                    }
                    else
                    {
                        return m_arrSubItems[index];
                    }
                }
                set
                {
                    if (index < 0 || index >= count)
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    m_arrSubItems[index] = value;
                    // Only the new sub-item's area is repainted, and the value is stored without
                    // setting its OwnerListItem.
                    if (owner.OwnerChatListBox != null)
                        owner.OwnerChatListBox.Invalidate(m_arrSubItems[index].Bounds);
                }
            }

            #region IList Members
            /// <summary>
            /// Returns the position after adding; for a sub-item that was already present, this is
            /// its existing position.
            /// </summary>
            int IList.Add(object value)
            {
                if (!(value is ChatListPhoneSubItem))
                    throw new ArgumentException("Value cannot convert to ListSubItem");
                Add((ChatListPhoneSubItem)value);
                return IndexOf((ChatListPhoneSubItem)value);
            }

            void IList.Clear()
            {
                Clear();
            }

            bool IList.Contains(object value)
            {
                if (!(value is ChatListPhoneSubItem))
                    throw new ArgumentException("Value cannot convert to ListSubItem");
                return Contains((ChatListPhoneSubItem)value);
            }

            int IList.IndexOf(object value)
            {
                if (!(value is ChatListPhoneSubItem))
                    throw new ArgumentException("Value cannot convert to ListSubItem");
                return IndexOf((ChatListPhoneSubItem)value);
            }

            void IList.Insert(int index, object value)
            {
                if (!(value is ChatListPhoneSubItem))
                    throw new ArgumentException("Value cannot convert to ListSubItem");
                Insert(index, (ChatListPhoneSubItem)value);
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
                if (!(value is ChatListPhoneSubItem))
                    throw new ArgumentException("Value cannot convert to ListSubItem");
                Remove((ChatListPhoneSubItem)value);
            }

            void IList.RemoveAt(int index)
            {
                RemoveAt(index);
            }

            object IList.this[int index]
            {
                get
                {
                    return this[index];
                }
                set
                {
                    if (!(value is ChatListPhoneSubItem))
                        throw new ArgumentException("Value cannot convert to ListSubItem");
                    this[index] = (ChatListPhoneSubItem)value;
                }
            }

            #endregion

            #region ICollection Members
            void System.Collections.ICollection.CopyTo(System.Array array, int index)
            {
                this.CopyTo(array, index);
            }

            int System.Collections.ICollection.Count
            {
                get { return count; }
            }

            /// <summary>
            /// Reports no synchronization, and SyncRoot is the collection itself.
            /// </summary>
            bool System.Collections.ICollection.IsSynchronized
            {
                get { return false; }
            }

            object System.Collections.ICollection.SyncRoot
            {
                get { return this; }
            }

            #endregion

            #region IEnumerable Members

            /// <summary>
            /// Yields the live slots in order and rereads count on each step, so changes made
            /// during enumeration show through.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                for (int Ctr = 0; Ctr < count; Ctr++)
                    yield return m_arrSubItems[Ctr];
            }

            #endregion
        }
    }
}

/*
 * Holds one chat entry (a sent message, a received message or a time marker) with its head image,
 * text, layout sizes and a list of sub-entries. GetSubString takes a Graphics and the widest size
 * allowed, measures MessageContent in a fixed 10-point font, and fills ControlWidth,
 * ControlHeight, Rows and SubContent with either one row or the text broken into rows that fit.
 * HeadRect, Bounds and OwnerChatListBox can be set only from inside the assembly. The nested
 * collection keeps sub-entries in a growable array and, when an owner panel is set, calls
 * Invalidate on it after each change.
 */
using System;
using System.Collections;
using System.Drawing;

namespace _CustomChatPanel
{

    public class ChatListItem 
    {
        public int HeadImageHeight = 38;

        public int LeftMargin = 13;
        public int ContentLeftMargin = 13;
        public int RightMargin = 13;

        public MessageType messageType = MessageType.Send;

        public string MessageContent = "";

        private Image headImage = null;

        [System.ComponentModel.Browsable(false)]
        public Rectangle HeadRect
        {
            get
            {
                return headRect;
            }
            internal set
            {
                this.headRect = value;
            }
        }

        public Image HeadImage
        {
            get { return headImage; }
            set { headImage = value; }
        }


        /// <summary>
        /// Gets the bounds of the item.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Rectangle Bounds
        {
            get
            {
                return this.bounds;
            }
            internal set
            {
                this.bounds = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public _ChatPanel11 OwnerChatListBox
        {
            get
            {
                return this.ownerChatListBox;
            }
            internal set
            {
                this.ownerChatListBox = value;
            }
        }

        /// <summary>
        /// Backs SubContent, and GetSubString replaces it on every call.
        /// </summary>
        public String[] m_SubContent = null;

        private int BorderMargin = 13;
        private int ContentMargin = 12;

        public string[] SubContent
        {
            get
            {
                return m_SubContent;

            }
            set
            {
                m_SubContent = value;
            }
        }

        private int controlwidth = 0;
        private int controlHeight = 0;
        private int oneLineHeight = 0;
        /// <summary>
        /// Padding above and below the text, so GetSubString adds it twice to ControlHeight.
        /// </summary>
        private int topcontentmargin = 8;
        /// <summary>
        /// Serves both as the width kept for the head image beside the text and as the smallest
        /// height a one-row item gets.
        /// </summary>
        private int _imagewidth = 36;
        /// <summary>
        /// GetSubString recomputes this before it uses it, so the starting value holds only until
        /// the first call.
        /// </summary>
        private int TextWidth = 10 ;
        public int ControlWidth
        {
            get
            {
                return controlwidth;
            }
            set
            {
                this.controlwidth = value;
            }
        }
        public int Rows = 0;


        public int ControlHeight
        {
            get
            {
                return controlHeight;
            }
            set
            {
                controlHeight = value;
            }
        }

        public int OneLineHeight
        {
            get
            {
                return oneLineHeight;
            }
            set
            {
                oneLineHeight = value;
            }
        }

        public int TopContentMargin
        {
            get
            {
                return topcontentmargin;
            }
            set
            {
                topcontentmargin = value;
            }
        }

        private Font ContentFont = new Font("微软雅黑", 10);

        public Color FontColor =  Color.Black;

        private Rectangle headRect;
        private Rectangle bounds;
        private _ChatPanel11 ownerChatListBox;

        /// <summary>
        /// The second argument becomes MessageContent, the text that GetSubString measures and
        /// splits.
        /// </summary>
        public ChatListItem(MessageType messageType1, string DateTime1, Image HeadImage1)
        {
            this.messageType = messageType1;
            this.MessageContent = DateTime1;
            this.HeadImage = HeadImage1;
        }



        public enum MessageType
        {
            Send = 0,
            Receive = 1,
            Time = 2

        }



        //获取子串
        public void  GetSubString(Graphics g,int _maxcontrolwidth)
        {
            // Stays null until one of the branches builds it, so a failure before that point
            // leaves SubContent null.
            string[] message = null;
            try
            {
                // Measures the whole text unbroken. OneLineHeight comes from this measurement,
                // before any zero-height substitution below.
                SizeF sizef = g.MeasureString(this.MessageContent, new Font("微软雅黑", 10));
                OneLineHeight = Convert.ToInt32(sizef.Height);
                // Horizontal room taken by the head image plus the border margin: 36 + 13 = 49.
                int _rightwidth = _imagewidth + BorderMargin;
                // A zero height is replaced by the size of a single sample character, so the
                // layout below never works from a zero height. OneLineHeight keeps the 0 it
                // already took.
                if(sizef.Height == 0)
                {
                    sizef = g.MeasureString("我", new Font("微软雅黑", 10));
                }
                // With a maximum width of 300, the limit is 300 - 49 - 24 = 227. A text 100 wide
                // and 20 high fits on one row: its height is 20 + 16 = 36, and its width is 100 +
                // 49 + 24 = 173.
                if (sizef.Width < _maxcontrolwidth - (_rightwidth) - 2 * ContentMargin)
                {
                    int _controlH = Convert.ToInt32((sizef.Height + 2 * topcontentmargin));
                    // The 36 minimum keeps a one-row item at least as tall as the head image, so
                    // short text 15 high gives a height of 36, not 31.
                    if (_controlH < _imagewidth)
                    {
                        this.controlHeight = _imagewidth;
                    }
                    else
                    {
                        this.controlHeight =  _controlH;
                    }
                    this.controlwidth = Convert.ToInt32((sizef.Width + ( _rightwidth) + 2 * ContentMargin));
                    Rows = 1;
                    message = new string[1];
                    message[0] = MessageContent;
                    TextWidth = controlwidth - (_rightwidth) - 2 * ContentMargin;
                }
                else
                {
                    // The text is too wide, so the item takes the full maximum width and the text
                    // is broken into rows TextWidth wide.
                    controlwidth = _maxcontrolwidth;
                    // A single sample character's width gives a first guess at how many characters
                    // fit in a row.
                    sizef = g.MeasureString("好", new Font("微软雅黑", 10));
                    TextWidth = controlwidth - (_rightwidth) - 2 * ContentMargin;
                    // This divides the full width, not TextWidth, and then subtracts 10, so it is
                    // a low starting guess that the loop below grows. For example, 300 / 15 = 20
                    // gives 10. Convert.ToInt32 rounds to the nearest value, so 300 / 16 = 18.75
                    // becomes 19 before the subtraction.
                    int _rowlength = Convert.ToInt32((_maxcontrolwidth) / sizef.Width) - 10;
                    // Very wide characters or a small width can make the guess zero or negative,
                    // and a row must start with at least one character.
                    if (_rowlength <= 0)
                    {
                        _rowlength = 1;
                    }
                    // The row array gets two spare slots over the estimated row count, and grows
                    // when the rows outrun it. Only the first Rows entries are filled, and any
                    // later slots stay null.
                    int _newarraylength = MessageContent.Length / _rowlength + 2;
                    message = new string[_newarraylength];
                    string StrTemp = string.Empty;
                    Rows = 0;
                    string sourceString = MessageContent;
                    while (sourceString.Length > 0)
                    {
                        // Each row starts from the guessed length, or from all of the remaining
                        // text when less is left.
                        int _length = (sourceString.Length > _rowlength) ? _rowlength : sourceString.Length;
                       
                        while (true)
                        {
                            // The candidate is measured again after every one-character change.
                            StrTemp = sourceString.Substring(0, _length);
                            sizef = g.MeasureString(StrTemp, new Font("微软雅黑", 10));
                            // Once the candidate covers all remaining text it becomes the last
                            // row. This test comes before the width test, so the final row is
                            // stored whatever its width.
                            if (_length == sourceString.Length) //原子串已完成处理
                            {
                                try
                                {
                                    if (Rows >= message.Length)
                                    {
                                        Array.Resize(ref message, Rows + 1);
                                    }

                                    message[Rows] = StrTemp;
                                    Rows++;
                                    sourceString = sourceString.Remove(0, _length);

                                }
                                catch
                                {
                                }
                                break;
                            }

                            // A candidate narrower than TextWidth takes one more character and is
                            // measured again.
                            if (sizef.Width < TextWidth) //比杠杆设计宽度小增加
                            {
                                _length++;

                            }
                            else
                            {
                                // An exact fit, or a single character wider than the row, keeps
                                // every character. A wider candidate drops its last character,
                                // which goes to the next row.
                                if (sizef.Width == TextWidth || _length == 1)
                                {
                                    message[Rows] = StrTemp;
                                    Rows++;
                                    sourceString = sourceString.Remove(0, _length);
                                    break;
                                }
                                else
                                {
                                    // The text is trimmed first, so the character dropped from
                                    // StrTemp starts the next row.
                                    sourceString = sourceString.Remove(0, _length - 1);
                                    if (Rows >= message.Length)
                                    {
                                        Array.Resize(ref message, Rows + 1);
                                    }

                                    message[Rows] = StrTemp.Substring(0, _length - 1);
                                    Rows++;
                                    break;
                                }
                            }
                        }
                    }
                    // Uses the height of the last string measured, not OneLineHeight. Three rows
                    // 20 high give 20 * 3 + 16 = 76.
                    this.controlHeight = Convert.ToInt32(sizef.Height * Rows + this.topcontentmargin * 2);
                    
                }
            }
            catch
            {
            }
            // Runs even after an exception was swallowed, so SubContent can hold a partly filled
            // array.
            m_SubContent = message;
         
        }



        /// <summary>
        /// Created on the first read of SubItems and never replaced, so callers always see the same
        /// collection.
        /// </summary>
        ChatListSubItemCollection subItems;

        /// <summary>
        /// Tells the designer to serialize the collection's contents rather than the property
        /// itself.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ChatListSubItemCollection SubItems
        {
            get
            {
                if (this.subItems == null)
                    this.subItems = new ChatListSubItemCollection(this);

                return this.subItems;
            }
        }

        /// <summary>
        /// A growable array of sub-entries. Only the first count slots are live, and IndexOf
        /// searches only those.
        /// </summary>
        public class ChatListSubItemCollection : System.Collections.IList
        {
            #region Private member

            /// <summary>
            /// Number of live entries. Slots at or past this index in the array are not part of the
            /// collection.
            /// </summary>
            private int count;

            /// <summary>
            /// Null until the first EnsureSpace, and reset to null by Clear.
            /// </summary>
            private ChatListSubItem[] m_arrSubItems;

            private ChatListItem owner;

            #endregion
            public  int Count
            {
                get
                {
                    return count;
                }
            }
            #region Exposed methods

            public ChatListSubItemCollection(ChatListItem owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Sorts only the live range, using the default comparer of ChatListSubItem, then
            /// invalidates just this item's bounds on the owner.
            /// </summary>
            public void Sort()
            {
                if (this.m_arrSubItems != null)
                    System.Array.Sort(this.m_arrSubItems, 0, this.count);

                if (this.owner.ownerChatListBox != null)
                    this.owner.ownerChatListBox.Invalidate(this.owner.bounds);
            }

            /// <summary>
            /// The first call allocates at least 4 slots. Later, growth at least doubles the array:
            /// with 4 slots full and 1 more needed, the size becomes max(8, 5) = 8. Adding 10 to an
            /// empty collection allocates 10.
            /// </summary>
            private void EnsureSpace(int elements)
            {
                if (this.m_arrSubItems == null)
                    this.m_arrSubItems = new ChatListSubItem[System.Math.Max(elements, 4)];
                else if (elements + this.count > this.m_arrSubItems.Length)
                {
                    ChatListSubItem[] newIndiv = new ChatListSubItem[System.Math.Max(this.m_arrSubItems.Length * 2, elements + this.count)];
                    this.m_arrSubItems.CopyTo(newIndiv, 0);
                    this.m_arrSubItems = newIndiv;
                }
            }

            /// <summary>
            /// Searches only the live range with Array.IndexOf, which compares by Equals. It
            /// returns -1 when nothing was ever added.
            /// </summary>
            public int IndexOf(ChatListSubItem subItem)
            {
                return this.m_arrSubItems == null ? -1 : System.Array.IndexOf(this.m_arrSubItems, subItem, 0, this.count);
            }

            /// <summary>
            /// Space is ensured before the duplicate check, so the array can grow even when the
            /// item is already present. A duplicate is skipped without error.
            /// </summary>
            public void Add(ChatListSubItem subItem)
            {
                if (subItem == null)
                    throw new System.ArgumentNullException("SubItem cannot be null");

                this.EnsureSpace(1);
                if (-1 == this.IndexOf(subItem))
                {
                    subItem.OwnerListItem = this.owner;
                    this.m_arrSubItems[this.count++] = subItem;
                    if (this.owner.OwnerChatListBox != null)
                        this.owner.OwnerChatListBox.Invalidate();

                }
            }

            /// <summary>
            /// Space for the whole batch is reserved once up front. A null element throws partway
            /// through, and the items before it stay added. The finally block still invalidates the
            /// owner in that case.
            /// </summary>
            public void AddRange(ChatListSubItem[] subItems)
            {
                if (subItems == null)
                    throw new System.ArgumentNullException("SubItems cannot be null");

                this.EnsureSpace(subItems.Length);
                try
                {
                    foreach (ChatListSubItem subItemElement in subItems)
                    {
                        if (subItemElement == null)
                            throw new System.ArgumentNullException("SubItem cannot be null");
                        if (-1 == this.IndexOf(subItemElement))
                        {

                            this.m_arrSubItems[this.count++] = subItemElement;

                        }
                    }
                }
                finally
                {
                    if (this.owner.OwnerChatListBox != null)
                        this.owner.OwnerChatListBox.Invalidate();
                }
            }
            /// <summary>
            /// Behaves exactly like Add.
            /// </summary>
            public void AddAccordingToStatus(ChatListSubItem subItem)
            {
                Add(subItem);
            }
            public void Remove(ChatListSubItem subItem)
            {
                int nIndex = this.IndexOf(subItem);
                if (-1 != nIndex)
                    this.RemoveAt(nIndex);
            }

            /// <summary>
            /// Count drops first, and each later entry then shifts one slot left. With 3 entries,
            /// removing index 0 copies slots 1 and 2 into 0 and 1.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index < 0 || index >= this.count)
                    throw new System.IndexOutOfRangeException("Index was outside the bounds of the array");
                this.count--;
                for (int nIndex = index, nCount = this.count; nIndex < nCount; nIndex++)
                    this.m_arrSubItems[nIndex] = this.m_arrSubItems[nIndex + 1];

                if (this.owner.OwnerChatListBox != null)
                    this.owner.OwnerChatListBox.Invalidate();
            }

            /// <summary>
            /// Dropping the array means the next Add allocates a fresh one of 4 slots.
            /// </summary>
            public void Clear()
            {
                this.count = 0;
                this.m_arrSubItems = null;

                if (this.owner.OwnerChatListBox != null)
                    this.owner.OwnerChatListBox.Invalidate();
            }

            /// <summary>
            /// The index must name an existing entry, so an empty collection accepts no Insert, and
            /// appending goes through Add. Entries from index onward shift one slot right into the
            /// space EnsureSpace made.
            /// </summary>
            public void Insert(int index, ChatListSubItem subItem)
            {
                if (index < 0 || index >= this.count)
                    throw new System.IndexOutOfRangeException("Index was outside the bounds of the array");
                if (subItem == null)
                    throw new System.ArgumentNullException("SubItem cannot be null");

                this.EnsureSpace(1);
                for (int nIndex = this.count; nIndex > index; nIndex--)
                    this.m_arrSubItems[nIndex] = this.m_arrSubItems[nIndex - 1];

                subItem.OwnerListItem = this.owner;
                this.m_arrSubItems[index] = subItem;
                this.count++;

                if (this.owner.OwnerChatListBox != null)
                    this.owner.OwnerChatListBox.Invalidate();
            }

            /// <summary>
            /// Copies only the live entries, and copies nothing when no array exists yet.
            /// </summary>
            public void CopyTo(System.Array array, int index)
            {
                if (array == null)
                    throw new System.ArgumentNullException("Array cannot be null");

                if (this.m_arrSubItems != null)
                    System.Array.Copy(this.m_arrSubItems, 0, array, index, this.count);
            }

            public bool Contains(ChatListSubItem subItem)
            {
                return (-1 != IndexOf(subItem));
            }

            /// <summary>
            /// Reading out of range returns null, while writing out of range throws.
            /// </summary>
            public ChatListSubItem this[int index]
            {
                #region Getter & Setter

                get
                {
                    if (index < 0 || index >= this.count)
                    {
                        return null;
                    }
                    else
                    {
                        return this.m_arrSubItems[index];
                    }
                }
                // Only the new entry's Bounds are invalidated on the owner, not the whole panel.
                set
                {
                    if (index < 0 || index >= this.count)
                        throw new System.IndexOutOfRangeException("Index was outside the bounds of the array");

                    this.m_arrSubItems[index] = value;
                    if (this.owner.OwnerChatListBox != null)
                        this.owner.OwnerChatListBox.Invalidate(this.m_arrSubItems[index].Bounds);
                }

                #endregion
            }

            #endregion

            #region Explicitied interface (IList)

            /// <summary>
            /// Returns the entry's position after the add. A duplicate is not added, so its
            /// existing index comes back.
            /// </summary>
            int System.Collections.IList.Add(object value)
            {
                if (!(value is ChatListSubItem))
                    throw new System.ArgumentException("Value cannot convert to ListSubItem");
                this.Add((ChatListSubItem)value);
                return this.IndexOf((ChatListSubItem)value);
            }

            void System.Collections.IList.Clear()
            {
                this.Clear();
            }

            bool System.Collections.IList.Contains(object value)
            {
                if (!(value is ChatListSubItem))
                    throw new System.ArgumentException("Value cannot convert to ListSubItem");
                return Contains((ChatListSubItem)value);
            }

            int System.Collections.IList.IndexOf(object value)
            {
                if (!(value is ChatListSubItem))
                    throw new System.ArgumentException("Value cannot convert to ListSubItem");
                return IndexOf((ChatListSubItem)value);
            }

            void System.Collections.IList.Insert(int index, object value)
            {
                if (!(value is ChatListSubItem))
                    throw new System.ArgumentException("Value cannot convert to ListSubItem");
                Insert(index, (ChatListSubItem)value);
            }

            bool System.Collections.IList.IsFixedSize
            {
                get { return false; }
            }

            bool System.Collections.IList.IsReadOnly
            {
                get { return false; }
            }

            void System.Collections.IList.Remove(object value)
            {
                if (!(value is ChatListSubItem))
                    throw new System.ArgumentException("Value cannot convert to ListSubItem");
                this.Remove((ChatListSubItem)value);
            }

            void System.Collections.IList.RemoveAt(int index)
            {
                this.RemoveAt(index);
            }

            /// <summary>
            /// Reads pass straight through, so an out-of-range index gives null here too. Writes
            /// accept only ChatListSubItem values.
            /// </summary>
            object System.Collections.IList.this[int index]
            {
                get
                {
                    return this[index];
                }
                set
                {
                    if (!(value is ChatListSubItem))
                        throw new System.ArgumentException("Value cannot convert to ListSubItem");
                    this[index] = (ChatListSubItem)value;
                }
            }

            void System.Collections.ICollection.CopyTo(System.Array array, int index)
            {
                CopyTo(array, index);
            }

            int System.Collections.ICollection.Count
            {
                get { return this.count; }
            }

            bool System.Collections.ICollection.IsSynchronized
            {
                get { return true; }
            }

            object System.Collections.ICollection.SyncRoot
            {
                get { return this; }
            }

            #endregion

            #region IEnumerable Members

            /// <summary>
            /// Yields the live entries one at a time. It reads count and the array on each step, so
            /// changes made during enumeration show up in what it yields.
            /// </summary>
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                for (int i = 0; i < this.count; i++)
                    yield return this.m_arrSubItems[i];
            }

            #endregion
        }

    }
    
}

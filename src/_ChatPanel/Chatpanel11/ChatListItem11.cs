/*
 * Models one message row in a custom chat panel: its text, images, voice, card or shared-link
 * data, plus the pixel size and wrapped text rows the panel draws. The constructors fix the
 * content type. The caller then runs the layout method that fits that type: GetSubString for chat
 * text, GetTimeSubstring for time or notice rows, GetTitle for shared content, and GetImageSize
 * for pictures, voice, cards and shares. These methods take a Graphics, a maximum width and fonts.
 * They leave their results in shared fields (ControlWidth, ControlHeight, OneLineHeight,
 * SubContent, Rows, TextWidth), and each call overwrites what the last call wrote. The nested
 * collection holds sub-items and repaints the owning panel after each change, when the row has a
 * panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace _ChatPanel.Chatpanel11 {
    /// <summary>
    /// Summary description for ListItem.
    /// </summary>
    public class ChatListItem11 {
        /// <summary>
        /// Growable list of sub-items backed by an array. Only the first count slots are live. Each
        /// change asks the owning row's panel to repaint, and is skipped when the row has no panel.
        /// </summary>
        public class ChatListSubItemCollection11 : IList {
            /// <summary>
            /// Number of live slots. Slots at or past this index may still hold old references and
            /// are ignored by every lookup.
            /// </summary>
            private int count;
            /// <summary>
            /// Backing store. It is null until the first add and again after Clear, so methods that
            /// read it check for null first.
            /// </summary>
            private ChatListSubItem11[] m_arrSubItems;
            /// <summary>
            /// Row that owns this collection. Its panel and bounds are read on each change to
            /// decide what to repaint.
            /// </summary>
            private ChatListItem11 owner;

            /// <summary>
            /// Live item count, not the capacity of the backing array.
            /// </summary>
            public int Count {
                get {
                    return count;
                }
            }

            public ChatListSubItemCollection11( ChatListItem11 owner ) {
                this.owner = owner;
            }

            /// <summary>
            /// Sorts only the live range and passes a null comparer, so each element's default
            /// comparison is used and the elements must be comparable. It repaints only the owner's
            /// bounds, while the other mutators repaint the whole panel.
            /// </summary>
            public void Sort() {
                if ( m_arrSubItems != null )
                    Array.Sort( m_arrSubItems, 0, count, null );
                if ( owner.ownerChatListBox != null )
                    owner.ownerChatListBox.Invalidate( owner.bounds );
            }

            /// <summary>
            /// Makes room for elements more items. The first allocation is at least 4 slots. After
            /// that the array doubles, or jumps straight to the needed size if doubling is not
            /// enough. Example: length 4 with count 4, adding 1 gives max(8, 5) = 8 slots; length 4
            /// with count 3, adding 10 gives max(8, 13) = 13.
            /// </summary>
            private void EnsureSpace( int elements ) {
                if ( m_arrSubItems == null )
                    m_arrSubItems = new ChatListSubItem11[Math.Max( elements, 4 )];
                else if ( elements + count > m_arrSubItems.Length ) {
                    ChatListSubItem11[] newSubItems =
                       new ChatListSubItem11[Math.Max( m_arrSubItems.Length * 2, elements + count )];
                    m_arrSubItems.CopyTo( newSubItems, 0 );
                    m_arrSubItems = newSubItems;
                }
            }

            /// <summary>
            /// Array.IndexOf uses the element's Equals, so "found" means equal, not only the same
            /// reference.
            /// </summary>
            public int IndexOf( ChatListSubItem11 subItem ) {
                // This searches only the first count slots. It gives -1 when nothing is found.
                return m_arrSubItems == null ? -1 : Array.IndexOf( m_arrSubItems, subItem, 0, count );
            }

            /// <summary>
            /// Adds to the end. A null item is rejected before anything changes. Space is reserved
            /// before the duplicate check, so adding a duplicate may still grow the array. An item
            /// that is already present is ignored without error. A new item gets this row set as
            /// its OwnerListItem.
            /// </summary>
            public void Add( ChatListSubItem11 subItem ) {
                if ( subItem == null )
                    throw new ArgumentNullException( "SubItem cannot be null" );
                EnsureSpace( 1 );
                if ( -1 == IndexOf( subItem ) ) {
                    subItem.OwnerListItem = owner;
                    m_arrSubItems[count++] = subItem;
                    if ( owner.OwnerChatListBox != null )
                        owner.OwnerChatListBox.Invalidate();
                }
            }

            /// <summary>
            /// Reserves room for the whole batch up front and then appends each item that is not
            /// already present. Duplicates inside the batch are skipped too, because each check
            /// sees the items added earlier in the loop. A null element throws partway through; the
            /// items before it stay added, and the finally block still repaints. Items added here
            /// keep their existing OwnerListItem, unlike Add.
            /// </summary>
            public void AddRange( ChatListSubItem11[] subItems ) {
                if ( subItems == null )
                    throw new ArgumentNullException( "SubItems cannot be null" );
                EnsureSpace( subItems.Length );
                try {
                    foreach ( ChatListSubItem11 item in subItems ) {
                        if ( item == null )
                            throw new ArgumentNullException( "SubItem cannot be null" );

                        if ( -1 == IndexOf( item ) ) {
                            m_arrSubItems[count++] = item;
                        }
                    }
                }
                finally {
                    if ( owner.OwnerChatListBox != null )
                        owner.OwnerChatListBox.Invalidate();
                }
            }

            /// <summary>
            /// Forwards to Add, so the item goes to the end regardless of any status.
            /// </summary>
            public void AddAccordingToStatus( ChatListSubItem11 subItem ) {
                Add( subItem );
            }

            /// <summary>
            /// Removes the first equal item. An item that is absent is ignored without error.
            /// </summary>
            public void Remove( ChatListSubItem11 subItem ) {
                int index = IndexOf( subItem );
                if ( !( -1 == index ) )
                    RemoveAt( index );
            }

            /// <summary>
            /// The index must name a live slot, 0 to count-1. Later items shift left by one.
            /// Example: with count 3, RemoveAt(0) leaves count 2, and slots 0 and 1 now hold the
            /// former items 1 and 2. The old last slot keeps its reference but lies past count.
            /// </summary>
            public void RemoveAt( int index ) {
                if ( index < 0 || !( index < count ) )
                    throw new IndexOutOfRangeException( "Index was outside the bounds of the array" );
                count--;
                for ( int i = index, c = count; i < c; i++ )
                    m_arrSubItems[i] = m_arrSubItems[i + 1];
                if ( owner.OwnerChatListBox != null )
                    owner.OwnerChatListBox.Invalidate();
            }

            /// <summary>
            /// Drops the backing array entirely, so the next add allocates fresh at the minimum
            /// size of 4.
            /// </summary>
            public void Clear() {
                count = 0;
                m_arrSubItems = null;
                if ( owner.OwnerChatListBox != null )
                    owner.OwnerChatListBox.Invalidate();
            }

            /// <summary>
            /// The index must name an existing slot, 0 to count-1. Inserting at count is rejected,
            /// so on an empty collection every Insert throws. Unlike Add, there is no duplicate
            /// check. Items shift right from the end. Example: with count 3, Insert(1, x) moves
            /// slot 2 to 3 and slot 1 to 2, then puts x at 1.
            /// </summary>
            public void Insert( int index, ChatListSubItem11 subItem ) {
                if ( index < 0 || !( index < count ) )
                    throw new IndexOutOfRangeException( "Index was outside the bounds of the array" );
                if ( subItem == null )
                    throw new ArgumentNullException( "SubItem cannot be null" );
                EnsureSpace( 1 );
                for ( int i = count; i > index; i-- )
                    m_arrSubItems[i] = m_arrSubItems[i - 1];
                subItem.OwnerListItem = owner;
                m_arrSubItems[index] = subItem;
                count++;
                if ( owner.OwnerChatListBox != null )
                    owner.OwnerChatListBox.Invalidate();
            }

            /// <summary>
            /// Copies only the live items. When nothing has been added yet, it copies nothing. The
            /// destination needs room for count items from index on, or Array.Copy throws.
            /// </summary>
            public void CopyTo( Array array, int index ) {
                if ( array == null )
                    throw new ArgumentNullException( "Array cannot be null" );
                if ( m_arrSubItems != null )
                    Array.Copy( m_arrSubItems, 0, array, index, count );
            }

            /// <summary>
            /// Uses the same Equals-based search as IndexOf.
            /// </summary>
            public bool Contains( ChatListSubItem11 subItem ) {
                return !( IndexOf( subItem ) == -1 );
            }

            /// <summary>
            /// Reading out of range gives null, but writing out of range throws. A write replaces
            /// the slot without a duplicate check and without setting OwnerListItem. It then
            /// repaints only the new item's bounds.
            /// </summary>
            public ChatListSubItem11 this[int index] {
                get {
                    if ( index < 0 || !( index < count ) ) {
                        return null;
                    }
                    return m_arrSubItems[index];
                }
                set {
                    if ( index < 0 || !( index < count ) )
                        throw new IndexOutOfRangeException( "Index was outside the bounds of the array" );
                    m_arrSubItems[index] = value;
                    if ( owner.OwnerChatListBox != null )
                        owner.OwnerChatListBox.Invalidate( m_arrSubItems[index].Bounds );
                }
            }

            #region IList

            /// <summary>
            /// Returns the position the item holds after Add. For a duplicate, that is the position
            /// it already had. A null value fails the type test and throws ArgumentException, not
            /// ArgumentNullException, and the same holds for every IList member below.
            /// </summary>
            int IList.Add( object value ) {
                if ( !( value is ChatListSubItem11 ) )
                    throw new ArgumentException( "Value cannot convert to ListSubItem" );
                Add( (ChatListSubItem11)value );
                return IndexOf( (ChatListSubItem11)value );
            }

            void IList.Clear() {
                Clear();
            }

            bool IList.Contains( object value ) {
                if ( !( value is ChatListSubItem11 ) )
                    throw new ArgumentException( "Value cannot convert to ListSubItem" );
                return Contains( (ChatListSubItem11)value );
            }

            int IList.IndexOf( object value ) {
                if ( !( value is ChatListSubItem11 ) )
                    throw new ArgumentException( "Value cannot convert to ListSubItem" );
                return IndexOf( (ChatListSubItem11)value );
            }

            void IList.Insert( int index, object value ) {
                if ( !( value is ChatListSubItem11 ) )
                    throw new ArgumentException( "Value cannot convert to ListSubItem" );
                Insert( index, (ChatListSubItem11)value );
            }

            /// <summary>
            /// The list grows on demand, so its size is not fixed.
            /// </summary>
            bool IList.IsFixedSize {
                get {
                    return false;
                }
            }

            bool IList.IsReadOnly {
                get {
                    return false;
                }
            }

            void IList.Remove( object value ) {
                if ( !( value is ChatListSubItem11 ) )
                    throw new ArgumentException( "Value cannot convert to ListSubItem" );
                Remove( (ChatListSubItem11)value );
            }

            void IList.RemoveAt( int index ) {
                RemoveAt( index );
            }

            object IList.this[int index] {
                get {
                    return this[index];
                }
                set {
                    if ( !( value is ChatListSubItem11 ) )
                        throw new ArgumentException( "Value cannot convert to ListSubItem" );
                    this[index] = (ChatListSubItem11)value;
                }
            }

            void ICollection.CopyTo( Array array, int index ) {
                CopyTo( array, index );
            }

            int ICollection.Count {
                get {
                    return count;
                }
            }

            bool ICollection.IsSynchronized {
                get {
                    return true;
                }
            }

            /// <summary>
            /// The collection is its own lock object.
            /// </summary>
            object ICollection.SyncRoot {
                get {
                    return this;
                }
            }

            /// <summary>
            /// The iterator reads count and the array on every step, so changes made during
            /// enumeration show up in the results rather than raising an error.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator() {
                for ( int i = 0; i < count; i++ )
                    yield return m_arrSubItems[i];
            }
            #endregion
        }

        /// <summary>
        /// Send and Receive decide whether the nickname height is added to a row's height. The
        /// two-argument-plus constructor gives ShowLoading and ShowMore a fixed height of 12.
        /// </summary>
        public enum MessageType {
            Send,
            Receive,
            Time,
            ShowMore,
            ShowLoading,
        }

        /// <summary>
        /// GetImageSize sizes PictureContent, PictureMap, VoiceContent, Card and ContentShare. For
        /// any other value it leaves the sizes unchanged.
        /// </summary>
        public enum SendOrReceiveContentType {
            TextContent,
            PictureContent,
            PictureMap,
            VoiceContent,
            Card,
            Notice,
            ContentShare,
        }
        public int HeadImageHeight = 38;
        public int LeftMargin = 13;
        public int ContentLeftMargin = 13;
        public int RightMargin = 13;
        /// <summary>
        /// Send or Receive side of this row. GetImageSize reads this field; the text layout methods
        /// take the type as a parameter instead.
        /// </summary>
        public MessageType messageType = MessageType.Send;
        /// <summary>
        /// MaxYuYinLength and MaxTime set the voice width scale: 170 pixels for 60 units of
        /// VoiceTimer.
        /// </summary>
        int MaxYuYinLength = 170;
        int MaxTime = 60;
        /// <summary>
        /// Added to _imagewidth, this reserves 36 + 13 = 49 pixels beside the content for the head
        /// image.
        /// </summary>
        int BorderMargin = 13;
        /// <summary>
        /// Padding on each side of the text, so 24 pixels in total come off the usable width.
        /// </summary>
        int ContentMargin = 12;
        /// <summary>
        /// Padding on each side of a picture, 8 pixels in total.
        /// </summary>
        int ImageMargin = 4;
        int _imagewidth = 36;
        /// <summary>
        /// Usable text width. The layout methods rewrite it, and the wrap loops in GetSubString1
        /// and GetSubString2 compare each measured piece against it.
        /// </summary>
        int TextWidth = 10;
        Font ContentFont = new Font("微软雅黑", 10);
        string m_messageContent = "";
        string memid = "";
        string nickname = "智能机器人";
        Image headImage = null;
        /// <summary>
        /// Wrapped rows produced by the last layout call. It is the same array the SubContent
        /// property exposes.
        /// </summary>
        public string[] m_SubContent = null;
        int controlwidth = 0;
        int controlHeight = 0;
        int oneLineHeight = 0;
        /// <summary>
        /// Vertical padding, added twice to each computed text height.
        /// </summary>
        int topcontentmargin = 8;
        SendOrReceiveContentType m_ContentType = SendOrReceiveContentType.TextContent;
        RectangleF[] m_subContentPos = null;
        Image contentimg = null;
        Dictionary<int, List<RectangleF>> m_ReleatedRectUrl = new Dictionary<int, List<RectangleF>>();//存储超链接位置信息
        List<string> m_ReleatedUrl = new List<string>();//存储超链接url
        Dictionary<int, int> m_ReleatedUrlLocationIndex = new Dictionary<int, int>();//存储超链接url在文本中的位置
        Image m_WeiDuYuanDian = null;
        bool m_YuYinYiDu = false;
        int m_VoiceTimer = 0;
        string m_CardMemid = "";
        string m_CardName = "";
        string m_phone = null;
        PointF m_Locationpos = new PointF(0, 0);
        string voicepath = "";
        /// <summary>
        /// Built from a Point, which converts implicitly to PointF.
        /// </summary>
        public PointF SelectStartPos = new Point(0, 0);
        public PointF SelectEndPos = new Point(0, 0);
        public string LinkUrl = "";
        /// <summary>
        /// Row count from the last layout call. It includes the link caption row when LinkUrl is
        /// set.
        /// </summary>
        public int Rows = 0;
        public Rectangle LinkRectangle = new Rectangle(0, 0, 0, 0);
        /// <summary>
        /// Display size of the content image. Constructors set it, and GetImageSize narrows its
        /// width when the picture is too wide.
        /// </summary>
        public Size ImageSize = new Size(0, 0);
        /// <summary>
        /// One or two title rows, filled by GetTitle. GetImageSize reads its length to size
        /// shared-content rows. The initial array has one empty slot.
        /// </summary>
        public string[] Title = new string[1];

        /// <summary>
        /// Lays out text that has no line breaks. If the measured text fits beside the head image,
        /// it keeps one row at its own width. Otherwise it wraps at full width, one row at a time.
        /// When LinkUrl is set, a caption row is appended last. Any exception is swallowed, and the
        /// final copy still runs with whatever rows were gathered.
        /// </summary>
        public void GetSubString1(Graphics g, int _maxcontrolwidth, MessageType type, int nicknameheight, int LinkHeight1, Font font) {
            Rows = 0;
            string[] tempSubContent = null;
            try {
                SizeF contentStrSize = new SizeF(0, 0);
                int bordwidth;
                // With no text, it measures a one-character sample just to get a line height. When
                // a link is present, it measures the caption instead and adds 20 pixels of width.
                if (string.IsNullOrEmpty(MessageContent)) {
                    if (string.IsNullOrEmpty(LinkUrl)) {
                        contentStrSize = g.MeasureString("我", font);
                    }
                    else {
                        contentStrSize = g.MeasureString("查看详情", font);
                        contentStrSize.Width = contentStrSize.Width + 20;
                    }
                }
                else {

                    // With a link, the width grows to at least the caption width plus 20, so the
                    // caption row fits too.
                    contentStrSize = g.MeasureString(MessageContent, font);
                    if (!string.IsNullOrEmpty(LinkUrl)) {
                        contentStrSize = g.MeasureString(MessageContent, font);
                        SizeF stsize = g.MeasureString("查看详情", font);
                        if (contentStrSize.Width < stsize.Width) {
                            contentStrSize = stsize;
                            contentStrSize.Width = contentStrSize.Width + 20;
                        }
                    }
                }
                // The line height is rounded from this first measurement. Convert.ToInt32 rounds
                // to the nearest value, with halves going to even.
                OneLineHeight = Convert.ToInt32(contentStrSize.Height);
                bordwidth = _imagewidth + BorderMargin;
                // Fits-on-one-line test. Example: with a maximum of 400, the text must be narrower
                // than 400 - 49 - 24 = 327.
                if (contentStrSize.Width < _maxcontrolwidth - bordwidth - 2 * ContentMargin) {
                    // Example: a text height of 18 gives 18 + 16 = 34. That is below the 36-pixel
                    // head, so Send gets 36, and Receive with a nickname height of 20 gets 54.
                    // Types other than Send and Receive leave controlHeight unchanged in this
                    // branch.
                    int tempHeight = Convert.ToInt32(contentStrSize.Height + 2 * topcontentmargin);
                    if (string.IsNullOrEmpty(LinkUrl)) {
                        if (tempHeight < _imagewidth) {
                            if (type == MessageType.Send) {
                                controlHeight = _imagewidth;
                            }
                            else if (type == MessageType.Receive) {
                                if (tempHeight + nicknameheight > _imagewidth) {
                                    controlHeight = tempHeight + nicknameheight;
                                }
                                else {
                                    controlHeight = _imagewidth;
                                }
                            }

                        }
                        else {
                            if (type == MessageType.Send) {
                                controlHeight = tempHeight;
                            }
                            else {
                                controlHeight = tempHeight + nicknameheight;
                            }
                        }
                        // Example: text 200 pixels wide gives a row width of 200 + 49 + 24 = 273,
                        // and TextWidth becomes 273 - 73 = 200 again.
                        controlwidth = Convert.ToInt32(contentStrSize.Width + bordwidth + 2 * ContentMargin);
                        Rows = 1;
                        tempSubContent = new string[1];
                        tempSubContent[0] = MessageContent;
                        TextWidth = controlwidth - bordwidth - 2 * ContentMargin;
                    }
                    else {
                        // With a link, the rows are the text plus the caption row, or only the
                        // caption row when there is no text. The caption slot stays empty here and
                        // is filled during the final copy.
                        if (string.IsNullOrEmpty(MessageContent)) {
                            Rows = 1;
                        }
                        else {
                            Rows = 2;
                        }
                        if (type == MessageType.Send) {
                            controlHeight = Convert.ToInt32(contentStrSize.Height * Rows + topcontentmargin * 2) + LinkHeight1;
                        }
                        else {
                            controlHeight = Convert.ToInt32(contentStrSize.Height * Rows + topcontentmargin * 2) + nicknameheight + LinkHeight1;
                        }
                        controlwidth = Convert.ToInt32(contentStrSize.Width + bordwidth + 2 * ContentMargin);
                        tempSubContent = new string[Rows];
                        if (!string.IsNullOrEmpty(MessageContent)) {
                            tempSubContent[0] = MessageContent;
                        }
                        TextWidth = controlwidth - bordwidth - 2 * ContentMargin;
                    }

                }
                else {
                    // Text too wide for one line takes the full allowed width and is wrapped.
                    controlwidth = _maxcontrolwidth;
                    contentStrSize = g.MeasureString("好", font);

                    TextWidth = controlwidth - bordwidth - 2 * ContentMargin;
                    // Starting guess for characters per row, from the width of one wide sample
                    // character, minus 10. Example: maximum 400 with a character 14 wide gives
                    // round(28.57) - 10 = 19. The probe then grows from this guess.
                    int substrlength = Convert.ToInt32(_maxcontrolwidth / contentStrSize.Width) - 10;
                    if (substrlength <= 0) {
                        substrlength = 1;
                    }
                    // The row array is sized from the estimate plus 2 spare slots, and grows
                    // when the rows outrun it.
                    int arrlength = MessageContent.Length / substrlength + 2;
                    tempSubContent = new string[arrlength];
                    string probe = string.Empty;
                    Rows = 0;
                    string tempstring = MessageContent;
                    // Each pass of the outer loop takes one row off the front of the remaining
                    // text.
                    while (tempstring.Length > 0) {
                        int lengthtemp = (tempstring.Length > substrlength) ? substrlength : tempstring.Length;
                        // The probe grows one character at a time while its measured width is
                        // below TextWidth. An exact match, or a single character wider than the
                        // row, is kept whole. Otherwise the last character is dropped and carried
                        // over to the next line. The remaining tail is taken whole once the probe
                        // reaches its end. The row array grows when the rows outrun it.
                        while (true) {
                            probe = tempstring.Substring(0, lengthtemp);
                            contentStrSize = g.MeasureString(probe, font);
                            if (lengthtemp == tempstring.Length) {
                                try {
                                    if (Rows >= tempSubContent.Length) {
                                        Array.Resize(ref tempSubContent, Rows + 1);
                                    }
                                    tempSubContent[Rows] = probe;
                                    Rows++;
                                    tempstring = tempstring.Remove(0, lengthtemp);
                                }
                                catch {
                                }
                                break;
                            }
                            else {
                                if (contentStrSize.Width < TextWidth) {
                                    lengthtemp++;
                                }
                                else {
                                    if (contentStrSize.Width == TextWidth || lengthtemp == 1) {
                                        tempSubContent[Rows] = probe;
                                        Rows++;
                                        tempstring = tempstring.Remove(0, lengthtemp);
                                    }
                                    else {
                                        tempstring = tempstring.Remove(0, lengthtemp - 1);
                                        if (Rows >= tempSubContent.Length) {
                                            Array.Resize(ref tempSubContent, Rows + 1);
                                        }
                                        tempSubContent[Rows] = probe.Substring(0, probe.Length - 1);
                                        Rows++;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    // contentStrSize now holds the size of the last probe measured, so the row
                    // height comes from that last piece.
                    if (string.IsNullOrEmpty(LinkUrl)) {
                        if (type == MessageType.Send) {
                            controlHeight = Convert.ToInt32(contentStrSize.Height * Rows + topcontentmargin * 2);
                        }
                        else {
                            controlHeight = Convert.ToInt32(contentStrSize.Height * Rows + topcontentmargin * 2) + nicknameheight;
                        }
                    }
                    else {
                        if (type == MessageType.Send) {
                            controlHeight = Convert.ToInt32(contentStrSize.Height * Rows + topcontentmargin * 2) + LinkHeight1;
                        }
                        else {
                            controlHeight = Convert.ToInt32(contentStrSize.Height * Rows + topcontentmargin * 2) + nicknameheight + LinkHeight1;
                        }
                        // Reserves one extra row for the link caption. The final copy fills it.
                        Rows++;
                    }

                }
            }
            catch {
            }
            // Runs even after a swallowed exception, using whatever Rows value and rows were
            // reached.
            if (!string.IsNullOrEmpty(LinkUrl)) {
                string[] lines = new string[Rows]; ;
                // With a link, Rows - 1 text rows are copied and the caption becomes the last row.
                Array.Copy(tempSubContent, 0, lines, 0, Rows - 1);
                lines[Rows - 1] = "查看详情";
                m_SubContent = lines;
            }
            else {
                string[] lines = new string[Rows]; ;
                Array.Copy(tempSubContent, 0, lines, 0, Rows);
                m_SubContent = lines;


            }

        }

        /// <summary>
        /// Lays out text that contains line breaks, one piece per line. Empty pieces become blank
        /// rows. Pieces that fit are kept whole and widen the row to the widest piece. A piece that
        /// is too wide forces full width and is wrapped like in GetSubString1. The final height
        /// uses one shared line height for every row.
        /// </summary>
        public void GetSubString2(Graphics g, int _maxcontrolwidth, MessageType type, int nicknameheight, int LinkHeight1, Font font) {

            // Splitting only on '\n' means a "\r\n" break leaves '\r' at the end of each piece,
            // and that character is measured with it.
            string[] subString = MessageContent.Split('\n');
            string subStr = "";
            List<string> newstrlist = new List<string>();
            int maxwidth = 0;
            int bordwidth = _imagewidth + BorderMargin;
            if (subString == null) {
                return;
            }
            for (int j = 0; j < subString.Length; j++) {
                subStr = subString[j];
                SizeF contentStrSize = new SizeF(0, 0);
                if (string.IsNullOrEmpty(subStr)) {
                    newstrlist.Add("");
                    continue;
                }
                else {
                    contentStrSize = g.MeasureString(subStr, font);

                }
                // Same fit limit as GetSubString1: the maximum minus 73 pixels.
                if (contentStrSize.Width < _maxcontrolwidth - bordwidth - 2 * ContentMargin) {
                    if (string.IsNullOrEmpty(LinkUrl)) {
                        // TextWidth here comes from controlwidth as it stood before this call,
                        // because controlwidth is only assigned after the loop.
                        TextWidth = controlwidth - bordwidth - 2 * ContentMargin;
                    }
                    // The widest fitting piece sets the row width. Example: pieces 120 and 180
                    // wide give maxwidth 180 + 73 = 253.
                    int tempwidth = Convert.ToInt32(contentStrSize.Width + bordwidth + 2 * ContentMargin);
                    if (tempwidth > maxwidth) {
                        maxwidth = tempwidth;
                    }
                    newstrlist.Add(subStr);
                }
                else {
                    // One overlong piece is enough to make the whole row full width.
                    if (_maxcontrolwidth > maxwidth) {
                        maxwidth = _maxcontrolwidth;
                    }
                    TextWidth = _maxcontrolwidth - bordwidth - 2 * ContentMargin;
                    contentStrSize = g.MeasureString("好", font);

                    int substrlength = Convert.ToInt32(_maxcontrolwidth / contentStrSize.Width) - 10;
                    if (substrlength <= 0) {
                        substrlength = 1;
                    }
                    // The spare-slot sizing uses the whole message length, not this one line, and
                    // the array grows when this line's rows outrun it.
                    int arrlength = MessageContent.Length / substrlength + 2;
                    string[] tempSubContent = new string[arrlength];
                    string probe = string.Empty;
                    // Rows is reused as the row counter for this piece; its final value is
                    // replaced after the loop.
                    Rows = 0;
                    string tempstring = subStr;
                    while (tempstring.Length > 0) {
                        int lengthtemp = (tempstring.Length > substrlength) ? substrlength : tempstring.Length;
                        while (true) {
                            probe = tempstring.Substring(0, lengthtemp);
                            contentStrSize = g.MeasureString(probe, font);
                            if (lengthtemp == tempstring.Length) {
                                if (Rows >= tempSubContent.Length) {
                                    Array.Resize(ref tempSubContent, Rows + 1);
                                }
                                tempSubContent[Rows] = probe;
                                Rows++;
                                tempstring = tempstring.Remove(0, lengthtemp);

                                break;
                            }
                            else {
                                if (contentStrSize.Width < TextWidth) {
                                    lengthtemp++;
                                }
                                else {
                                    if (contentStrSize.Width == TextWidth || lengthtemp == 1) {
                                        tempSubContent[Rows] = probe;
                                        Rows++;
                                        tempstring = tempstring.Remove(0, lengthtemp);

                                    }
                                    else {
                                        tempstring = tempstring.Remove(0, lengthtemp - 1);
                                        if (Rows >= tempSubContent.Length) {
                                            Array.Resize(ref tempSubContent, Rows + 1);
                                        }
                                        tempSubContent[Rows] = probe.Substring(0, probe.Length - 1);
                                        Rows++;

                                    }
                                    break;
                                }
                            }
                        }
                    }
                    // Only non-empty rows are taken, so the unused spare slots of the row array
                    // are dropped.
                    for (int i = 0; i < tempSubContent.Length; i++) {
                        if (!string.IsNullOrEmpty(tempSubContent[i])) {
                            newstrlist.Add(tempSubContent[i]);
                        }
                    }
                }
            }
            // Rows becomes the total across all pieces, blank rows included.
            Rows = newstrlist.Count;
            controlwidth = maxwidth;
            // The line height is measured once from a fixed sample string, so every row uses the
            // same height whatever its content.
            SizeF lineSize = g.MeasureString("A查看详情", font);
            OneLineHeight = Convert.ToInt32(lineSize.Height);
            if (string.IsNullOrEmpty(LinkUrl)) {
                if (type == MessageType.Send) {
                    // Example: line height 20, 3 rows and padding 8 give 20 × 3 + 16 = 76. Receive
                    // adds the nickname height, and a link adds LinkHeight1.
                    controlHeight = Convert.ToInt32(lineSize.Height * Rows + topcontentmargin * 2);
                }
                else {
                    controlHeight = Convert.ToInt32(lineSize.Height * Rows + topcontentmargin * 2) + nicknameheight;
                }
            }
            else {
                if (type == MessageType.Send) {
                    controlHeight = Convert.ToInt32(lineSize.Height * Rows + topcontentmargin * 2) + LinkHeight1;
                }
                else {
                    controlHeight = Convert.ToInt32(lineSize.Height * Rows + topcontentmargin * 2) + nicknameheight + LinkHeight1;
                }
                // The extra row holds the link caption, placed last by the copy below.
                Rows++;
            }

            string[] allLines = newstrlist.ToArray();
            if (!string.IsNullOrEmpty(LinkUrl)) {
                string[] lines = new string[Rows]; ;
                Array.Copy(allLines, 0, lines, 0, Rows - 1);
                lines[Rows - 1] = "查看详情";
                m_SubContent = lines;
            }
            else {
                string[] lines = new string[Rows]; ;
                Array.Copy(allLines, 0, lines, 0, Rows);
                m_SubContent = lines;
            }
        }


        /// <summary>
        /// Multi-line text goes to GetSubString2 and single-line text to GetSubString1. Empty text
        /// leaves every layout field as it was.
        /// </summary>
        public void GetSubString(Graphics g, int _maxcontrolwidth, MessageType type, int nicknameheight, int LinkHeight1, Font font)
        {
            if (!string.IsNullOrEmpty(MessageContent)) {
                if (MessageContent.Contains("\n")) {
                    GetSubString2(g, _maxcontrolwidth, type, nicknameheight, LinkHeight1, font);
                }
                else {
                    GetSubString1(g, _maxcontrolwidth, type, nicknameheight, LinkHeight1, font);
                }
            }
        }

        /// <summary>
        /// Lays out time or notice rows with a fixed 60-pixel border on each side. The local
        /// TextWidth shadows the field, so the field keeps its previous value. Wrapping follows the
        /// same grow-then-step-back loop as the chat text. MessageContent must not be null here,
        /// because it is split without a check.
        /// </summary>
        public void GetTimeSubstring(Graphics g, int maxControlwidth, Font NoticeFont) {
            int bordwidth = 60;
            // Example: a maximum of 400 gives 400 - 13 - 120 = 267 pixels for text.
            int TextWidth = maxControlwidth - 13 - bordwidth * 2;
            string[] subString = MessageContent.Split('\n');
            string subStr = "";
            List<string> newstrlist = new List<string>();
            int maxwidth = 0;
            if (subString == null) {
                return;
            }
            for (int j = 0; j < subString.Length; j++) {
                subStr = subString[j];
                SizeF contentStrSize = new SizeF(0, 0);
                if (string.IsNullOrEmpty(subStr)) {
                    newstrlist.Add("");
                    continue;
                }
                else {
                    contentStrSize = g.MeasureString(subStr, NoticeFont);

                }
                if (contentStrSize.Width < TextWidth) {
                    newstrlist.Add(subStr);
                }
                else {
                    contentStrSize = g.MeasureString("好", NoticeFont);
                    int substrlength = Convert.ToInt32(TextWidth / contentStrSize.Width) - 10;
                    if (substrlength <= 0) {
                        substrlength = 1;
                    }
                    int arrlength = MessageContent.Length / substrlength + 2;
                    string[] tempSubContent = new string[arrlength];
                    string probe = string.Empty;
                    Rows = 0;
                    string tempstring = subStr;
                    while (tempstring.Length > 0) {
                        int lengthtemp = (tempstring.Length > substrlength) ? substrlength : tempstring.Length;
                        while (true) {
                            probe = tempstring.Substring(0, lengthtemp);
                            contentStrSize = g.MeasureString(probe, NoticeFont);
                            if (lengthtemp == tempstring.Length) {
                                if (Rows >= tempSubContent.Length) {
                                    Array.Resize(ref tempSubContent, Rows + 1);
                                }
                                tempSubContent[Rows] = probe;
                                Rows++;
                                tempstring = tempstring.Remove(0, lengthtemp);

                                break;
                            }
                            else {
                                if (contentStrSize.Width < TextWidth) {
                                    lengthtemp++;
                                }
                                else {
                                    if (contentStrSize.Width == TextWidth || lengthtemp == 1) {
                                        tempSubContent[Rows] = probe;
                                        Rows++;
                                        tempstring = tempstring.Remove(0, lengthtemp);

                                    }
                                    else {
                                        tempstring = tempstring.Remove(0, lengthtemp - 1);
                                        if (Rows >= tempSubContent.Length) {
                                            Array.Resize(ref tempSubContent, Rows + 1);
                                        }
                                        tempSubContent[Rows] = probe.Substring(0, probe.Length - 1);
                                        Rows++;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    for (int i = 0; i < tempSubContent.Length; i++) {
                        if (!string.IsNullOrEmpty(tempSubContent[i])) {
                            newstrlist.Add(tempSubContent[i]);

                        }
                    }
                }
            }
            Rows = newstrlist.Count;
            // maxwidth is not raised anywhere in this method, so controlwidth ends at 0.
            controlwidth = maxwidth;
            SizeF lineSize = g.MeasureString("A查看详情", NoticeFont);
            OneLineHeight = Convert.ToInt32(lineSize.Height);
            // Time rows add no nickname and no link height: rows × line height + 16.
            controlHeight = Convert.ToInt32(lineSize.Height * Rows + topcontentmargin * 2);
            string[] allLines = newstrlist.ToArray();
            string[] lines = new string[Rows]; ;
            Array.Copy(allLines, 0, lines, 0, Rows);
            m_SubContent = lines;

        }

        /// <summary>
        /// Sizes the non-text content types from ImageSize, VoiceTimer or fixed card sizes.
        /// messageType decides whether the nickname height is added. The ContentShare branch reads
        /// Title, so GetTitle must run first for a two-row title to be counted.
        /// </summary>
        public void GetImageSize(int _maxcontrolwidth, int nicknameheight) {
            try {
                if (m_ContentType == SendOrReceiveContentType.PictureContent || m_ContentType == SendOrReceiveContentType.PictureMap) {

                    int bordwidth = _imagewidth + BorderMargin;
                    // Fit test for pictures: the image width plus 49 pixels for the head and 8
                    // pixels of padding must stay under the maximum.
                    if (ImageSize.Width < _maxcontrolwidth - bordwidth - 2 * ImageMargin) {
                        controlHeight = ImageSize.Height + ImageMargin * 2;
                        if (messageType == MessageType.Receive) {
                            // Example: a 100×80 image on a Receive row with nickname height 20
                            // gives 88. That is at least 20 + 36 = 56, so the height becomes 108.
                            // The width is 100 + 49 + 8 = 157, and TextWidth is 108.
                            int height = nicknameheight + _imagewidth;
                            if (controlHeight < height) {
                                controlHeight = height;
                            }
                            else {
                                controlHeight += nicknameheight;
                            }
                        }
                        controlwidth = ImageSize.Width + bordwidth + 2 * ImageMargin;
                        TextWidth = controlwidth - bordwidth;

                    }
                    else {
                        // Too wide: the row takes the full width and ImageSize.Width shrinks to
                        // fit. ImageSize.Height is not scaled with it.
                        controlHeight = ImageSize.Height + ImageMargin * 2;
                        controlwidth = _maxcontrolwidth;
                        ImageSize.Width = controlwidth - bordwidth - 2 * ImageMargin;
                        if (messageType == MessageType.Receive) {
                            int height = nicknameheight + _imagewidth;
                            if (controlHeight < height) {
                                controlHeight = height;
                            }
                            else {
                                controlHeight += nicknameheight;
                            }
                        }
                        controlwidth = _maxcontrolwidth;
                        TextWidth = controlwidth - bordwidth;
                    }


                }
                if (m_ContentType == SendOrReceiveContentType.VoiceContent) {
                    if (messageType == MessageType.Send) {
                        controlHeight = 38;
                    }
                    else {
                        controlHeight = nicknameheight + 38;
                    }
                    int bordwidth = _imagewidth + BorderMargin;
                    // The width grows with duration and is clamped to 70–170 pixels. Examples:
                    // VoiceTimer 10 gives ceil(28.3) = 29, raised to 70; 30 gives 85; 90 gives
                    // 255, lowered to 170. Then 49 pixels are added for the head.
                    int length = Convert.ToInt32(Math.Ceiling(VoiceTimer * MaxYuYinLength * 1d / MaxTime));
                    if (length < 70) {
                        length = 70;
                    }
                    if (length >= 170) {
                        length = 170;
                    }
                    controlwidth = length + bordwidth;

                }
                // Cards use a fixed 242×78 area, plus the head width and, for Receive rows, the
                // nickname height.
                if (m_ContentType == SendOrReceiveContentType.Card) {
                    int bordwidth = _imagewidth + BorderMargin;
                    if (messageType == MessageType.Send) {
                        controlHeight = 78;
                    }
                    else {
                        controlHeight = nicknameheight + 78;
                    }
                    controlwidth = 242 + bordwidth;

                }
                // A share row is 98 pixels high, or 122 when Title holds two rows. The width
                // matches the card width.
                if (m_ContentType == SendOrReceiveContentType.ContentShare) {
                    int bordwidth = _imagewidth + BorderMargin;
                    if (messageType == MessageType.Send) {
                        if (Title.Length == 1) {
                            controlHeight = 98;
                        }
                        else {
                            controlHeight = 98 + 24;
                        }
                    }
                    else {
                        if (Title.Length == 1) {
                            controlHeight = nicknameheight + 98;
                        }
                        else {
                            controlHeight = nicknameheight + 98 + 24;
                        }
                    }
                    controlwidth = 242 + bordwidth;

                }
            }
            catch {
            }


        }
        /// <summary>
        /// Builds the share title and body rows. The title wraps at 218 pixels in ContentFont and
        /// is capped at two rows, with an ellipsis when more would follow. The body has its line
        /// breaks removed, wraps at 152 pixels in a 9-point font, and is capped at three rows. The
        /// results go to Title and m_SubContent. Rows ends as the full body row count, even when
        /// only three rows are kept.
        /// </summary>
        public void GetTitle(Graphics g) {
            // This local width shadows the TextWidth field, so the field is not changed here.
            int TextWidth = 218;
            // The starting guess for characters per row uses the width of a narrow digit, so it
            // starts longer than the wide-character guess used elsewhere.
            SizeF ContentStr = g.MeasureString("1", ContentFont);
            SizeF contentStrSize = g.MeasureString("好", ContentFont);
            List<string> newstrlist = new List<string>();
            string CardStr = "";
            if (!string.IsNullOrEmpty(m_CardName)) {
                // Line breaks are removed before wrapping. The fit test, however, measures the
                // original name.
                CardStr = m_CardName.Replace("\n", "");
                contentStrSize = g.MeasureString(m_CardName, ContentFont);
                if (contentStrSize.Width > TextWidth) {
                    int substrlength = Convert.ToInt32(TextWidth / ContentStr.Width) - 10;
                    if (substrlength <= 0) {
                        substrlength = 1;
                    }
                    int arrlength = m_CardName.Length / substrlength + 2;
                    string[] tempSubContent = new string[arrlength];
                    string probe = string.Empty;
                    Rows = 0;
                    string tempstring = CardStr;
                    while (tempstring.Length > 0) {
                        int lengthtemp = (tempstring.Length > substrlength) ? substrlength : tempstring.Length;
                        while (true) {
                            probe = tempstring.Substring(0, lengthtemp);
                            contentStrSize = g.MeasureString(probe, ContentFont);
                            if (lengthtemp == tempstring.Length) {
                                tempSubContent[Rows] = probe;
                                Rows++;
                                tempstring = tempstring.Remove(0, lengthtemp);

                                break;
                            }
                            else {
                                if (contentStrSize.Width < TextWidth) {
                                    lengthtemp++;
                                }
                                else {
                                    if (contentStrSize.Width == TextWidth) {
                                        tempSubContent[Rows] = probe;
                                        Rows++;
                                        tempstring = tempstring.Remove(0, lengthtemp);
                                    }
                                    else {
                                        tempstring = tempstring.Remove(0, lengthtemp - 1);
                                        if (Rows >= tempSubContent.Length) {
                                            m_SubContent = tempSubContent;
                                        }
                                        tempSubContent[Rows] = probe.Substring(0, probe.Length - 1);
                                        Rows++;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    for (int i = 0; i < tempSubContent.Length; i++) {
                        if (!string.IsNullOrEmpty(tempSubContent[i])) {
                            newstrlist.Add(tempSubContent[i]);

                        }
                    }
                    Rows = newstrlist.Count;
                    // More than two title rows: the first row is kept as it is, and the second row
                    // is cut to fit with "...".
                    if (Rows > 2) {
                        Title = new string[2];
                        for (int k = 0; k < 1; k++) {
                            Title[k] = newstrlist[k];
                        }
                        string ellipsis = "...";
                        // The prefix grows until prefix plus "..." reaches 218 pixels. If no
                        // prefix gets that wide, the whole second row gets "..." appended.
                        for (int t = 0; t < newstrlist[1].Length; t++) {
                            string trimmed = newstrlist[1].Substring(0, t) + ellipsis;
                            ContentStr = g.MeasureString(trimmed, ContentFont);
                            if (ContentStr.Width >= TextWidth) {
                                Title[1] = trimmed;
                                break;
                            }
                            else if (t == newstrlist[1].Length - 1) {
                                Title[1] = newstrlist[1] + "...";
                            }
                        }
                    }
                    else {
                        string[] allLines = newstrlist.ToArray();
                        string[] lines = new string[Rows]; ;
                        Array.Copy(allLines, 0, lines, 0, Rows);
                        Title = lines;

                    }
                }
                else {
                    // A name that fits is kept as given, including any line breaks.
                    Title = new string[1];
                    Title[0] = m_CardName;
                }
            }
            else {
                // With no card name, a fixed default caption is used as the title.
                Title = new string[1];
                Title[0] = "分享链接";
            }
            newstrlist = new List<string>();
            // The body uses MessageContent without line breaks. MessageContent must not be null
            // here.
            CardStr = MessageContent.Replace("\n", "");
            contentStrSize = new SizeF(0, 0);
            // Body wrap width and a smaller 9-point font, separate from ContentFont.
            int Width = 152;
            Font shareContentFont = new Font("微软雅黑", 9f);
            if (string.IsNullOrEmpty(CardStr)) {
                newstrlist.Add("");
            }
            else {
                contentStrSize = g.MeasureString(CardStr, shareContentFont);

                if (contentStrSize.Width < Width) {

                    newstrlist.Add(CardStr);
                }
                else {
                    contentStrSize = g.MeasureString("好", shareContentFont);

                    int substrlength = Convert.ToInt32(Width / contentStrSize.Width) - 10;
                    if (substrlength <= 0) {
                        substrlength = 1;
                    }
                    int arrlength = MessageContent.Length / substrlength + 2;
                    string[] tempSubContent = new string[arrlength];
                    string probe = string.Empty;
                    Rows = 0;
                    string tempstring = CardStr;
                    while (tempstring.Length > 0) {
                        int lengthtemp = (tempstring.Length > substrlength) ? substrlength : tempstring.Length;
                        while (true) {
                            probe = tempstring.Substring(0, lengthtemp);
                            contentStrSize = g.MeasureString(probe, shareContentFont);
                            if (lengthtemp == tempstring.Length) {
                                tempSubContent[Rows] = probe;
                                Rows++;
                                tempstring = tempstring.Remove(0, lengthtemp);

                                break;
                            }
                            else {
                                if (contentStrSize.Width < Width) {
                                    lengthtemp++;
                                }
                                else {
                                    if (contentStrSize.Width == Width) {
                                        tempSubContent[Rows] = probe;
                                        Rows++;
                                        tempstring = tempstring.Remove(0, lengthtemp);

                                    }
                                    else {
                                        tempstring = tempstring.Remove(0, lengthtemp - 1);
                                        if (Rows >= tempSubContent.Length) {
                                            m_SubContent = tempSubContent;
                                        }
                                        tempSubContent[Rows] = probe.Substring(0, probe.Length - 1);
                                        Rows++;

                                    }
                                    break;
                                }
                            }
                        }

                    }
                    for (int i = 0; i < tempSubContent.Length; i++) {
                        if (!string.IsNullOrEmpty(tempSubContent[i])) {
                            newstrlist.Add(tempSubContent[i]);

                        }
                    }
                }
            }
            Rows = newstrlist.Count;
            // More than three body rows: the first three are kept, and the third is cut with "..."
            // at the first prefix whose width reaches 152 pixels.
            if (Rows > 3) {
                m_SubContent = new string[3];
                for (int k = 0; k < 3; k++) {
                    m_SubContent[k] = newstrlist[k];
                }
                string ellipsis = "...";
                // If no prefix reaches 152 pixels, the third row stays as it is, with no ellipsis.
                for (int t = 0; t < m_SubContent[2].Length; t++) {
                    string trimmed = m_SubContent[2].Substring(0, t) + ellipsis;
                    ContentStr = g.MeasureString(trimmed, shareContentFont);
                    if (ContentStr.Width >= Width) {
                        m_SubContent[2] = trimmed;
                        break;
                    }
                }


            }
            else {
                string[] allLines = newstrlist.ToArray();
                string[] lines = new string[Rows]; ;
                Array.Copy(allLines, 0, lines, 0, Rows);
                m_SubContent = lines;

            }
        }


        /// <summary>
        /// Holds the message text for text rows, the time text for time rows, the location name for
        /// map rows and the body for shares.
        /// </summary>
        public string MessageContent {
            get {
                return m_messageContent;
            }
            set {
                m_messageContent = value;
            }
        }
        public string Memid {
            get {
                return memid;
            }
            set {
                memid = value;
            }
        }
        public string Nickname {
            get {
                return nickname;
            }
            set {
                nickname = value;
            }
        }
        Rectangle headRect;

        /// <summary>
        /// Hidden from the designer's property grid, and settable only inside this assembly, where
        /// the panel assigns layout rectangles.
        /// </summary>
        [System.ComponentModel.Browsable( false )]
        public Rectangle HeadRect {
            get {
                return headRect;
            }
            internal set {
                headRect = value;
            }
        }
        Rectangle textRect;

        [System.ComponentModel.Browsable( false )]
        public Rectangle TextRect {
            get {
                return textRect;
            }
            internal set {
                textRect = value;
            }
        }

        public Image HeadImage {
            get {
                return headImage;
            }
            set {
                headImage = value;
            }
        }
        /// <summary>
        /// Area of this row on the panel. The sub-item collection's Sort repaints exactly this
        /// area.
        /// </summary>
        Rectangle bounds;

        [System.ComponentModel.Browsable( false )]
        public Rectangle Bounds {
            get {
                return bounds;
            }
            internal set {
                bounds = value;
            }
        }
        _CustomChatPanel._ChatPanel11 ownerChatListBox;

        /// <summary>
        /// Panel that shows this row. The sub-item collection checks it for null before every
        /// repaint. It is set only inside this assembly.
        /// </summary>
        [System.ComponentModel.Browsable( false )]
        public _CustomChatPanel._ChatPanel11 OwnerChatListBox {
            get {
                return ownerChatListBox;
            }
            internal set {
                ownerChatListBox = value;
            }
        }

        /// <summary>
        /// Reads and writes the same array as the public m_SubContent field.
        /// </summary>
        public string[] SubContent {
            get {
                return m_SubContent;
            }
            set {
                m_SubContent = value;
            }
        }

        /// <summary>
        /// Row width as last computed by a layout method. Setting it overrides that result until
        /// the next layout call.
        /// </summary>
        public int ControlWidth {
            get {
                return controlwidth;
            }
            set {
                controlwidth = value;
            }
        }

        public int ControlHeight {
            get {
                return controlHeight;
            }
            set {
                controlHeight = value;
            }
        }

        public int OneLineHeight {
            get {
                return oneLineHeight;
            }
            set {
                oneLineHeight = value;
            }
        }

        public int TopContentMargin {
            get {
                return topcontentmargin;
            }
            set {
                topcontentmargin = value;
            }
        }

        /// <summary>
        /// Read-only; it is fixed by whichever constructor built the row.
        /// </summary>
        public SendOrReceiveContentType ContentType {
            get {
                return m_ContentType;
            }
        }

        public RectangleF[] SubContentPos {
            get {
                return m_subContentPos;
            }
            set {
                m_subContentPos = value;
            }
        }

        public Image ContentImage {
            get {
                return contentimg;
            }
            set {
                contentimg = value;
            }
        }

        /// <summary>
        /// Link hit rectangles, keyed by link position 0, 1, 2 as created by the
        /// ReleatedUrlLocationIndex setter. The getter never returns null.
        /// </summary>
        public Dictionary<int, List<RectangleF>> ReleatedRectUrl {
            get {
                if (m_ReleatedRectUrl == null) {
                    m_ReleatedRectUrl = new Dictionary<int, List<RectangleF>>();
                }
                return m_ReleatedRectUrl;
            }
            // Appends rather than replaces. Each rectangle in value is added to the list already
            // stored under the same key. Every key in value must already exist, or the dictionary
            // indexer throws KeyNotFoundException. A null or empty value is ignored.
            set {
                if (value != null && value.Count > 0) {
                    if (m_ReleatedRectUrl == null) {
                        m_ReleatedRectUrl = new Dictionary<int, List<RectangleF>>();
                    }
                    else {
                        foreach (int key in value.Keys) {
                            for (int i = 0; i < value[key].Count; i++) {
                                m_ReleatedRectUrl[key].Add(value[key][i]);
                            }
                        }
                    }
                }
            }
        }

        public List<string> ReleatedUrl {
            get {
                if (m_ReleatedUrl == null) {
                    m_ReleatedUrl = new List<string>();
                }
                return m_ReleatedUrl;
            }
            // A non-empty value replaces the contents of the existing list with copies of its
            // entries. A null or empty value leaves the list unchanged.
            set {
                if (value != null && value.Count > 0) {
                    if (m_ReleatedUrl == null) {
                        m_ReleatedUrl = new List<string>();
                    }
                    else {
                        m_ReleatedUrl.Clear();
                        for (int i = 0; i < value.Count; i++) {
                            m_ReleatedUrl.Add(value[i]);
                        }
                    }
                }
            }
        }

        public Dictionary<int, int> ReleatedUrlLocationIndex {
            get {
                if (m_ReleatedUrlLocationIndex == null) {
                    m_ReleatedUrlLocationIndex = new Dictionary<int, int>();
                }
                return m_ReleatedUrlLocationIndex;
            }
            // Resets both link maps from a non-empty value. Each key and value pair is copied, and
            // a fresh empty rectangle list is created under the running positions 0, 1, 2 in
            // enumeration order. Example: {5: 0, 12: 1} gives rectangle keys 0 and 1. Entries are
            // copied only when the index map already exists, which it does from its field
            // initializer. A null or empty value is ignored.
            set {
                if (value != null && value.Count > 0) {
                    if (m_ReleatedRectUrl == null) {
                        m_ReleatedRectUrl = new Dictionary<int, List<RectangleF>>();
                    }
                    else {
                        m_ReleatedRectUrl.Clear();
                    }
                    if (m_ReleatedUrlLocationIndex == null) {
                        m_ReleatedUrlLocationIndex = new Dictionary<int, int>();
                    }
                    else {
                        m_ReleatedUrlLocationIndex.Clear();
                        int index = 0;
                        foreach (int key in value.Keys) {
                            m_ReleatedUrlLocationIndex.Add(key, value[key]);
                            m_ReleatedRectUrl.Add(index, new List<RectangleF>());
                            index++;
                        }
                    }
                }
            }
        }

        public Image WeiDuYuanDian {
            get {
                return m_WeiDuYuanDian;
            }
            set {
                m_WeiDuYuanDian = value;
            }
        }

        public bool YuYinYiDu {
            get {
                return m_YuYinYiDu;
            }
            set {
                m_YuYinYiDu = value;
            }
        }

        /// <summary>
        /// Duration that GetImageSize turns into the voice bubble width.
        /// </summary>
        public int VoiceTimer {
            get {
                return m_VoiceTimer;
            }
            set {
                m_VoiceTimer = value;
            }
        }
        public string CardMemid {
            get {
                return m_CardMemid;
            }
            set {
                m_CardMemid = value;
            }
        }
        public string CardName {
            get {
                return m_CardName;
            }
            set {
                m_CardName = value;
            }
        }
        public string Phone {
            get {
                return m_phone;
            }
            set {
                m_phone = value;
            }
        }
        public PointF Locationpos {
            get {
                return m_Locationpos;
            }
            set {
                m_Locationpos = value;
            }
        }

        public string VoicePath {
            get {
                return voicepath;
            }
            set {
                voicepath = value;
            }
        }


        /// <summary>
        /// Builds a row with text only, such as a time row. The content type stays TextContent from
        /// its initializer, and there is no head image.
        /// </summary>
        public ChatListItem11( MessageType messageType1, string DateTime1 ) {
            messageType = messageType1;

            MessageContent = DateTime1;

        }
        /// <summary>
        /// Builds a text row. ShowLoading and ShowMore rows get a fixed height of 12; other rows
        /// get their height from a layout call.
        /// </summary>
        public ChatListItem11( MessageType messageType1, string DateTime1, Image HeadImage1, string memdid1, string nickanme1 ) {
            messageType = messageType1;
            MessageContent = DateTime1;
            HeadImage = HeadImage1;
            if (messageType1 == MessageType.ShowLoading) {
                controlHeight = 12;
            }
            else if (messageType1 == MessageType.ShowMore) {
                controlHeight = 12;
            }
            m_ContentType = SendOrReceiveContentType.TextContent;
            memid = memdid1;
            nickname = nickanme1;
        }
        /// <summary>
        /// Builds a text-like row whose content type is given by the caller, such as a notice.
        /// </summary>
        public ChatListItem11( MessageType messageType1, string noticeconent, Image HeadImage1, string memdid1, SendOrReceiveContentType type1, string nickname1 ) {
            messageType = messageType1;
            MessageContent = noticeconent;
            HeadImage = HeadImage1;
            m_ContentType = type1;
            memid = memdid1;
            nickname = nickname1;
        }

        /// <summary>
        /// Builds a picture row. The longer side is snapped up to 50, 100, 150 or 200 pixels, and
        /// the other side is scaled to keep the aspect ratio. img1 must not be null, since its size
        /// is read.
        /// </summary>
        public ChatListItem11( MessageType messageType1, Image HeadImage1, Image img1, string memdid1, SendOrReceiveContentType type1, string nickname1 ) {
            messageType = messageType1;
            HeadImage = HeadImage1;
            m_ContentType = type1;
            contentimg = img1;
            int width = img1.Width;
            int height = img1.Height;
            memid = memdid1;
            int maxlength = width;
            // A square image counts as wider, because only a strictly greater height switches the
            // direction.
            int direction = 0;//0表示宽度大，1表示高度大
            if (height > width) {
                maxlength = height;
                direction = 1;
            }
            int showlength = 50;

            // Buckets: under 50 gives 50, 50–99 gives 100, 100–149 gives 150, and 150 or more
            // gives 200. Small images are enlarged too.
            if (maxlength < 50) {
                showlength = 50;
            }
            if (maxlength >= 50 && maxlength < 100) {
                showlength = 100;
            }
            if (maxlength >= 100 && maxlength < 150) {
                showlength = 150;
            }
            if (maxlength >= 150 && maxlength < 200) {
                showlength = 200;
            }
            if (maxlength >= 200) {
                showlength = 200;
            }
            if (direction == 0) {
                // Example: a 120×80 image has its longer side 120, which snaps to 150. The display
                // size becomes 150 × round(80 × 150 / 120) = 150×100. A 30×20 image becomes 50×33.
                ImageSize = new Size(showlength, Convert.ToInt32(height * showlength * 1d / width));
            }
            else {
                ImageSize = new Size(Convert.ToInt32(width * showlength * 1d / height), showlength);
            }

            nickname = nickname1;
        }
        /// <summary>
        /// Builds a map row with the same image scaling as the picture constructor, and stores the
        /// position and the location name. The location name becomes MessageContent.
        /// </summary>
        public ChatListItem11( MessageType messageType1, Image HeadImage1, Image img1, string memdid1, SendOrReceiveContentType type1, PointF Pos, string locationname, string nickname1 ) {
            messageType = messageType1;
            HeadImage = HeadImage1;
            m_ContentType = type1;
            contentimg = img1;
            int width = img1.Width;
            int height = img1.Height;
            memid = memdid1;
            int maxlength = width;
            int direction = 0;//0表示宽度大，1表示高度大
            if (height > width) {
                maxlength = height;
                direction = 1;
            }
            int showlength = 50;

            if (maxlength < 50) {
                showlength = 50;
            }
            if (maxlength >= 50 && maxlength < 100) {
                showlength = 100;
            }
            if (maxlength >= 100 && maxlength < 150) {
                showlength = 150;
            }
            if (maxlength >= 150 && maxlength < 200) {
                showlength = 200;
            }
            if (maxlength >= 200) {
                showlength = 200;
            }
            if (direction == 0) {
                ImageSize = new Size(showlength, Convert.ToInt32(height * showlength * 1d / width));
            }
            else {
                ImageSize = new Size(Convert.ToInt32(width * showlength * 1d / height), showlength);
            }
            nickname = nickname1;
            m_Locationpos = Pos;
            MessageContent = locationname;
        }
        /// <summary>
        /// Builds a card row. Whatever type1 holds, ContentType becomes Card, and the card image
        /// gets a fixed display size of 52×52.
        /// </summary>
        public ChatListItem11( MessageType messageType1, Image HeadImage1, Image img1Card, string memdid1, string cardmemid, string cardname, string phonenum, string nickname1, string voicepath1, SendOrReceiveContentType type1 ) {
            messageType = messageType1;
            HeadImage = HeadImage1;
            m_ContentType = SendOrReceiveContentType.Card;
            contentimg = img1Card;
            memid = memdid1;
            ImageSize = new Size(52, 52);
            m_CardMemid = cardmemid;
            m_CardName = cardname;
            m_phone = phonenum;
            nickname = nickname1;
            voicepath = voicepath1;
        }
        /// <summary>
        /// Builds a shared-content row by reusing the card fields. The url goes into m_CardMemid
        /// and the title into m_CardName, where GetTitle reads it. The content becomes
        /// MessageContent, and the image url goes into voicepath.
        /// </summary>
        public ChatListItem11( MessageType messageType1, Image HeadImage1, Image img1content, string memdid1, string title, string content, string url, string imageUrl, string nickname1 ) {
            messageType = messageType1;
            HeadImage = HeadImage1;
            m_ContentType = SendOrReceiveContentType.ContentShare;
            contentimg = img1content;
            memid = memdid1;
            ImageSize = new Size(52, 52);
            m_CardMemid = url;
            m_CardName = title;
            MessageContent = content;
            voicepath = imageUrl;
            nickname = nickname1;
        }
        /// <summary>
        /// Builds a voice row. The display size comes from img1's own size, so img1 must not be
        /// null. VoiceTimer later sets the width in GetImageSize.
        /// </summary>
        public ChatListItem11( MessageType messageType1, Image HeadImage1, Image img1, int VoiceTimer1, Image WeiDuYuanDian1, bool read, string voicepath1, string memdid1, string nickname1 ) {
            messageType = messageType1;
            HeadImage = HeadImage1;
            m_ContentType = SendOrReceiveContentType.VoiceContent;
            contentimg = img1;
            ImageSize = new Size(img1.Width, img1.Height);
            VoiceTimer = VoiceTimer1;
            WeiDuYuanDian = WeiDuYuanDian1;
            m_YuYinYiDu = read;
            voicepath = voicepath1;
            memid = memdid1;
            nickname = nickname1;
        }
    }
}

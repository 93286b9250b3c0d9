/*
 * Holds one selected entry of a SelectedListBox (an id, a display name, a combination flag and a
 * list of member strings) and works out how its name fits into a row. GetSubString measures the
 * name against the space left on the current row and the full row width. It reports through its
 * ref flag whether the entry must move to a new row, and sets ShowContent to the whole name or a
 * shortened one ending in "..." and ControlWidth to the width the entry takes. Changing Name
 * repaints only the owner's area at Bounds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace _ChatPanel.HaveSelectedItem
{
    public class SelectedItem
    {

        /// <summary>
        /// The constructor fills this with a copy of the entries it is given, but the MmemberList
        /// setter stores the list it receives as is.
        /// </summary>
        private List<string> m_MmemberList;

        public string Memid
        {
            get
            {
                return m_memid;
            }

            set
            {
                m_memid = value;
            }
        }
    
        public List<string> MmemberList
        {
            get
            {
                return m_MmemberList;
            }
    
            set
            {
                m_MmemberList = value;
            }
        }


        [System.ComponentModel.Browsable(false)]
        public System.Drawing.Rectangle ImageClickRect { get { return imageClickRect; } set { imageClickRect = value; } }
        public Image ImageClick
        {
            get { return imageClick; }
            set { imageClick = value; }
        }

        Rectangle imageClickRect;
        Rectangle bounds;
        Image imageClick;

        public bool IsQunItem
        {
            get { return m_IsQun; }
            set { m_IsQun = value; }
        }

        /// <summary>
        /// GetSubString measures with only this font, which is 12 in pixel units.
        /// </summary>
        Font FontContent = new Font("微软雅黑", 12, FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
        bool m_IsQun = false;
        public string Name
        {
            get { return _name; }
            set 
            {
                _name = value;
                // Only the item's own Bounds area is repainted, and only once it has an owner
                // list; ShowContent does not change here but on the next GetSubString call.
                if (ownerChatListBox != null) ownerChatListBox.Invalidate(bounds);
            }
        }

        public bool IsCombination
        {
            get
            {
                return m_IsCombination;
            }

            set
            {
                m_IsCombination = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public System.Drawing.Rectangle Bounds { get { return bounds; } internal set { bounds = value; } }
        string _name = "Item";
        string m_memid = "";
        bool m_IsCombination = false;

        int m_ControlWidth = 0;

        public int ControlWidth
        {
            get
            {
                return m_ControlWidth;
            }

            set
            {
                m_ControlWidth = value;
            }
        }

        string m_showContent = "";

        /// <summary>
        /// restwidth is the space left on the current row and _maxcontrolwidth a full row. huanhang
        /// comes back true when the name plus both margins does not fit what is left. With a null
        /// or empty name only the flag is reset, so ControlWidth and ShowContent keep their old
        /// values.
        /// </summary>
        public void GetSubString(Graphics g,int _maxcontrolwidth,int LeftMargin,int restwidth,int qingchuwidth,ref  bool huanhang)
        {

            huanhang = false;
            if (!string.IsNullOrEmpty(_name))
            {
                SizeF size = g.MeasureString(_name, FontContent);

                //表示无法放下
                if (LeftMargin + size.Width + qingchuwidth  > restwidth)
                {
                    huanhang = true;
                    //没法放下
                    if (LeftMargin + size.Width + qingchuwidth > _maxcontrolwidth)
                    {
                        string ellipsis = "...";

                        // Example: max 250, LeftMargin 10 and qingchuwidth 20 leave room 220, and
                        // a name 300 wide gives 330 > 250, so it is cut. If even one character
                        // plus "..." is wider than room, the shown text is "..." alone.
                        int room = _maxcontrolwidth - LeftMargin - qingchuwidth;

                        // Stops at the first prefix whose text plus "..." is wider than room and
                        // shows the prefix one character shorter, with "...". The whole name plus
                        // "..." is always wider, so the loop always ends here.
                        for (int length = 1; length <= _name.Length; length++)
                        {
                            string candidate = _name.Substring(0, length) + ellipsis;

                            size = g.MeasureString(candidate, FontContent);

                            if (size.Width > room)
                            {
                                m_showContent = _name.Substring(0, length - 1) + ellipsis;
                                break;
                            }
                        }
                        ControlWidth = _maxcontrolwidth;
                    }
                    else
                    {

                        // The name fits on a new row. Its width is rounded down here but rounded
                        // up in the same-row case, and both then drop 3.
                        ControlWidth = Convert.ToInt32(Math.Floor(LeftMargin + size.Width + qingchuwidth));
                        ControlWidth -= 3;
                        m_showContent = _name;
                    }
                }
                else
                {
                    // Example: LeftMargin 10, name width 100.4 and qingchuwidth 20 give 130.4,
                    // which is within a restwidth of 200; the ceiling is 131, and minus 3 that
                    // makes ControlWidth 128.
                    ControlWidth = Convert.ToInt32(Math.Ceiling(LeftMargin + size.Width + qingchuwidth));
                    ControlWidth -= 3;
                    m_showContent = _name;
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        public SelectedListBox OwnerChatListBox { get { return ownerChatListBox; } internal set { ownerChatListBox = value; } }
        SelectedListBox ownerChatListBox = null;

        public string ShowContent
        {
            get
            {
                return m_showContent;
            }
        }

        public SelectedItem(string memeid1,string name1,bool IsCombination1, List<string> MmemberList1)
        {
            m_memid = memeid1;
            _name = name1;
            m_IsCombination = IsCombination1;
            // A fresh list is made even for a null or empty argument, so MmemberList is never null
            // right after construction.
            m_MmemberList = new List<string>();
            if (MmemberList1 != null && MmemberList1.Count > 0)
            {
                for (int ii = 0; ii < MmemberList1.Count; ii++)
                {
                    m_MmemberList.Add(MmemberList1[ii]);
                }
            }


        }
    }
}

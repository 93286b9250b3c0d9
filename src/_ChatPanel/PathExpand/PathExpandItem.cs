/*
 * Holds one department in the path, with its id, name and parent id. It also holds layout results
 * that PathExpandControl.OnPaint writes and its mouse handlers read: Rect for a name on one row,
 * StartPos and EndPos for a wrapped name, and m_SubContent with each row's text. SplitStringSize
 * fills m_SubContent by measuring the name: the first piece fits the space left on the current
 * row, and the rest is cut into pieces that fit a full row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
namespace _ChatPanel.PathExpand
{
    public class PathExpandItem
    {
        private string m_id;
        private string m_DepartmentName;

        private string parentid;
        private PathExpandControl ownerChatListBox;

        [Browsable(false)]
        public PathExpandControl OwnerChatListBox
        {
            get
            {
                return ownerChatListBox;
            }
            internal set
            {
                ownerChatListBox = value;
            }
        }

        /// <summary>
        /// Used for hit-testing only while m_SubContent has a single element.
        /// </summary>
        private RectangleF rect = new RectangleF(0f, 0f, 0f, 0f);
        public RectangleF Rect
        {
            get
            {
                return rect;
            }
            set
            {
                rect = value;
            }
        }
        /// <summary>
        /// 部门名称
        /// </summary>
        public string DepartmentName
        {
            get
            {
                return m_DepartmentName;
            }
            set
            {
                m_DepartmentName = value;
            }
        }
        /// <summary>
        /// 部门ID
        /// </summary>
        public string DepartmentID
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
 
        }

        public string ParentID
        {
            get
            {
                return parentid;
            }
            set
            {
                parentid= value;
            }

        }

        private PointF m_StartPos = new PointF(0, 0);
        private PointF m_EndPos = new PointF(0, 0);

        /// <summary>
        /// One element per row of text. A length of 1 marks the item as single-row for drawing and
        /// hit-testing, even when that element is null.
        /// </summary>
        public string[] m_SubContent = new string[1];



        public PathExpandItem(string id1, string text1, string parentid1)
        {
            this.m_id = id1;
            this.m_DepartmentName = text1;
            this.parentid = parentid1;

        }
        public PointF StartPos
        {
            get
            {
                return m_StartPos;
            }
            set
            {
                m_StartPos = value;
            }
        }
        public PointF EndPos
        {
            get
            {
                return m_EndPos;
            }
            set
            {
                m_EndPos = value;
            }
        }


        /// <summary>
        /// leftsize is the room on the row where the name starts, and _maxcontrolwidth is the width
        /// of each following row. Only one of the two branches below runs.
        /// </summary>
        public void SplitStringSize(Graphics g, int _maxcontrolwidth, float leftsize,System.Drawing.Font font)
        {
            SizeF nameSize = g.MeasureString(m_DepartmentName, font);
            List<string> li_SplitString = new List<string>();

            if (nameSize.Width <= leftsize)
            {
                m_SubContent = new string[1];
                m_SubContent[0] = m_DepartmentName; 
            }

            if (nameSize.Width > leftsize)
            {

                string substr = "";
                int _index = 0;
                // Finds the longest prefix no wider than leftsize. Because the whole name is
                // wider, some prefix overflows and the loop breaks. If even the first character
                // overflows, the prefix is empty and is not added, so the first row comes from the
                // chunking below.
                for (int i = 1; i <= m_DepartmentName.Length; i++)
                {
                    substr = m_DepartmentName.Substring(0, i);
                    nameSize = g.MeasureString(substr, font);
                    if (nameSize.Width > leftsize)
                    {
                        substr = m_DepartmentName.Substring(0, i - 1);
                        _index = i - 1;
                        break;
                    }
                    else if (nameSize.Width == leftsize)
                    {
                        substr = m_DepartmentName.Substring(0, i);
                        _index = i;
                        break;
                    }

                }
                if (!string.IsNullOrEmpty(substr))
                {
                    li_SplitString.Add(substr);
                }

                // _index is the length of the first-row prefix, so the remainder starts right
                // after it.
                string OtherSplitString = m_DepartmentName.Substring(_index);
                Font TempFont = new Font("微软雅黑", 10);
                SizeF TempSize = g.MeasureString("好", TempFont);
                TempFont.Dispose();
                // Starting guess for characters per row: the row width divided by the width of one
                // reference character in a 10-point font, minus 10, and at least 1. Example: a
                // 276-wide row and a 14-wide character give 19.7, rounded to 20, minus 10 = 10.
                int _chunklen = Convert.ToInt32(_maxcontrolwidth / TempSize.Width) - 10;
                if (_chunklen <= 0)
                {
                    _chunklen = 1;
                }

                string chunk = "";
                while (OtherSplitString.Length > 0)
                {
                    int len = 1;
                    // The first length tried is the guess, or the whole remainder when that is
                    // shorter.
                    if (OtherSplitString.Length > _chunklen)
                    {
                        len = _chunklen;
                    }
                    else
                    {
                        len = OtherSplitString.Length;
                    }
                    // Extends the chunk until it is wider than the full width, then drops its last
                    // character; a single character wider than the width is kept whole. At the end
                    // of the text, the remainder is taken whole.
                    while (true)
                    {
                        chunk = OtherSplitString.Substring(0, len);
                        TempSize = g.MeasureString(chunk, font);
                        if (len >= OtherSplitString.Length)
                        {
                            try
                            {
                                li_SplitString.Add(chunk);
                                OtherSplitString = OtherSplitString.Remove(0, len);
                            }
                            catch
                            {
                            }

                            break;
                        }


                        // Still narrower than a full row, so one more character is tried.
                        if (TempSize.Width < _maxcontrolwidth)
                        {

                            len = len + 1;
                            continue;
                        }

                        else if (TempSize.Width == _maxcontrolwidth || len == 1)
                        {
                            li_SplitString.Add(chunk);
                            OtherSplitString = OtherSplitString.Remove(0, len);
                            break;
                        }

                        else
                        {
                            // One character too many: all but the last are kept, and that last
                            // character starts the next row.
                            OtherSplitString = OtherSplitString.Remove(0, (len - 1));

                            li_SplitString.Add(chunk.Substring(0, chunk.Length - 1));
                            break;
                        }
                    }
                }


                // m_SubContent is replaced only when pieces were found; otherwise it keeps its
                // previous value.
                if (li_SplitString.Count > 0)
                {
                    m_SubContent = li_SplitString.ToArray();

                }

            }

        }
    }
}

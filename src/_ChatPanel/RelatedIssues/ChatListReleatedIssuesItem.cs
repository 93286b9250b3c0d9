/*
 * Wraps one item's text into rows that fit a pixel width, and holds that item's bounds and owning
 * list box, which only code in the same assembly can set. GetSubString measures the whole text
 * first and returns a single row when it is narrower than the limit. Otherwise it guesses how many
 * characters fit on a row from the width of one wide glyph, then cuts rows from the front of the
 * remaining text by measuring and growing each row one character at a time. The result is left in
 * Substring, with RowNum giving its length.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;

#endregion

namespace _ChatPanel.RelatedIssues
{
    public class ChatListReleatedIssuesItem
    {
        /// <summary>
        /// Set only from inside the assembly through OwnerChatListBox, like bounds.
        /// </summary>
        private RelatedIssues ownerChatListBox;
        private Rectangle bounds;
        private string content = "";

        /// <summary>
        /// Row count from the last GetSubString call; the multi-row path resets it to 0 and counts
        /// up as each row is cut.
        /// </summary>
        public int RowNum = 0;
        private int OneLineHeight = 0;
        /// <summary>
        /// Null until GetSubString completes, then exactly RowNum rows.
        /// </summary>
        public string[] Substring = null; 

        public ChatListReleatedIssuesItem(string content1)
        {
            this.content = content1;
        }

        /// <summary>
        /// 所属ListBox
        /// </summary>
        [Browsable(false)]
        public RelatedIssues OwnerChatListBox
        {
            get { return ownerChatListBox; }
            internal set { ownerChatListBox = value; }
        }
         /// <summary>
        /// 文本
        /// </summary>
        public string Content
        {
            get { return content; }
            set { content = value; }
        }
         /// <summary>
        /// 区域
        /// </summary>
        [Browsable(false)]
        public Rectangle Bounds
        {
            get { return bounds; }
            internal set { bounds = value; }
        }

        /// <summary>
        /// 对字符串进行分割
        /// </summary>
        /// <param name="g"></param>
        /// <param name="_maxcontrolwidth">控制宽度</param>
        /// <param name="_imagewidth">图片的宽度</param>
        /// <param name="startpos"></param>
        /// <param name="font">字体</param>
        public void GetSubString(System.Drawing.Graphics g, int _maxcontrolwidth, int _imagewidth, int startpos, Font font)
        {
            string[] arraysubstr = null;
            try
            {
                // The whole text is measured first, and its height is kept as the single-line
                // height even when the text later wraps.
                var size = g.MeasureString(content, font);
                //单行高度
                OneLineHeight = Convert.ToInt32(size.Height);
                // A zero height, as with empty content, is replaced by a sample glyph's size so
                // the width test below has a real value; OneLineHeight keeps the zero.
                if (size.Height == 0)
                {
                    size = g.MeasureString("我", font);
                }

                // Text narrower than the limit becomes one row with no further measuring.
                if (size.Width < _maxcontrolwidth)
                {
                    RowNum = 1;
                    arraysubstr = new string[1];
                    Substring = new string[1];
                    arraysubstr[0] = content;
                    Substring[0] = content;
                }
                else
                {
                    //algorithm:  cycle to choice the suitable substring
                    size = g.MeasureString("好", font);
                    // 每一行能显示的最大的字数
                    int maxrowstrnum = Convert.ToInt32(_maxcontrolwidth / size.Width) - 10;
                    // A zero or negative estimate would make the row-count division fail, so it is
                    // raised to 1.
                    if (maxrowstrnum <= 0)
                    {
                        maxrowstrnum = 1;
                    }
                    // 总的行数=总字符数/每一行能显示的最大的字数+2
                    int totalrow = content.Length / maxrowstrnum + 2;
                    arraysubstr = new string[totalrow];
                    //截取的字符串
                    string substr = string.Empty;
                    //行数
                    RowNum = 0;

                    string rest = content;
                    // Each pass cuts one row from the front of rest until nothing is left.
                    while (rest.Length > 0)
                    {
                        // The first try is the estimate, or the whole remainder when it is
                        // shorter.
                        int length = rest.Length > maxrowstrnum ? maxrowstrnum : rest.Length;

                        while (true)
                        {
                            substr = rest.Substring(0, length);
                            //测量一行的宽度
                            size = g.MeasureString(substr, font);
                            //如果一次性就能截取到所有的字符的话，下面的总的宽度就一定比上面的长度要大
                            if (length == rest.Length)
                            {
                                try
                                {
                                    // This branch runs before the width test, so the last piece is
                                    // stored without being compared to the limit; the array grows
                                    // by one slot if all estimated slots are used.
                                    if (RowNum >= arraysubstr.Length)
                                        Array.Resize(ref arraysubstr, RowNum + 1);
                                    arraysubstr[RowNum] = substr;
                                    RowNum++;
                                    rest = rest.Remove(0, length);
                                }
                                catch
                                {
                                }
                                break;
                            }

                            // Still narrower than the limit, so one more character is tried and
                            // measured.
                            if (size.Width < _maxcontrolwidth)
                            {
                                length++;
                            }
                            else if (size.Width == _maxcontrolwidth)
                            {
                                arraysubstr[RowNum] = substr;
                                RowNum++;
                                rest = rest.Remove(0, length);
                                break;
                            }
                            else
                            {
                                // On overshoot the row keeps all but its last character, which
                                // stays in rest for the next row. For example, if 13 characters
                                // measure 305 against a limit of 300, 12 are stored.
                                rest = rest.Remove(0, length - 1);
                                arraysubstr[RowNum] = substr.Substring(0, length - 1);
                                RowNum++;
                                break;
                            }
                        }
                    }

                    // Only the filled slots are copied, so Substring.Length equals RowNum.
                    Substring = new string[RowNum];
                    for (int i = 0; i < RowNum; i++)
                    {
                        Substring[i] = arraysubstr[i];
                    }
                }
            }
            catch 
            {
            }
        }
    }
}

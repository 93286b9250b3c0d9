/*
 * Holds the data for one row of a ChatSet list: its text, row height, top margin, font, text
 * color, a 0/1 selection flag, an image for the clicked state and which kind of row it is. The
 * constructor copies every argument into its field. OwnerChatListBox and ImageClickRect keep their
 * declared values until something else sets them. Bounds can be read by anyone but assigned only
 * from inside this assembly.
 */
using System.ComponentModel;
using System.Drawing;

namespace _ChatPanel.ChatSet
{
    /// <summary>
    /// listbox中的项
    /// </summary>
    public class ChatSetItem
    {
        /// <summary>
        /// 项的状态是标题还是列表项
        /// </summary>
        public enum ChatSetListItemState
        {
            /// <summary>
            /// 标题
            /// </summary>
            Title,
            /// <summary>
            /// 标记
            /// </summary>
            Label,
            /// <summary>
            /// 选中状态
            /// </summary>
            Check,
            /// <summary>
            /// 下拉框
            /// </summary>
            XiaLaKuang
        }

        /// <summary>
        /// 拥有者
        /// </summary>
        public ChatSet OwnerChatListBox;

        /// <summary>
        /// 显示的内容
        /// </summary>
        public string text;

        /// <summary>
        /// Backing field for Bounds; it stays an empty rectangle until code in this assembly
        /// assigns it.
        /// </summary>
        private Rectangle bounds;


        /// <summary>
        /// 项高度
        /// </summary>
       

        private int m_ListItemHight =30;

        /// <summary>
        /// Row height, 30 unless the constructor or a caller sets another value; the setter stores
        /// it without any check.
        /// </summary>
        public int ListItemHight
        {
            get
            {
                return m_ListItemHight;
            }
            set
            {
                m_ListItemHight = value;
            }
        }

        /// <summary>
        /// Top margin of the row, 0 by default; this class only stores it and reads it nowhere.
        /// </summary>
        private int m_topmargin = 0;

        public int topmargin
        {
            get
            {
                return m_topmargin;
            }
            set
            {
                m_topmargin = value;
            }

        }


        /// <summary>
        /// Default font of 9.5 points, which the constructor always replaces with its ContentFont1
        /// argument.
        /// </summary>
        private Font m_ContentFont = new Font("微软雅黑", 9.5f);

        public Font ContentFont
        {
            get
            {
                return m_ContentFont;
            }
            set
            {
                m_ContentFont = value;
            }
        }

      
        /// <summary>
        /// 文字颜色
        /// </summary>
        public Color col = Color.Black;


        /// <summary>
        /// 项的区域
        /// </summary>
        [Browsable(false)]
        public Rectangle Bounds
        {
            get
            {
                return bounds;
            }
            internal set
            {
                bounds = value;
            }
        }

        /// <summary>
        /// 点击状态下面的图片
        /// </summary>
        public Image ImageClick = null;

        /// <summary>
        /// 图片矩形（点击状态下面的图片）
        /// </summary>
        public Rectangle ImageClickRect = new Rectangle(0, 0, 0, 0);

        /// <summary>
        /// 选中状态
        /// 0表示没有选中状态，1表示选中
        /// </summary>
        public int Selectedstate = 1;

        /// <summary>
        /// 当前item项的状态
        /// </summary>
        public ChatSetListItemState ItemState = ChatSetListItemState.Check;

        /// <summary>
        /// 创建一个listbox项
        /// </summary>
        /// <param name="text1">列表项显示的值</param>
        public ChatSetItem(string text1,int m_ListItemHight1,int m_topmargin1,Font ContentFont1, Color col1,int state,Image clickimage,ChatSetListItemState litstitemstate)
        {
            this.text = text1;
            this.m_ListItemHight = m_ListItemHight1;
            this.m_topmargin = m_topmargin1;
            this.ContentFont = ContentFont1;
            this.col = col1;
            // Stored as given, with no check that keeps it to 0 or 1.
            this.Selectedstate = state;
            this.ImageClick = clickimage;
            this.ItemState = litstitemstate;

        }

      }
}

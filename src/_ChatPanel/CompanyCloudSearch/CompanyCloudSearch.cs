/*
 * Represents one cloud-search result, with an id, a title, a head image and layout rectangles, and
 * fits the title into a given width for display. Interstring measures the title with a Graphics
 * and font. It writes either the whole title or a shortened prefix ending in "..." into
 * ShowContent, which is the text a caller reads for drawing. CloudSearchSubItem has only an empty
 * constructor.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace _ChatPanel.CompanyCloudSearch
{
    public class CloudSearchItem
    {
        private Rectangle bounds;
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
        private _CustomChatPanel.CompanyCloudSearch ownerChatListBox;

        [Browsable(false)]
        public _CustomChatPanel.CompanyCloudSearch OwnerChatListBox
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
        /// Only code in this assembly can set it, and nothing in this class reads it.
        /// </summary>
        private Rectangle m_RectImage;

        public Rectangle RectImage
        {
            get
            {
                return m_RectImage;
            }
            internal set
            {
                m_RectImage = value;
            }
        }


        private string m_ShowContent;
        /// <summary>
        /// 标题
        /// </summary>
        public string ShowContent
        {
            get
            {
                return m_ShowContent;
            }
            set
            {
                m_ShowContent = value;
            }
        }
       
       
        private string m_TitleName;

        public string TitleName
        {
            get
            {
                return m_TitleName;
            }
            set
            {
                m_TitleName = value;
            }
        }
        private string m_id;

        public string ID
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


        private Image m_HeadImage = null;

        public Image HeadImage
        {
            get
            {
                return m_HeadImage;
            }
            set
            {
                m_HeadImage = value;
            }
        }

        /// <summary>
        /// ShowContent keeps its previous value if the title is wider than maxwidth but no tested
        /// prefix overflows. It also keeps its previous value if any exception is thrown, such as
        /// on a null title, because the exception is swallowed.
        /// </summary>
        public void Interstring(Graphics g,Font font, int maxwidth)
        {
            try
            {
                float size = g.MeasureString(m_TitleName, font).Width;

                if (size > maxwidth)
                {
                    string ellipsisString = "...";
                    for (int i = 1; i < m_TitleName.Length; i++)
                    {

                        // The ellipsis is measured together with the prefix, so the tested width
                        // is close to that of the final text. Example: if "..." plus the first 5
                        // characters is the first to exceed maxwidth, ShowContent becomes the
                        // first 4 characters followed by "...".
                        string ss = ellipsisString + m_TitleName.Substring(0, i);
                        size = g.MeasureString(ss, font).Width;

                        if (size > maxwidth)
                        {
                            m_ShowContent = m_TitleName.Substring(0, i - 1) + ellipsisString;
                            break;
                        }
                    }
                }
                else
                {
                    m_ShowContent = m_TitleName; 
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// ShowContent is not set here, so it stays null until Interstring runs.
        /// </summary>
        public CloudSearchItem(string id, string name, Image img)
        {
            this.m_id = id;
            this.m_TitleName = name;
            this.m_HeadImage = img;
        }

    }

    class CloudSearchSubItem
    {
        public CloudSearchSubItem()
        {
        }
    }
}

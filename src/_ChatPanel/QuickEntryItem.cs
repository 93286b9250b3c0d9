/*
 * Holds one quick-entry tile: its image, title, default-art flag and the menu values passed on
 * through QuickEntryClickArgs. QuickEntryControl writes ImageRect and Bounds while painting, in
 * content coordinates, and reads them to hit-test and repaint the tile. Before each draw the
 * control calls Interstring, which fits the title into the two lines of ShowContent that
 * DrawListItem prints.
 */
namespace _ChatPanel
{
    using System.Drawing;

    public class QuickEntryItem
    {
        private Rectangle bounds;
        private bool m_Isdefault = false;
        private string m_IsMenu;
        private string m_MenuType;
        private string m_MenuUrl;
        private string m_ModuleId;
        private Image m_HeadImage = null;
        private string[] m_ShowContent;
        private string m_Title;
        private Rectangle imageRect;
        private QuickEntryControl ownerChatListBox;
        QuickEntryControl.ModuleClickType m_ClickType;
        /// <summary>
        /// Menu values stay null, and ClickType keeps the enum default, SHowNewForm.
        /// </summary>
        public QuickEntryItem(Image img, string title, bool defaultimage1)
        {
            this.m_HeadImage = img;
            this.m_Title = title;
            this.m_Isdefault = defaultimage1;
        }

        /// <summary>
        /// A type1 of 0 selects SHowNewForm, and any other value, negative ones included, selects
        /// OpenUrl.
        /// </summary>
        public QuickEntryItem(Image img, string title, bool defaultimage1, string ismenu, string menutype, string id, string url, int type1)
        {
            this.m_HeadImage = img;
            this.m_Title = title;
            this.m_Isdefault = defaultimage1;
            this.m_IsMenu = ismenu;
            this.m_MenuType = menutype;
            this.m_ModuleId = id;
            this.m_MenuUrl = url;
            if (type1 == 0)
            {
                this.m_ClickType = QuickEntryControl.ModuleClickType.SHowNewForm;
            }
            else
            {
                this.m_ClickType = QuickEntryControl.ModuleClickType.OpenUrl;
            }
        }

        public QuickEntryControl.ModuleClickType ClickType
        {
            get { return this.m_ClickType; }
            set { this.m_ClickType = value; }
        }

        /// <summary>
        /// Splits Title into at most two lines no wider than maxwidth, as measured with g and font.
        /// A title that fits goes on line one with line two empty. Otherwise line one is the
        /// longest prefix that fits, and line two is the remainder. If the remainder is also too
        /// wide, line two is the longest start of it that fits with "..." appended.
        /// </summary>
        public void Interstring(Graphics g, Font font, int maxwidth)
        {
            try
            {
                float width = g.MeasureString(this.m_Title, font).Width;
                // A new array is made on every call, so the previous split is discarded. If the
                // first measurement throws, the old ShowContent stays.
                this.m_ShowContent = new string[2];
                if (width > maxwidth)
                {
                    int length;
                    // Stops at the first prefix that is too wide, the whole title included, and
                    // keeps one character fewer.
                    for (length = 1; length <= this.m_Title.Length; length++)
                    {
                        string part = this.m_Title.Substring(0, length);
                        width = g.MeasureString(part, font).Width;
                        if (width > maxwidth)
                        {
                            // If the first seven characters fit and eight do not, line one gets
                            // seven. A first character wider than maxwidth leaves line one empty
                            // and moves the whole title into the remainder.
                            this.m_ShowContent[0] = this.m_Title.Substring(0, length - 1);
                            break;
                        }
                    }
                    string rest = this.m_Title.Substring(this.m_ShowContent[0].Length, this.m_Title.Length - this.m_ShowContent[0].Length);
                    width = g.MeasureString(rest, font).Width;
                    if (width > maxwidth)
                    {
                        string ellipsis = "...";
                        // The ellipsis counts toward the width, and the last candidate that fit is
                        // kept. If one character plus "..." is already too wide, line two is just
                        // "...".
                        for (int i = 1; i <= rest.Length; i++)
                        {
                            string candidate = rest.Substring(0, i) + ellipsis;
                            width = g.MeasureString(candidate, font).Width;
                            if (width > maxwidth)
                            {
                                this.m_ShowContent[1] = rest.Substring(0, i - 1) + ellipsis;
                                break;
                            }
                        }
                    }
                    else
                    {
                        this.m_ShowContent[1] = rest;
                    }
                }
                else
                {
                    this.m_ShowContent[0] = this.m_Title;
                    this.m_ShowContent[1] = "";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The full tile rectangle from the last paint, in content coordinates. It is empty before
        /// the first paint.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Rectangle Bounds
        {
            get
            {
                return this.bounds;
            }

            set
            {
                this.bounds = value;
            }
        }

        public Image HeadImage
        {
            get
            {
                return this.m_HeadImage;
            }

            set
            {
                this.m_HeadImage = value;
            }
        }

        /// <summary>
        /// When true, the hover and pressed states draw a blank placeholder instead of HeadImage.
        /// </summary>
        public bool IsdDefault
        {
            get
            {
                return this.m_Isdefault;
            }

            set
            {
                this.m_Isdefault = value;
            }
        }

        /// <summary>
        /// The image area from the last paint, in content coordinates, and the only region that
        /// responds to hover and clicks. It is empty until painted, so an unpainted item is never
        /// hit.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Rectangle ImageRect
        {
            get
            {
                return this.imageRect;
            }

            set
            {
                this.imageRect = value;
            }
        }

        public string IsMenu
        {
            get
            {
                return this.m_IsMenu;
            }

            set
            {
                this.m_IsMenu = value;
            }
        }

        public string MenuType
        {
            get
            {
                return this.m_MenuType;
            }

            set
            {
                this.m_MenuType = value;
            }
        }

        public string MenuUrl
        {
            get
            {
                return this.m_MenuUrl;
            }

            set
            {
                this.m_MenuUrl = value;
            }
        }

        public string ModuleId
        {
            get
            {
                return this.m_ModuleId;
            }

            set
            {
                this.m_ModuleId = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public QuickEntryControl OwnerChatListBox
        {
            get
            {
                return this.ownerChatListBox;
            }

            // Set by ChatListItemCollection.Add when the item joins a control.
            internal set
            {
                this.ownerChatListBox = value;
            }
        }

        /// <summary>
        /// Interstring rewrites this on every paint, so values set here are replaced before
        /// drawing.
        /// </summary>
        public string[] ShowContent
        {
            get
            {
                return this.m_ShowContent;
            }

            set
            {
                this.m_ShowContent = value;
            }
        }

        public string Title
        {
            get
            {
                return this.m_Title;
            }

            set
            {
                this.m_Title = value;
            }
        }
    }
}

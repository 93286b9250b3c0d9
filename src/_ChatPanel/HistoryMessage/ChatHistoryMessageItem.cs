/*
 * Holds one entry of a chat history list: a DateTime line or a Text, Picture, PictureMap, Voice,
 * Card or ContentShare item, set by the constructor used. Constructors also fix the image display
 * size; the Picture and PictureMap ones round the longer side up to a step of 50, capped at 200,
 * and scale the other side to match. GetHeight measures with a Graphics and caches the item's
 * height, and for Text it first wraps Message into Substring through GetSubString. For
 * ContentShare it counts Title, which GetTitle fills along with the summary lines, so GetTitle has
 * to run before it. Bounds and the owner list can be set only from within the assembly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace _ChatPanel.HistoryMessage
{
    public class ChatHistoryMessageItem
    {
        private string m_CardMemid;
        public string CardMemid
        {
            get { return m_CardMemid; }
            set { m_CardMemid = value; }
        }


        private string m_cardMemName;
        public string cardMemName
        {
            get { return m_cardMemName; }
            set { m_cardMemName = value; }
        }

        private string m_cardPhone;
        public string cardPhone
        {
            get { return m_cardPhone; }
            set { m_cardPhone = value; }
        }

        /// <summary>
        /// Holds the text of a Text item, the date text of a DateTime item and the summary of a
        /// ContentShare item; GetTitle and the Text path of GetHeight call methods on it, so it
        /// must not be null.
        /// </summary>
        public string Message = "";
        public ContentType MaeeageContentType = ContentType.Text;
        public HistoryMessageType MessageType = HistoryMessageType.MySelf;
        public string time = "";
        /// <summary>
        /// Wrapped display lines. GetSubString sets them for text, and GetTitle sets up to three
        /// summary lines for a share.
        /// </summary>
        public string[] Substring = null;
        public int voicetime = 0;
        /// <summary>
        /// For a ContentShare item this holds the title, which GetTitle wraps.
        /// </summary>
        public string voicename = "";
        public Image WeiDuYuanDian = null;
        public string sendername = "";
        /// <summary>
        /// Starts with one entry, so a ContentShare item gets the shorter height from GetHeight
        /// until GetTitle produces two lines.
        /// </summary>
        public string[] Title = new string[1];
        public string LinkUrl = "";
        public bool HaveRead = false;
        public int NameHeight = 0;
        /// <summary>
        /// Set by GetSubString1 from the height of the whole content in one measure.
        /// </summary>
        public int ActualOneLineHeight = 0;
        /// <summary>
        /// Count of wrapped rows; GetHeight multiplies it by the row height for Text items.
        /// </summary>
        private int RowNum = 0;
        public enum ContentType
        {
            Text,
            Picture,
            Voice,
            ContentShare,
            PictureMap,
            Card,
        }

        public enum HistoryMessageType
        {
            MySelf,
            You,
            DateTime,
        }
        private Image img = null;
        private Size m_ImageSize = new Size(0, 0);
        public ChatHistoryMessageItem(string Message1, HistoryMessageType MessageType1, string time1)
        {
            Message = Message1;
            MessageType = MessageType1;
            time = time1;
            MaeeageContentType = ContentType.Text;
        }
        /// <summary>
        /// A card image always shows at 52 by 52 whatever its own size, and GetHeight gives cards a
        /// fixed height.
        /// </summary>
        public ChatHistoryMessageItem(Image img1, HistoryMessageType MessageType1, string time1, string memid, string cardname, string cardphone, ContentType typ1)
        {
            MaeeageContentType = ContentType.Card;
            MessageType = MessageType1;
            time = time1;
            img = img1;
            ImageSize = new Size(52, 52);

            m_CardMemid = memid;
            m_cardMemName = cardname;
            m_cardPhone = cardphone;
        }
        public ChatHistoryMessageItem(Image img1, HistoryMessageType MessageType1, string time1, string imagepath)
        {
            MaeeageContentType = ContentType.Picture;
            MessageType = MessageType1;
            time = time1;
            img = img1;
            // The longer side is rounded up to the next step of 50, capped at 200, so small images
            // are enlarged. Example: 120 by 80 has longest side 120, step 150, size 150 by 100; 30
            // by 300 gets step 200 and size 20 by 200. A square image takes the width branch.
            int width = img1.Width;
            int height = img1.Height;
            int maxlength = width;
            int bigisheight = 0;

            if (height > width)
            {
                maxlength = height;
                bigisheight = 1;
            }

            int maxshow = 50;

            if (maxlength < 50)
            {
                maxshow = 50;
            }
            if (maxlength >= 50 && maxlength < 100)
            {
                maxshow = 100;
            }

            if (maxlength >= 100 && maxlength < 150)
            {
                maxshow = 150;
            }

            if (maxlength >= 150 && maxlength < 200)
            {
                maxshow = 200;
            }

            if (maxlength >= 200)
            {
                maxshow = 200;
            }

            if (bigisheight == 0)
            {
                ImageSize = new Size(maxshow, Convert.ToInt32((height * maxshow * 1.0) / width));
            }
            else
            {
                ImageSize = new Size(Convert.ToInt32((width * maxshow * 1.0) / height), maxshow);
            }
        }
        private PointF m_LocatuionPos = new PointF(0, 0);
        private string m_LocationName;
        /// <summary>
        /// Scales exactly like the picture constructor, but the content kind comes from the caller,
        /// and the position and name are kept for LocatuionPos and LocationName.
        /// </summary>
        public ChatHistoryMessageItem(Image img1, HistoryMessageType MessageType1, string time1, PointF pos1, string LocationName1,ContentType type1)
        {
            MaeeageContentType = type1;
            MessageType = MessageType1;
            time = time1;
            img = img1;
            int width = img1.Width;
            int height = img1.Height;
            m_LocatuionPos = pos1;
            m_LocationName = LocationName1;
            int maxlength = width;
            int bigisheight = 0;

            if (height > width)
            {
                maxlength = height;
                bigisheight = 1;
            }

            int maxshow = 50;

            if (maxlength < 50)
            {
                maxshow = 50;
            }
            if (maxlength >= 50 && maxlength < 100)
            {
                maxshow = 100;
            }

            if (maxlength >= 100 && maxlength < 150)
            {
                maxshow = 150;
            }

            if (maxlength >= 150 && maxlength < 200)
            {
                maxshow = 200;
            }

            if (maxlength >= 200)
            {
                maxshow = 200;
            }

            if (bigisheight == 0)
            {
                ImageSize = new Size(maxshow, Convert.ToInt32((height * maxshow * 1.0) / width));
            }
            else
            {
                ImageSize = new Size(Convert.ToInt32((width * maxshow * 1.0) / height), maxshow);
            }
        }
        public ChatHistoryMessageItem(Image img1, HistoryMessageType MessageType1, string time1, int voicetime1, string voicename1, bool read1, Image WeiDuYuanDian1)
        {
            img = img1;
            MessageType = MessageType1;
            time = time1;
            voicetime = voicetime1;
            voicename = voicename1;
            MaeeageContentType = ContentType.Voice;
            HaveRead = read1;
            // A Voice item shows its image at the image's own size, while GetHeight still adds a
            // fixed 38 for it.
            ImageSize = new Size(img1.Width, img1.Height);
            WeiDuYuanDian = WeiDuYuanDian1;
        }
        /// <summary>
        /// The title goes into voicename and the content into Message, which is where GetTitle
        /// reads them.
        /// </summary>
        public ChatHistoryMessageItem(Image img1, HistoryMessageType MessageType1, string time1, string url, string content, string title)
        {
            img = img1;
            MessageType = MessageType1;
            time = time1;
            MaeeageContentType = ContentType.ContentShare;
            ImageSize = new Size(54, 54);
            Message = content;
            voicename = title;
            LinkUrl = url;
        }

        [System.ComponentModel.Browsable(false)]
        public System.Drawing.Rectangle Bounds { get { return bounds; } internal set { bounds = value; } }

        //看做是把已经知道的文字做一个处理
        private void GetSubString1(Graphics g, string content, Font font, int _maxcontrolwidth)
        {
            // Wraps text with no newline into Substring, growing each row one character at a time
            // until it reaches the width limit.
            string[] rows = null;
            try
            {

                SizeF size = g.MeasureString(content, font);

                // Taken from this first measure, so the retry below does not change it.
                ActualOneLineHeight = Convert.ToInt32(size.Height);

                if (size.Height == 0)
                {
                    size = g.MeasureString("我", font);
                }

                // Text narrower than the limit becomes a single row.
                if (size.Width < _maxcontrolwidth)
                {

                    RowNum = 1;

                    Substring = new string[1];

                    Substring[0] = content;
                    return;
                }

                size = g.MeasureString("好", font);

                // Starting length is the number of sample characters that fit, minus ten. Example:
                // a limit of 200 and a sample 10 wide start at 10 characters; a narrow limit falls
                // back to 1.
                int oneReadRow = Convert.ToInt32(_maxcontrolwidth / size.Width) - 10;
                if (oneReadRow <= 0)
                {
                    oneReadRow = 1;
                }

                // A guess at the row count; the last-row and back-off branches enlarge the array
                // when it runs out.
                int arrayLength = content.Length / oneReadRow + 2;
                rows = new string[arrayLength];
                string showstring = string.Empty;
                RowNum = 0;

                string rest = content;

                while (rest.Length > 0)
                {
                    int length = rest.Length > oneReadRow ? oneReadRow : rest.Length;

                    // Each row only lengthens from the starting guess, one character per try,
                    // while it stays narrower than the limit.
                    while (true)
                    {
                        showstring = rest.Substring(0, length);
                        size = g.MeasureString(showstring, font);

                        // The try has taken everything left, so it becomes the last row whatever
                        // its width.
                        if (length == rest.Length)
                        {
                            try
                            {
                                if (RowNum >= rows.Length)
                                    Array.Resize(ref rows, RowNum + 1);
                                rows[RowNum] = showstring;
                                RowNum++;
                                rest = rest.Remove(0, length);
                            }
                            catch
                            {
                            }
                            
                            break;
                        }

                        if (size.Width < _maxcontrolwidth)
                        {
                            length++;
                        }
                        else
                        {
                            // An exact fit, or a single character wider than the limit, keeps every
                            // character of the try. Otherwise the last character overflowed and goes
                            // back to the rest.
                            if (size.Width == _maxcontrolwidth || length == 1)
                            {
                                rows[RowNum] = showstring;
                                RowNum++;
                                rest = rest.Remove(0, length);
                                break;
                            }


                            //需要退后
                            rest = rest.Remove(0, length - 1);
                            if (RowNum >= rows.Length)
                                Array.Resize(ref rows, RowNum + 1);
                            rows[RowNum] = showstring.Substring(0, length - 1);
                            RowNum++;
                            break;
                        }
                    }
                }

                // Substring is replaced only here or on the single-row path, so an exception,
                // which the catch swallows, leaves the earlier lines in place.
                Substring = new string[RowNum];
                for (int i = 0; i < RowNum; i++)
                {
                    Substring[i] = rows[i];
                }
            }
            catch
            {
            }
        }

        //一段一段
        public void GetSubString2(Graphics g, string content, Font font, int _maxcontrolwidth)
        {

            // Each newline-separated paragraph is wrapped on its own, so every newline starts a
            // new line, and an empty paragraph keeps a blank line.
            string[] allcontent = content.Split(new char[] { '\n' });

            string paragraph = "";

            List<string> lines = new List<string>();
            if (allcontent == null)
            {
                return;
            }

            for (int i = 0; i < allcontent.Length; i++)
            {
                paragraph = allcontent[i];

                SizeF size = new SizeF(0, 0);
                if (string.IsNullOrEmpty(paragraph))
                {
                    lines.Add("");
                    continue;
                }
                int row = 0;
                // The start length divides the limit by the width of the whole paragraph in a
                // fixed 10-point font, not the passed font. Example: a paragraph 400 wide under a
                // limit of 200 gives 0.5, which rounds to 0, minus 10, so growth starts at 1
                // character.
                size = g.MeasureString(paragraph, new Font("微软雅黑", 10F));

                int oneReadRow = Convert.ToInt32(_maxcontrolwidth / size.Width) - 10;
                if (oneReadRow <= 0)
                {
                    oneReadRow = 1;
                }


                // Sized from the length of the whole content, not of the paragraph.
                int arrayLength = content.Length / oneReadRow + 2;
                string[] rows = new string[arrayLength];
                string showstring = string.Empty;

                string rest = paragraph;

                while (rest.Length > 0)
                {
                    int length = rest.Length > oneReadRow ? oneReadRow : rest.Length;

                    while (true)
                    {
                        showstring = rest.Substring(0, length);
                        size = g.MeasureString(showstring, font);

                        if (length == rest.Length)
                        {
                            try
                            {
                                rows[row] = showstring;
                                RowNum++;
                                rest = rest.Remove(0, length);
                            }
                            catch
                            {
                            }
                            break;
                        }

                        if (size.Width < _maxcontrolwidth)
                        {
                            length++;
                        }
                        else
                        {
                            // Unlike GetSubString1, only an exact fit keeps every character of the
                            // try; otherwise the last one goes back to the rest.
                            if (size.Width == _maxcontrolwidth)
                            {
                                rows[row] = showstring;
                                row++;
                                rest = rest.Remove(0, length);
                                break;
                            }


                            //需要退后
                            rest = rest.Remove(0, length - 1);
                            rows[row] = showstring.Substring(0, length - 1);
                            row++;
                            break;
                        }
                    }
                }
                

                // Unused and empty slots are skipped, so only filled rows join the lines.
                for (int j = 0; j < rows.Length; j++)
                {
                    if (!string.IsNullOrEmpty(rows[j]))
                    {
                        lines.Add(rows[j]);
                    }
                }

            }
            // The count spans all paragraphs, blank lines included.
            RowNum = lines.Count;


            Substring = new string[RowNum];
            for (int k = 0; k < RowNum; k++)
            {
                Substring[k] = lines[k];
            }
        }

        /// <summary>
        /// Text that contains a newline is wrapped per paragraph and other text in one piece;
        /// content must not be null, since Contains is called on it.
        /// </summary>
        public void GetSubString(Graphics g ,string content, Font font, int _maxcontrolwidth)
        {
            if (content.Contains("\n"))
            {
                GetSubString2(g, content, font, _maxcontrolwidth);
            }
            else
            {
                GetSubString1(g, content, font, _maxcontrolwidth);
            }
        }

      

        //获取分享显示的标题
        public void GetTitle(Graphics g)
        {
            int _maxcontrolwidth = 218;

            int rowCount = 0;
            Font titleFont = new Font("微软雅黑", 10F);
            SizeF oneWord = g.MeasureString("1", titleFont);
            SizeF size = g.MeasureString("好", titleFont);

            List<string> lines = new List<string>();
            string showvalue = "";
            if (!string.IsNullOrEmpty(voicename))
            {
                // Newlines are removed for wrapping, but the width test below measures the title
                // with them, and a title that passes it is stored unchanged.
                showvalue = voicename.Replace("\n", "");
                size = g.MeasureString(voicename, titleFont);

                if (size.Width > _maxcontrolwidth)
                {
                    // Here the starting length uses the width of a digit as the sample.
                    int oneReadRow = Convert.ToInt32(_maxcontrolwidth / oneWord.Width) - 10;
                    if (oneReadRow <= 0)
                    {
                        oneReadRow = 1;
                    }

                    int arrayLength = voicename.Length / oneReadRow + 2;
                    string[] rows = new string[arrayLength];
                    string showstring = string.Empty;
                    rowCount = 0;

                    string rest = showvalue;

                    while (rest.Length > 0)
                    {
                        int length = rest.Length > oneReadRow ? oneReadRow : rest.Length;

                        while (true)
                        {
                            showstring = rest.Substring(0, length);
                            size = g.MeasureString(showstring, titleFont);

                            if (length == rest.Length)
                            {
                                rows[rowCount] = showstring;
                                rowCount++;
                                rest = rest.Remove(0, length);
                                break;
                            }

                            if (size.Width < _maxcontrolwidth)
                            {
                                length++;
                            }
                            else
                            {
                                if (size.Width == _maxcontrolwidth)
                                {
                                    rows[rowCount] = showstring;
                                    rowCount++;
                                    rest = rest.Remove(0, length);
                                    break;
                                }


                                //需要退后
                                rest = rest.Remove(0, length - 1);

                                rows[rowCount] = showstring.Substring(0, showstring.Length - 1);
                                rowCount++;
                                break;
                            }
                        }
                    }
                    

                    for (int j = 0; j < rows.Length; j++)
                    {
                        if (!string.IsNullOrEmpty(rows[j]))
                        {
                            lines.Add(rows[j]);
                        }
                    }


                    rowCount = lines.Count;
                    // With more than two lines, the first is kept and the second shortened. It
                    // keeps the first prefix whose text plus "..." reaches 218, so it ends at or
                    // just past the limit; if none reaches it, the whole second line gets "...".
                    if (rowCount > 2)
                    {
                        Title = new string[2];
                        for (int k = 0; k < 1; k++)
                        {
                            Title[k] = lines[k];
                        }

                        string ellipsis = "...";

                        for (int ii = 0; ii < lines[1].Length; ii++)
                        {
                            string trimmed = lines[1].Substring(0, ii) + ellipsis;

                            oneWord = g.MeasureString(trimmed, titleFont);

                            if (oneWord.Width >= _maxcontrolwidth)
                            {
                                Title[1] = trimmed;
                                break;
                            }
                            else
                            {
                                if (ii == lines[1].Length - 1)
                                {
                                    Title[1] = lines[1] + "...";
                                }
                            }
                        }
                    }
                    else
                    {
                        string[] allLines = lines.ToArray();
                        string[] myNewArray = new String[rowCount];
                        Array.Copy(allLines, 0, myNewArray, 0, rowCount);
                        Title = myNewArray;
                    }
                }
                else
                {
                    Title = new string[1];
                    Title[0] = voicename;
                }
            }
            else
            {
                // Without a title, a fixed label is the one title line.
                Title = new string[1];
                Title[0] = "分享链接";
            }

            #region 获取Sub



            lines = new List<string>();
            // Newlines are removed from the summary before both the width test and the wrapping.
            showvalue = Message.Replace("\n", "");

            size = new SizeF(0, 0);
            int _maxsummarywidth = 152;

            Font summaryFont = new Font("微软雅黑", 9F);
            if (string.IsNullOrEmpty(showvalue))
            {
                // An empty summary still yields one blank line.
                lines.Add("");
            }
            else
            {
                size = g.MeasureString(showvalue, summaryFont);

                if (size.Width < _maxsummarywidth)
                {
                    lines.Add(showvalue);
                }
                else
                {
                    size = g.MeasureString("好", summaryFont);

                    int oneReadRow = Convert.ToInt32(_maxsummarywidth / size.Width) - 10;
                    if (oneReadRow <= 0)
                    {
                        oneReadRow = 1;
                    }

                    int arrayLength = Message.Length / oneReadRow + 2;
                    string[] rows = new string[arrayLength];
                    string showstring = string.Empty;
                    rowCount = 0;

                    string rest = showvalue;

                    while (rest.Length > 0)
                    {
                        int length = rest.Length > oneReadRow ? oneReadRow : rest.Length;

                        while (true)
                        {
                            showstring = rest.Substring(0, length);
                            size = g.MeasureString(showstring, summaryFont);

                            if (length == rest.Length)
                            {
                                rows[rowCount] = showstring;
                                rowCount++;
                                rest = rest.Remove(0, length);
                                break;
                            }

                            if (size.Width < _maxsummarywidth)
                            {
                                length++;
                            }
                            else
                            {
                                if (size.Width == _maxsummarywidth)
                                {
                                    rows[rowCount] = showstring;
                                    rowCount++;
                                    rest = rest.Remove(0, length);
                                    break;
                                }


                                //需要退后
                                rest = rest.Remove(0, length - 1);

                                rows[rowCount] = showstring.Substring(0, showstring.Length - 1);
                                rowCount++;
                                break;
                            }
                        }
                    }

                    

                    for (int j = 0; j < rows.Length; j++)
                    {
                        if (!string.IsNullOrEmpty(rows[j]))
                        {
                            lines.Add(rows[j]);
                        }
                    }
                }
            }
            rowCount = lines.Count;
            // With more than three lines, two are kept and the third is cut at the first prefix
            // whose text plus "..." reaches 152.
            if (rowCount > 3)
            {
                Substring = new string[3];
                for (int k = 0; k < 2; k++)
                {
                    Substring[k] = lines[k];
                }

                string ellipsis = "...";

                for (int ii = 0; ii < lines[2].Length; ii++)
                {
                    string trimmed = lines[2].Substring(0, ii) + ellipsis;

                    oneWord = g.MeasureString(trimmed, summaryFont);

                    if (oneWord.Width >= _maxsummarywidth)
                    {
                        Substring[2] = trimmed;
                        break;
                    }
                }
            }
            else
            {
                // Three lines or fewer are used as they are.
                string[] allLines = lines.ToArray();
                string[] myNewArray = new String[rowCount];
                Array.Copy(allLines, 0, myNewArray, 0, rowCount);
                Substring = myNewArray;
            }
            // Both fonts are created for each call and released here.
            titleFont.Dispose();
            summaryFont.Dispose();

            #endregion
        }


        private int itemheight = 0;

        /// <summary>
        /// Returns the height for the item's kind and caches it in itemheight, which ItemHeght
        /// reads back. Only Text items are wrapped here; the other kinds use sizes fixed by the
        /// constructor or by GetTitle.
        /// </summary>
        public int GetHeight(Font font, Graphics g, int actualmaxwidth, string name,int onerowheight)
        {

            if (MessageType == HistoryMessageType.DateTime)
            {
                // A DateTime line is as tall as its text measured in the given font.
                itemheight = Convert.ToInt32(g.MeasureString(Message,font).Height);
                return itemheight;
            }

            if (MaeeageContentType == ContentType.Text)
            {
                NameHeight = 0;
                GetSubString(g,Message, font, actualmaxwidth);
                // One row more than the wrapped rows. Example: 3 rows at an onerowheight of 20
                // give 80.
                itemheight = (RowNum + 1) * (onerowheight);
                return itemheight ;
            }

            if (MaeeageContentType == ContentType.Picture)
            {
                // One row plus the scaled image height, e.g. 20 + 100 = 120 for a 120 by 80
                // picture.
                itemheight = onerowheight + m_ImageSize.Height;
                return itemheight;
            }

            if (MaeeageContentType == ContentType.PictureMap)
            {
                itemheight = onerowheight + m_ImageSize.Height;
                return itemheight;
            }

            if (MaeeageContentType == ContentType.Card)
            {
                itemheight = 116 ;
                return itemheight;
            }

            if (MaeeageContentType == ContentType.Voice)
            {
                itemheight = onerowheight + 38 ;
                return itemheight;
            }

            if (MaeeageContentType == ContentType.ContentShare)
            {
                // Title has one entry unless GetTitle produced two lines.
                if (Title.Length == 1)
                {
                    itemheight = onerowheight + 98;
                }
                else
                {
                    itemheight = onerowheight + 122;
                }
                return itemheight;
            }

            return itemheight;
        }
        public Image Img
        {
            get { return img; }
            set { img = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public HistortMessage OwnerChatListBox { get { return ownerChatListBox; } internal set { ownerChatListBox = value; } }

        HistortMessage ownerChatListBox = null;
        public Size ImageSize
        {
            get
            {
                return m_ImageSize;
            }

            set
            {
                m_ImageSize = value;
            }
        }
        System.Drawing.Rectangle bounds;
    
        /// <summary>
        /// The setter lets the owner override the height that GetHeight cached.
        /// </summary>
        public int ItemHeght
        {
            get
            {
                return itemheight;
            }
    
            set
            {
                itemheight = value;
            }
        }
    
        public PointF LocatuionPos
        {
            get
            {
                return m_LocatuionPos;
            }
    
            set
            {
                m_LocatuionPos = value;
            }
        }
    
        public string LocationName
        {
            get
            {
                return m_LocationName;
            }
    
            set
            {
                m_LocationName = value;
            }
        }
    }
}

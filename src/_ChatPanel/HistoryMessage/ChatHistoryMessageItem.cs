using System;
using System.Collections.Generic;
using System.Drawing;

namespace _ChatPanel.HistoryMessage
{
    /// <summary>
    /// Layout model for one chat history entry. Each constructor fixes the content type and the
    /// image box. GetSubString, GetTitle and GetHeight fill in the wrapped lines and the row height
    /// that drawing reads from this item.
    /// </summary>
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

        public string Message = "";
        public ContentType MaeeageContentType = ContentType.Text;
        public HistoryMessageType MessageType = HistoryMessageType.MySelf;
        public string time = "";
        public string[] Substring = null;
        public int voicetime = 0;
        public string voicename = "";
        public Image WeiDuYuanDian = null;
        public string sendername = "";
        public string[] Title = new string[1];
        public string LinkUrl = "";
        public bool HaveRead = false;
        public int NameHeight = 0;
        public int ActualOneLineHeight = 0;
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
        /// Card entry. The type is always Card. The avatar box is a fixed 52x52, and GetHeight
        /// gives a card a fixed 116.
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
        /// <summary>
        /// Picture entry. The longer side is set to a step size and the shorter side is scaled to
        /// keep the aspect ratio, so small images are scaled up to the next step. img1 must not be
        /// null.
        /// </summary>
        public ChatHistoryMessageItem(Image img1, HistoryMessageType MessageType1, string time1, string imagepath)
        {
            MaeeageContentType = ContentType.Picture;
            MessageType = MessageType1;
            time = time1;
            img = img1;
            int width = img1.Width;
            int height = img1.Height;
            int bigbili = width;
            int bigisheight = 0;

            if (height > width)
            {
                bigbili = height;
                bigisheight = 1;
            }

            // A longer side under 50 gives 50, 50-99 gives 100, 100-149 gives 150, and 150 or more
            // gives 200. Example: 300x120 becomes 200x80, and 60x30 becomes 100x50.
            int maxshow = 50;

            if (bigbili < 50)
            {
                maxshow = 50;
            }
            if (bigbili >= 50 && bigbili < 100)
            {
                maxshow = 100;
            }

            if (bigbili >= 100 && bigbili < 150)
            {
                maxshow = 150;
            }

            if (bigbili >= 150 && bigbili < 200)
            {
                maxshow = 200;
            }

            if (bigbili >= 200)
            {
                maxshow = 200;
            }

            // A square image takes this branch, since only a strictly taller image counts as tall.
            // Convert.ToInt32 on a double rounds to nearest, with halves going to even.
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
        /// Map location entry. The preview image is sized with the same steps as a picture, and the
        /// content type comes from type1.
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
            int bigbili = width;
            int bigisheight = 0;

            if (height > width)
            {
                bigbili = height;
                bigisheight = 1;
            }

            int maxshow = 50;

            if (bigbili < 50)
            {
                maxshow = 50;
            }
            if (bigbili >= 50 && bigbili < 100)
            {
                maxshow = 100;
            }

            if (bigbili >= 100 && bigbili < 150)
            {
                maxshow = 150;
            }

            if (bigbili >= 150 && bigbili < 200)
            {
                maxshow = 200;
            }

            if (bigbili >= 200)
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
            // Voice entry keeps the image's own size. GetHeight adds a fixed 38 to one row
            // regardless of that size.
            ImageSize = new Size(img1.Width, img1.Height);
            WeiDuYuanDian = WeiDuYuanDian1;
        }
        public ChatHistoryMessageItem(Image img1, HistoryMessageType MessageType1, string time1, string url, string content, string title)
        {
            img = img1;
            MessageType = MessageType1;
            time = time1;
            MaeeageContentType = ContentType.ContentShare;
            // Shared link. voicename holds the title and Message holds the summary, and GetTitle
            // wraps both. The thumbnail box is a fixed 54x54.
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
            // Wraps text with no line breaks into Substring, one element per display line, and
            // sets RowNum. Any exception inside is swallowed.
            string[] substringsz = null;
            try
            {

                SizeF s1 = g.MeasureString(content, font);

                // Taken before the fallback below, so a zero measured height stays in
                // ActualOneLineHeight.
                ActualOneLineHeight = Convert.ToInt32(s1.Height);

                if (s1.Height == 0)
                {
                    s1 = g.MeasureString("我", font);
                }

                // The whole text fits, so it becomes one line with no splitting.
                if (s1.Width < _maxcontrolwidth)
                {

                    RowNum = 1;

                    Substring = new string[1];

                    Substring[0] = content;
                    return;
                }

                s1 = g.MeasureString("好", font);

                // Starting guess of characters per line: the width divided by one wide glyph,
                // minus 10, and at least 1. Example: width 300 and glyph 15 give 20 - 10 = 10. The
                // margin keeps the guess under what fits, because a remainder no longer than the
                // guess is taken without measuring.
                int oneReadRow = Convert.ToInt32(_maxcontrolwidth / s1.Width) - 10;
                if (oneReadRow <= 0)
                {
                    oneReadRow = 1;
                }

                int asaa = Convert.ToInt32(content.Length / oneReadRow) + 2;
                substringsz = new string[asaa];
                string showstring = string.Empty;
                RowNum = 0;

                string sssss = content;

                while (sssss.Length > 0)
                {
                    int qq = sssss.Length > oneReadRow ? oneReadRow : sssss.Length;

                    while (true)
                    {
                        showstring = sssss.Substring(0, qq);
                        s1 = g.MeasureString(showstring, font);

                        // Checked before the width test. When the rest is no longer than the
                        // current try, it becomes the last line.
                        if (qq == sssss.Length)
                        {
                            try
                            {
                                if (RowNum >= substringsz.Length)
                                    Array.Resize(ref substringsz, RowNum + 1);
                                substringsz[RowNum] = showstring;
                                RowNum++;
                                sssss = sssss.Remove(0, qq);
                            }
                            catch
                            {
                            }
                            
                            break;
                        }

                        // Grow by one character at a time until the measured width reaches the
                        // limit.
                        if (s1.Width < _maxcontrolwidth)
                        {
                            qq++;
                        }
                        else
                        {
                            // An exact fit, or a single character wider than the limit, keeps all
                            // qq characters. Otherwise the last character overflowed and goes back
                            // to the rest.
                            if (s1.Width == _maxcontrolwidth || qq == 1)
                            {
                                substringsz[RowNum] = showstring;
                                RowNum++;
                                sssss = sssss.Remove(0, qq);
                                break;
                            }


                            //需要退后
                            sssss = sssss.Remove(0, qq - 1);
                            if (RowNum >= substringsz.Length)
                                Array.Resize(ref substringsz, RowNum + 1);
                            substringsz[RowNum] = showstring.Substring(0, qq - 1);
                            RowNum++;
                            break;
                        }
                    }
                }

                // Trim to the lines actually produced.
                Substring = new string[RowNum];
                for (int qqqq = 0; qqqq < RowNum; qqqq++)
                {
                    Substring[qqqq] = substringsz[qqqq];
                }
            }
            catch
            {
            }
        }

        //一段一段
        public void GetSubString2(Graphics g, string content, Font font, int _maxcontrolwidth)
        {

            // Wraps text containing '\n' one paragraph at a time. An empty paragraph adds an empty
            // line so blank lines survive. RowNum ends as the total line count, including those
            // blank lines.
            string[] allcontent = content.Split(new char[] { '\n' });

            string orie = "";

            List<string> asaa = new List<string>();
            if (allcontent == null)
            {
                return;
            }

            for (int i = 0; i < allcontent.Length; i++)
            {
                orie = allcontent[i];

                SizeF s1 = new SizeF(0, 0);
                if (string.IsNullOrEmpty(orie))
                {
                    asaa.Add("");
                    continue;
                }
                int fffffff = 0;
                // This measures the whole paragraph in a fixed 10pt font, not one glyph. The guess
                // below therefore usually comes out at or under zero and is clamped to 1, so each
                // line grows from a single character.
                s1 = g.MeasureString(orie, new Font("微软雅黑", 10F));

                int oneReadRow = Convert.ToInt32(_maxcontrolwidth / s1.Width) - 10;
                if (oneReadRow <= 0)
                {
                    oneReadRow = 1;
                }


                int asaaa = Convert.ToInt32(content.Length / oneReadRow) + 2;
                string[] qqqqqq = new string[asaaa];
                string showstring = string.Empty;

                string sssssss = orie;

                while (sssssss.Length > 0)
                {
                    int qq = sssssss.Length > oneReadRow ? oneReadRow : sssssss.Length;

                    while (true)
                    {
                        showstring = sssssss.Substring(0, qq);
                        s1 = g.MeasureString(showstring, font);

                        if (qq == sssssss.Length)
                        {
                            try
                            {
                                qqqqqq[fffffff] = showstring;
                                RowNum++;
                                sssssss = sssssss.Remove(0, qq);
                            }
                            catch
                            {
                            }
                            break;
                        }

                        if (s1.Width < _maxcontrolwidth)
                        {
                            qq++;
                        }
                        else
                        {
                            if (s1.Width == _maxcontrolwidth)
                            {
                                qqqqqq[fffffff] = showstring;
                                fffffff++;
                                sssssss = sssssss.Remove(0, qq);
                                break;
                            }


                            //需要退后
                            sssssss = sssssss.Remove(0, qq - 1);
                            qqqqqq[fffffff] = showstring.Substring(0, qq - 1);
                            fffffff++;
                            break;
                        }
                    }
                }
                

                // Only non-empty slots are copied, so unused spare slots add no lines.
                for (int wwwww = 0; wwwww < qqqqqq.Length; wwwww++)
                {
                    if (!string.IsNullOrEmpty(qqqqqq[wwwww]))
                    {
                        asaa.Add(qqqqqq[wwwww]);
                    }
                }

            }
            // Recomputed from the list, replacing any count gathered while wrapping.
            RowNum = asaa.Count;


            Substring = new string[RowNum];
            for (int qqqq = 0; qqqq < RowNum; qqqq++)
            {
                Substring[qqqq] = asaa[qqqq];
            }
        }

        /// <summary>
        /// content must not be null. Any '\n' sends it to paragraph wrapping; otherwise it is
        /// wrapped as one run.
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

            int asasa = 0;
            Font MyFont = new Font("微软雅黑", 10F);
            SizeF oneWord = g.MeasureString("1", MyFont);
            SizeF s1 = g.MeasureString("好", MyFont);

            List<string> allc = new List<string>();
            string showvalue = "";
            if (!string.IsNullOrEmpty(voicename))
            {
                showvalue = voicename.Replace("\n", "");
                s1 = g.MeasureString(voicename, MyFont);

                if (s1.Width > _maxcontrolwidth)
                {
                    // The starting guess here uses the width of a digit rather than a wide glyph.
                    int oneReadRow = Convert.ToInt32(_maxcontrolwidth / oneWord.Width) - 10;
                    if (oneReadRow <= 0)
                    {
                        oneReadRow = 1;
                    }

                    int asaa = Convert.ToInt32(voicename.Length / oneReadRow) + 2;
                    string[] substringsz = new string[asaa];
                    string showstring = string.Empty;
                    asasa = 0;

                    string sssss = showvalue;

                    while (sssss.Length > 0)
                    {
                        int qq = sssss.Length > oneReadRow ? oneReadRow : sssss.Length;

                        while (true)
                        {
                            showstring = sssss.Substring(0, qq);
                            s1 = g.MeasureString(showstring, MyFont);

                            if (qq == sssss.Length)
                            {
                                substringsz[asasa] = showstring;
                                asasa++;
                                sssss = sssss.Remove(0, qq);
                                break;
                            }

                            if (s1.Width < _maxcontrolwidth)
                            {
                                qq++;
                            }
                            else
                            {
                                if (s1.Width == _maxcontrolwidth)
                                {
                                    substringsz[asasa] = showstring;
                                    asasa++;
                                    sssss = sssss.Remove(0, qq);
                                    break;
                                }


                                //需要退后
                                sssss = sssss.Remove(0, qq - 1);

                                // Drops the last character of the try, the one that overflowed.
                                substringsz[asasa] = showstring.Substring(0, showstring.Length - 1);
                                asasa++;
                                break;
                            }
                        }
                    }
                    

                    for (int wwwww = 0; wwwww < substringsz.Length; wwwww++)
                    {
                        if (!string.IsNullOrEmpty(substringsz[wwwww]))
                        {
                            allc.Add(substringsz[wwwww]);
                        }
                    }


                    asasa = allc.Count;
                    // More than two lines: keep the first line and end the second with "...".
                    // Shortening stops at the first prefix whose text plus "..." reaches 218; if
                    // none does, the whole second line gets "...".
                    if (asasa > 2)
                    {
                        Title = new string[2];
                        for (int wwwwww = 0; wwwwww < 1; wwwwww++)
                        {
                            Title[wwwwww] = allc[wwwwww];
                        }

                        string dduu = "...";

                        for (int ii = 0; ii < allc[1].Length; ii++)
                        {
                            string stmp = allc[1].Substring(0, ii) + dduu;

                            oneWord = g.MeasureString(stmp, MyFont);

                            if (oneWord.Width >= _maxcontrolwidth)
                            {
                                Title[1] = stmp;
                                break;
                            }
                            else
                            {
                                if (ii == allc[1].Length - 1)
                                {
                                    Title[1] = allc[1] + "...";
                                }
                            }
                        }
                    }
                    else
                    {
                        // Two lines or fewer are used as wrapped.
                        string[] trances = allc.ToArray();
                        string[] myNewArray = new String[asasa];
                        Array.Copy(trances, 0, myNewArray, 0, asasa);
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
                // No title gives a fixed default label on one line.
                Title = new string[1];
                Title[0] = "分享链接";
            }

            #region 获取Sub



            allc = new List<string>();
            showvalue = Message.Replace("\n", "");

            s1 = new SizeF(0, 0);
            int _maxcontrolwidth1 = 152;

            Font MyFont1 = new Font("微软雅黑", 9F);
            // An empty summary still yields one empty line, so Substring is never empty.
            if (string.IsNullOrEmpty(showvalue))
            {
                allc.Add("");
            }
            else
            {
                s1 = g.MeasureString(showvalue, MyFont1);

                if (s1.Width < _maxcontrolwidth1)
                {
                    allc.Add(showvalue);
                }
                else
                {
                    s1 = g.MeasureString("好", MyFont1);

                    int oneReadRow = Convert.ToInt32(_maxcontrolwidth1 / s1.Width) - 10;
                    if (oneReadRow <= 0)
                    {
                        oneReadRow = 1;
                    }

                    int asaa = Convert.ToInt32(Message.Length / oneReadRow) + 2;
                    string[] substringsz = new string[asaa];
                    string showstring = string.Empty;
                    asasa = 0;

                    string sssss = showvalue;

                    while (sssss.Length > 0)
                    {
                        int qq = sssss.Length > oneReadRow ? oneReadRow : sssss.Length;

                        while (true)
                        {
                            showstring = sssss.Substring(0, qq);
                            s1 = g.MeasureString(showstring, MyFont1);

                            if (qq == sssss.Length)
                            {
                                substringsz[asasa] = showstring;
                                asasa++;
                                sssss = sssss.Remove(0, qq);
                                break;
                            }

                            if (s1.Width < _maxcontrolwidth1)
                            {
                                qq++;
                            }
                            else
                            {
                                if (s1.Width == _maxcontrolwidth1)
                                {
                                    substringsz[asasa] = showstring;
                                    asasa++;
                                    sssss = sssss.Remove(0, qq);
                                    break;
                                }


                                //需要退后
                                sssss = sssss.Remove(0, qq - 1);

                                substringsz[asasa] = showstring.Substring(0, showstring.Length - 1);
                                asasa++;
                                break;
                            }
                        }
                    }

                    

                    for (int wwwww = 0; wwwww < substringsz.Length; wwwww++)
                    {
                        if (!string.IsNullOrEmpty(substringsz[wwwww]))
                        {
                            allc.Add(substringsz[wwwww]);
                        }
                    }
                }
            }
            asasa = allc.Count;
            // More than three lines: the first two are kept, and the third is built from a prefix
            // of the third wrapped line followed by "...".
            if (asasa > 3)
            {
                Substring = new string[3];
                for (int wwwwww = 0; wwwwww < 2; wwwwww++)
                {
                    Substring[wwwwww] = allc[wwwwww];
                }

                string dduu = "...";

                for (int ii = 0; ii < allc[2].Length; ii++)
                {
                    string stmp = allc[2].Substring(0, ii) + dduu;

                    oneWord = g.MeasureString(stmp, MyFont1);

                    if (oneWord.Width >= _maxcontrolwidth1)
                    {
                        Substring[2] = stmp;
                        break;
                    }
                }
            }
            else
            {
                string[] trances = allc.ToArray();
                string[] myNewArray = new String[asasa];
                Array.Copy(trances, 0, myNewArray, 0, asasa);
                Substring = myNewArray;
            }
            MyFont.Dispose();
            MyFont1.Dispose();

            #endregion
        }


        private int itemheight = 0;

        /// <summary>
        /// Returns the row height for this entry and stores it in ItemHeght. For text it re-wraps
        /// Message into Substring first, so the lines match the width passed in.
        /// </summary>
        public int GetHeight(Font font, Graphics g, int actualmaxwidth, string name,int onerowheight)
        {

            int Width = 0;

            // Date separators are only as tall as their measured text.
            if (MessageType == HistoryMessageType.DateTime)
            {
                itemheight = Convert.ToInt32(g.MeasureString(Message,font).Height);
                return itemheight;
            }

            if (MaeeageContentType == ContentType.Text)
            {
                NameHeight = Width;
                GetSubString(g,Message, font, actualmaxwidth);
                // One row more than the wrapped lines. Example: 3 lines at 20 gives 80.
                itemheight = (RowNum + 1) * (onerowheight);
                return itemheight ;
            }

            if (MaeeageContentType == ContentType.Picture)
            {
                // One row plus the scaled image height set by the constructor.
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
                // Depends on Title from GetTitle: one title line adds 98, and two lines add 122.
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

            // Any other type returns the last stored height unchanged.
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

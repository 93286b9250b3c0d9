/*
 * Draws single entries of a two-level tab menu and holds the colors, fonts, sizes and selection
 * state the painting and mouse code share. OnPaint passes each tab and each sub-entry of the
 * selected tab, with a layout rectangle, to DrawListItem or DrawSubItem. Those methods pick colors
 * from selection first, then hover, then the normal state. Each draw stores its rectangle in the
 * entry's Bounds, and the mouse handlers hit-test against those rectangles, so hit-testing follows
 * whatever was last painted.
 */
using System.Drawing;
using MenuItem11 = _ChatPanel.MenuClassify.MenuItem11;
using MenuSubItem11 = _ChatPanel.MenuClassify.MenuSubItem11;

namespace _CustomChatPanel
{
    partial class MenuClassify
    {
        private System.Collections.Generic.List<string> MenuFirstName = new System.Collections.Generic.List<string>();
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> MenuRelation = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();

        /// <summary>
        /// Tab background colors: 1 for a normal tab, 2 for the hovered tab and 3 for the selected
        /// tab, in the order DrawListItem picks them; the font colors below pair with them the same
        /// way.
        /// </summary>
        private Color MenuFirstBackColor1 = Color.FromArgb(System.Convert.ToInt32("f7", 16), System.Convert.ToInt32("f7", 16), System.Convert.ToInt32("f7", 16));
        private Color MenuFirstBackColor2 = Color.FromArgb(System.Convert.ToInt32("ee", 16), System.Convert.ToInt32("ee", 16), System.Convert.ToInt32("ee", 16));
        private Color MenuFirstBackColor3 = Color.FromArgb(System.Convert.ToInt32("1e", 16), System.Convert.ToInt32("c9", 16), System.Convert.ToInt32("d5", 16));

        private Color MenuFirstFontColor1 = Color.FromArgb(System.Convert.ToInt32("77", 16), System.Convert.ToInt32("77", 16), System.Convert.ToInt32("77", 16));
        private Color MenuFirstFontColor2 = Color.FromArgb(System.Convert.ToInt32("77", 16), System.Convert.ToInt32("77", 16), System.Convert.ToInt32("77", 16));
        private Color MenuFirstFontColor3 = Color.FromArgb(System.Convert.ToInt32("ff", 16), System.Convert.ToInt32("ff", 16), System.Convert.ToInt32("ff", 16));

        /// <summary>
        /// Every constructor replaces these three sub-entry font colors before the first paint, so
        /// the initializer values here are never drawn.
        /// </summary>
        private Color MenuSecondFontColor1 = Color.FromArgb(System.Convert.ToInt32("1e", 16), System.Convert.ToInt32("c9", 16), System.Convert.ToInt32("d5", 16));
        private Color MenuSecondFontColor2 = Color.FromArgb(System.Convert.ToInt32("4b", 16), System.Convert.ToInt32("d3", 16), System.Convert.ToInt32("dd", 16));
        private Color MenuSecondFontColor3 = Color.FromArgb(System.Convert.ToInt32("1a", 16), System.Convert.ToInt32("b4", 16), System.Convert.ToInt32("c1", 16));


        /// <summary>
        /// FontFirstMenu is used for tab titles and FontSecondMenu for sub-entry titles, both to
        /// measure and to draw, so changing a font also changes the centering.
        /// </summary>
        private Font FontFirstMenu = new Font("微软雅黑", 9);
        private Font FontSecondMenu = new Font("微软雅黑", 10);
        /// <summary>
        /// Tags a ClickMenu event: First when a tab was clicked, Second when a sub-entry was
        /// released on.
        /// </summary>
        public enum MenuType
        {
            First,
            Second
        }

    }

    partial class MenuClassify
    {
        /// <summary>
        /// Created lazily by Items; OnPaint and OnMouseMove read this field directly and skip their
        /// work while it is null.
        /// </summary>
        private MenuItemCollection items = null;
        /// <summary>
        /// The selected tab; OnPaint sets it to items[0] when null, and only its sub-entries are
        /// drawn and hit-tested.
        /// </summary>
        private MenuItem11 selectItem = null;
        /// <summary>
        /// Set by OnMouseDown, reported by OnMouseUp, and dropped when the button is released away
        /// from the tabs and sub-entries.
        /// </summary>
        private MenuSubItem11 selectSubItem = null;
        //菜单的高度是40  ，40-17-7 20，
        private int FirstMenuHeight = 40;
        /// <summary>
        /// Height of one sub-entry row; two rows (68 pixels) fit above the tab strip, which OnPaint
        /// places at y 68.
        /// </summary>
        private int SecondMenuHeight = 34;
        /// <summary>
        /// Written only by OnMouseMove; OnClick, OnMouseDown and OnMouseUp hit-test against this
        /// point instead of their own event coordinates.
        /// </summary>
        private Point m_ptMousePos = new Point(0, 0);
        /// <summary>
        /// Horizontal indent of sub-entry text inside its cell.
        /// </summary>
        private int leftmargin = 25;



        /// <summary>
        /// Recolors the caller's shared brush instead of creating one per tab; the caller owns that
        /// brush and disposes it after the loop.
        /// </summary>
        private void DrawListItem(Graphics g, MenuItem11 item, Rectangle rectItem, SolidBrush sb)
        {
            sb.Color = MenuFirstBackColor1;
            Color fontColor = MenuFirstFontColor1;

            if (item.Equals(selectItem))
            {
                sb.Color = MenuFirstBackColor3;
                fontColor = MenuFirstFontColor3;
            }
            else if (item.Equals(m_mouseOnItem))
            {
                sb.Color = MenuFirstBackColor2;
                fontColor = MenuFirstFontColor2;
            }
            //一级菜单的长宽
            SizeF size = g.MeasureString(item.MenuTitle, FontFirstMenu);
            //字体的长宽       
            //根据矩形的区间和字体的长宽，来确定最终菜单的摆放位置
            int offsetY = (int)(rectItem.Height - size.Height) / 2;
            // Centers the title in both directions. Example: a 80 by 40 rectangle and a title
            // measuring 50 by 17.3 give offsetX 15 and offsetY (int)22.7 / 2 = 11.
            int offsetX = (int)(rectItem.Width - size.Width) / 2;
            Point ptTitle = new Point(rectItem.X + offsetX, rectItem.Y + offsetY);
            //画矩形
            g.FillRectangle(sb, rectItem);
            //画字符
            using (SolidBrush fontBrush = new SolidBrush(fontColor)) g.DrawString(item.MenuTitle, FontFirstMenu, fontBrush, ptTitle);
            //将菜单的区域，更新，用于后续响应
            item.Bounds = new Rectangle(rectItem.Location, rectItem.Size);
        }

        /// <summary>
        /// An override must still set subItem.Bounds, because the mouse handlers hit-test on it;
        /// the rectangle comes by ref but is not changed here, as OnPaint moves it after the call.
        /// </summary>
        protected virtual void DrawSubItem(Graphics g, MenuSubItem11 subItem, ref Rectangle rectSubItem, SolidBrush sb)
        {

            Color fontColor = MenuSecondFontColor1;

            // No background is filled for sub-entries; only the text color shows selection (3) or
            // hover (2).
            if (subItem.Equals(selectSubItem))
            {

                fontColor = MenuSecondFontColor3;
            }
            else if (subItem.Equals(this.m_mouseOnSubItem))
            {

                fontColor = MenuSecondFontColor2;
            }
            //只需要关心高度的问题
            float sizeheight = g.MeasureString(subItem.SubItemTitle, FontSecondMenu).Height;

            // Centers vertically only. Example: a 34-pixel row and text 19.5 high give (int)14.5 /
            // 2 = 7.
            int offsetY = (int)(rectSubItem.Height - sizeheight) / 2;
            Point ptTitle = new Point(rectSubItem.X + leftmargin, rectSubItem.Y + offsetY);
            using (SolidBrush fontBrush = new SolidBrush(fontColor)) g.DrawString(subItem.SubItemTitle, FontSecondMenu, fontBrush, ptTitle);
            subItem.Bounds = new Rectangle(rectSubItem.Location, rectSubItem.Size);
        }
    }
}

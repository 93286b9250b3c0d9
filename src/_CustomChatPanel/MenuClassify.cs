/*
 * Builds the menu's content and exposes the calls that change it. Each constructor sets the
 * sub-entry colors and then leaves the tab list empty, fills it from a dictionary's keys and a
 * title list, or fills it with a fixed set of tabs and sub-entries. Afterwards AddFirstItem
 * appends tabs, AddSubitem replaces one tab's sub-entries, GetMenuFirstName reads the selection,
 * and Items hands out the lazily created collection that all of these and the painting code share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MenuItem11 = _ChatPanel.MenuClassify.MenuItem11;
using MenuSubItem11 = _ChatPanel.MenuClassify.MenuSubItem11;

namespace _CustomChatPanel
{
    public partial class MenuClassify : Control
    {
        /// <summary>
        /// Leaves the tab list empty; tabs come later through AddFirstItem or Items, and the first
        /// paint with tabs selects the first one.
        /// </summary>
        public MenuClassify()
        {
            InitializeComponent();
            this.BackColor = Color.White;
            //----------------


            MenuSecondFontColor1 = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
            // These replace the sub-entry font colors from the field initializers with normal,
            // hover and selected values, in the order DrawSubItem picks them.
            MenuSecondFontColor2 = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
            MenuSecondFontColor3 = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));

            //--------

            MenuFirstName.Clear();
            MenuRelation.Clear();
        }
        /// <summary>
        /// Creates one tab per dictionary key, in the dictionary's enumeration order. Example: keys
        /// A, B and C with the list [x, y] give tabs A(x, y), B and C; a null or empty list leaves
        /// every tab without sub-entries.
        /// </summary>
        public MenuClassify(Dictionary<string, string> Menufirst1, List<string> Secondmenuname)
        {
            InitializeComponent();
            this.BackColor = Color.White;
            //----------------


            MenuSecondFontColor1 = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
            MenuSecondFontColor2 = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
            MenuSecondFontColor3 = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));

            //--------

            MenuFirstName.Clear();
            MenuRelation.Clear();
            //关系初始化

            MenuSecondFontColor1 = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
            MenuSecondFontColor2 = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
            MenuSecondFontColor3 = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            // The collection is new here, so Clear only creates it through Items and requests a
            // repaint.
            this.Items.Clear();
            int keyIndex = 0;
            foreach (var menuname in Menufirst1.Keys)
            {

                MenuItem11 item = new MenuItem11(menuname);
                // keyIndex counts the keys already seen, so only the first key's tab gets sub-entries.
                if (keyIndex == 0)
                {
                    if (Secondmenuname != null && Secondmenuname.Count > 0)
                    {
                        for (int j = 0; j < Secondmenuname.Count; j++)
                        {
                            MenuSubItem11 subItem = new MenuSubItem11(Secondmenuname[j]);
                            item.SubItems.Add(subItem);
                        }
                    }
                }

                keyIndex++;

                this.Items.Add(item);
            }
        }
        /// <summary>
        /// Fills five fixed tabs with sub-entries; the first tab has eight, which OnPaint lays out
        /// as two full rows of four.
        /// </summary>
        public MenuClassify(int xx)
        {
            InitializeComponent();
            this.BackColor = Color.White;
            //----------------


            MenuSecondFontColor1 = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
            MenuSecondFontColor2 = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
            MenuSecondFontColor3 = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));



            MenuItem11 item1 = new MenuItem11("一级分类");
            MenuSubItem11 subItem = new MenuSubItem11("公司信息");
            item1.SubItems.Add(subItem);
            subItem = new MenuSubItem11("二级分类");
            item1.SubItems.Add(subItem);
            subItem = new MenuSubItem11("二级分类");
            item1.SubItems.Add(subItem);
            subItem = new MenuSubItem11("二级分类");
            item1.SubItems.Add(subItem);
            subItem = new MenuSubItem11("二级分类");
            item1.SubItems.Add(subItem);
            subItem = new MenuSubItem11("二级分类");
            item1.SubItems.Add(subItem);
            subItem = new MenuSubItem11("二级分类");
            item1.SubItems.Add(subItem);
            subItem = new MenuSubItem11("二级分类");
            item1.SubItems.Add(subItem);
            this.Items.Add(item1);

            //--------------------
            MenuItem11 item2 = new MenuItem11("二级分类22");
            subItem = new MenuSubItem11("公司信息");
            item2.SubItems.Add(subItem);
            subItem = new MenuSubItem11("二级分类22");
            item2.SubItems.Add(subItem);
            subItem = new MenuSubItem11("二级分类23");
            item2.SubItems.Add(subItem);
            subItem = new MenuSubItem11("二级分类24");
            item2.SubItems.Add(subItem);
            this.Items.Add(item2);

            //------------------------
            MenuItem11 item3 = new MenuItem11("一级分类31");
            subItem = new MenuSubItem11("公司信息");
            item3.SubItems.Add(subItem);
            subItem = new MenuSubItem11("二级32");
            item3.SubItems.Add(subItem);
            subItem = new MenuSubItem11("二级33");
            item3.SubItems.Add(subItem);
            subItem = new MenuSubItem11("二级34");
            item3.SubItems.Add(subItem);
            this.Items.Add(item3);

            //--------------------------
            MenuItem11 item4 = new MenuItem11("一级分类41");
            subItem = new MenuSubItem11("公司信息");
            item4.SubItems.Add(subItem);
            subItem = new MenuSubItem11("二级42");
            item4.SubItems.Add(subItem);
            subItem = new MenuSubItem11("类43");
            item4.SubItems.Add(subItem);
            subItem = new MenuSubItem11("类44");
            item4.SubItems.Add(subItem);
            subItem = new MenuSubItem11("类45");
            item4.SubItems.Add(subItem);
            this.Items.Add(item4);

            //-------------------------
            MenuItem11 item5 = new MenuItem11("一级分类51");
            subItem = new MenuSubItem11("公司信息");
            item5.SubItems.Add(subItem);
            subItem = new MenuSubItem11("二级52");
            item5.SubItems.Add(subItem);
            subItem = new MenuSubItem11("类53");
            item5.SubItems.Add(subItem);
            subItem = new MenuSubItem11("二级分类54");
            item5.SubItems.Add(subItem);
            subItem = new MenuSubItem11("二级分类55");
            item5.SubItems.Add(subItem);

            this.Items.Add(item5);




        }

        /// <summary>
        /// Appends one tab per title, with no sub-entries; the closing Invalidate repaints even
        /// when the list is empty, and a null list throws when Count is read.
        /// </summary>
        public void AddFirstItem(List<string> MenuSecondName)
        {
            for (int i = 0; i < MenuSecondName.Count; i++)
            {
                MenuItem11 item = new MenuItem11(MenuSecondName[i]);
                this.Items.Add(item);
            }
            this.Invalidate();
        }
        /// <summary>
        /// Matches titles with ==, so only the first tab with exactly that title changes; when
        /// nothing matches, nothing changes.
        /// </summary>
        public void AddSubitem(string menufirstname, List<string> MenuSecondName)
        {
            foreach (MenuItem11 i in this.items)
            {
                if (i.MenuTitle == menufirstname)
                {
                    // A null or empty list keeps the existing sub-entries instead of clearing
                    // them.
                    if (MenuSecondName != null && MenuSecondName.Count > 0)
                    {
                        i.SubItems.Clear();
                        for (int j = 0; j < MenuSecondName.Count; j++)
                        {
                            MenuSubItem11 subItem = new MenuSubItem11(MenuSecondName[j]);
                            i.SubItems.Add(subItem);
                        }
                    }
                    break;
                }

            }
            // Repaints only when the changed tab is the selected one, since no other tab's
            // sub-entries are drawn.
            if (selectItem != null && selectItem.MenuTitle == menufirstname)
            {
                this.Invalidate();
            }
        }
        /// <summary>
        /// Gives null until a tab is selected; OnPaint selects the first tab on its first pass with
        /// tabs, so after such a paint this returns a title.
        /// </summary>
        public string GetMenuFirstName()
        {
            if (selectItem != null)
            {
                return selectItem.MenuTitle;
            }
            else
            {
                return null;
            }

        }
        /// <summary>
        /// Content makes the Windows Forms designer serialize the collection's items rather than
        /// the property itself.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]

        public MenuItemCollection Items
        {
            get
            {
                // Created on first access with this control as owner, so every item stored gets
                // this control as its owner and every change repaints it.
                if (this.items == null)
                    this.items = new MenuItemCollection(this);
                return this.items;
            }

        }
    }
}

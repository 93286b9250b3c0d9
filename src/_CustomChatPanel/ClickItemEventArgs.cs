/*
 * Bundles the data for a click on an enterprise item: a click type, an assistant ID, a head image,
 * a follow flag, a list of IDs to remove and an EnterpriseInfo. Each of the three constructors
 * creates a new EnterpriseInfo but fills a different subset of fields. Any field a constructor
 * does not set keeps its declared default, so Type stays ClickClose after the first two
 * constructors.
 */
using System;
using System.Collections.Generic;

namespace _CustomChatPanel
{
    //点击单个项目 企业信息类
    public class ClickItemEventArgs
    {
        public ClickType Type = ClickType.ClickClose;

        public string RobotID = "";   //公司助手ID
        public System.Drawing.Image HeadImg = null;     //头像 
        public bool HaveConcerd = false;     //是否关注这个公司助手
        public List<string> Removeid = null;         //移除配置内容的ID列表

        public EnterpriseInfo EnterInfo = null;

        public ClickItemEventArgs(String CompanyName1, String CompanyID1, List<string> Removeid1)
        {
            EnterInfo = new EnterpriseInfo();
            EnterInfo.pubActName = CompanyName1;
            EnterInfo.pubActId = CompanyID1;

            // Removeid is always a new list filled element by element, so it is non-null and empty
            // even when Removeid1 is null or empty.
            Removeid = new List<string>();
            if (Removeid1 != null && Removeid1.Count > 0)
            {
                for (int i = 0; i < Removeid1.Count; i++)
                {
                    Removeid.Add(Removeid1[i]);
                }
            }
        }

        //企业信息
        public ClickItemEventArgs(string CompanyName1, string CompanyID1, string RobotID1, System.Drawing.Image img)
        {
            EnterInfo = new EnterpriseInfo();
            EnterInfo.pubActName = CompanyName1;
            EnterInfo.pubActId = CompanyID1;
            RobotID = RobotID1;
            HeadImg = img;
        }

        //企业地址信息 
        public ClickItemEventArgs(System.Drawing.Image img1, String detailedAddr1
           , String intro1, String isAttent1, String pubActId1, String pubActName1, String telephone1
           , String verified1, ClickType Type1,String addr1)
        {
            // Only this constructor sets Type; the string flags isAttent1 and verified1 are
            // converted inside EnterpriseInfo.
            Type = Type1;
            EnterInfo = new EnterpriseInfo(img1, detailedAddr1
           , intro1, isAttent1, pubActId1, pubActName1, telephone1
           , verified1,addr1);
        }
    }
}

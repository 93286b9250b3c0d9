/*
 * Holds an enterprise's display data in public fields. The full constructor turns the string
 * follow flag into a bool and the verification code into a status label. The parameterless
 * constructor leaves every field at its declared default, to be filled in directly by callers.
 */
using System;

namespace _CustomChatPanel
{
    //企业信息
    public class EnterpriseInfo
    {
        public System.Drawing.Image img = null;  //头像 
        public String detailedAddr=null;       //地址
        public String intro=null;         //介绍
        public Boolean isAttent=false;        //是否关注
        public String pubActId=null;        //公司ID
        public String pubActName=null;      //名称
        public String telephone=null;      //电话
        public String verified=null;       //是否认证
        public string addr = null;         //公司地址

        //企业信息
        public EnterpriseInfo(System.Drawing.Image img1, String detailedAddr1
           , String intro1, String isAttent1, String pubActId1, String pubActName1, String telephone1
           , String verified1,string addr1)
        {
            img = img1;
            detailedAddr = detailedAddr1;
            intro = intro1;
            // Only the exact string "1" marks the enterprise as followed; any other value,
            // including null, leaves isAttent false.
            isAttent = false;
            if (isAttent1 == "1")
            {
                isAttent = true;
            }
            pubActId = pubActId1;
            pubActName = pubActName1;
            telephone = telephone1;
            // Codes "2", "1" and "0" each map to one of three status labels; any other code, or
            // null, leaves verified null.
            if (verified1=="2")
            {
                verified = "已认证";
            }
            if (verified1 == "1")
            {
                verified = "认证中";
            }
            if (verified1 == "0")
            {
                verified = "未认证";
            }
            addr = addr1;

        }

        public EnterpriseInfo()
        {

        }

    }
}

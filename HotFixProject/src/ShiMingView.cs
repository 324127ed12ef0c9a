/*
 * Checks a real-name form (a name plus an ID card number) and, when the number passes, sends it to
 * the server through UserManager. Verification requires an 18-character number and a non-empty
 * name. CheckIDCard then runs digit, two-digit prefix, birth-date and check-character tests, and
 * each failure shows a popup. Only a fully valid 18-digit number reaches OK, which sends the
 * request. The reply comes back through UserManager.ShiMinAction, and its handler closes the lobby
 * button and destroys this view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ShiMingView : MonoBehaviour
{

    /// <summary>
    /// Output points at the ID field's placeholder rather than a separate label.
    /// </summary>
    public Text Output;
    public Text Input;
    public Text Name;

    /// <summary>
    /// ID holds the last submitted number, and OK sends this value, so Verification must set it
    /// first.
    /// </summary>
    string ID;
    public Text WanCheng;
    public Button btnTiJiao;

    public GameObject Panel;

    private Button BtnBack;

    private void Awake()
    {
        Output = transform.Find("Image/Panel/ID/Placeholder").GetComponent<Text>();
        Input = transform.Find("Image/Panel/ID/Text").GetComponent<Text>();
        Name = transform.Find("Image/Panel/Name/PeoPleName").GetComponent<Text>();
        WanCheng = transform.Find("Image/wancheng").GetComponent<Text>();

        btnTiJiao = transform.Find("Image/QieHuanZhangHao").GetComponent<Button>();
        Panel = transform.Find("Image/Panel").gameObject;

        BtnBack = transform.Find("Image/Back").GetComponent<Button>();
        BtnBack.onClick.AddListener(Back);

        btnTiJiao.onClick.AddListener(Verification);
    }

    public void Verification()
    {
        ID = Input.text.ToString();

        // Only 18-character input reaches CheckIDCard, so its 15-digit branch is not reached from
        // here. Success is acted on inside CheckIDCard18, which calls OK.
        if (ID.Length==18 && Name.text!="")
        {
            CheckIDCard(ID);
        }
        else
        {
            Output.text = "身份证验证不通过，原因：身份证位数不够！";
            Dialog.ShowPopup("您输入的身份证位数不够", null);
        }       
    }

    void Start()
    {
        // Subscribed in Start and removed in OnDestroy, so a destroyed view no longer receives the
        // success callback.
        UserManager.GetInstance().ShiMinAction += RenZhenSucess;

    }
    private void OnDestroy()
    {
        UserManager.GetInstance().ShiMinAction -= RenZhenSucess;
    }
    void OK()
    {
        UserManager.GetInstance().avatarRealNameReq(ID);
    }

    void RenZhenSucess()
    {
        Dialog.ShowPopup("认证成功", null);
        Lobby.Instace.CloseShiMinBtn();
        Destroy(gameObject);
    }

    public void Back()
    {

        Destroy(gameObject);
    }

    
    private bool CheckIDCard(string Id)
    {
        if (Id.Length == 18)
        {
           
            return CheckIDCard18(Id);
        }
        else if (Id.Length == 15)
        {
            return CheckIDCard15(Id);
        }
        else
        {
            Dialog.ShowPopup("输入的数字位数不对", null);
            return false;
        }
    }
   
    private bool CheckIDCard18(string Id)
    {
        long n = 0;
        // The first 17 characters must parse and be at least 10^16, meaning 17 digits with no
        // leading zero. The whole number must also parse once an x or X check character is mapped
        // to 0.
        if (long.TryParse(Id.Remove(17), out n) == false
            || n < Math.Pow(10, 16) || long.TryParse(Id.Replace('x', '0').Replace('X', '0'), out n) == false)
        {
            Dialog.ShowPopup("身份证号不合法", null);
            return false;//数字验证
        }

        string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
        // Remove(2) keeps the first two characters, and these must appear in the fixed list of
        // x-separated codes.
        if (address.IndexOf(Id.Remove(2)) == -1)
        {
            Dialog.ShowPopup("身份证号不合法", null);
            return false;//省份验证
        }

        // Characters 6 to 13 are reformatted for parsing. For example "19900101" becomes
        // "199001-01" and then "1990-01-01". Inserting at 6 first keeps index 4 unaffected.
        string birth = Id.Substring(6, 8).Insert(6, "-").Insert(4, "-");
        DateTime time = new DateTime();
        if (DateTime.TryParse(birth, out time) == false)
        {
            Dialog.ShowPopup("身份证号不合法", null);
            return false;//生日验证
        }
        string[] arrVarifyCode = "1,0,x,9,8,7,6,5,4,3,2".Split(new char[] { ',' });
        string[] Wi = "7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2".Split(new char[] { ',' });
        char[] Ai = Id.Remove(17).ToCharArray();
        int sum = 0;
        for (int i = 0; i < 17; i++)
        {
            // Builds a weighted sum of the first 17 digits, pairing each digit with the weight at
            // the same position in Wi.
            sum += int.Parse(Wi[i]) * int.Parse(Ai[i].ToString());
        }
        int y = -1;
        // The remainder mod 11 picks the expected check character. For example, a sum of 200 gives
        // 200 mod 11 = 2, so the last character must be "x", and ToLower lets "X" match.
        Math.DivRem(sum, 11, out y);
        if (arrVarifyCode[y] != Id.Substring(17, 1).ToLower())
        {
            Dialog.ShowPopup("身份证号不合法", null);
            return false;//校验码验证
        }
        // Reached only when every check above passes, so only a valid number is sent.
        OK();
        Debug.LogError("符合GB11643-1999标准");
        return true;//符合GB11643-1999标准
    }

    private bool CheckIDCard15(string Id)
    {
        long birthday = 0;
        // All 15 characters must parse and be at least 10^14, so the first digit is non-zero.
        // Failures in this method return without a popup.
        if (long.TryParse(Id, out birthday) == false || birthday < Math.Pow(10, 14))
        {
            return false;//数字验证
        }
        string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
        if (address.IndexOf(Id.Remove(2)) == -1)
        {
            return false;//省份验证
        }
        // The six-digit birth date is reformatted before parsing. For example "900101" becomes
        // "9001-01" and then "90-01-01".
        string birth = Id.Substring(6, 6).Insert(4, "-").Insert(2, "-");
        DateTime time = new DateTime();
        if (DateTime.TryParse(birth, out time) == false)
        {
            return false;//生日验证
        }
        return true;//符合15位身份证标准
    }
}

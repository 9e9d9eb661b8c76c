/*
 * Collects editor context-menu actions for checking game state by hand: adding items, setting and
 * logging GameData values, dispatching a pet pickup event, triggering a discount, writing default
 * config files, and reading a local file that may hold either an encoded block or plain text. Each
 * action reads its inputs from the public fields set in the Inspector.
 */
using UnityEngine;
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// 测试专用脚本
/// </summary>
public class Testing : MonoBehaviour {
    public ItemID itemId;
    public int value1;
    public int value2;
    public SpecialItemID specialitemId;
    /// <summary>
    /// Shared by Write, Read and Read3, so all three act on the same file.
    /// </summary>
    private string filePath = "d:/test.txt";

    public string data = "";

    [ContextMenu("添加特殊item,数量：value1")]
    public void AddSpecialItem(){
        // The special id is cast to int before AddItem; value1 is the amount.
        ItemManager.instance.AddItem((int)specialitemId, value1);
    }

    [ContextMenu("设置GameData数据-value1-value2")]
    public void SetGameData() {
        // value1 is read as a G_DataType index and value2 as the value stored under it.
        GameDataManager.setVal((G_DataType)value1, value2);
    }

    [ContextMenu("Discount")]
    public void Discount()
    {
        // Logs today's charge total before and after the discount call so the two lines can be
        // compared.
        Debug.LogError("daycharge==="+ PaymentManager.instance.getChargePriceCountForToday());
        LitJson.JsonData json = new LitJson.JsonData();
        json["chargeId"] = (int)17;
        json["data"] = "1_2_10000,1_1_500";
        AldeniaManager.instance.aldeniaSDK.discount(json.ToJson());
        Debug.LogError("daycharge===" + PaymentManager.instance.getChargePriceCountForToday());
    }

    [ContextMenu("显示GameData数据")]
    public void GetGameData() {
        Debug.Log("value is : "+ GameDataManager.getVali((G_DataType)value1));
    }

    [ContextMenu("显示Item数量")]
    public void ShowItemData() {
        Item res = ItemManager.instance.GetItem(itemId);
        Debug.Log(itemId+"__"+res.Count+"__"+res.Level);
        
    }

    [ContextMenu("添加Item")]
    public void AddItem() {
        ItemManager.instance.AddItem(itemId, value2);
    }

    [ContextMenu("拾取宠物(itemid)")]
    public void TestPickUpPet() {
        // value2 is passed to the event's constructor, and the event is dispatched under the name
        // "PickUpPetEvent".
        PickUpPetEvent pickupevent = new PickUpPetEvent(value2);
        GameEventDispatcher.dispatcherEvent("PickUpPetEvent", pickupevent);
    }
    
    [ContextMenu("创建临时配置文件")]
    public void CreateDefaultAcitivityRewardCfg() {
        OpenEggManager.CreateDefaultCfg();
    }

    [ContextMenu("设置Layer")]
    public void SetLayer() {
        GameObject obj = this.transform.gameObject;
        // NGUITools.SetLayer also applies the object's current layer to all its children.
        NGUITools.SetLayer(obj, obj.layer);
    }

    [ContextMenu("生成默认价格配置文件")]
    public void CreateDefaultPayConfig() {
        PayConfigManager pcm = new PayConfigManager();
    }

    [ContextMenu("生成默认人物配置文件")]
    public void CreateDefaultRoleAttrConfig() {
        List<RoleAttr> attrs = new List<RoleAttr>();
        attrs.Add(new RoleAttr());
        attrs.Add(new RoleAttr());
        attrs.Add(new RoleAttr());
        // Writes three default-constructed entries under the name "tmp_role_attrs"; the role level
        // action below does the same for its own type.
        FileUtil.writeConfigToFile("tmp_role_attrs", attrs, false);
    }


    [ContextMenu("生成默认人物等级配置文件")]
    public void CreateDefaultRoleLevelAttrsConfig() {
        List<RoleLevelAttr> attrs = new List<RoleLevelAttr>();
        attrs.Add(new RoleLevelAttr());
        attrs.Add(new RoleLevelAttr());
        attrs.Add(new RoleLevelAttr());
        FileUtil.writeConfigToFile("tmp_role_level_attrs", attrs, false);
    }

    //写 文件
    [ContextMenu("写")]
    public void Write() {
        string data = "这是一个测试文本";
        // The text is stored as UTF-8 bytes with no header, so its first Int32 is not 5 and Read
        // takes the plain-text branch for this file.
        Byte[] info = Encoding.UTF8.GetBytes(data);
        FileUtil.writeToFile(info, filePath);
    }

    [ContextMenu("写2")]
    public void Write2() {
        List<LotteryItem> infos = DataController.lotteryItems;
        FileUtil.writeConfigToFile("t_ttt", infos, true);
    }

    //读文本文件
    [ContextMenu("读")]
    public void Read() {
        // A missing file returns before anything is opened or logged.
        if (!File.Exists(filePath)) {
            return ;
        }
        FileStream fileStream = null;
        StreamReader reader = null;
        BinaryReader bReader = null;
        try {
            FileInfo fileInfo = new FileInfo(filePath);
            fileStream = new FileStream(filePath, FileMode.Open);
            bReader = new BinaryReader(fileStream);
            bool flag = false;
            string result = "";
            try {
                // The encoded layout starts with an Int32 of 5, then two Int32s that are skipped,
                // then a length-prefixed string that MD5Code.Decode turns into the text.
                int flag1 = bReader.ReadInt32();
                if (flag1 == 5) {
                    flag = true;
                    bReader.ReadInt32();//长度
                    bReader.ReadInt32();//数据块数
                    result = bReader.ReadString();
                    result = MD5Code.Decode(result);
                }
            }catch(Exception e) {
                Debug.LogError(filePath+"_____DecryptFile Error : " + e.Message);
            } finally {
                // The binary reader and stream are closed here so the file can be opened again
                // below.
                if (bReader != null)
                    bReader.Close();
                if (fileStream != null)
                    fileStream.Close();
            }
            if (!flag) {
                // Any file not read as encoded is read again from the start as whole text.
                fileStream = new FileStream(filePath, FileMode.Open);
                reader = new StreamReader(fileStream);
                result = reader.ReadToEnd();
            }
            Debug.Log("result:" + result);

        }  catch {
            
        } finally {
            if (reader != null)
                reader.Close();
            if (bReader != null)
                bReader.Close();
            if (fileStream != null)
                fileStream.Close();
        }
        Debug.Log("empty");
    }


    //读文本文件
    [ContextMenu("读3")]
    public void Read3()
    {
        FileInfo fileInfo = new FileInfo(filePath);
        FileStream fileStream = new FileStream(filePath, FileMode.Open);
        BinaryReader bReader = new BinaryReader(fileStream);
        // Logs the header fields in the same order Read parses them, the marker, two Int32s and
        // then the string, before the remaining raw bytes.
        Debug.Log("read 32:"+ bReader.ReadInt32());
        Debug.Log("read 32:" + bReader.ReadInt32());
        Debug.Log("read 32:" + bReader.ReadInt32());//长度
        Debug.Log("read string:" + bReader.ReadString());
        byte b = 0;
        while ((b = bReader.ReadByte()) >= 0)
        {
            Debug.Log("b == "+b);
        }
        bReader.Close();
        fileStream.Close();
    }

    //读文本文件
    [ContextMenu("读2")]
    public void Read2() {
        string fileName = "C:\\Users\\sampleuser\\AppData\\LocalLow\\SampleStudio\\abcdefg\\XML\\roleAttrs.xml";
        FileStream fs = File.Open(fileName, FileMode.Open);
        // The whole file is copied into a MemoryStream so BinaryReader parses it from memory with
        // the same header layout as Read.
        Byte[] bytes = new Byte[fs.Length];
        fs.Read(bytes, 0, bytes.Length);
        MemoryStream ms = new MemoryStream();
        ms.Write(bytes, 0, bytes.Length);
        ms.Seek(0, SeekOrigin.Begin);
        BinaryReader bReader = new BinaryReader(ms);
        try {
            string result = "";
            int flag1 = bReader.ReadInt32();
            if (flag1 == 5) {
                flag1 = bReader.ReadInt32();//长度
                flag1 = bReader.ReadInt32();//数据块数
                result = bReader.ReadString();
                result = MD5Code.Decode(result);
            }
            List<RoleAttr> attrsT = new List<RoleAttr>();
            // The decoded text is deserialized into a RoleAttr list; the log shows the success
            // flag and count, then attr4 of each entry.
            bool flag = LTool.OpenSerializedInfoByContent(result, ref attrsT);
            Debug.Log("result : "+flag+"__"+attrsT.Count);
            int count = attrsT.Count;
            RoleAttr it;
            for (int i = 0; i < count; i++) {
                it = attrsT[i];
                Debug.Log("name : " + it.attr4);
            }
        } catch (Exception e) {
            Debug.LogError("_____DecryptFile Error : " + e.Message);
        } finally {
            if (bReader != null)
                bReader.Close();
            if (fs != null)
                fs.Close();
        }
    }

}

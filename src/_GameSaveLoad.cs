/*
 * Saves and loads one UserData object as UTF-8 XML at the persistent data path, in a file named
 * after the given name plus "Data.xml". CreateXML fills the per-box part from box transforms, and
 * CreateXMLKey fills the key part from two hashtables. Each writes the whole object, so a file
 * also carries whatever the other part held from earlier calls on the same instance. LoadXML reads
 * the file through LoadXmL into the shared _data string, deserializes it and writes positions,
 * angles and ids back into the boxes.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Collections;
using System.Collections.Generic;
public class _GameSaveLoad {
    /// <summary>
    /// The data folder with its separator, so each file lands inside it.
    /// </summary>
    private string _FileLocation = Application.persistentDataPath + "/";
    private UserData myData = new UserData();
    private string _data;
    //数据编码
    private string UTF8ByteArrayToString(byte[] characters) { UTF8Encoding encoding = new UTF8Encoding(); string constructedString = encoding.GetString(characters); return (constructedString); }
    private byte[] StringToUTF8ByteArray(string pXmlString) { UTF8Encoding encoding = new UTF8Encoding(); byte[] byteArray = encoding.GetBytes(pXmlString); return byteArray; }

    //对象序列化
    private string SerializeObject(object pObject) {
        string XmlizedString = null;
        MemoryStream memoryStream = new MemoryStream();
        // The serializer is built for UserData, so pObject must be a UserData.
        XmlSerializer xs = new XmlSerializer(typeof(UserData));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        xs.Serialize(xmlTextWriter, pObject);
        // BaseStream is the same memory stream, and ToArray copies every byte written to it.
        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
        XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
        return XmlizedString;
    }
    //反序列化对象
    private object DeserializeObject(string pXmlizedString) {
        XmlSerializer xs = new XmlSerializer(typeof(UserData));
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        XmlTextReader xmlTextReader = new XmlTextReader(memoryStream);
        // A null resolver stops the reader from fetching external DTDs or entities.
        xmlTextReader.XmlResolver = null;
        return xs.Deserialize(xmlTextReader);
    }
    //写入
    public void CreateXML(List<EveryBox> listEb, int ebId, int angle, float formAngle, string _FileName) {
        StreamWriter sw;
        // For the name "Cube3" this is "<persistent path>/Cube3Data.xml". An existing file is
        // deleted and recreated, so its old contents are replaced.
        FileInfo t = new FileInfo(_FileLocation + _FileName + "Data.xml");
        if (!t.Exists) {
            sw = t.CreateText();
        }
        else {
            t.Delete();
            sw = t.CreateText();
        }
        #region 初始化
        // Each array is sized to the list, so index i always describes listEb[i]. An empty list
        // writes empty arrays.
        myData._iUser.Px = new float[listEb.Count];
        myData._iUser.Py = new float[listEb.Count];
        myData._iUser.Pz = new float[listEb.Count];
        myData._iUser.Rx = new float[listEb.Count];
        myData._iUser.Ry = new float[listEb.Count];
        myData._iUser.Rz = new float[listEb.Count];
        myData._iUser.NowId = new int[listEb.Count];
        #endregion
        #region 写入 Position Rotation
        for (int i = 0; i < listEb.Count; i++) {
            EveryBox eb = listEb[i];
            myData._iUser.Px[i] = eb.transform.localPosition.x;
            myData._iUser.Py[i] = eb.transform.localPosition.y;
            myData._iUser.Pz[i] = eb.transform.localPosition.z;
            myData._iUser.Rx[i] = eb.transform.localEulerAngles.x;
            myData._iUser.Ry[i] = eb.transform.localEulerAngles.y;
            myData._iUser.Rz[i] = eb.transform.localEulerAngles.z;
            myData._iUser.NowId[i] = eb.id;
        }
        #endregion
        #region 写入其他
        myData._iUser.FormAngle = formAngle;
        myData._iUser.EbId = ebId;
        myData._iUser.Angle = angle;
        #endregion
        _data = SerializeObject(myData);
        sw.WriteLine(_data);
        sw.Close();
    }
    private Vector3 VPosition;
    private Vector3 VRotation;
    //读取
    public void LoadXML(List<EveryBox> listEb, ref int ebId, ref int angle, ref float formangle, string _FileName) {
        // File.OpenText throws FileNotFoundException when no file was saved under this name.
        LoadXmL(_FileName);
        // Empty file content skips the load and leaves the ref arguments unchanged.
        if (_data.ToString() != string.Empty)//判断是否有文档
        {
            myData = (UserData)DeserializeObject(_data);
            #region 读取 Position Rotation
            // Values are restored by index, so listEb must be in the order used when saving. Its
            // length must not exceed the saved array lengths.
            for (int i = 0; i < listEb.Count; i++) {
                EveryBox eb = listEb[i];
                VPosition = new Vector3(myData._iUser.Px[i], myData._iUser.Py[i], myData._iUser.Pz[i]);
                eb.transform.localPosition = VPosition;
                VRotation = new Vector3(myData._iUser.Rx[i], myData._iUser.Ry[i], myData._iUser.Rz[i]);
                eb.transform.localEulerAngles = VRotation;
                eb.id = myData._iUser.NowId[i];
            }
            #endregion
            #region 读取其他
            ebId = myData._iUser.EbId;
            angle = myData._iUser.Angle;
            formangle = myData._iUser.FormAngle;
            #endregion
        }
    }
    public void CreateXMLKey(Hashtable tcHt, Hashtable ebHt, string _FileName) {
        StreamWriter sw;
        FileInfo t = new FileInfo(_FileLocation + _FileName + "Data.xml");
        if (!t.Exists) {
            sw = t.CreateText();
        }
        else {
            t.Delete();
            sw = t.CreateText();
        }

        // The shared field j is reset before each loop and used as the fill index. Keys and values
        // share that index, so each pair stays aligned. Entries must hold boxed ints, or the casts
        // throw InvalidCastException.
        myData._Ihash.Tckey = new int[tcHt.Count];
        myData._Ihash.TcValue = new int[tcHt.Count];
        myData._Ihash.Ebkey = new int[ebHt.Count];
        myData._Ihash.EbValue = new int[ebHt.Count];
        j = 0;
        foreach (DictionaryEntry de in tcHt) {
            myData._Ihash.Tckey[j] = (int)de.Key;
            myData._Ihash.TcValue[j] = (int)de.Value;
            j++;
        }
        j = 0;
        foreach (DictionaryEntry de in ebHt) {
            myData._Ihash.Ebkey[j] = (int)de.Key;
            myData._Ihash.EbValue[j] = (int)de.Value;
            j++;
        }
        _data = SerializeObject(myData);
        sw.WriteLine(_data);
        sw.Close();
    }
    int j = 0;
    /// <summary>
    /// Only fills _data; deserializing is left to LoadXML.
    /// </summary>
    public void LoadXmL(string _FileName) {
        StreamReader sr = File.OpenText(_FileLocation + _FileName + "Data.xml");
        string _info = sr.ReadToEnd();
        sr.Close();
        _data = _info;

    }
}

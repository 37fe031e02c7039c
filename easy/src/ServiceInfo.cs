/*
 * Stores one boolean service flag in Service.xml under the app's persistent data path. LoadXML
 * resolves the path and, when the file exists, sets the flag from the decrypted SERVICEFLAG
 * element; with no file it sets the flag to false. xmlSave writes the flag back encrypted under a
 * FlipFlip root. LoadXML must run before xmlSave, because only CheckLoad turns FileLoad into the
 * full path.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System;
using easy;

public class ServiceInfo : MonoBehaviour
{
    /// <summary>
    /// Holds the bare file name until CheckLoad replaces it with the full path.
    /// </summary>
    private string FileLoad = "Service.xml";
    bool LoadFlag;
    bool ServiceFlag;
    static Dictionary<string, int> kf;
    static Dictionary<string, int> kg;


    void CheckLoad()
    {
        FileLoad = Path.Combine(Application.persistentDataPath, "Service.xml");
        if (File.Exists(FileLoad))
        {
            LoadFlag = true;
        }
        else
        {
            LoadFlag = false;
        }
    }

    public void LoadXML()
    {
        XmlTextReader textReader = null;
        try
        {
            CheckLoad();
            if (LoadFlag)
            {
                textReader = new XmlTextReader(FileLoad);
                // A null resolver stops the reader from fetching external resources, such as a
                // referenced DTD.
                textReader.XmlResolver = null;
                while (textReader.Read())
                {
                    if (textReader.NodeType == XmlNodeType.Element)
                    {
                        // Element names match case-insensitively after trimming. Only SERVICEFLAG
                        // is read, and other elements are skipped.
                        switch (textReader.Name.ToUpper().Trim())
                        {
                            case "SERVICEFLAG":
                                SetServiceflag(SetDecrypt(textReader.ReadString()));
                                break;
                        }
                    }
                }
                textReader.Close();
            }
            else
            {
                SetStart();
            }
        }
        catch (Exception e)
        {
            // Any read or decrypt error is only logged, and ServiceFlag keeps whatever value it
            // held; the file is closed.
            Debug.Log(e.Message);
            if (textReader != null)
                textReader.Close();
        }
    }

    void SetStart()
    {
        ServiceFlag = false;
    }
    /// <summary>
    /// Only the exact strings True and False, as produced by bool.ToString, change the flag.
    /// Anything else leaves it unchanged.
    /// </summary>
    void SetServiceflag(string flag)
    {
        switch (flag)
        {
            case "True":
                ServiceFlag = true;
                break;
            case "False":
                ServiceFlag = false;
                break;
        }
    }

    public void xmlSave()
    {
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.AppendChild(XmlDoc.CreateXmlDeclaration("1.0", "utf-8", "yes"));
        XmlNode root = XmlDoc.CreateNode(XmlNodeType.Element, "FlipFlip", string.Empty); // root 생성..
        XmlDoc.AppendChild(root);
        // SetAttribute adds a child element, not an XML attribute, whose text is the encrypted
        // True or False.
        SetAttribute(XmlDoc, root, "ServiceFlag", ServiceFlag.ToString());
        // Overwrites the whole file each time.
        XmlDoc.Save(FileLoad);
    }

    string SetEncrypt(string Value)
    {
        return Crypto.Encrypt(Value);
    }
    string SetDecrypt(string Value)
    {
        return Crypto.Decrypt(Value);
    }

    void SetAttribute(XmlDocument xmlFile, XmlNode OBJNode, string Attribute, string Value)
    {
        XmlElement Element = xmlFile.CreateElement(Attribute);
        Value = SetEncrypt(Value);
        Element.InnerText = Value;
        OBJNode.AppendChild(Element);
    }

    public void SetServiceflag(bool flag)
    {
        ServiceFlag = flag;
    }
    public bool GetServiceflag()
    {
        return ServiceFlag;
    }
}

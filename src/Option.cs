/*
 * Persists Option subclasses as XML files named after the concrete type's full name. Save writes
 * the instance to persistentDataPath, either as plain XML or encrypted through SimpleAES, or, in
 * the editor only, to Resources/XML for the build. Load reads the persistent copy, first seeding
 * it from a Resources TextAsset when asked to or when no copy exists, then decrypts if needed and
 * deserializes. The encrypted flag must match between Save and Load, since it picks both the file
 * extension and whether decryption runs.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public abstract class Option
{
    ////////////////////////////////////////////////////////////////////////////////////////
    ////////////////////////////////////////////////////////////////////////////////////////
    //////////////////////Public Methods Region
    public void								Save<T>(bool SaveOnBuild, bool isEncrypted)
        where T : Option
    {
        Type								OptionType = typeof(T);
        XmlSerializer						serializer = new XmlSerializer(OptionType);

        // Both paths use the type's full name as the file name, so each Option subclass has one
        // file per location.
        string								persistentPath = Path.Combine(Application.persistentDataPath, OptionType.FullName);
        string								path = Path.Combine(Application.dataPath + "/Resources/XML/", OptionType.FullName);

        bool								append = false;
        Encoding							encoding = Encoding.GetEncoding("UTF-8");

        // Save on the object path
        persistentPath += ".bytes";
        path += ".xml";
        // Encrypted saves go to persistentDataPath as .bytes and plain saves as .xml, where Load
        // reads them; build saves go to Resources/XML as .xml.
        if (!SaveOnBuild)
        {
            if (isEncrypted)
            {
                // The XML is first written in plain form to the .bytes file, then read back
                // through XmlDocument to get it as one string, and finally that same file is
                // overwritten with the encrypted bytes.
                using (StreamWriter			writer = new StreamWriter(persistentPath, append, encoding))
                {
                    serializer.Serialize(writer, this);
                    writer.Close();
                }

                StreamReader				reader = new StreamReader(persistentPath, Encoding.GetEncoding("UTF-8"));

                XmlDocument					doc = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities referenced by
                // the XML.
                doc.XmlResolver = null;
                doc.Load(reader);

                string xml = doc.OuterXml;
                SimpleAES					encryption = new SimpleAES();

                reader.Close();

                byte[] encrypted = encryption.Encrypt(xml);
                
                // Saving on persistentDataPath/
                File.WriteAllBytes(persistentPath, encrypted);
            }
            else
            {
                using (StreamWriter			writer = new StreamWriter(Path.Combine(Application.persistentDataPath, OptionType.FullName + ".xml"), append, encoding))
                {
                    serializer.Serialize(writer, this);
                    writer.Close();
                }
            }
        }
        else
        {
            // Outside the editor a build save writes nothing; in the editor dataPath is the
            // project's Assets folder, so the file lands in Assets/Resources/XML.
            if (Application.isEditor)
            {
                using (StreamWriter writer = new StreamWriter(path, append, encoding))
                {
                    try
                    {
                        serializer.Serialize(writer, this);
                        writer.Close();
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("Exception: " + e.Message);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Defaults to the encrypted copy. Returns null when the file cannot be read or decryption
    /// throws.
    /// </summary>
    public static T							Load<T>(bool loadFromBuild = false, bool isEncrypted = true)
        where T : Option
    {
        Type								OptionType = typeof(T);
        XmlSerializer						serializer = new XmlSerializer(OptionType);
        
        T									obj;
        string								xml = string.Empty;
        StringBuilder						builder = new StringBuilder();

        string								path;

        if (isEncrypted)
        {
            path = Path.Combine(Application.persistentDataPath, OptionType.FullName + ".bytes");
        }
        else
        {
            path = Path.Combine(Application.persistentDataPath, OptionType.FullName + ".xml");
        }
        // testing if the file exists in the persistent path
        if (loadFromBuild || !File.Exists(path))
        {
            // Loading the SaveObject from the build
            Debug.Log("Loading " + OptionType.FullName + " from build...");

            TextAsset						asset;
            string							encryptedString = string.Empty;

            if (isEncrypted)
            {
                // Encrypted defaults are looked up under the type name with a PRO suffix, as
                // XML/FullNamePRO; Resources.Load takes the path without an extension.
                encryptedString = "PRO";
            }

            // loadin file from resources
            asset = Resources.Load<TextAsset>("XML/" + OptionType.FullName + encryptedString);

            if (asset != null)
            {
                Debug.Log("Saving on machine... " + path);

                // writing file from Resources to the persistentDataPath (Platforms)
                using (FileStream file = File.Create(path))
                {
                    // Writes the asset text as UTF-8 with no byte order mark (GetBytes adds none),
                    // so a copied encrypted default holds the same text the build holds.
                    Byte[] info = new UTF8Encoding(true).GetBytes(asset.text);
                    file.Write(info, 0, info.Length);
                }
            }
            else
            {
                // Loading goes on after this error; the reader below then throws
                // FileNotFoundException, an IOException, so Load returns null.
                Debug.LogError("Missing file from build!");
            }
        }
        else
        {
            Debug.Log(OptionType.FullName + " loaded." + path);
        }

        // Reading text file from persistent path
        try
        {
            // Every file is read line by line, even an encrypted one; the text is used only in the
            // plain case, but a read failure returns null in both.
            using (StreamReader reader = new StreamReader(path, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    builder.AppendLine(line);
                }
            }
        }
        catch (IOException)
        {
            Debug.LogError("Reading error on " + OptionType.FullName);
            return null;
        }

        if (isEncrypted)
        {
            // Decrypting from ByteArray to String
            Byte[] encrypted = File.ReadAllBytes(path);
            SimpleAES encryption = new SimpleAES();

            try
            {
                xml = encryption.Decrypt(encrypted);
            }
            catch (Exception)
            {
                return null;
            }
        }
        else
        {
            xml = builder.ToString();
        }

        // Converting the string with Deserialization
        using (StringReader reader = new StringReader(xml))
        {
            // The cast holds because the serializer was built for T.
            obj = (T)serializer.Deserialize(reader);
        }

        return obj;
    }
}

/*
 * Wraps Unity PlayerPrefs for ints, floats and strings, and adds object persistence. SaveListData
 * serializes an object with BinaryFormatter and stores its bytes as decimal numbers joined by
 * commas under a key. LoadListData reads that text back, parses each number to a byte and
 * deserializes it. Both go through DBMgr.UnityLocalDataStorage and share one formatter and one
 * reused StringBuilder.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

public class GeneralDataStorage
{
    BinaryFormatter binaryFormatter = new BinaryFormatter();
    StringBuilder tmpStrBuilder = new StringBuilder();

    /* <summary>
	*   저장된 객체를 로드하여 돌려준다. 없으면 새 객체를 돌려준다.
	*</summary>
	*/
    public T LoadListData<T>(string key) where T : new()
    {
        var savedText = DBMgr.UnityLocalDataStorage.GetString(key);
        if (!(String.IsNullOrEmpty(savedText)))
        {
            var bytes = new List<byte>();

            String[] tmpArray = savedText.Split(',');

            foreach (String tmpByteStr in tmpArray)
            {
                // Each piece is parsed as an int and narrowed to a byte; "0,1,255" gives bytes 0,
                // 1 and 255, while a value above 255 makes Convert.ToByte throw OverflowException.
                bytes.Add(Convert.ToByte(int.Parse(tmpByteStr)));
            }
            var stream = new MemoryStream(bytes.ToArray());
            stream.Seek(0, SeekOrigin.Begin);
            return (T)binaryFormatter.Deserialize(stream);
        }
        else
        {
            // With no stored text, a reference type returns new T() because its default is null,
            // while a value type returns its default.
            return default(T) != null ? default(T) : new T();
        }
        
    }

    /* <summary>
	*   객체를 직렬화하여 로컬 저장소에 저장한다.
	*</summary>
	*/
    public void SaveListData(object obj, string key)
    {
        var tmpStream = new MemoryStream();
        binaryFormatter.Serialize(tmpStream, obj);
        tmpStrBuilder.Remove(0, tmpStrBuilder.Length);
        var bytes = tmpStream.ToArray();

        for (int i = 0; i < bytes.Length; i++)
        {
            tmpStrBuilder.Append(bytes[i].ToString());
            // A comma goes between bytes but not after the last one, matching the Split in
            // LoadListData.
            if (bytes.Length - 1 > i)
                tmpStrBuilder.Append(',');

        }

        tmpStream.Close();
        // Writes through DBMgr's shared instance, the same one LoadListData reads from, so both
        // reach the same PlayerPrefs key.
        DBMgr.UnityLocalDataStorage.SetString(key, tmpStrBuilder.ToString());

    }

    public void SetString(string name, string value)
    {
        PlayerPrefs.SetString(name, value);
    }

    public string GetString(string name)
    {
        return PlayerPrefs.GetString(name);
    }

    public string GetString(string name, string value)
    {
        return PlayerPrefs.GetString(name, value);
    }

    public void SetInt(string name, int value)
    {
        PlayerPrefs.SetInt(name, value);
    }

    public int GetInt(string name)
    {
        return PlayerPrefs.GetInt(name);
    }

    public int GetInt(string name, int value)
    {
        return PlayerPrefs.GetInt(name, value);
    }

    public void SetFloat(string name, float value)
    {
        PlayerPrefs.SetFloat(name, value);
    }

    public float GetFloat(string name)
    {
        return PlayerPrefs.GetFloat(name);
    }

    public float GetFloat(string name, float value)
    {
        return PlayerPrefs.GetFloat(name, value);
    }

    public void DeleteKey(string name)
    {
        PlayerPrefs.DeleteKey(name);
    }
}

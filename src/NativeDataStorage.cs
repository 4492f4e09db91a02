/*
 * Reads and writes files directly under Application.dataPath. LoadLocalData returns the whole file
 * as text, or logs an error and returns an empty string if the file is absent. SaveLocalDataToTxt
 * writes a BinaryFormatter serialization to the name plus ".txt", so that file holds binary data.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics;

public class NativeDataStorage  
{
    BinaryFormatter binaryFormatter = new BinaryFormatter();
    StringBuilder tmpStrBuilder = new StringBuilder();

    public string LoadLocalData(string fileN)
    {
        if (File.Exists(Application.dataPath + "/" + fileN))
        {            
            using (StreamReader sr = new StreamReader(Application.dataPath + "/" + fileN))
            {
                return sr.ReadToEnd();
            }            
        }
        else
            UnityEngine.Debug.LogError("LoadLocalData : " + fileN + " Doesnt Exist");

        return string.Empty;
    }

    public void SaveLocalDataToTxt(object o, string fileName)
    {
        var bf = new BinaryFormatter();
        // File.Create overwrites any existing file with the same name.
        FileStream fileStream = File.Create(Application.dataPath + "/" + fileName + ".txt");

        bf.Serialize(fileStream, o);
        fileStream.Close();
    }
}

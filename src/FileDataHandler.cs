/*
 * Reads and writes one whole text file located by combining dataDirPath and dataFileName. Load
 * returns an empty string when the file is missing or reading fails. Save creates any missing
 * directories and overwrites the file. Both methods log exceptions instead of throwing them.
 */
using System;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class FileDataHandler : MonoBehaviour
{
    /// <summary>
    /// Combined with dataFileName on every Load and Save, so changing either field redirects later
    /// calls.
    /// </summary>
    private string dataDirPath = "";
    public string dataFileName = "";

    public FileDataHandler(string dataDirPath, string dataFileName)
    {
        this.dataDirPath = dataDirPath;
        this.dataFileName = dataFileName;
    }

    //load file from set path
    public string Load()
    {
        string loadedData = "";

        //set path
        string fullPath = Path.Combine(dataDirPath, dataFileName);

        // A missing file skips reading, and Load returns "".
        if (File.Exists(fullPath))
        {
            try
            {
                //load
                using (FileStream stream = new FileStream(fullPath, FileMode.Open))
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        loadedData = reader.ReadToEnd();
                    }
                }

            }catch (Exception e)
            {
                Debug.Log("error saving loading to file" + e);
            }
        }

        return loadedData;
    }


    //save to set path
    public void Save(string data)
    {

        string fullPath = Path.Combine(dataDirPath, dataFileName);
        try
        {
            //create dircetories in path
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));


            // FileMode.Create replaces any existing file, so each Save stores only the latest
            // data.
            using (FileStream stream = new FileStream(fullPath, FileMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    writer.Write(data);
                }
            }

        }catch(Exception e)
        {
            Debug.Log("error saving data to file" + e);
        }
    }

}

/*
 * Gathers JSON files from numbered folders into one output folder. FindAvailableMannal reads
 * folder 10's key = value record into sourceDic. The DealCheck coroutine then walks folders 11 to
 * 16, moving a key's file into NewQipuPath when that folder's value qualifies and storing the
 * value in sourceDic. Later folders are therefore compared with the latest value taken. Finally,
 * sourceDic is written out as the merged record.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using TorleLia.Data.Json;


public class MannalTools : MonoBehaviour {

    private static string QipuPath = "Builder/Qipu/qipu-{0}.json";
    private static string InfoPath = "Builder/Record/info-399.txt";
    private static string NewQipuPath;

    private string commonPath;
    private Dictionary<int, int> sourceDic;

    void Start() 
    {
        NewQipuPath = Application.dataPath + "/_MenuUI/TextAsset/Editor/NewQipu/";
        commonPath = Application.dataPath + "/_MenuUI/TextAsset/Editor/Qipu/";

        FindAvailableMannal();
    }

    public void FindAvailableMannal()
    {
        sourceDic = ParseConfigText(File.ReadAllText(commonPath + "10/" + InfoPath));

        StartCoroutine(DealCheck());
    }

    private IEnumerator DealCheck()
    {
        for (int i = 11; i <= 16; i++)
        {
            Dictionary<int, int> targetDic = ParseConfigText(File.ReadAllText(commonPath + i + "/" + InfoPath));
            foreach (int key in targetDic.Keys)
            {
                int source;
                sourceDic.TryGetValue(key, out source);
                // The && binds before the ||. A key is taken when its new value is positive and
                // below the current one, or when sourceDic has no entry or 0 for it, since
                // TryGetValue leaves source at 0. Example: with current 5, new 3 is taken; with
                // current 2, new 3 is not.
                if (targetDic[key] > 0 && source > targetDic[key] || source == 0)
                {
                    // File names use the key plus one in three digits, so key 7 gives
                    // qipu-008.json under that folder.
                    string filePath = commonPath + i + "/" + string.Format(QipuPath, (key + 1).ToString("000"));
                    if (File.Exists(filePath))
                    {
                        string targetpath = NewQipuPath + Path.GetFileName(filePath);
                        if (File.Exists(targetpath))
                        {
                            File.Delete(targetpath);
                        }
                        File.Move(filePath, targetpath);

                        sourceDic[key] = targetDic[key];

                        // Yielding a non-null value makes the Unity coroutine resume on the next
                        // frame, so one file moves per frame.
                        yield return 1;
                    }
                    else
                    {
                        Debug.LogError("目标文件不存在 ：" + filePath);
                    }
                }
            }
            targetDic.Clear();
        }

        //输出合成记录信息
        string dataText = string.Empty;
        foreach (int key in sourceDic.Keys)
        {
            dataText += key + " = " + sourceDic[key] + "\r";
        }
        File.WriteAllText(NewQipuPath + "info-399.txt", dataText);
    }

    /// <summary>
    /// Blank lines, lines starting with #, and lines without exactly one = are skipped. A repeated
    /// key keeps its last value, and a non-numeric side makes Convert.ToInt32 throw.
    /// </summary>
    private Dictionary<int, int> ParseConfigText(string text)
    {
        if (text == null || text == string.Empty)
        {
            return new Dictionary<int, int>();
        }

        Dictionary<int, int> dic = new Dictionary<int, int>();
        char[] charSplits = { ' ', '\n', '\t', '\r' };
        StringReader sr = new StringReader(text);
        string line = null;
        while ((line = sr.ReadLine()) != null)
        {
            string tmpline = line.Trim(charSplits);
            if (!tmpline.StartsWith("#") && tmpline != string.Empty)
            {
                char[] charsSplitLine = { '=' };
                string[] linedatas = tmpline.Split(charsSplitLine); //使用半角"="把1行的数据分割成2个数据
                if (linedatas.Length == 2) //如果得到了2个数据
                {
                    int key = Convert.ToInt32(linedatas[0].TrimEnd(' '));    //得到名
                    int value = Convert.ToInt32(linedatas[1].TrimStart(' '));    //得到值
                    if (dic.ContainsKey(key))
                    {
                        dic[key] = value;
                    }
                    else
                    {
                        dic.Add(key, value);
                    }
                }
            }
        }
        return dic;
    }
}

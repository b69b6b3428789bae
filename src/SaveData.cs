/*
 * A lazily created singleton that stores the music switch as an int in PlayerPrefs.
 */
using UnityEngine;
public class SaveData
{
    private static SaveData instance;
    public static SaveData GetIns()
    {
        if (instance == null)
        {
            instance = new SaveData();
        }
        return instance;
    }

    private string saveMusicKey = "MUSIC_KEY_TEST_1";

    // 是否开启了音乐开关
    public int isOpenMusic()
    {
        // Returns 0 when nothing has been saved yet.
        return PlayerPrefs.GetInt(saveMusicKey,0);
    }

    // 设置打开或者关闭标志
    public void setMusicTag(int tag)
    {
        PlayerPrefs.SetInt(saveMusicKey, tag);
    }
}

/*
 * Wraps PlayerPrefs. Strings are stored encrypted through TextEncrypt, objects are serialized to
 * JSON with Newtonsoft.Json and then encrypted, and ints and floats are stored plain. Per-player
 * variants append the player id to the key. NativeStorageKey holds the named key constants.
 */
using UnityEngine;
using System.Security;
using Newtonsoft.Json;

public class NativeStorage
{
    //key_palyerId，为了解决数据需要跨账号的问题(另一方法是用.share_pref)
    private const string KEY_AND_PLAYER_ID = "{0}_{1}";

    public static void Put(string key, string value)
    {
        // Only this string overload encrypts, so read its values back with GetString, which
        // decrypts.
        PlayerPrefs.SetString(key, TextEncrypt.EncryptString(value));
    }

    public static void Put(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void Put(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    /// <summary>
    /// PlayerPrefs returns 0 for an absent key, so a stored 0 and a missing key look the same;
    /// HasKey tells them apart.
    /// </summary>
    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static string GetString(string key)
    {
        // Reports a missing key as null instead of passing an empty string to DecryptString.
        if(!PlayerPrefs.HasKey(key))
        {
            return null;
        }
        return TextEncrypt.DecryptString(PlayerPrefs.GetString(key));
    }

    public static float GetFloat(string key)
    {
        return PlayerPrefs.GetFloat(key);
    }

    /// <summary>
    /// 加密，用于存储对象
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public static void PutObject(string key, object value)
    {
        // A null key or value writes nothing and leaves any earlier entry under that key in place.
        if (key == null || value == null)
        {
            return;
        }

        //转换为json字符串
        string objJson = JsonConvert.SerializeObject(value);

        string encryptCS = TextEncrypt.EncryptString(objJson);

        Debug.LogWarning(key);
        PlayerPrefs.SetString(key, encryptCS);
    }
    /// <summary>
    /// 解密，用于解码对象
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static T GetObject<T>(string key)
    {
        // PlayerPrefs gives an empty string for an absent key, and the next check turns that into
        // default(T). T should match the shape of the stored JSON.
        string encryptedCS = PlayerPrefs.GetString(key);
        if (string.IsNullOrEmpty(encryptedCS))
        {
            return default(T);
        }

        return JsonConvert.DeserializeObject<T>(TextEncrypt.DecryptString(encryptedCS));
    }

    /// <summary>
    /// 根据玩家的id存储，以key为前缀
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    /// <param name="playerId"></param>
    public static void PutObjectById(string key, object value, int playerId)
    {
        // Only the key is checked here; a null value is dropped later by PutObject.
        if (key == null)
        {
            return;
        }
        PutObject(string.Format(KEY_AND_PLAYER_ID, key, playerId), value);
    }

    public static T GetObjectById<T>(string key, int playerId)
    {
        if (key == null)
        {
            return default(T);
        }
        return GetObject<T>(string.Format(KEY_AND_PLAYER_ID, key, playerId));
    }

    /// <summary>
    /// Clears every PlayerPrefs entry, including ones not written through this class.
    /// </summary>
    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Takes the raw key, as HasKey does, so for per-player entries the caller must pass the
    /// formatted "key_playerId" form.
    /// </summary>
    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
}

/// <summary>
/// All these keys share one PlayerPrefs key space, so each value must stay distinct from the others
/// and from any formatted per-player key.
/// </summary>
public class NativeStorageKey
{
    public const string VERSION = "VERSION";

    public const string Level_SelectedHero = "Level_SelectedHero";
    public const string Instance_SelectedHero = "Instance_SelectedHero";
    public const string Instance_SelectedHero_Male = "Instance_SelectedHero_Male";
    public const string Ladder_SelectedHero = "Ladder_SelectedHero";
    public const string Ladder_DefendHero = "Ladder_DefendHero";
    public const string EmBattle_SelectedHero = "EmBattle_SelectedHero";

    public const string LOGIN_LAST_NAME = "Login_LastName";
    public const string LOGIN_LAST_PWD = "Login_LastPWD";
    public const string LOGIN_LAST_SRV = "Login_LastSRV";

    public const string RES_DATA_VERSION = "ResData_Version";
    public const string RES_DATA_UNLOCK_FUNC = "ResData_UnlockFunc";
	public const string RES_DATA_CHARGE_ITEM = "ResData_ChargeItem";

    public const string RES_DATA_VIP = "ResData_Vip";
    public const string RES_DATA_VIP_BUFF = "ResData_VipBuff";
    public const string RES_DATA_SYS_PARAM = "ResData_SysParam";

    public const string RES_DATA_PLAYER_UPGRADE_REQ = "ResData_PlayerUpgradeReq";
    public const string RES_DATA_HERO_UPGRADE_REQ = "ResData_HeroUpgradeReq";

    public const string RES_DATA_COSER = "ResData_Coser";
    public const string RES_DATA_SKILL = "ResData_Skill";
    public const string RES_DATA_HERO = "ResData_Hero";

    /// <summary>
    /// Unlike the rest, this is a one-placeholder format template, and it is private.
    /// </summary>
    private const string _RES_DATA_ITEM = "ResData_Item_{0}";

    public const string RES_DATA_LEVEL = "ResData_Level";

    public const string RES_DATA_QUEST = "ResData_Quest";
    public const string RES_DATA_COMBINE_FORMULAR = "ResData_CombineFormular";

    public const string RES_DATA_MAIL_READ = "ResData_MailRead";

    public const string Tower_EmBattle_SelectedHero = "TowerSelectedHero";
    public const string Temple_EmBattle_SelectedHero = "TempleSelectedHero";

    // 弹幕开关
    public const string BARRAGE_SWITCH = "barrageSwith";
    public const string ReceiveEnergy_Noon = "ReceiveEnergy_Noon";
    public const string ReceiveEnergy_Afternoon = "ReceiveEnergy_Afternoon";
    public const string RefreshShop_Morning = "RefreshShop_Morning";
    public const string RefreshShop_Night = "RefreshShop_Night";
    public const string EnergyReplyEnough = "EnergyReplyEnough";
    public const string SkillPointReplyEnough = "SkillPointReplyEnough";
    public const string SoundOpenOrClose = "SoundOpenOrClose";
}

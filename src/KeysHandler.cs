using UnityEngine;

/// <summary>
/// Lazily created singleton over PlayerPrefs, like MilestoneTaskHandler: the keys that milestones
/// and rewarded videos pay, and the money that runs earn ("TotalScore", which PathDynamic adds
/// each run's score to). The set methods add a delta to the stored total.
/// </summary>
public class KeysHandler
{
    static KeysHandler instance = null;
    string KEYS = "KEYS";
    string TOTAL_SCORE = "TotalScore";

    private KeysHandler()
    {

    }

    public static KeysHandler Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new KeysHandler();
            }
            return instance;
        }
    }

    public void setKeys(int arg0)
    {
        PlayerPrefs.SetInt(KEYS, getKeys() + arg0);
    }

    public int getKeys()
    {
        return PlayerPrefs.GetInt(KEYS);
    }

    public void setMoney(int arg0)
    {
        PlayerPrefs.SetInt(TOTAL_SCORE, getMoney() + arg0);
    }

    public int getMoney()
    {
        return PlayerPrefs.GetInt(TOTAL_SCORE);
    }
}

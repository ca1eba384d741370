using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's tuning, loaded once from Resources/setting.json.
/// </summary>
public class Setting : ScriptableObject
{
    private static Setting instance;

    public static Setting Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Resources.Load<Setting>("setting");
            }
            return instance;
        }
    }

    /// <summary>
    /// The drink values, dealt in order and then from the start again.
    /// </summary>
    public List<int> wines = new List<int>();

    /// <summary>
    /// Seconds before a released drink goes back home.
    /// </summary>
    public float backTime;
}

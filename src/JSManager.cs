/*
 * Logs the quality level names and the current level, forces level 0 at start, and lets SetQuality
 * switch to a level by index.
 */
using UnityEngine;

public class JSManager : MonoBehaviour
{
    void Start()
    {
        foreach(string s in QualitySettings.names)
        {
            Debug.Log(s);
        }
        Debug.Log("QualitySettings GetQualityLevel");
        Debug.Log(QualitySettings.GetQualityLevel());
        QualitySettings.SetQualityLevel(0);
        Debug.Log("QualitySettings GetQualityLevel");
        Debug.Log(QualitySettings.GetQualityLevel());

    }

    /// <summary>
    /// i indexes QualitySettings.names.
    /// </summary>
    public void SetQuality(int i)
    {
        QualitySettings.SetQualityLevel(i);
        Debug.Log("Quality Set to " + i);
        Debug.Log(QualitySettings.GetQualityLevel());
    }
}

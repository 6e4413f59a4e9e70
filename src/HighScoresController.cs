using System;
[System.Serializable]
public class HighScoresController : UnityEngine.MonoBehaviour
{
    public UnityScript.Lang.Array scores;
    public HighScoresController() => scores = new UnityScript.Lang.Array();
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public virtual void OnGUI()
    {
        float rectX;
        rectX = default(float);
        float rectY;
        rectY = default(float);
        // The screen position of the world origin, recomputed on every OnGUI call.
        rectX = UnityEngine.Camera.main.WorldToScreenPoint(new UnityEngine.Vector3(0F, 0F, 0F)).x;
        rectY = UnityEngine.Camera.main.WorldToScreenPoint(new UnityEngine.Vector3(0F, 0F, 0F)).y;
        System.Int32 i;
        // Only "score0" is checked, so the five slots count as saved or unsaved together; if any
        // other slot is missing, GetInt returns its default of 0.
        if (true == UnityEngine.PlayerPrefs.HasKey("score0"))
        {
            for (i = 0; i < 5; i++) scores[i] = UnityEngine.PlayerPrefs.GetInt("score" + i);
            for (i = 0; i < 5; i++) UnityEngine.GUI.Label(new UnityEngine.Rect(rectX - 75F, rectY - 100F + i * 40F, 150F, 30F), (i + 1) + ". " + scores[i] + "m");
        }
        else
        {
            // This pass only writes zeros to PlayerPrefs and leaves scores untouched; the list
            // fills on a later OnGUI call.
            for (i = 0; i < 5; i++) UnityEngine.PlayerPrefs.SetInt("score" + i, 0);
        }
    }
    public virtual void Main()
    {
    }
}

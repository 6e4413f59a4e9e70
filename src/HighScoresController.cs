/*
 * Draws a five-row high-score list on every GUI pass from PlayerPrefs keys score0 to score4, and
 * seeds all five with zero when score0 is missing.
 */
using UnityEngine;
[System.Serializable]
public class HighScoresController : MonoBehaviour
{
    public UnityScript.Lang.Array scores = new UnityScript.Lang.Array();
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public virtual void OnGUI()
    {
        float rectX;
        float rectY;
        // The list centres on where the world origin lands on screen.
        rectX = Camera.main.WorldToScreenPoint(new Vector3(0,0,0)).x;
        rectY = Camera.main.WorldToScreenPoint(new Vector3(0,0,0)).y;
        int i;
        if (PlayerPrefs.HasKey("score0"))
        {
            for (i = 0; i < 5; i++) scores[i] = PlayerPrefs.GetInt("score" + i);
            // Rows sit 40 pixels apart, so the third row (i = 2) starts at rectY - 20.
            for (i = 0; i < 5; i++) GUI.Label(new Rect(rectX - 75, rectY - 100 + i * 40, 150, 30), (i + 1) + ". " + scores[i] + "m");
        }
        else
        {
            // Nothing is drawn on this seeding pass; the list appears on the next OnGUI call.
            for (i = 0; i < 5; i++) PlayerPrefs.SetInt("score" + i, 0);
        }
    }
    public virtual void Main()
    {
    }
}

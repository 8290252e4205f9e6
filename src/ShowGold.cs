using UnityEngine;
using UnityEngine.UI;


public class ShowGold : MonoBehaviour
{
    public Text goldText;
    public Text glassText;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Gold is overwritten, not added: 7 panes cleared gives goldMade = 70, and this recalculates
    /// on every enable.
    /// </summary>
    private void OnEnable()
    {
        PlayerProfile.control.playerdata.goldMade = LevelBreaksInfo.GlassCleared()*10;
        glassText.text = LevelBreaksInfo.GlassCleared().ToString();
        goldText.text = PlayerProfile.control.playerdata.goldMade.ToString();
    }
}

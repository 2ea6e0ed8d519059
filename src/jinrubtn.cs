using UnityEngine;
using UnityEngine.SceneManagement;

public class jinrubtn : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Loads scene index 1 from the build list.
    /// </summary>
    public void jintu()
    {
        SceneManager.LoadScene(1);
    }
    public void yinsi()
    {
        AndroidTool.single.YinSi();
    }
    public void gengduo()
    {
        AndroidTool.single.MoreGame();
    }
    public void kefu()
    {
        AndroidTool.single.KeFu();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}

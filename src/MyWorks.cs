/*
 * Builds the My Works list from saved entries and switches between the works list, gallery and
 * settings panels. It also keeps the sound and vibration preferences in PlayerPrefs in step with
 * the settings toggles. Start lays out the saved works and fills in missing defaults. Update
 * applies the sound preference every frame and, only while settings is open, copies the stored
 * values onto the toggles; the toggle handlers write them back.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyWorks : MonoBehaviour

{
    private bool vibrationError;
    private bool vibrationColoring=true;
    private bool sound=true;

    public GameObject arts;
    public GameObject settings;

    public GameObject banner;


    private bool checkClone;

    private GameObject prefabMyWork;
    // Start is called before the first frame update
    private float posX;
    private float posY;
    private int row;

    void Start()
    {
        posX = -24.81189f;
        posY = 251.8446f;
        // Each index from 1 to NumberOfMyWorks reads key MyWork1, MyWork2 and so on, finds the
        // scene object with that name and clones it under this transform.
        for (int i = 1; i <= PlayerPrefs.GetInt("NumberOfMyWorks"); i++)
        {
            row++;
            // checkClone is cleared on every pass, so posX advances by 50.01108 after every clone,
            // and after two clones the row resets: entries 1, 2 and 3 land at x -24.81, 25.20 and
            // -24.81, with entry 3 one row lower at y 223.82.
            checkClone = false;
            prefabMyWork = GameObject.Find(PlayerPrefs.GetString("MyWork" + i.ToString()));
            Instantiate(prefabMyWork, new Vector3(posX, posY, 0), Quaternion.identity, transform);
            if (!checkClone)
            {
                posX += 50.01108f;
                checkClone = true;
            }
            if(row==2)
            {
                posY += -28.0198f;
                posX = -24.81189f;
                row = 0;
            }
        }

        // A default of -1 tells a missing key apart from a stored 0. VibrationOnColoring gets no
        // default and reads as 0, so coloring vibration stays off until its toggle is used.
        if(PlayerPrefs.GetInt("VibrationOnError",-1) == -1)
        {
            PlayerPrefs.SetInt("VibrationOnError",0);

        }
        if (PlayerPrefs.GetInt("Sound", -1) == -1)
        {
            PlayerPrefs.SetInt("Sound", 1);

        }

    }

    // Update is called once per frame
    void Update()
    {

        if(PlayerPrefs.GetInt("Sound")==1)
        {
            GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().mute = false;
        }
        else
        {
            GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().mute = true;
        }
        // Toggle states are pushed from PlayerPrefs only while the panel is visible, because the
        // toggles are looked up by tag and FindGameObjectWithTag skips inactive objects.
        if(settings.activeSelf)
        {
            if(PlayerPrefs.GetInt("VibrationOnError")==1)
            {
                GameObject.FindGameObjectWithTag("VibrationOnError").GetComponent<Toggle>().isOn = true;
            }
            else
            {
                GameObject.FindGameObjectWithTag("VibrationOnError").GetComponent<Toggle>().isOn = false;
            }
            if (PlayerPrefs.GetInt("VibrationOnColoring")==1)
            {
                GameObject.FindGameObjectWithTag("VibrationOnColoring").GetComponent<Toggle>().isOn = true;
            }
            else
            {
                GameObject.FindGameObjectWithTag("VibrationOnColoring").GetComponent<Toggle>().isOn = false;
            }
            if (PlayerPrefs.GetInt("Sound")==1)
            {
                GameObject.FindGameObjectWithTag("Sound").GetComponent<Toggle>().isOn = true;
                GameObject.Find("Music").GetComponent<AudioSource>().mute=false;
            }
            else
            {
                GameObject.FindGameObjectWithTag("Sound").GetComponent<Toggle>().isOn = false;
                GameObject.Find("Music").GetComponent<AudioSource>().mute = true;
            }
        }
    }
    public void ClikMyWorks()
    {
        GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().Play();
        // Hiding arts also changes ArtSettings.ClickPicture, which hides AllArts only while arts
        // is active.
        arts.SetActive(false);
        settings.SetActive(false);
        banner.SetActive(false);
    }
    public void ClikGallery()
    {
        GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().Play();
        arts.SetActive(true);
        settings.SetActive(false);
        banner.SetActive(true);
    }
    public void ClikMoreButton()
    {
        GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().Play();
        // Opening settings leaves arts as it was, so a showing gallery stays under the settings
        // panel.
        settings.SetActive(true);
        banner.SetActive(false);
    }

    public void VibrationOnError()
    {
        // Each handler stores 1 or 0 from its toggle, and ColliderSquare vibrates only when the
        // matching key holds 1.
        if (GameObject.FindGameObjectWithTag("VibrationOnError").GetComponent<Toggle>().isOn)
        {
            PlayerPrefs.SetInt("VibrationOnError", 1);
        }
        else
        {
            PlayerPrefs.SetInt("VibrationOnError", 0);
        }
        Debug.Log(PlayerPrefs.GetInt("VibrationOnError"));
    }
    public void VibrationOnColoring()
    {
        if (GameObject.FindGameObjectWithTag("VibrationOnColoring").GetComponent<Toggle>().isOn)
        {
            PlayerPrefs.SetInt("VibrationOnColoring", 1);
        }
        else
        {
            PlayerPrefs.SetInt("VibrationOnColoring", 0);
        }
        Debug.Log(PlayerPrefs.GetInt("VibrationOnColoring"));
    }
    public void Sound()
    {
        if (GameObject.FindGameObjectWithTag("Sound").GetComponent<Toggle>().isOn)
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
        }
        Debug.Log(PlayerPrefs.GetInt("Sound"));
    }

}

/*
 * Runs the main menu panels and the sound and vibration settings. Start lays out copies of the
 * saved works in a two-column grid. It reads names from PlayerPrefs "MyWork1" up to
 * "NumberOfMyWorks" and places the copies under the object tagged MyWorks. It then stores defaults
 * for the settings that have no value yet. Every frame, Update mutes or unmutes two audio sources
 * according to "Sound". While the settings panel is open, Update also copies the stored values
 * into the three toggles. The Clik methods switch panels and play a click. The other three
 * handlers write a toggle's state back to PlayerPrefs as 1 or 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyWorks : MonoBehaviour
{
    public GameObject arts;
    public GameObject settings;
    public GameObject banner;
    private GameObject prefabMyWork;
    /// <summary>
    /// posX and posY are the anchored position for the next copy in the grid.
    /// </summary>
    private float posX,posY;
    /// <summary>
    /// row counts copies placed in the current grid row; it resets to 0 after two.
    /// </summary>
    private int row;
    private bool vibrationError, vibrationColoring = true, sound = true, checkClone;
    // Start is called before the first frame update
    void Start()
    {
        posX = -24.81189f;
        posY = 251.8446f;
        // GetInt returns 0 for a missing count, so with no saved works the loop does not run.
        for(int i=1;i<= PlayerPrefs.GetInt("NumberOfMyWorks"); i++)
        {   
                row++;
                checkClone = false;
            
            // The stored string is used as an object name; GameObject.Find returns only an active
            // object with that exact name.
            prefabMyWork = GameObject.Find(PlayerPrefs.GetString("MyWork" + i));
            if (!checkClone)
                {
                    GameObject myWork = Instantiate(prefabMyWork);
                    myWork.transform.SetParent(GameObject.FindGameObjectWithTag("MyWorks").transform);
                    // SetParent keeps the world transform by default, so scale and anchored
                    // position are set afterwards in the parent's space.
                    myWork.GetComponent<RectTransform>().localScale = new Vector3(0.5954829f, 0.333721f, 0.6400413f);
                    myWork.GetComponent<RectTransform>().anchoredPosition = new Vector3(posX, posY, 0);
                    // Example: the first copy sits at x -24.81189 and the second at 25.19919. Then
                    // the row resets x and lowers y by 28.0198, to 223.8248.
                    posX = posX + 50.01108f;
                checkClone = true;
            }

            if (row == 2)
                {
                    posY = posY - 28.0198f;
                    posX = -24.81189f;
                    row = 0;
                }
           
        }
        // The -1 default tells a missing key apart from a stored 0. VibrationOnColoring is not
        // seeded, so it reads as 0 until set.
        if (PlayerPrefs.GetInt("VibrationOnError",-1) == -1)
        {
            PlayerPrefs.SetInt("VibrationOnError", 0);
        }
        if (PlayerPrefs.GetInt("Sound", -1) == -1)
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The mute state follows the stored "Sound" value every frame, so it changes on the frame
        // after Sound() stores a new value.
        if (PlayerPrefs.GetInt("Sound") == 1)    
        {
            GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().mute = false;
            GameObject.Find("Music").GetComponent<AudioSource>().mute = false;
        }
        else
        {
            GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().mute = true;
            GameObject.Find("Music").GetComponent<AudioSource>().mute = true;
        }
        // The toggles are looked up by tag, which only finds active objects, so syncing runs only
        // while settings is shown.
        if (settings.activeSelf)
        {
            if(PlayerPrefs.GetInt("VibrationOnError") == 1)
            {
                GameObject.FindGameObjectWithTag("VibrationOnError").GetComponent<Toggle>().isOn=true;
            }
            else
            {
                GameObject.FindGameObjectWithTag("VibrationOnError").GetComponent<Toggle>().isOn = false;
            }
            if (PlayerPrefs.GetInt("VibrationOnColoring") == 1)
            {
                GameObject.FindGameObjectWithTag("VibrationOnColoring").GetComponent<Toggle>().isOn = true;
            }
            else
            {
                GameObject.FindGameObjectWithTag("VibrationOnColoring").GetComponent<Toggle>().isOn = false;
            }
            if (PlayerPrefs.GetInt("Sound") == 1)
            {
                GameObject.FindGameObjectWithTag("Sound").GetComponent<Toggle>().isOn = true;
            }
            else
            {
                GameObject.FindGameObjectWithTag("Sound").GetComponent<Toggle>().isOn = false;
            }
        }
  
    }


    /// <summary>
    /// Hides the gallery, settings and banner, leaving the saved works visible.
    /// </summary>
    public void ClikMyWorks()
    {
        GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().Play();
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

    /// <summary>
    /// The gallery panel's state is left as it is; only settings and banner change.
    /// </summary>
    public void ClikMoreButton()
    {
        GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>().Play();
        settings.SetActive(true);
        banner.SetActive(false);
       
    }



    /// <summary>
    /// ColliderSquare reads this key and vibrates on a wrong color only when the value is 1.
    /// </summary>
    public void VibrationOnError()
    {
        if(GameObject.FindGameObjectWithTag("VibrationOnError").GetComponent<Toggle>().isOn == true)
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
        if (GameObject.FindGameObjectWithTag("VibrationOnColoring").GetComponent<Toggle>().isOn == true)
        {
            PlayerPrefs.SetInt("VibrationOnColoring", 1);
        }
        else
        {
            PlayerPrefs.SetInt("VibrationOnColoring", 0);
        }
        Debug.Log(PlayerPrefs.GetInt("VibrationOnColoring"));
    }

    /// <summary>
    /// Stores the toggle's state; Update applies it to both audio sources on the next frame.
    /// </summary>
    public void Sound()
    {
        if (GameObject.FindGameObjectWithTag("Sound").GetComponent<Toggle>().isOn == true)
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

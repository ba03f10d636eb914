/*
 * Shows one level button in locked or unlocked form with its number and earned stars, and launches
 * the level on a second click.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using DarkTonic.MasterAudio;
public class LevelIcon : MonoBehaviour {

    public Text levelText;
    public Image lockimage,lockimage2;
    public Image[] stars;
    public Image star;
    public Sprite lightStar,darkStar;
    public int level;
    public int starCount;
    public bool islock;
    public Sprite[] imageStars;
    public Image starsimage;
    public Sprite selectImage, unselectImage;
    int clickCount;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetLock()
    {
        islock = true;
        lockimage.enabled = true;
        lockimage2.enabled = true;
        levelText.enabled = false;
        starsimage.enabled = false;
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stars below starCount get lightStar, e.g. starCount 2 with three stars gives lit, lit, dark;
    /// imageStars must have an entry at index starCount.
    /// </summary>
    public void SetUnLock()
    {
        islock = false;
        lockimage.enabled = false;
        lockimage2.enabled = false;
        star.transform.localScale = Vector3.one; 
        levelText.enabled = true;
        levelText.text = "" + level;
        for (int i = 0; i < stars.Length; i++)
        {
            if (i < starCount)
            {
                stars[i].sprite = lightStar;
            }
            else
            {
                stars[i].sprite = darkStar;
            }
        }
        print("==============" + starCount);
        starsimage.sprite = imageStars[starCount];
    }

    public void OnClick()
    {
        MasterAudio.PlaySound("Menu_Click01");
        if (!islock)
        {
            // The first click only marks the icon as selected; a later click stores level as
            // nowlevel, loads the ingame scene and resets the counter.
            if (clickCount == 0)
            {
                SetChoosed();
            }else
            {
                Main.Sington().GetUserData().nowlevel = level;
                Loading.LoadScene("ingame", "Loading");
                clickCount = 0;
            }
        }
    }

    /// <summary>
    /// LevelSelect calls this on the current level at startup, so that icon already counts one
    /// click and a single tap launches it.
    /// </summary>
    public void SetChoosed()
    {
        transform.GetComponent<Image>().sprite = selectImage ;
        clickCount++;
    }
}

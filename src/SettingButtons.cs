/*
 * Drives the settings screen: each button flips or cycles a static setting, redraws its sprite for
 * the current language and calls CheckSettings.saveSettings. Skin and base choices are previewed
 * in _type and _baseType; a choice is applied to Home.type or Home.baseType only when it is 0 or
 * already owned, otherwise the matching buy button appears, and buySkin or buyBase spends 10 to
 * own and apply it. Start copies the applied choices into the preview fields before drawing.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

public class SettingButtons : MonoBehaviour {

    public GameObject sound;
    public GameObject help;
    public GameObject bonus;
    public GameObject color;
    public GameObject language;
    public GameObject skins;
    public GameObject bases;

    public Material[] flys;
	public GameObject[] obj;
    public GameObject[] homes;

	public GameObject home;

    public static bool getSkins;
    public static bool getBases;

    public GameObject buySkins;
    public GameObject buyBases;
    public ShowScore showScore;

	/// <summary>
	/// Base index being previewed, from 0 to 2; may differ from Home.baseType while an unowned base
	/// is shown.
	/// </summary>
	public int _baseType;
	/// <summary>
	/// Skin index being previewed, from 0 to 4; may differ from Home.type while an unowned skin is
	/// shown.
	/// </summary>
	public int _type;
	// Use this for initialization
	void Start () {
		_type = Home.type;
		_baseType = Home.baseType;
		changeSoundView();
		changeHelpView();
		changeBonusView ();
		checkColor ();
		checkLanguage ();
		setView ();
        checkSkinsView();
        checkBasesView();
    
	}
	
	// Update is called once per frame
	void Update () {

	    
	}

    

    public void Changebases()
    {
        
        _baseType++;
	    // Wraps 2 to 0, so three bases exist; setHomeView indexes bases with this value.
	    if (_baseType > 2)
	    {
            _baseType = 0;
	    }

        setHomeView();
        // Base 0 is free; others need an entry in haveBase.
        if (CheckSettings.setting.haveBase.Contains(_baseType) || _baseType == 0)
        {
            Home.baseType = _baseType;
            buyBases.SetActive(false);
        }
		else
		{
			buyBases.SetActive(true);
		}
            CheckSettings.saveSettings();
    
    }

	public void Changelanguage()
	{
		// Any value other than "russian" switches to Russian.
		if (Data.language != "russian")
		{
			Data.language = "russian";
		}
		else
		{
			Data.language = "english";

		}
		// Start is rerun to redraw every language-dependent sprite. It also resets _type and
		// _baseType to the applied selection, so the base preview and the buy buttons follow.
		Start();
		setHomeView();
		buySkins.SetActive(false);
		buyBases.SetActive(false);
		CheckSettings.saveSettings();
	}

    public void buySkin()
    {
        // Skins cost 10; with less the shop scene opens and nothing changes.
        if (CheckSettings.setting.money >= 10)
        {
            // Buys the previewed skin, then applies it as the current skin.
            CheckSettings.buySkin(_type);
            CheckSettings.buySomething(10);
            buySkins.SetActive(false);
            Home.type = _type;
            showScore.checkScore();
            CheckSettings.saveSettings();
        }
        else
        {
            Reports.sendReport("LoadShopNoMoney");
            Application.LoadLevel("shop");

        }
    }

    public void buyBase()
    {
        // Same flow as buySkin, for the previewed base.
        if (CheckSettings.setting.money >= 10)
        {
            CheckSettings.buyBase(_baseType);
            CheckSettings.buySomething(10);
            buyBases.SetActive(false);
            Home.baseType = _baseType;
            showScore.checkScore();
            CheckSettings.saveSettings();
        }
        else
        {
            Reports.sendReport("LoadShopNoMoney");
            Application.LoadLevel("shop");
        }

    }

    public void changeColor()
    {
        Home.startColor++;
		// Cycles colors 0 to 4, so 4 goes back to 0; setView uses it to index the unitType arrays,
		// which need five entries.
		if (Home.startColor > 4)
		{
			Home.startColor = 0;
		}
		setView();
		CheckSettings.saveSettings();
    }

    public void changeType()
    {
	    
        _type++;
		if (_type > 4)
		{
			_type = 0;
		}
		setView();
		// Skin 0 is free; others must be in haveSkin, else Home.type keeps its last value and the
		// buy button appears.
		if (CheckSettings.setting.haveSkin.Contains(_type)||_type == 0)
		{
			Home.type = _type;
			buySkins.SetActive(false);
		}
		else
		{
			buySkins.SetActive(true);
		}
	    CheckSettings.saveSettings();

    }

    void setHomeView()
    {
        foreach (GameObject o in homes)
        {
            // Each object in homes needs a Home component whose bases array covers indexes 0 to 2.
            o.renderer.material = o.GetComponent<Home>().bases[_baseType];
        }
        CheckSettings.saveSettings();
    }
	void setView()
	{
		foreach (GameObject o in obj)
		{
			// Chooses the material array by previewed skin and the entry by color; e.g. _type 2
			// with color 3 uses unitType2[3] from the home object.
			switch(_type)
			{
			case 0:
				o.renderer.material = home.GetComponent<Home>().unitType0[Home.startColor];
				break;
			case 1:
				o.renderer.material = home.GetComponent<Home>().unitType1[Home.startColor];
				break;
			case 2:
				o.renderer.material = home.GetComponent<Home>().unitType2[Home.startColor];
				break;
            case 3:
				o.renderer.material = home.GetComponent<Home>().unitType3[Home.startColor];
				break;
			case 4:
				o.renderer.material = home.GetComponent<Home>().unitType4[Home.startColor];
				break;
		
			}
		}
		CheckSettings.saveSettings();
	}

    public void SoundButton()
    {
        // Flip, redraw and save; HelpButton and BonusButton follow the same pattern.
        Data.musicOff = !Data.musicOff;
        changeSoundView();
        CheckSettings.saveSettings();
    }

    public void HelpButton()
    {
        HelpBar.notWork = !HelpBar.notWork;
        changeHelpView();
        CheckSettings.saveSettings();
    }

    public void BonusButton()
    {
        RandomFlower.noFlower = !RandomFlower.noFlower;
        changeBonusView();
        CheckSettings.saveSettings();
    }


    public void changeSoundView()
    {
        // Each view method picks a sprite set by language, and the variant ending in 02 is shown
        // while its flag is set.
        if (Data.language == "russian")
        {
            if (Data.musicOff)
            {
                sound.GetComponentInChildren<UISlicedSprite>().spriteName = "04-menu-knopka-zvuk02";
            }
            else
            {
                sound.GetComponentInChildren<UISlicedSprite>().spriteName = "04-menu-knopka-zvuk";
            }
        }
        else
        {
            if (Data.musicOff)
            {
                sound.GetComponentInChildren<UISlicedSprite>().spriteName = "05-menu-knopka-sound02";
            }
            else
            {
                sound.GetComponentInChildren<UISlicedSprite>().spriteName = "05-menu-knopka-sound";
            }
        }
        // Every call, the one from Start included, also destroys the object tagged music.
        Destroy(GameObject.FindWithTag("music"));
    }

    public void changeHelpView()
    {
        if (Data.language == "russian")
        {
            if (HelpBar.notWork)
            {
                help.GetComponentInChildren<UISlicedSprite>().spriteName = "04-menu-knopka-podskaz02";
            }
            else
            {
                help.GetComponentInChildren<UISlicedSprite>().spriteName = "04-menu-knopka-podskaz";
            }
        }
        else
        {
            if (HelpBar.notWork)
            {
                help.GetComponentInChildren<UISlicedSprite>().spriteName = "05-menu-knopka-hint02";
            }
            else
            {
                help.GetComponentInChildren<UISlicedSprite>().spriteName = "05-menu-knopka-hint";
            }
        }
    }

    public void changeBonusView()
    {
        if (Data.language == "russian")
        {
            if (RandomFlower.noFlower)
            {
                bonus.GetComponentInChildren<UISlicedSprite>().spriteName = "04-menu-knopka-bonus02";
            }
            else
            {
                bonus.GetComponentInChildren<UISlicedSprite>().spriteName = "04-menu-knopka-bonus";
            }
        }
        else
        {
            if (RandomFlower.noFlower)
            {
                bonus.GetComponentInChildren<UISlicedSprite>().spriteName = "05-menu-knopka-bonus02";
            }
            else
            {
                bonus.GetComponentInChildren<UISlicedSprite>().spriteName = "05-menu-knopka-bonus";
            }
        }
    }
	public void checkColor()
	{
		if (Data.language == "russian")
		{
			color.GetComponentInChildren<UISlicedSprite>().spriteName = "04-menu-knopka-cvet";
		}
		else
		{
			color.GetComponentInChildren<UISlicedSprite>().spriteName = "05-menu-knopka-color";
		}
	}
	public void checkLanguage(){
		if (Data.language == "russian")
		{
			language.GetComponentInChildren<UISlicedSprite>().spriteName = "flag-ing-64";
		}
		else
		{
			language.GetComponentInChildren<UISlicedSprite>().spriteName = "flag-rus-64";
		}
	}

    public void checkSkinsView()
    {
        if (Data.language == "russian")
        {
            skins.GetComponentInChildren<UISlicedSprite>().spriteName = "knopki-skini";
        }
        else
        {
            skins.GetComponentInChildren<UISlicedSprite>().spriteName = "knopki-skin";
        }
    }

    public void checkBasesView()
    {

        if (Data.language == "russian")
        {
            bases.GetComponentInChildren<UISlicedSprite>().spriteName = "knopki-basi";
        }
        else
        {
            bases.GetComponentInChildren<UISlicedSprite>().spriteName = "knopki-base";
        }
    }
}
